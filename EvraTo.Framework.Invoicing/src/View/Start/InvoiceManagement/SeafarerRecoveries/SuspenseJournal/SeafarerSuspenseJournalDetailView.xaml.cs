/*
 * Code-behind for a WPF UserControl whose only logic is a constructor that builds the control from
 * its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.SeafarerRecoveries.SuspenseJournal
{
    /// <summary>
    /// Interaction logic for SeafarerSuspenseJournalDetailView.xaml
    /// </summary>
    public partial class SeafarerSuspenseJournalDetailView : UserControl
    {
        public SeafarerSuspenseJournalDetailView()
        {
            // Creates the element tree declared in the XAML, so named elements exist only after
            // this call.
            InitializeComponent();
        }
    }
}
