/*
 * Code-behind for a WPF user control; its constructor only loads the XAML markup, which holds all
 * the view's content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.LandingFormDetails
{
    /// <summary>
    /// Interaction logic for LandingFormAttachmentsTabView.xaml
    /// </summary>
    public partial class LandingFormAttachmentsTabView : UserControl
    {
        public LandingFormAttachmentsTabView()
        {
            this.InitializeComponent();
        }
    }
}
