/*
 * WPF user control defined entirely in XAML; the constructor only loads that markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Overview
{
    /// <summary>
    /// Interaction logic for CostApprovalOverviewDetail.xaml
    /// </summary>
    public partial class CostApprovalOverviewDetail : UserControl
    {
        public CostApprovalOverviewDetail()
        {
            // Without this call the control shows no content.
            this.InitializeComponent();
        }
    }
}
