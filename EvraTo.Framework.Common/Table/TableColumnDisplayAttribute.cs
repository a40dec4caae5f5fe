using System;

namespace EvraTo.Framework.Common.Table
{
    /// <summary>
    /// Describes how a view-model property is shown as a column of a table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class TableColumnDisplayAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the initial width of the column.
        /// </summary>
        public int InitialWidth { get; set; }

        /// <summary>
        /// Gets or sets the position of the column.
        /// </summary>
        public int ColumnOrder { get; set; }

        /// <summary>
        /// Gets or sets whether the value is a date and time.
        /// </summary>
        public bool IsDateTime { get; set; }

        /// <summary>
        /// Gets or sets whether the value is a number.
        /// </summary>
        public bool IsNumeric { get; set; }

        /// <summary>
        /// Gets or sets whether the column has a search filter.
        /// </summary>
        public bool AddSearchFilter { get; set; }

        /// <summary>
        /// Gets or sets the format string of the value.
        /// </summary>
        public string DisplayFormat { get; set; }
    }
}
