/*
 * Code-behind for a WPF user control; its constructor only loads the control's XAML markup via
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.EntityFinance.View
{
    /// <summary>
    /// Interaction logic for EntityAwaitingJournalVoucherDetailsView.xaml
    /// </summary>
    public partial class EntityAwaitingJournalVoucherDetailsView : UserControl
    {
        public EntityAwaitingJournalVoucherDetailsView()
        {
            InitializeComponent();
        }
    }
}
