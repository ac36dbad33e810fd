using CommunityToolkit.Mvvm.ComponentModel;

namespace VelreRia.ViewModels;

public partial class ContentGridDetailViewModel : ObservableRecipient
{
    public ContentGridDetailViewModel()
    {
    }
}
