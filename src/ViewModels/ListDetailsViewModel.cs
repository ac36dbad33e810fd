using CommunityToolkit.Mvvm.ComponentModel;

namespace VelreRia.ViewModels;

public partial class ListDetailsViewModel : ObservableRecipient
{
    public ListDetailsViewModel()
    {
    }
}
