using CommunityToolkit.Mvvm.ComponentModel;

namespace VelreRia.ViewModels;

public partial class ContentGridViewModel : ObservableRecipient
{
    public ContentGridViewModel()
    {
    }
}
