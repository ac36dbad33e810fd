using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using VelreRia.Contracts.ViewModels;
using VelreRia.Core.Contracts.Services;
using VelreRia.Core.Models;

namespace VelreRia.ViewModels;

public partial class DataGridViewModel : ObservableRecipient, INavigationAware
{
    private readonly ISampleDataService _sampleDataService;

    public ObservableCollection<SampleOrder> Source { get; } = new ObservableCollection<SampleOrder>();

    public DataGridViewModel(ISampleDataService sampleDataService)
    {
        _sampleDataService = sampleDataService;
    }

    /// <summary>
    /// This is async void; the grid stays empty until the data arrives.
    /// </summary>
    public async void OnNavigatedTo(object parameter)
    {
        // The list is cleared first so each visit reloads it rather than appending duplicates.
        Source.Clear();

        var data = await _sampleDataService.GetGridDataAsync();

        foreach (var item in data)
        {
            Source.Add(item);
        }
    }

    public void OnNavigatedFrom()
    {
    }
}
