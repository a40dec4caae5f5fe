/*
 * WPF user control whose entire layout and content come from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    public partial class AuditTabView : UserControl
    {
		public AuditTabView()
		{
			InitializeComponent();
		}
    }
}
