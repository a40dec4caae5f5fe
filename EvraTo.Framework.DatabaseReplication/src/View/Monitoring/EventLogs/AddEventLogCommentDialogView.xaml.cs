/*
 * A WPF user control whose only behaviour in code is loading the layout from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.EventLogs
{
    /// <summary>
    /// Interaction logic for AddEventLogCommentDialogView.xaml
    /// </summary>
    public partial class AddEventLogCommentDialogView : UserControl
    {
        public AddEventLogCommentDialogView()
        {
            // Builds the elements declared in the XAML; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
