using CommunityToolkit.Mvvm.ComponentModel;

namespace VelreRia.ViewModels;

public partial class WebViewViewModel : ObservableRecipient
{
    public WebViewViewModel()
    {
    }
}
