/*
 * Code-behind for a WPF user control that adds no behavior of its own beyond loading its XAML
 * layout.
 */
namespace EvraTo.Framework.Ledger.View.Start.VesselGeneralLedgerConsolidated
{
    using System.Windows;
    using System.Windows.Controls;
    using GalaSoft.MvvmLight.Command;
    using global::EvraTo.Framework.Resource.Controls;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for CreateInterCompanyJournalEntryView.xaml
    /// </summary>
    public partial class CreateInterCompanyJournalEntryView : UserControl
    {
        public CreateInterCompanyJournalEntryView()
        {
            // Loads the XAML markup and connects its named elements, so any code using them must
            // run after this call.
            this.InitializeComponent();
        }
    }
}
