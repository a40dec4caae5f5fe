/*
 * Code-behind for a user control with no logic of its own; its layout and any bindings come from
 * the XAML loaded in the constructor.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Common;

namespace EvraTo.Framework.Common.Module.View.PostFixtureARInvoiceDetails
{
    /// <summary>
    /// Interaction logic for PFARInvoiceMemoTabView.xaml
    /// </summary>
    public partial class PFARInvoiceMemoTabView : UserControl
    {
        public PFARInvoiceMemoTabView()
        {
            #region In Built Methods

            // Loads the paired XAML so its elements exist when the control is shown.
            this.InitializeComponent();

            #endregion
        }
    }
}
