using Microsoft.UI.Xaml.Controls;
using VelreRia.ViewModels;

namespace VelreRia.Views;

public sealed partial class KioskDashboardPage : Page
{
    public KioskDashboardViewModel ViewModel
    {
        get;
    }

    public KioskDashboardPage()
    {
        ViewModel = App.GetService<KioskDashboardViewModel>();
        InitializeComponent();
    }
}
