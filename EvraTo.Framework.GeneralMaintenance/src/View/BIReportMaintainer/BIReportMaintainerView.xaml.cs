/*
 * Code-behind for a WPF user control whose layout is built by the generated InitializeComponent
 * call.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GeneralMaintenance.View.BIReportMaintainer
{
    public partial class BIReportMaintainerView : UserControl
    {
        public BIReportMaintainerView()
        {
            this.InitializeComponent();
        }
    }
}
