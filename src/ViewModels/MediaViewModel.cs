using CommunityToolkit.Mvvm.ComponentModel;

namespace VelreRia.ViewModels;

public partial class MediaViewModel : ObservableObject
{
    public MediaViewModel()
    {
    }
}
