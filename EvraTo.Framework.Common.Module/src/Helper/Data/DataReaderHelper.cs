/*
 * Wraps a control so that exactly one operation runs on it, after which the wrapper drops its
 * reference. BaseCustomControlProvider enforces this by throwing on reuse. GridViewDataProvider
 * does it more quietly: every public method runs its grid action, then nulls the grid, so any
 * later call does nothing or returns null. GridViewDataProvider applies column filters, reads the
 * grid's item view, recalculates aggregates, starts an insert, and reads or restores column order
 * by UniqueName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.Framework.Common.Module.Helper.Data
{
    public abstract class BaseCustomControlProvider<T>
          where T : class
    {
        private T _control = null;

        /// <summary>
        /// Throws InvalidOperationException once the control has been consumed. A null delegate
        /// returns default without consuming the control. If the delegate throws, the reference is
        /// kept because it is cleared only after success.
        /// </summary>
        protected async Task<TResult> ExecuteResultAsync<TResult>(Func<T, Task<TResult>> execute)
        {
            if (_control == null) throw new InvalidOperationException("Cannot reuse this Instance as Instance already consumed");
            if (execute == null) return default(TResult);

            var result = await execute(_control);
            _control = default;

            return result;
        }

        /// <summary>
        /// Follows the same consume-once rules as ExecuteResultAsync, with no result.
        /// </summary>
        protected async Task ExecuteAsync(Func<T, Task> execute)
        {
            if (_control == null) throw new InvalidOperationException("Cannot reuse this Instance as Instance already consumed");
            if (execute == null) return;

            await execute(_control);
            _control = default;
        }

        /// <summary>
        /// Synchronous form of ExecuteResultAsync with the same consume-once rules.
        /// </summary>
        protected TResult ExecuteResult<TResult>(Func<T, TResult> execute)
        {
            if (_control == null) throw new InvalidOperationException("Cannot reuse this Instance as Instance already consumed");
            if (execute == null) return default(TResult);

            var result = execute(_control);
            _control = default;

            return result;
        }

        /// <summary>
        /// Synchronous form of ExecuteAsync with the same consume-once rules.
        /// </summary>
        protected void Execute(Action<T> execute)
        {
            if (_control == null) throw new InvalidOperationException("Cannot reuse this Instance as Instance already consumed");
            if (execute == null) return;

            execute(_control);
            _control = default;
        }
    }

    public class GridViewDataProvider
    {
        private Telerik.Windows.Controls.RadGridView _gridView = null;

        public GridViewDataProvider(Telerik.Windows.Controls.RadGridView gridView)
        {
            _gridView = gridView;
        }

        /// <summary>
        /// Returns the grid's Items view, or null when the grid was never set or is already used.
        /// </summary>
        public System.ComponentModel.ICollectionView GetGridViewInternalView()
        {
            var result = _gridView?.Items;
            _gridView = null;

            return result;
        }

        /// <summary>
        /// Clears the column's whole filter descriptor, then its distinct values, and adds each
        /// given value. A null or empty list leaves the column unfiltered. An unknown column name
        /// or a blank name does nothing, but the grid is still released.
        /// </summary>
        public void ApplyDistinctFilter(string columnUniqueName, List<string> distinctValues)
        {
            if (_gridView != null && !string.IsNullOrWhiteSpace(columnUniqueName))
            {
                var column = _gridView.Columns[columnUniqueName];
                if (column != null)
                {
                    var columnFilterDesc = column.ColumnFilterDescriptor;
                    if (columnFilterDesc != null)
                    {
                        columnFilterDesc.Clear();
                    }

                    if (columnFilterDesc != null && columnFilterDesc.DistinctFilter != null)
                    {
                        columnFilterDesc.DistinctFilter.Clear();
                        if (distinctValues != null && distinctValues.Any())
                        {
                            foreach (var value in distinctValues)
                            {
                                columnFilterDesc.DistinctFilter.AddDistinctValue(value);
                            }
                        }
                    }
                }
            }
            _gridView = null;
        }

        /// <summary>
        /// Resets the column's filter, then sets the first field filter to a case-insensitive
        /// Contains on searchText. The text is passed unchanged, including null.
        /// </summary>
        public void ApplyContainsFilter(string columnUniqueName, string searchText)
        {
            if (_gridView != null && !string.IsNullOrWhiteSpace(columnUniqueName))
            {
                var column = _gridView.Columns[columnUniqueName];
                if (column != null)
                {
                    var columnFilterDesc = column.ColumnFilterDescriptor;
                    if (columnFilterDesc != null)
                    {
                        columnFilterDesc.Clear();
                    }

                    if (columnFilterDesc != null && columnFilterDesc.FieldFilter != null)
                    {
                        columnFilterDesc.FieldFilter.Filter1.Operator = Telerik.Windows.Data.FilterOperator.Contains;
                        columnFilterDesc.FieldFilter.Filter1.Value = searchText;
                        columnFilterDesc.FieldFilter.Filter1.IsCaseSensitive = false;
                    }
                }
            }
            _gridView = null;
        }

        /// <summary>
        /// Works like ApplyContainsFilter but uses IsEqualTo, still case-insensitive.
        /// </summary>
        public void ApplyEqualToFilter(string columnUniqueName, string searchText)
        {
            if (_gridView != null && !string.IsNullOrWhiteSpace(columnUniqueName))
            {
                var column = _gridView.Columns[columnUniqueName];
                if (column != null)
                {
                    var columnFilterDesc = column.ColumnFilterDescriptor;
                    if (columnFilterDesc != null)
                    {
                        columnFilterDesc.Clear();
                    }

                    if (columnFilterDesc != null && columnFilterDesc.FieldFilter != null)
                    {
                        columnFilterDesc.FieldFilter.Filter1.Operator = Telerik.Windows.Data.FilterOperator.IsEqualTo;
                        columnFilterDesc.FieldFilter.Filter1.Value = searchText;
                        columnFilterDesc.FieldFilter.Filter1.IsCaseSensitive = false;
                    }
                }
            }
            _gridView = null;
        }

        /// <summary>
        /// Releases the grid even when it is null.
        /// </summary>
        public void CalculateAggregates()
        {
            _gridView?.CalculateAggregates();
            _gridView = null;
        }

        /// <summary>
        /// The subscription stays on the grid after this wrapper releases it, so the callback runs
        /// on every later reorder.
        /// </summary>
        public void AddHandlerForColumnOrderChange(Action<Dictionary<string, int>> onColumnOrderChanged)
        {
            if (_gridView != null)
            {
                _gridView.ColumnReordered += (s, e) =>
                {
                    var gridView = s as Telerik.Windows.Controls.RadGridView;
                    // Maps each column's UniqueName to its DisplayIndex. Nameless columns share
                    // the key "Unnamed Column", and a repeated name keeps its first column.
                    Dictionary<string, int> columnDisplayIndexByUniqueName = new Dictionary<string, int>();
                    // Now you can access the GridView properties and map the columns to their display indexes
                    foreach (var column in gridView.Columns)

                    {
                        int displayIndex = column.DisplayIndex;
                        var uniqueName = column.UniqueName != null ? column.UniqueName.ToString() : "Unnamed Column";

                        if (!columnDisplayIndexByUniqueName.ContainsKey(uniqueName))
                        {
                            columnDisplayIndexByUniqueName.Add(uniqueName, displayIndex);
                        }
                    }

                    // Use LINQ to sort the dictionary by display index
                    columnDisplayIndexByUniqueName = columnDisplayIndexByUniqueName
                        .OrderBy(x => x.Value)
                        .ToDictionary(x => x.Key, y => y.Value);

                    onColumnOrderChanged.Invoke(columnDisplayIndexByUniqueName);
                };
            }

            _gridView = null;
        }

        /// <summary>
        /// Sets DisplayIndex on each named column found in the map and ignores names the grid
        /// lacks. For example, {"Id":1,"Name":0} moves Name first when both columns exist.
        /// </summary>
        public void ReOrderGridColumns(Dictionary<string, int> displayIndexByUniqueName)
        {
            if (_gridView != null && displayIndexByUniqueName != null)
            {
                // Columns without a UniqueName are skipped. When names repeat, the first column is used.
                var columnDictionary = _gridView
                    .Columns
                    .Cast<Telerik.Windows.Controls.GridViewColumn>()
                    .Where(x => x.UniqueName != null)
                    .GroupBy(x => x.UniqueName)
                    .ToDictionary(g => g.Key, g => g.First());

                foreach (var item in displayIndexByUniqueName)
                {
                    if (columnDictionary.ContainsKey(item.Key))
                    {
                        columnDictionary[item.Key].DisplayIndex = item.Value;
                    }
                }
            }

            _gridView = null;
        }

        /// <summary>
        /// Starts the grid's new-row insert, then releases the grid.
        /// </summary>
        public void BeginInsert()
        {
            _gridView?.BeginInsert();
            _gridView = null;
        }
    }
}
