/*
 * Code-behind for the audit log dialog view. It only loads its XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WeeklyMinutes.View.Start.WeeklyMinutes
{
    /// <summary>
    /// WeeklyMinutesAuditLogsDialogView.xaml の相互作用ロジック
    /// </summary>
    public partial class WeeklyMinutesAuditLogsDialogView : UserControl
    {
        public WeeklyMinutesAuditLogsDialogView()
        {
            InitializeComponent();
        }
    }
}
