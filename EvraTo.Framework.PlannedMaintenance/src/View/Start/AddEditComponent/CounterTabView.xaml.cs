/*
 * Code-behind for a WPF user control; its constructor loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    public partial class CounterTabView : UserControl
    {
        public CounterTabView()
        {
            // InitializeComponent builds the control from its markup; without it the view stays
            // empty.
            InitializeComponent();
        }
    }
}
