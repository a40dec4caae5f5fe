/*
 * WPF user control code-behind that adds no logic beyond loading its XAML layout.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common;



namespace EvraTo.Framework.Insurance.View.Start.InsuranceMaintainer
{    
    public partial class InsuranceMaintainerAuditLogsTabView : UserControl
    {
        public InsuranceMaintainerAuditLogsTabView()
        {
            // Builds the XAML-declared content; without this call the control shows nothing.
            InitializeComponent ();            
        }
    }
}
