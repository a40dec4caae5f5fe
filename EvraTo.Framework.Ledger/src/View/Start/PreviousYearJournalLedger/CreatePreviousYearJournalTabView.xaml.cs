/*
 * Code-behind for a WPF user control; all of its visual content comes from the paired XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PreviousYearJournalLedger
{
    /// <summary>
    /// Interaction Logic for CreatePreviousYearJournalTabView.xaml
    /// </summary>
    public partial class CreatePreviousYearJournalTabView : UserControl
    {

        #region Constructor

        public CreatePreviousYearJournalTabView()
        {
            // Loads and connects the compiled markup; without this call the control shows nothing.
            InitializeComponent();
        }

        #endregion

    }
}
