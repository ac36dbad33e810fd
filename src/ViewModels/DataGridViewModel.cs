using CommunityToolkit.Mvvm.ComponentModel;

namespace VelreRia.ViewModels;

public partial class DataGridViewModel : ObservableRecipient
{
    public DataGridViewModel()
    {
    }
}
