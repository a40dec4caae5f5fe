/*
 * WPF user control code-behind whose constructor only loads its XAML markup through
 * InitializeComponent, adding no further logic of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View
{
    /// <summary>
    /// Interaction logic for GuaranteeClaimApprovalDetailView.xaml
    /// /// </summary>
    public partial class GuaranteeClaimApprovalDetailView : UserControl
    {
        public GuaranteeClaimApprovalDetailView()
        {
            InitializeComponent();
        }
    }
}
