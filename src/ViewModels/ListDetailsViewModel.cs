using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using VelreRia.Contracts.ViewModels;
using VelreRia.Core.Contracts.Services;
using VelreRia.Core.Models;

namespace VelreRia.ViewModels;

public partial class ListDetailsViewModel : ObservableRecipient, INavigationAware
{
    private readonly ISampleDataService _sampleDataService;

    [ObservableProperty]
    private SampleOrder? selected;

    public ObservableCollection<SampleOrder> SampleItems { get; private set; } = new ObservableCollection<SampleOrder>();

    public ListDetailsViewModel(ISampleDataService sampleDataService)
    {
        _sampleDataService = sampleDataService;
    }

    public async void OnNavigatedTo(object parameter)
    {
        SampleItems.Clear();

        var data = await _sampleDataService.GetListDetailsDataAsync();

        foreach (var item in data)
        {
            SampleItems.Add(item);
        }

        // This runs after filling so FirstOrDefault sees the items. An existing selection is kept,
        // and an empty list leaves Selected null.
        EnsureItemSelected();
    }

    public void OnNavigatedFrom()
    {
    }

    // The list and the details are shown side by side, so the details always show an order.
    public void EnsureItemSelected()
    {
        Selected ??= SampleItems.FirstOrDefault();
    }
}
