/*
 * A WPF user control whose code-behind adds no behaviour of its own; all layout and bindings come
 * from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewFreightOrder
{
    public partial class FreightOrderFreightDetailsTabView : UserControl
    {
        public FreightOrderFreightDetailsTabView()
        {
            // This builds the visual tree described in the markup.
            InitializeComponent();
        }
    }
}
