/*
 * Code-behind for the awaiting journal voucher detail control; it only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Dashboard.EntityP2P.View
{
    /// <summary>
    /// Interaction logic for EntityAwaitingJournalVoucherDetailsView.xaml
    /// </summary>
    public partial class EntityAwaitingJournalVoucherDetailsView : UserControl
    {
        public EntityAwaitingJournalVoucherDetailsView()
        {
            // The view keeps no logic of its own here.
            InitializeComponent();
        }
    }
}
