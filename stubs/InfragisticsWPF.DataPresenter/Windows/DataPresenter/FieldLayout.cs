// Stand-in for Infragistics' field layout: the fields, groups and sorts of a grid.
using System.Collections.ObjectModel;

namespace Infragistics.Windows.DataPresenter
{
    public class FieldLayout
    {
        private readonly Collection<Field> _fields = new Collection<Field>();
        private readonly Collection<FieldSortDescription> _sortedFields = new Collection<FieldSortDescription>();
        private readonly Collection<FieldItem> _fieldItems = new Collection<FieldItem>();

        public Collection<Field> Fields
        {
            get { return _fields; }
        }

        public Collection<FieldSortDescription> SortedFields
        {
            get { return _sortedFields; }
        }

        public Collection<FieldItem> FieldItems
        {
            get { return _fieldItems; }
        }
    }
}
