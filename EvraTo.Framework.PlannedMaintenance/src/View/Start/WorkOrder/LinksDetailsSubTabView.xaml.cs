/*
 * Code-behind for a WPF user control whose content is declared in XAML; construction only runs
 * InitializeComponent to build it.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder
{
    /// <summary>
    /// Interaction logic for LinksDetailsSubTabView.xaml
    /// </summary>
    public partial class LinksDetailsSubTabView : UserControl
    {
        public LinksDetailsSubTabView()
        {
            InitializeComponent();
        }
    }
}
