/*
 * WPF UserControl code-behind; its constructor only calls InitializeComponent, which builds the
 * layout declared in matching XAML.
 */
namespace EvraTo.Framework.GeneralMaintenance.View.OfficeStakeholdersSetup
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for StakeholdersLogsTabView.xaml
    /// </summary>
    public partial class StakeholdersLogsTabView : UserControl
    {
        public StakeholdersLogsTabView()
        {
            this.InitializeComponent();
        }
    }
}
