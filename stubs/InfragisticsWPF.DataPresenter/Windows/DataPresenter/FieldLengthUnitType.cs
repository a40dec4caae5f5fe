// Stand-in for Infragistics' field width units (the names this tree uses).
namespace Infragistics.Windows.DataPresenter
{
    public enum FieldLengthUnitType
    {
        Auto,
        Pixel,
        Pixels,
        Percent,
        Star
    }
}
