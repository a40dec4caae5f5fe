using System.Collections.ObjectModel;
using System.Windows;
using EvraTo.Framework.Resource.Controls;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace EvraTo.Framework.EnvironmentalManagement.Controls
{
    /// <summary>
    /// The discharge screens' drop-down grid: the control library's drop-down grid under the name
    /// these views use, drawn with the library's template.
    /// </summary>
    public class DropDownGridControl : VDropDownGridControl
    {
        static DropDownGridControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DropDownGridControl), new FrameworkPropertyMetadata(typeof(VDropDownGridControl)));
        }

        /// <summary>
        /// Columns of the drop-down grid, under the name some views give them.
        /// </summary>
        public ObservableCollection<GridViewColumn> GridViewColumns
        {
            get { return Columns; }
        }
    }
}
