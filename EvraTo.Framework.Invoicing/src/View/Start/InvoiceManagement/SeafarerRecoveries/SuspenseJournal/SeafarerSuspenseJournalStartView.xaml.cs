/*
 * Code-behind for a WPF UserControl that holds no state or handlers and only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.SeafarerRecoveries.SuspenseJournal
{
    /// <summary>
    /// Interaction logic for SeafarerSuspenseJournalStartView.xaml
    /// </summary>
    public partial class SeafarerSuspenseJournalStartView : UserControl
    {
        public SeafarerSuspenseJournalStartView()
        {
            // Builds the visual content declared in the matching XAML file for this instance.
            InitializeComponent();
        }
    }
}
