/*
 * Code-behind for a WPF user control that has no behaviour beyond constructing the content
 * declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.VesDeliveryFeedback
{
    /// <summary>
    /// Interaction logic for SupplierVesselDeliveryFeedbackNavigationView.xaml
    /// </summary>
    public partial class SupplierVesselDeliveryFeedbackNavigationView : UserControl
    {        
        public SupplierVesselDeliveryFeedbackNavigationView()
        {
            // Named XAML elements are only assigned by this call, so they are null before it.
            this.InitializeComponent();
        }
    }
}
