/*
 * Describes one segment of a measurement bar as a Grid ColumnDefinition, carrying its label,
 * value, colour and tick visibility for binding, and sizes the column from the value.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class MeasurementStats : ColumnDefinition
    {
        public string StatName { get; set; }
        public string DisplayValueName { get; set; }
        public int Value { get; set; }
        public string Color { get; set; }
        public bool IsShowDisplayValueName { get; set; }
        public bool IsLeftTickVisible { get; set; }
        public bool IsRightTickVisible { get; set; }
        public bool IsFuelOil { get; set; }

        public MeasurementStats(string label, int value, string displayValueName, string color = "#FFFFFF", bool isLeftTickVisible = false, bool isRightTickVisible = true, bool isFuelOil = false)
        {
            IsFuelOil = isFuelOil;
            StatName = label;
            Value = value;
            Color = color;
            IsLeftTickVisible = isLeftTickVisible;
            IsRightTickVisible = isRightTickVisible;
            DisplayValueName = displayValueName;

            // Width is four pixels per unit of value: a value of 25 gives a 100-pixel column, and
            // 0 gives a zero-width column.
            this.Width = new GridLength(value * 4, GridUnitType.Pixel);
        }
    }
}
