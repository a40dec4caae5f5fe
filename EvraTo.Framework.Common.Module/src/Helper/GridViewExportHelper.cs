/*
 * Attached properties that change a grid's ExcelML export once UseExportHelper is set to true. A
 * column can give its header cell a custom name, and date and numeric cells get a number format
 * and alignment. OnGridInitializingExcelMLStyles registers four styles, and OnGridElementExporting
 * tags matching cells with the id of one of them, so the ids must match in both places. An
 * Unloaded/Loaded pair removes the export subscriptions when the grid unloads and restores them on
 * the next load if the property is still true.
 */
#region using

using System;
using System.Windows;
using Telerik.Windows;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Documents.FormatProviders.OpenXml;

#endregion

namespace EvraTo.Framework.Common.Module.Helper
{
    public static partial class GridViewExportHelper
    {
        /// <summary>
        /// These values are only keys. Each must be unique among the registered styles and must be
        /// the same in the style definition and in a cell's StyleId.
        /// </summary>
        private static readonly string DateFormatStyleId = "7BF59A69-7100-4B1F-9655-9F2CE7DCE726";
        private static readonly string IntegerNumberFormatStyleId = "27F4795B-69C3-43E4-8C0C-223E5CD4CB10";
        private static readonly string DecimalNumberFormatStyleId = "1BBC93AC-D77B-4EEA-AF34-82871D87AE76";
        private static readonly string LongDateTimeFormatStyleId = "C2DFDD1E-07AE-461E-9260-08D89E8E2BC4";

        public static readonly DependencyProperty UseExportHelperProperty = DependencyProperty.RegisterAttached("UseExportHelper", typeof(bool), typeof(GridViewExportHelper), new PropertyMetadata(false, OnUseUseExportHelperChanged));
        /// <summary>
        /// Text set on a GridViewDataColumn replaces that column's header text in the export. Null
        /// or whitespace keeps the normal header.
        /// </summary>
        public static readonly DependencyProperty CustomHeaderNameForExportProperty = DependencyProperty.RegisterAttached("CustomHeaderNameForExport", typeof(string), typeof(GridViewExportHelper), new PropertyMetadata(null));

        public static string GetCustomHeaderNameForExport(DependencyObject obj)
        {
            return (string)obj.GetValue(CustomHeaderNameForExportProperty);
        }

        public static void SetCustomHeaderNameForExport(DependencyObject obj, string value)
        {
            obj.SetValue(CustomHeaderNameForExportProperty, value);
        }
        public static bool GetIsDateTimeType(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsDateTimeTypeProperty);
        }

