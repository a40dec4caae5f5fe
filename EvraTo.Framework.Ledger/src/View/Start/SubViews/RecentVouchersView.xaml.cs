/*
 * WPF user control with no code-behind logic beyond building its XAML content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    public partial class RecentVouchersView : UserControl
    {
        public RecentVouchersView()
        {
            InitializeComponent();
        }
    }
}
