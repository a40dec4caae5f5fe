/*
 * A WPF user control defined by its XAML, whose class adds nothing beyond the usual constructor
 * call.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PurchaseOrderTrackers
{
    /// <summary>
    /// Interaction logic for AuthorisationOrderTrackingView.xaml
    /// </summary>
    public partial class AuthorisationOrderTrackingView : UserControl
    {
        public AuthorisationOrderTrackingView()
        {
            // Loads the XAML content; the control's named elements exist only after this call.
            InitializeComponent();
        }
    }
}
