/*
 * A WPF user control whose code-behind adds no logic beyond loading its XAML-declared content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewFreightOrder
{
    public partial class FreightOrderDeliveryTabView : UserControl
    {
        public FreightOrderDeliveryTabView()
        {
            // InitializeComponent is generated from the paired XAML file and must run before any
            // named element is used.
            InitializeComponent();
        }
    }
}
