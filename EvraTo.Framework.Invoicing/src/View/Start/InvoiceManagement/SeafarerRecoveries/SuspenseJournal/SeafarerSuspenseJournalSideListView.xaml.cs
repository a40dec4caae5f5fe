/*
 * Code-behind for a WPF UserControl; all of its layout and bindings come from markup, loaded by
 * the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.SeafarerRecoveries.SuspenseJournal
{
    /// <summary>
    /// Interaction logic for SeafarerSuspenseJournalSideListView.xaml
    /// </summary>
    public partial class SeafarerSuspenseJournalSideListView : UserControl
    {
        public SeafarerSuspenseJournalSideListView()
        {
            // Parses the companion XAML and attaches its elements to this control; skipping it
            // leaves the control empty.
            InitializeComponent();
        }
    }
}
