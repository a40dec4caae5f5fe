/*
 * Constructor-only code-behind; InitializeComponent builds the controls declared in the markup.
 */
namespace EvraTo.Framework.Ledger.View.Start.DataEntry
{
    public partial class DataEntryAdditionalDetailsView
    {
        public DataEntryAdditionalDetailsView()
        {
            InitializeComponent();
        }
    }
}
