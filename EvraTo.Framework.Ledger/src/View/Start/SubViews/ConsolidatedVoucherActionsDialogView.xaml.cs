/*
 * Backs a WPF user control whose visual tree is declared in XAML; the class only constructs itself
 * and loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Ledger.ViewModel.Start;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for ConsolidatedVoucherActionsDialogView.xaml
    /// </summary>
    public partial class ConsolidatedVoucherActionsDialogView : UserControl
    {
        #region Constructor

        public ConsolidatedVoucherActionsDialogView()
        {
            // Applies the XAML content to this instance; omitting it would leave an empty control.
            InitializeComponent();
        }
        #endregion
    }
}
