// Stand-in for Telerik UI for WPF's FilterOperator: how a filter compares a value.
namespace Telerik.Windows.Data
{
    public enum FilterOperator
    {
        IsEqualTo,
        Contains
    }
}
