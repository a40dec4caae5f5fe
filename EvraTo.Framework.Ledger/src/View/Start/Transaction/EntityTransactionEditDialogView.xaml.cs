/*
 * Code-behind for a WPF user control that adds no behaviour beyond its XAML-declared layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.Transaction
{
    /// <summary>
    /// EntityTransactionEditDialogView.xaml 的交互逻辑
    /// </summary>
    public partial class EntityTransactionEditDialogView : UserControl
    {
        public EntityTransactionEditDialogView()
        {
            // Builds the XAML-declared element tree; named elements stay null until this call
            // runs.
            this.InitializeComponent();
        }
    }
}
