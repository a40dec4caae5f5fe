using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.DatabaseHealthRecord
{
    public partial class DBHealthRecordView : UserControl
    {
        /// <summary>
        /// Initialize class instances here
        /// </summary>
        public DBHealthRecordView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired to ElementExporting in the XAML and called for each element the grid exports, so
        /// it must not alter values other than TextBlocks.
        /// </summary>
        private void GridViewDBHealthRecordList_ElementExporting(object sender, GridViewElementExportingEventArgs e)
        {
            // Export the text of text blocks instead of the controls
            if (e.Value != null && e.Value.GetType() == typeof(TextBlock))
            {
                // The type check is exact, so subclasses of TextBlock are exported unchanged.
                e.Value = (e.Value as TextBlock).Text;
            }
        }
    }
}
