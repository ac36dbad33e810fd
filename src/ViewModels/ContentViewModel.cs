using CommunityToolkit.Mvvm.ComponentModel;

namespace VelreRia.ViewModels;

public partial class ContentViewModel : ObservableRecipient
{
    /// <summary>
    /// It holds no state or commands of its own.
    /// </summary>
    public ContentViewModel()
    {
    }
}