        public static void SetIsDateTimeType(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDateTimeTypeProperty, value);
        }

        public static readonly DependencyProperty IsDateTimeTypeProperty = DependencyProperty.RegisterAttached("IsDateTimeType", typeof(bool), typeof(GridViewExportHelper), new PropertyMetadata(false));
        /// <summary>
        /// Marks a column whose DateTime cells export with the long date-time style, cut to whole
        /// minutes, instead of the plain date style.
        /// </summary>
        public static readonly DependencyProperty IsLongDateTimeTypeProperty = DependencyProperty.RegisterAttached("IsLongDateTimeType", typeof(bool), typeof(GridViewExportHelper), new PropertyMetadata(false));

        /// <summary>
        /// Unloading removes the export handlers and arms a Loaded handler to reattach them if the
        /// grid is loaded again. The Loaded handler is removed before it is added, so it is never
        /// doubled.
        /// </summary>
        private static void OnGridViewUnloaded(object sender, RoutedEventArgs e)
        {
            var gridView = sender as RadGridView;
            if (gridView != null)
            {
                gridView.Unloaded -= OnGridViewUnloaded;
                gridView.ElementExporting -= OnGridElementExporting;
                gridView.InitializingExcelMLStyles -= OnGridInitializingExcelMLStyles;
                gridView.Loaded -= OnGridViewLoaded;
                gridView.Loaded += OnGridViewLoaded;
            }
        }

        /// <summary>
        /// Runs once per reload because it unhooks itself. It then re-subscribes the export
        /// handlers only while UseExportHelper is still true, and each -= before += keeps a handler
        /// from being added twice.
        /// </summary>
        private static void OnGridViewLoaded(object sender, RoutedEventArgs e)
        {
            var gridView = sender as RadGridView;
            if (gridView != null)
            {
                gridView.Loaded -= OnGridViewLoaded;
                if ((bool)gridView.GetValue(UseExportHelperProperty))
                {
                    gridView.Unloaded -= OnGridViewUnloaded;
                    gridView.Unloaded += OnGridViewUnloaded;
                    gridView.ElementExporting -= OnGridElementExporting;
                    gridView.ElementExporting += OnGridElementExporting;
                    gridView.InitializingExcelMLStyles -= OnGridInitializingExcelMLStyles;
                    gridView.InitializingExcelMLStyles += OnGridInitializingExcelMLStyles;
                }
            }
        }

        /// <summary>
        /// True attaches the export handlers and false detaches them. Unloaded is hooked in both
        /// cases, so the unload/reload pair can manage the subscriptions later.
        /// </summary>
        private static void OnUseUseExportHelperChanged(DependencyObject source, DependencyPropertyChangedEventArgs eventArg)
        {
            var gridView = source as VGridView;
            if (gridView != null)
            {
                gridView.Unloaded += OnGridViewUnloaded;
            }

            if (gridView != null && eventArg.NewValue != null && (bool)eventArg.NewValue)
            {
                gridView.ElementExporting += OnGridElementExporting;
                gridView.InitializingExcelMLStyles += OnGridInitializingExcelMLStyles;
            }
            else if (gridView != null && eventArg.NewValue != null && !(bool)eventArg.NewValue)
            {
                gridView.ElementExporting -= OnGridElementExporting;
                gridView.InitializingExcelMLStyles -= OnGridInitializingExcelMLStyles;
            }
        }

        private static void OnGridElementExporting(object sender, GridViewElementExportingEventArgs e)
        {
            // Header step: a blank CustomHeaderNameForExport leaves the exported header as it is.
            if (e != null && e.Element == ExportElement.HeaderCell && e.Context != null && e.Context is GridViewDataColumn && !string.IsNullOrWhiteSpace(GetCustomHeaderNameForExport((GridViewDataColumn)e.Context)))
            {
                e.Value = GetCustomHeaderNameForExport((GridViewDataColumn)e.Context);
            }

            // The date step runs only for ExcelML exports, where VisualParameters carries a
            // StyleId.
            if (e != null && e.Element == ExportElement.Cell && e.Value != null && e.Value is DateTime && e.VisualParameters is GridViewExcelMLVisualExportParameters)
            {
                GridViewDataColumn dataColumn = e.Context is GridViewDataColumn ? (GridViewDataColumn)e.Context : null;
                bool isLongDateTimeValue = false;
                if (dataColumn != null)
                {
                    // The attached value is read through the column's Dispatcher, so the read runs
                    // on the thread that owns the column whichever thread raises the export event.
                    isLongDateTimeValue = dataColumn.Dispatcher.Invoke(() => (bool)dataColumn.GetValue(IsLongDateTimeTypeProperty));
                }

                if (isLongDateTimeValue)
                {
                    DateTime dateTimeValue = (DateTime)e.Value;
                    // 600,000,000 ticks are 60 seconds, so the remainder removes seconds and
                    // fractions. For example, 14:25:37.8 becomes 14:25:00.
                    dateTimeValue = dateTimeValue.AddTicks(-(dateTimeValue.Ticks % 600000000));
                    e.Value = dateTimeValue;
                    ((GridViewExcelMLVisualExportParameters)e.VisualParameters).StyleId = LongDateTimeFormatStyleId;
                }
                else
                {
                    ((GridViewExcelMLVisualExportParameters)e.VisualParameters).StyleId = DateFormatStyleId;
                }
            }

            // Numeric step: values that IsDecimalNumericType accepts get the two-decimal style,
            // and other numeric values get the integer style. Both styles are right-aligned.
            if (e != null && e.Element == ExportElement.Cell && e.Value != null && e.Value.IsNumericType() && e.VisualParameters is GridViewExcelMLVisualExportParameters)
            {
                ((GridViewExcelMLVisualExportParameters)e.VisualParameters).StyleId = e.Value.IsDecimalNumericType() ? DecimalNumberFormatStyleId : IntegerNumberFormatStyleId;
            }
        }

        /// <summary>
        /// Registers all four styles on every ExcelML export, because any exported cell may
        /// reference any of them by id.
        /// </summary>
        private static void OnGridInitializingExcelMLStyles(object sender, ExcelMLStylesEventArgs e)
        {
            e.Styles.Add(GetDateFormatStyle());
            e.Styles.Add(GetIntegerNumberFormatStyle());
            e.Styles.Add(GetDecimalNumberFormatStyle());
            e.Styles.Add(GetLongDateTimeFormatStyle());
        }

        private static ExcelMLStyle GetLongDateTimeFormatStyle()
        {
            // Centred and formatted with the long date-time format from Constants.
            ExcelMLStyle style = new ExcelMLStyle(LongDateTimeFormatStyleId);
            style.Alignment.Horizontal = ExcelMLHorizontalAlignment.Center;
            style.NumberFormat.Format = Constants.ApplicationLongDateTimeFormat;
            return style;
        }

        private static ExcelMLStyle GetDateFormatStyle()
        {
            // Centred and formatted with the application date format from Constants.
            ExcelMLStyle style = new ExcelMLStyle(DateFormatStyleId);
            style.Alignment.Horizontal = ExcelMLHorizontalAlignment.Center;
            style.NumberFormat.Format = Constants.ApplicationDateFormat;
            return style;
        }

        private static ExcelMLStyle GetIntegerNumberFormatStyle()
        {
            ExcelMLStyle style = new ExcelMLStyle(IntegerNumberFormatStyleId);
            style.Alignment.Horizontal = ExcelMLHorizontalAlignment.Right;
            // Excel pattern with thousands separators and no decimals, so 1234567 shows as
            // 1,234,567.
            style.NumberFormat.Format = "#,##0";
            return style;
        }

        private static ExcelMLStyle GetDecimalNumberFormatStyle()
        {
            ExcelMLStyle style = new ExcelMLStyle(DecimalNumberFormatStyleId);
            style.Alignment.Horizontal = ExcelMLHorizontalAlignment.Right;
            // Two fixed decimals with thousands separators, so 1234.5 shows as 1,234.50 and 7
            // shows as 7.00.
            style.NumberFormat.Format = "#,##0.00";
            return style;
        }
    }
}
