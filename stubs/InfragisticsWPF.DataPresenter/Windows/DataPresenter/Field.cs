// Stand-in for Infragistics' field: a grid column over one data member.
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
    public class Field : FieldItem
    {
        public Field()
        {
        }

        public Field(string name, string label)
        {
            Name = name;
            Label = label;
        }

        public FieldLength Width { get; set; }

        public bool AllowResize { get; set; }

        public HorizontalAlignment HorizontalContentAlignment { get; set; }

        public Style CellValuePresenterStyle { get; set; }

        public string Format { get; set; }
    }
}
