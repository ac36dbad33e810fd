using CommunityToolkit.Mvvm.ComponentModel;
using VelreRia.Contracts.ViewModels;
using VelreRia.Core.Contracts.Services;
using VelreRia.Core.Models;

namespace VelreRia.ViewModels;

public partial class ContentGridDetailViewModel : ObservableRecipient, INavigationAware
{
    private readonly ISampleDataService _sampleDataService;

    [ObservableProperty]
    private SampleOrder? item;

    public ContentGridDetailViewModel(ISampleDataService sampleDataService)
    {
        _sampleDataService = sampleDataService;
    }

    // The parameter is the OrderID of the order clicked in the content grid.
    public async void OnNavigatedTo(object parameter)
    {
        // Any parameter other than a long leaves Item as it was.
        if (parameter is long orderID)
        {
            var data = await _sampleDataService.GetContentGridDataAsync();
            // First throws when the data holds no order with this ID.
            Item = data.First(i => i.OrderID == orderID);
        }
    }

    public void OnNavigatedFrom()
    {
    }
}
