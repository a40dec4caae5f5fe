/*
 * Code-behind whose constructor only loads the view's XAML-defined layout through
 * InitializeComponent.
 */
namespace EvraTo.Framework.Ledger.View.Start.DataEntry
{
    public partial class ConsolidatedDataEntryTabView
    {
        public ConsolidatedDataEntryTabView()
        {
            InitializeComponent();
        }
    }
}
