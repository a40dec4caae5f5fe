// Stand-in for Infragistics' field width: a value and its unit.
namespace Infragistics.Windows.DataPresenter
{
    public struct FieldLength
    {
        public FieldLength(double value)
            : this(value, FieldLengthUnitType.Pixel)
        {
        }

        public FieldLength(double value, FieldLengthUnitType unitType)
        {
            Value = value;
            UnitType = unitType;
        }

        public double Value { get; private set; }

        public FieldLengthUnitType UnitType { get; private set; }
    }
}
