/*
 * Code-behind for a WPF UserControl whose only work is loading its XAML layout through
 * InitializeComponent in the constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View
{
    /// <summary>
    /// Interaction logic for DatabaseReplicationStartView.xaml
    /// </summary>
    public partial class DatabaseReplicationStartView : UserControl
    {
        public DatabaseReplicationStartView()
        {
            InitializeComponent();
        }
    }
}
