/*
 * Code-behind for a WPF user control whose layout lives in its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    ///     Interaction logic for OrderAccrualsReportView.xaml
    /// </summary>
    public partial class OrderAccrualsReportView : UserControl
    {
        public OrderAccrualsReportView()
        {
            // InitializeComponent loads the markup and builds the control's elements; without it
            // the control shows nothing.
            this.InitializeComponent();
        }
    }
}
