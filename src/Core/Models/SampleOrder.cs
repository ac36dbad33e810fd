namespace VelreRia.Core.Models;

// Model for the SampleDataService: one order of a sample company, as the sample pages show it.
public class SampleOrder
{
    public long OrderID
    {
        get; set;
    }

    public DateTime OrderDate
    {
        get; set;
    }

    public DateTime ShippedDate
    {
        get; set;
    }

    public string ShipperName
    {
        get; set;
    }

    public double Freight
    {
        get; set;
    }

    public string Company
    {
        get; set;
    }

    public string ShipTo
    {
        get; set;
    }

    public double OrderTotal
    {
        get; set;
    }

    public string Status
    {
        get; set;
    }

    // A Segoe Fluent Icons code point shown as the order's symbol.
    public int SymbolCode
    {
        get; set;
    }

    public string Symbol => char.ConvertFromUtf32(SymbolCode);

    public override string ToString() => $"{Company} {Status}";
}
