using Microsoft.UI.Xaml.Navigation;
using VelreRia.Contracts.Services;
using VelreRia.Core.Services;
using VelreRia.Services;
using VelreRia.ViewModels;
using VelreRia.Views;

namespace VelreRia.Tests;

public class SamplePagesTests
{
    [Fact]
    public async Task DataGridPageListsTheSampleOrdersEachUnderItsOwnOrderID()
    {
        var sampleData = new SampleDataService();
        var viewModel = new DataGridViewModel(sampleData);

        // A null parameter: these pages load their data without one.
        viewModel.OnNavigatedTo(null!);

        var orders = (await sampleData.GetGridDataAsync()).ToList();
        Assert.NotEmpty(orders);
        Assert.Equal(orders, viewModel.Source);
        // The detail page finds the clicked order by its OrderID.
        Assert.Equal(orders.Count, orders.Select(o => o.OrderID).Distinct().Count());
    }

    [Fact]
    public void ClickingAContentGridItemOpensTheDetailPageOnThatOrder()
    {
        var sampleData = new SampleDataService();
        var navigation = new RecordingNavigationService();
        var grid = new ContentGridViewModel(navigation, sampleData);
        grid.OnNavigatedTo(null!);
        // Index 2 keeps the clicked order from being the first one, which a default selection
        // could also match.
        var clicked = grid.Source[2];

        grid.ItemClickCommand.Execute(clicked);

        // The recorded key must resolve to the detail page through PageService.
        Assert.Equal(typeof(ContentGridDetailPage), new PageService().GetPageType(navigation.PageKey!));
        var detail = new ContentGridDetailViewModel(sampleData);
        detail.OnNavigatedTo(navigation.Parameter!);
        // The parameter passed on click must lead the detail page to the same order instance.
        Assert.Same(clicked, detail.Item);
    }

    [Fact]
    public void ListDetailsPageShowsTheFirstOrderUntilAnotherIsSelected()
    {
        var viewModel = new ListDetailsViewModel(new SampleDataService());

        viewModel.OnNavigatedTo(null!);

        Assert.NotEmpty(viewModel.SampleItems);
        Assert.Same(viewModel.SampleItems[0], viewModel.Selected);

        viewModel.Selected = viewModel.SampleItems[3];
        // An existing selection is kept rather than reset to the first order.
        viewModel.EnsureItemSelected();
        Assert.Same(viewModel.SampleItems[3], viewModel.Selected);
    }

    /// <summary>
    /// Records the last navigation. Navigated is never raised and going back is never possible.
    /// </summary>
    internal sealed class RecordingNavigationService : INavigationService
    {
        public event NavigatedEventHandler Navigated { add { } remove { } }

        public string? PageKey { get; private set; }

        public object? Parameter { get; private set; }

        public bool CanGoBack => false;

        public Microsoft.UI.Xaml.Controls.Frame? Frame { get; set; }

        public bool NavigateTo(string pageKey, object? parameter = null, bool clearNavigation = false)
        {
            PageKey = pageKey;
            Parameter = parameter;
            return true;
        }

        public bool GoBack() => false;
    }
}
