/*
 * Code-behind for the dialog that edits a landing item; it only loads the XAML layout at
 * construction.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.EditItem
{
    /// <summary>
    /// Interaction logic for EditLandingItemDialogView.xaml
    /// </summary>
    public partial class EditLandingItemDialogView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public EditLandingItemDialogView()
        {
            // Runs in the constructor so the XAML content exists before the view is shown.
            this.InitializeComponent();
        }

        #endregion
    }
}
