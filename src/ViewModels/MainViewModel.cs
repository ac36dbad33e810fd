using CommunityToolkit.Mvvm.ComponentModel;

namespace VelreRia.ViewModels;

public partial class MainViewModel : ObservableRecipient
{
    /// <summary>
    /// It holds no state or commands of its own.
    /// </summary>
    public MainViewModel()
    {
    }
}
