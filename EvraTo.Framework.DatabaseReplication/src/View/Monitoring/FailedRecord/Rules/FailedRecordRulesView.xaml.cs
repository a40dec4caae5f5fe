/*
 * A WPF user control whose code holds only the constructor that loads its XAML content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.FailedRecord.Rules
{
    /// <summary>
    /// Interaction logic for FailedRecordRulesView.xaml
    /// </summary>
    public partial class FailedRecordRulesView : UserControl
    {
        public FailedRecordRulesView()
        {
            // Builds the declared elements; code touching named elements must follow this call.
            InitializeComponent();
        }
    }
}
