/*
 * Partial WPF user control whose code-behind only initializes its markup-defined content.
 */
#region Namespace Directives

using EvraTo.Framework.Common.Core;
using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddGoodsReceipt
{
    #region Code

    /// <summary>
    /// Summary description for AddGoodsReceiptWizardView.
    /// </summary>
    public partial class AddGoodsReceiptWizardView : UserControl
    {
        #region Constructors and Destructors

        public AddGoodsReceiptWizardView()
        {
            // Any code added to this constructor that touches markup elements must come after this
            // call, which creates them.
            this.InitializeComponent();
        }

        #endregion
    }

    #endregion
}
