/*
 * WPF user control whose content comes entirely from its paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Findings
{
    /// <summary>
    /// Interaction logic for FindingActionsTabView.xaml
    /// </summary>
    public partial class FindingActionsTabView : UserControl
    {
        public FindingActionsTabView()
        {
            // Loads the XAML-defined content; without this call the control renders empty.
            this.InitializeComponent();
        }
    }
}
