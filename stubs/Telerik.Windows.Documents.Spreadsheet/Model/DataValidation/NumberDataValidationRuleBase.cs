// Stand-in for Telerik's spreadsheet document library: the shared check of number-based validation rules.
using System;
using System.Globalization;

namespace Telerik.Windows.Documents.Spreadsheet.Model.DataValidation
{
    public abstract class NumberDataValidationRuleBase : IDataValidationRule
    {
        protected NumberDataValidationRuleBase(NumberDataValidationRuleContext context)
        {
            Context = context ?? throw new ArgumentNullException(nameof(context));
        }

        public NumberDataValidationRuleContext Context { get; }

        public ComparisonOperator ComparisonOperator => Context.ComparisonOperator;

        public string Argument1 => Context.Argument1;

        public string Argument2 => Context.Argument2;

        /// <summary>The number the rule compares, or null when the value can't give one.</summary>
        protected abstract double? GetComparedValue(ICellValue cellValue);

        /// <summary>Turns an argument into a number; overridden where arguments are dates.</summary>
        protected virtual double? ParseArgument(string argument)
        {
            return double.TryParse(argument, NumberStyles.Any, CultureInfo.InvariantCulture, out var value)
                || double.TryParse(argument, NumberStyles.Any, CultureInfo.CurrentCulture, out value)
                ? value
                : (double?)null;
        }

        /// <summary>Blank cells pass; other values must meet the comparison.</summary>
        public bool Evaluate(Worksheet worksheet, int rowIndex, int columnIndex, ICellValue cellValue)
        {
            // Blank cells always pass here, whereas Telerik's rule context has an IgnoreBlank
            // setting that decides this.
            if (cellValue == null || cellValue.ValueType == CellValueType.Empty)
            {
                return true;
            }

            var value = GetComparedValue(cellValue);
            // Arguments are read only as literal numbers or dates, so a formula or cell reference
            // fails to parse and every non-blank value is rejected, whereas Telerik evaluates such
            // arguments.
            var first = ParseArgument(Argument1);
            if (value == null || first == null)
            {
                return false;
            }

            switch (ComparisonOperator)
            {
                case ComparisonOperator.Between:
                    var second = ParseArgument(Argument2);
                    return second != null && value >= Math.Min(first.Value, second.Value) && value <= Math.Max(first.Value, second.Value);
                case ComparisonOperator.EqualsTo:
                    return value == first;
                case ComparisonOperator.GreaterThan:
                    return value > first;
                case ComparisonOperator.LessThan:
                    return value < first;
                case ComparisonOperator.LessThanOrEqualsTo:
                    return value <= first;
                default:
                    return false;
            }
        }

        internal static double? ParseNumber(ICellValue cellValue)
        {
            return double.TryParse(cellValue.RawValue, NumberStyles.Any, CultureInfo.InvariantCulture, out var value) ? value : (double?)null;
        }
    }
}
