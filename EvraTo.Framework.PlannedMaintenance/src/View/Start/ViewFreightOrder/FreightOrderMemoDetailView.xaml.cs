/*
 * A WPF user control whose code-behind adds no logic beyond loading its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewFreightOrder
{
    public partial class FreightOrderMemoDetailView : UserControl
    {
        public FreightOrderMemoDetailView()
        {
            // This creates and wires the markup's elements into this control.
            InitializeComponent();
        }
    }
}
