/*
 * Code-behind for a WPF user control that does nothing beyond loading its XAML markup through
 * InitializeComponent in its constructor.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.AuditLog
{
    /// <summary>
    /// Interaction logic for GrossPayrollExtraCrewAuditLogView_MV.xaml
    /// </summary>
    public partial class GrossPayrollExtraCrewAuditLogView_MV : UserControl
    {
        public GrossPayrollExtraCrewAuditLogView_MV()
        {
            InitializeComponent();
        }
    }
}
