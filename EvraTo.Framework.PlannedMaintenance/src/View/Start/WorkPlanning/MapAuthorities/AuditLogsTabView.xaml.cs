/*
 * WPF user control code-behind whose constructor just builds the control from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.MapAuthorities
{

    public partial class AuditLogsTabView : UserControl
	{
		public AuditLogsTabView()
		{
            this.InitializeComponent();
        }
    }
}
