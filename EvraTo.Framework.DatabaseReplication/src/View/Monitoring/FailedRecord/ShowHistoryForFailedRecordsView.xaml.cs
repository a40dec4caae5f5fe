/*
 * Code-behind for the failed-record history view. It holds no logic of its own, and its
 * constructor only calls InitializeComponent to load the markup-defined content.
 */
using System.Windows.Controls;
using EvraTo.Framework.DatabaseReplication.Data;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.FailedRecord
{
    /// <summary>
    /// Interaction logic for ShowHistoryForFailedRecordsView.xaml
    /// </summary>
    public partial class ShowHistoryForFailedRecordsView : UserControl
    {
        public ShowHistoryForFailedRecordsView()
        {
            InitializeComponent();
        }
    }
}
