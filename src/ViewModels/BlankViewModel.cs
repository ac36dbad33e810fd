using CommunityToolkit.Mvvm.ComponentModel;

namespace VelreRia.ViewModels;

public partial class BlankViewModel : ObservableRecipient
{
    /// <summary>
    /// It holds no state or commands of its own.
    /// </summary>
    public BlankViewModel()
    {
    }
}
