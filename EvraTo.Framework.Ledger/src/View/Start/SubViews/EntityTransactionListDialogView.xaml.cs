/*
 * WPF user-control code-behind whose only work is loading its layout from XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for EntityTransactionListDialogView.xaml.
    /// </summary>
    public partial class EntityTransactionListDialogView : UserControl
    {
        public EntityTransactionListDialogView()
        {
            // Must run before any code touches elements defined in the markup.
            this.InitializeComponent();
        }
    }
}
