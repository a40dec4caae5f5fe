/*
 * Code-behind for the re-flag-for-next-export dialog. Its constructor only loads the
 * markup-defined content through InitializeComponent and adds no further logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.FailedRecord
{
    /// <summary>
    /// Interaction logic for ReFlagForNextExportDialogView.xaml
    /// </summary>
    public partial class ReFlagForNextExportDialogView : UserControl
    {
        public ReFlagForNextExportDialogView()
        {
            InitializeComponent();
        }
    }
}
