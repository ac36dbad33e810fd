using CommunityToolkit.Mvvm.ComponentModel;

namespace VelreRia.ViewModels;

public partial class KioskWebViewModel : ObservableRecipient
{
    public KioskWebViewModel()
    {
    }
}
