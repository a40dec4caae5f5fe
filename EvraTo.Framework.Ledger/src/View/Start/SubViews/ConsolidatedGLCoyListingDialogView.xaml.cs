/*
 * Defines a WPF user control with no logic in code; everything it shows is declared in its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Ledger.ViewModel.Start;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for ConsolidatedGLCoyListingDialogView.xaml
    /// </summary>
    public partial class ConsolidatedGLCoyListingDialogView : UserControl
    {
        #region Constructor

        public ConsolidatedGLCoyListingDialogView()
        {
            // Must run first so that any elements named in the markup exist before they are used.
            InitializeComponent();
        }
        #endregion
    }
}
