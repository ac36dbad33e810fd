using VelreRia.Core.Contracts.Services;
using VelreRia.Core.Models;

namespace VelreRia.Core.Services;

// Sample data for the sample pages: a fixed set of orders kept in memory, made once and shared by
// every page.
public class SampleDataService : ISampleDataService
{
    /// <summary>
    /// Null until first read, after which it is kept for the service's lifetime.
    /// </summary>
    private List<SampleOrder>? _allOrders;

    /// <summary>
    /// Builds a new list on every call. Orders builds it only once and caches that first result.
    /// </summary>
    private static List<SampleOrder> AllOrders() => new()
    {
        new() { OrderID = 10643, OrderDate = new DateTime(2025, 8, 25), ShippedDate = new DateTime(2025, 9, 2), ShipperName = "Speedy Express", Freight = 29.46, Company = "Company A", ShipTo = "Francisco Chang, Mexico City", OrderTotal = 814.50, Status = "Closed", SymbolCode = 0xE734 },
        new() { OrderID = 10692, OrderDate = new DateTime(2025, 10, 3), ShippedDate = new DateTime(2025, 10, 13), ShipperName = "United Package", Freight = 61.02, Company = "Company A", ShipTo = "Francisco Chang, Mexico City", OrderTotal = 878.00, Status = "Closed", SymbolCode = 0xE7C3 },
        new() { OrderID = 10308, OrderDate = new DateTime(2025, 9, 18), ShippedDate = new DateTime(2025, 9, 24), ShipperName = "Federal Shipping", Freight = 1.61, Company = "Company B", ShipTo = "Ana Trujillo, Berlin", OrderTotal = 88.80, Status = "Shipped", SymbolCode = 0xE8A5 },
        new() { OrderID = 10625, OrderDate = new DateTime(2025, 8, 8), ShippedDate = new DateTime(2025, 8, 14), ShipperName = "Speedy Express", Freight = 43.90, Company = "Company B", ShipTo = "Ana Trujillo, Berlin", OrderTotal = 479.75, Status = "Closed", SymbolCode = 0xE719 },
        new() { OrderID = 10365, OrderDate = new DateTime(2025, 11, 27), ShippedDate = new DateTime(2025, 12, 2), ShipperName = "United Package", Freight = 22.00, Company = "Company C", ShipTo = "Antonio Moreno, London", OrderTotal = 403.20, Status = "Shipped", SymbolCode = 0xE80F },
        new() { OrderID = 10507, OrderDate = new DateTime(2026, 4, 15), ShippedDate = new DateTime(2026, 4, 22), ShipperName = "Federal Shipping", Freight = 47.45, Company = "Company C", ShipTo = "Antonio Moreno, London", OrderTotal = 749.06, Status = "New", SymbolCode = 0xE7BF },
        new() { OrderID = 10355, OrderDate = new DateTime(2025, 11, 15), ShippedDate = new DateTime(2025, 11, 20), ShipperName = "Speedy Express", Freight = 41.95, Company = "Company D", ShipTo = "Thomas Hardy, Madrid", OrderTotal = 480.00, Status = "Closed", SymbolCode = 0xE8F1 },
        new() { OrderID = 10383, OrderDate = new DateTime(2025, 12, 16), ShippedDate = new DateTime(2025, 12, 18), ShipperName = "Federal Shipping", Freight = 34.24, Company = "Company D", ShipTo = "Thomas Hardy, Madrid", OrderTotal = 899.00, Status = "New", SymbolCode = 0xE774 },
    };

    /// <summary>
    /// Every page reads through this property, so all of them see the same list instance.
    /// </summary>
    private IEnumerable<SampleOrder> Orders => _allOrders ??= AllOrders();

    /// <summary>
    /// Task.FromResult returns an already completed task, so no work runs asynchronously. All three
    /// methods return one shared list, so a change made through one page shows on the others.
    /// </summary>
    public Task<IEnumerable<SampleOrder>> GetContentGridDataAsync() => Task.FromResult(Orders);

    public Task<IEnumerable<SampleOrder>> GetGridDataAsync() => Task.FromResult(Orders);

    public Task<IEnumerable<SampleOrder>> GetListDetailsDataAsync() => Task.FromResult(Orders);
}
