// Stand-in for Infragistics' field sort: a field, its direction, and whether rows are grouped by it.
using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{
    public class FieldSortDescription
    {
        public FieldSortDescription(string fieldName, ListSortDirection direction, bool isGroupBy)
        {
            FieldName = fieldName;
            Direction = direction;
            IsGroupBy = isGroupBy;
        }

        public string FieldName { get; private set; }

        public ListSortDirection Direction { get; private set; }

        public bool IsGroupBy { get; private set; }
    }
}
