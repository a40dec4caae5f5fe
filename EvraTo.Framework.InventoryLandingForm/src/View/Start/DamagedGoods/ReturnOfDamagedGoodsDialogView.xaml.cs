/*
 * Code-behind for the damaged-goods return dialog; constructing it loads the dialog's XAML layout
 * and nothing more.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.DamagedGoods
{
    /// <summary>
    /// Interaction logic for ReturnOfDamagedGoodsDialogView.xaml
    /// </summary>
    public partial class ReturnOfDamagedGoodsDialogView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public ReturnOfDamagedGoodsDialogView()
        {
            // Runs in the constructor so the XAML content exists before the view is shown.
            this.InitializeComponent();
        }

        #endregion
    }
}
