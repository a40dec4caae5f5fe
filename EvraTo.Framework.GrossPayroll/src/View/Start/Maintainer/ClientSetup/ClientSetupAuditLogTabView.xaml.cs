/*
 * Code-behind for a WPF user control whose layout comes entirely from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.ClientSetup
{
    /// <summary>
    /// Interaction logic for ClientSetupAuditLogTabView.xaml
    /// </summary>
    public partial class ClientSetupAuditLogTabView : UserControl
    {
        public ClientSetupAuditLogTabView()
        {
            // Loads the markup, so it must run before any use of named elements.
            InitializeComponent();
        }
    }
}
