/*
 * Code-behind for a user control with no behaviour of its own; everything it displays is declared
 * in the XAML the constructor loads.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PostFixtureARInvoiceDetails
{
    /// <summary>
    /// Interaction logic for PFARInvoiceRechargeRecoveryView.xaml
    /// </summary>
    public partial class PFARInvoiceRechargeRecoveryView : UserControl
    {
        public PFARInvoiceRechargeRecoveryView()
        {
            #region In Built Methods

            // Creates the elements declared in the paired XAML; without this call the control
            // stays empty.
            this.InitializeComponent();

            #endregion
        }
    }
}
