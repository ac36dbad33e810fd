using Microsoft.UI.Xaml.Controls;
using VelreRia.ViewModels;

namespace VelreRia.Views;

public sealed partial class AppsPage : Page
{
    public AppsViewModel ViewModel
    {
        get;
    }

    public AppsPage()
    {
        // The view model is resolved before InitializeComponent so the bindings find it.
        ViewModel = App.GetService<AppsViewModel>();
        InitializeComponent();
    }

    private void OnTileClick(object sender, ItemClickEventArgs e)
    {
        // EditTile re-reads the clicked tile by Id.
        ViewModel.EditTileCommand.Execute(e.ClickedItem);
    }
}
