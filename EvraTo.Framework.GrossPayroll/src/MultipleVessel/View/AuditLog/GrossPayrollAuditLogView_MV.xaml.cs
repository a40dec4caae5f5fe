/*
 * Code-behind for a WPF user control whose only work is loading its XAML markup through
 * InitializeComponent when constructed.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.AuditLog
{
    /// <summary>
    /// Interaction logic for GrossPayrollAuditLogView_MV.xaml
    /// </summary>
    public partial class GrossPayrollAuditLogView_MV : UserControl
    {
        public GrossPayrollAuditLogView_MV()
        {
            InitializeComponent();
        }
    }
}
