/*
 * Code-behind for a WPF user control defined by its XAML, with no logic of its own beyond loading
 * that markup.
 */
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeView;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.VesselCashAccountOverview
{
    /// <summary>
    /// Interaction logic for VesselCashAccountOverviewSideView.xaml
    /// </summary>
    public partial class VesselCashAccountOverviewSideView : UserControl
    {
        #region Constructor
        public VesselCashAccountOverviewSideView()
        {
            // Builds the XAML-declared element tree, so constructor code that uses those elements
            // must come after it.
            InitializeComponent();
        }
        #endregion

    }
}
