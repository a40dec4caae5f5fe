/*
 * Constructor just runs InitializeComponent, so all content comes from markup.
 */
namespace EvraTo.Framework.Ledger.View.Start.DataEntry
{
    public partial class DataEntrySummaryView
    {
        public DataEntrySummaryView()
        {
            InitializeComponent();
        }
    }
}
