/*
 * Code-behind for a WPF user control that only loads its XAML; the class holds no state or logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PreviousYearJournalLedger
{
    /// <summary>
    /// Interaction Logic for PreviousYearJournalLedgerTabView.xaml
    /// </summary>
    public partial class PreviousYearJournalLedgerTabView : UserControl
    {

        #region Constructors
        public PreviousYearJournalLedgerTabView()
        {
            // Generated from the XAML, this builds the child elements and wires any named fields
            // to them.
            this.InitializeComponent();
        }

        #endregion
    }
}
