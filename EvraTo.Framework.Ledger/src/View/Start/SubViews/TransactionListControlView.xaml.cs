/*
 * Backs a WPF user control that only loads its XAML at construction, so its content, layout and
 * data bindings all live in the markup.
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
    /// Interaction logic for TransactionListControlView.xaml
    /// </summary>
    public partial class TransactionListControlView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TransactionListControlView()
        {
            // Keep this first in the constructor so named elements exist before any later code
            // uses them.
            this.InitializeComponent();
        }
    }
}
