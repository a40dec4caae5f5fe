/*
 * Backs a WPF dialog user control; everything it shows and binds is declared in XAML, and the code
 * only builds that markup.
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
    /// Interaction logic for TransactionListDialogView.xaml
    /// </summary>
    public partial class TransactionListDialogView : UserControl
    {
        public TransactionListDialogView()
        {
            // Creates the elements declared in the markup and connects any named ones to their
            // fields.
            this.InitializeComponent();
        }
    }
}
