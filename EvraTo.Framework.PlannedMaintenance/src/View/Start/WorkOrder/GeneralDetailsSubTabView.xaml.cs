/*
 * Code-behind for a WPF user control whose layout lives in its XAML; the constructor only builds
 * that markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder
{
    /// <summary>
    /// Interaction logic for GeneralDetailsSubTabView.xaml
    /// </summary>
    public partial class GeneralDetailsSubTabView : UserControl
    {
        public GeneralDetailsSubTabView()
        {
            InitializeComponent();
        }
    }
}
