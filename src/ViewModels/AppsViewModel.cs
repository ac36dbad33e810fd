using CommunityToolkit.Mvvm.ComponentModel;

namespace VelreRia.ViewModels;

public partial class AppsViewModel : ObservableRecipient
{
    public AppsViewModel()
    {
    }
}
