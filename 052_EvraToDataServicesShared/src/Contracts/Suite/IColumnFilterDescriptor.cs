namespace EvraTo.DataServices.Shared.Contracts.Suite
{
    public interface IColumnFilterDescriptor
    {
        string DistinctFilter { get; set; }
    }
}
