/*
 * Code-behind for a WPF user control whose constructor just loads the XAML markup, where the whole
 * view is defined.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.LandingFormDetails
{
    /// <summary>
    /// Interaction logic for LandingFormAuditLogTabView.xaml
    /// </summary>
    public partial class LandingFormAuditLogTabView : UserControl
    {
        public LandingFormAuditLogTabView()
        {
            this.InitializeComponent();
        }
    }
}
