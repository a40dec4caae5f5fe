/*
 * Code-behind for a WPF user control whose content is declared entirely in the paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for EntityTransactionListControlView.xaml.
    /// </summary>
    public partial class EntityTransactionListControlView : UserControl
    {
        public EntityTransactionListControlView()
        {
            // Loads that XAML into this instance.
            this.InitializeComponent();
        }
    }
}
