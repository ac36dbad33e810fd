namespace VelreRia.Core.Models;

public class SampleOrder
{
}
