/*
 * Code-behind for a WPF user control whose only code loads its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Insurance.View.Start.Logs
{
    /// <summary>
    /// Interaction logic for InsuranceAuditLogTabView.xaml
    /// </summary>
    public partial class InsuranceAuditLogTabView : UserControl
    {
        public InsuranceAuditLogTabView()
        {
            // Builds the controls declared in the markup.
            InitializeComponent();
        }
    }
}
