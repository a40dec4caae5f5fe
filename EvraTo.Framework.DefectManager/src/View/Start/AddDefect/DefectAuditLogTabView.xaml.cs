/*
 * Code-behind for a WPF tab control whose whole interface is declared in the matching XAML file.
 */
namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DefectAuditLogTabView.xaml
    /// </summary>
    public partial class DefectAuditLogTabView : UserControl
    {
        public DefectAuditLogTabView()
        {
            // Builds the element tree from XAML; without this call the tab would render empty.
            this.InitializeComponent();
        }
    }
}
