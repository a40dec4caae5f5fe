/*
 * Code-behind for the add or edit failed-record rules view. Its constructor only calls
 * InitializeComponent to build the markup-defined content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.FailedRecord.Rules
{
    /// <summary>
    /// Interaction logic for AddEditFailedRecordRulesView.xaml
    /// </summary>
    public partial class AddEditFailedRecordRulesView : UserControl
    {
        public AddEditFailedRecordRulesView()
        {
            InitializeComponent();
        }
    }
}
