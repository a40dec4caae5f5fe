/*
 * Code-behind for the attachments tab of the landing-form confirmation; its only logic builds the
 * XAML-defined content at construction.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.ConfirmLandingForm
{
    /// <summary>
    ///     Interaction logic for ConfirmLandingFormAttachmentsTabView.xaml
    /// </summary>
    public partial class ConfirmLandingFormAttachmentsTabView : UserControl
    {
        #region Constructor

        /// <summary>
        ///     Constructor.
        /// </summary>
        public ConfirmLandingFormAttachmentsTabView()
        {
            // Creates the controls declared in the XAML, so named elements exist only after this
            // call.
            InitializeComponent();
        }

        #endregion
    }
}
