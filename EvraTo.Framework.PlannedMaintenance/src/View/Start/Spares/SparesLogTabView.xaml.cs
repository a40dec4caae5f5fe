/*
 * Code-behind for a WPF user control whose constructor only loads the layout defined in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for SparesLogTabView.xaml
    /// </summary>
    public partial class SparesLogTabView : UserControl
    {
        public SparesLogTabView()
        {
            InitializeComponent();
        }
    }
}
