/*
 * WPF user control holding no logic of its own beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.NewRecordHistory
{
    public partial class NewRecordHistoryView : UserControl
    {
        public NewRecordHistoryView()
        {
            InitializeComponent();
        }
    }
}
