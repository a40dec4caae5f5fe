/*
 * Code-behind of a WPF user control whose only work is loading the layout declared in its XAML
 * file.
 */
#region Namespace Directives

using EvraTo.Framework.Common.Core;
using EvraTo.Framework.Resource.Views;
using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddGoodsReceipt
{
    #region Code

    /// <summary>
    /// Summary description for AddGoodsReceiptSummaryWizardStepView.
    /// </summary>
    public partial class AddGoodsReceiptSummaryWizardStepView : UserControl
    {
        #region Constructors and Destructors

        public AddGoodsReceiptSummaryWizardStepView()
        {
            // Generated from the XAML for this partial class; the elements named in the markup
            // exist only after it runs.
            this.InitializeComponent();
        }

        #endregion
    }

    #endregion
}
