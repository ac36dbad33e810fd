using Microsoft.UI.Xaml.Controls;
using VelreRia.ViewModels;

namespace VelreRia.Views;

public sealed partial class KioskWebPage : Page
{
    public KioskWebViewModel ViewModel
    {
        get;
    }

    public KioskWebPage()
    {
        ViewModel = App.GetService<KioskWebViewModel>();
        InitializeComponent();
    }
}
