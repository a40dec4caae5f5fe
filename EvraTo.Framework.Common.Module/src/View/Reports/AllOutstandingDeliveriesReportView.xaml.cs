/*
 * Code-behind that only loads its XAML markup, so every control, binding and style this view shows
 * is declared there.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    /// Interaction logic for AllOutstandingDeliveriesReportView.xaml
    /// </summary>
    public partial class AllOutstandingDeliveriesReportView : UserControl
    {
        public AllOutstandingDeliveriesReportView()
        {
            InitializeComponent();
        }
    }
}
