/*
 * WPF user control code-behind; everything the control shows comes from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    ///     Interaction logic for OutstandingOrderByAccountReportView.xaml
    /// </summary>
    public partial class OutstandingOrderByAccountReportView : UserControl
    {
        public OutstandingOrderByAccountReportView()
        {
            // This builds the control from its markup, and any logic added to the constructor
            // belongs after it.
            this.InitializeComponent();
        }
    }
}
