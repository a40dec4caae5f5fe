/*
 * WPF user control code-behind whose only work is loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    ///     Interaction logic for OrderDetailsReportView.xaml
    /// </summary>
    public partial class OrderDetailsReportView : UserControl
    {
        public OrderDetailsReportView()
        {
            // This builds the element tree from the XAML; skipping it leaves the control empty.
            this.InitializeComponent();
        }
    }
}
