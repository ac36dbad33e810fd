using Microsoft.UI.Xaml.Controls;
using VelreRia.ViewModels;

namespace VelreRia.Views;

public sealed partial class KioskMediaPage : Page
{
    public KioskMediaViewModel ViewModel
    {
        get;
    }

    public KioskMediaPage()
    {
        ViewModel = App.GetService<KioskMediaViewModel>();
        InitializeComponent();
    }
}
