// Stand-in for Infragistics' field layout entry: a field or a group of fields.
namespace Infragistics.Windows.DataPresenter
{
    public abstract class FieldItem
    {
        public string Name { get; set; }

        public object Label { get; set; }
    }
}
