/*
 * Code-behind for a WPF user control with no logic beyond building its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for SparesTabView.xaml
    /// </summary>
    public partial class SparesTabView : UserControl
    {
        public SparesTabView()
        {
            // Builds the visual tree declared in the markup.
            InitializeComponent();
        }
    }
}
