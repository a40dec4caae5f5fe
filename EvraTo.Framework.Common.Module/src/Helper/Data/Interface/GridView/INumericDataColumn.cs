namespace EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView
{
    /// <summary>
    /// The number-editing settings of a numeric grid column.
    /// </summary>
    public interface INumericDataColumn : IDataColumn
    {
        string MaximumPropertyPath { get; }

        double Minimum { get; }

        double SmallChange { get; }

        int NumberDecimalDigits { get; }

        bool IsInteger { get; }

        bool ShowButtons { get; }
    }
}
