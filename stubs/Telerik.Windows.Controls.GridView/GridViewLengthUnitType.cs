// Stand-in for Telerik UI for WPF's GridViewLengthUnitType: how a column width is measured.
namespace Telerik.Windows.Controls
{
    public enum GridViewLengthUnitType
    {
        Auto,
        Pixel,
        SizeToCells,
        SizeToHeader,
        Star
    }
}
