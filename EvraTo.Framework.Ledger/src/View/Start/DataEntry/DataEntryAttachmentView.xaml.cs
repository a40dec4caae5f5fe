/*
 * Code-behind with no logic beyond InitializeComponent loading its XAML markup.
 */
namespace EvraTo.Framework.Ledger.View.Start.DataEntry
{
    public partial class DataEntryAttachmentView
    {
        public DataEntryAttachmentView()
        {
            InitializeComponent();
        }
    }
}
