/*
 * Backs a WPF user control that only builds its XAML when created, with all layout and bindings
 * held in the markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Core.Application.Bootstrappers;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls.Base.ViewModel;
using EvraTo.Framework.Resource.Controls.Global.ViewModel;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for LedgerSearchVoucherDetailView.xaml
    /// </summary>
    public partial class LedgerSearchVoucherDetailView : UserControl
    {
        /// <summary>
        /// The public parameterless constructor lets both XAML and code create the control.
        /// </summary>
        public LedgerSearchVoucherDetailView()
        {
            // Builds the control's visual tree from its markup, so any code that touches named
            // elements must run after this call.
            this.InitializeComponent();
        }
    }
}
