// Stand-in for Telerik UI for WPF's column filter descriptor: a column's distinct-value and field filters.
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    public class ColumnFilterDescriptor : IFilterDescriptor, IColumnFilterDescriptor
    {
        private readonly GridViewColumn _column;
        private int _suspendCount;
        private bool _changedWhileSuspended;

        public ColumnFilterDescriptor(GridViewColumn column)
        {
            _column = column;
            DistinctFilter = new DistinctValuesFilterDescriptor(this);
            FieldFilter = new FieldFilterDescriptor(this);
        }

        public GridViewColumn Column
        {
            get { return _column; }
        }

        public DistinctValuesFilterDescriptor DistinctFilter { get; }

        public FieldFilterDescriptor FieldFilter { get; }

        public bool IsActive
        {
            get { return DistinctFilter.IsActive || FieldFilter.IsActive; }
        }

        public void SuspendNotifications()
        {
            _suspendCount++;
        }

        public void ResumeNotifications()
        {
            if (_suspendCount == 0)
            {
                return;
            }

            _suspendCount--;
            if (_suspendCount == 0 && _changedWhileSuspended)
            {
                _changedWhileSuspended = false;
                _column.OnFilterChanged();
            }
        }

        /// <summary>
        /// Removes the distinct values and the field filter.
        /// </summary>
        public void Clear()
        {
            SuspendNotifications();
            DistinctFilter.Clear();
            FieldFilter.Filter1.Clear();
            ResumeNotifications();
        }

        public bool SatisfiesFilter(object item)
        {
            if (!IsActive)
            {
                return true;
            }

            object value = _column.GetCellValue(item);
            // Only Filter1 is tested here, whereas Telerik's column filter also tests Filter2,
            // joined to Filter1 by the field filter's LogicalOperator.
            return DistinctFilter.Satisfies(value) && FieldFilter.Filter1.Satisfies(value);
        }

        internal void OnChanged()
        {
            if (_suspendCount > 0)
            {
                _changedWhileSuspended = true;
                return;
            }

            _column.OnFilterChanged();
        }
    }
}
