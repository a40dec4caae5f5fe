/*
 * Code-behind for a WPF user control whose content is defined wholly in its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.Prepayment
{
    /// <summary>
    /// Generated Prepayment Main view.
    /// </summary>
    public partial class PrepaymentsDialogView : UserControl
    {
        #region [Constructors]
        public PrepaymentsDialogView()
        {
            // Must run first in the constructor so that the elements defined in the markup exist.
            InitializeComponent();
        }
        #endregion

    }

}
