/*
 * Code-behind for a WPF user control; it does nothing beyond loading its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.SpecialUtilities
{
    public partial class BackupDatabaseView : UserControl
    {
        public BackupDatabaseView()
        {
            InitializeComponent();
        }
    }
}
