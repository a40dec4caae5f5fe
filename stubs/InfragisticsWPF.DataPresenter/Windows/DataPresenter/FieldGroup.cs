// Stand-in for Infragistics' field group: fields under one header.
using System.Collections.ObjectModel;

namespace Infragistics.Windows.DataPresenter
{
    public class FieldGroup : FieldItem
    {
        private readonly Collection<FieldItem> _children = new Collection<FieldItem>();

        public Collection<FieldItem> Children
        {
            get { return _children; }
        }
    }
}
