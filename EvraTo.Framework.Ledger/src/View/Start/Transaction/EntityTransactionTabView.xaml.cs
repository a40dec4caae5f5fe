/*
 * Code-behind for a WPF user control whose constructor only builds the layout declared in the
 * paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.Transaction
{
    /// <summary>
    /// EntityTransactionTabView.xaml 的交互逻辑
    /// </summary>
    public partial class EntityTransactionTabView : UserControl
    {

        public EntityTransactionTabView()
        {
            // Must run first in the constructor, because it creates the elements the markup
            // declares.
            InitializeComponent();
        }

    }
}
