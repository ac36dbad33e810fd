using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using VelreRia.Contracts.Services;
using VelreRia.Contracts.ViewModels;
using VelreRia.Core.Contracts.Services;
using VelreRia.Core.Models;

namespace VelreRia.ViewModels;

public partial class ContentGridViewModel : ObservableRecipient, INavigationAware
{
    private readonly INavigationService _navigationService;
    private readonly ISampleDataService _sampleDataService;

    public ObservableCollection<SampleOrder> Source { get; } = new ObservableCollection<SampleOrder>();

    public ContentGridViewModel(INavigationService navigationService, ISampleDataService sampleDataService)
    {
        _navigationService = navigationService;
        _sampleDataService = sampleDataService;
    }

    public async void OnNavigatedTo(object parameter)
    {
        // The list is cleared first so each visit reloads it rather than appending duplicates.
        Source.Clear();

        var data = await _sampleDataService.GetContentGridDataAsync();
        foreach (var item in data)
        {
            Source.Add(item);
        }
    }

    public void OnNavigatedFrom()
    {
    }

    // Opens the detail page for the clicked order; the shell's back button returns to the grid.
    [RelayCommand]
    private void OnItemClick(SampleOrder? clickedItem)
    {
        // A null clicked item does nothing.
        if (clickedItem != null)
        {
            // The detail view model reads the parameter only when it is a long, and the key is
            // that view model's full type name.
            _navigationService.NavigateTo(typeof(ContentGridDetailViewModel).FullName!, clickedItem.OrderID);
        }
    }
}
