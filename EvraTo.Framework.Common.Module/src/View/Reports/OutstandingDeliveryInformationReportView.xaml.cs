/*
 * Code-behind for a WPF user control whose layout is defined in XAML, with no extra behaviour
 * here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    ///     Interaction logic for OutstandingDeliveryInformationReportView.xaml
    /// </summary>
    public partial class OutstandingDeliveryInformationReportView : UserControl
    {
        public OutstandingDeliveryInformationReportView()
        {
            // This loads the control's XAML and creates its elements; named elements stay null
            // until it runs.
            this.InitializeComponent();
        }
    }
}
