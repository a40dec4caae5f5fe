/*
 * Code-behind for a dialog user control whose layout and behavior come entirely from its XAML; the
 * constructor only loads that markup.
 */
using System.Windows;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Component.LandingBasket
{
    /// <summary>
    /// Interaction logic for AddComponentToLandingBasketDialogView.xaml
    /// </summary>
    public partial class AddComponentToLandingBasketDialogView : System.Windows.Controls.UserControl
    {
        public AddComponentToLandingBasketDialogView()
        {
            // Named XAML elements are only available after this call.
            InitializeComponent();
        }
    }
}
