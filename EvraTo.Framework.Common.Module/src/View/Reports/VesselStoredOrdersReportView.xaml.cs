/*
 * Builds the control's content from its XAML at construction, with no code-side state or event
 * handling.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    /// Interaction logic for VesselStoredOrdersReportView.xaml
    /// </summary>
    public partial class VesselStoredOrdersReportView : UserControl
    {
        public VesselStoredOrdersReportView()
        {
            InitializeComponent();
        }
    }
}
