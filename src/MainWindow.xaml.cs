namespace VelreRia;

public sealed partial class MainWindow : WinUIEx.WindowEx
{
    public MainWindow()
    {
        InitializeComponent();
        // Set after InitializeComponent, so the localized title replaces any title set in XAML.
        Title = Helpers.ResourceExtensions.GetLocalized("AppDisplayName");
    }
}
