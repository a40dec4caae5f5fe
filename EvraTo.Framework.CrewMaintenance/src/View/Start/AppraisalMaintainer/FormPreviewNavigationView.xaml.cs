/*
 * Code-behind for a WPF user control that only builds its XAML-declared content when constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.CrewMaintenance.View.Start.AppraisalMaintainer
{
    /// <summary>
    /// Interaction logic for FormPreviewNavigationView.xaml
    /// </summary>
    public partial class FormPreviewNavigationView : UserControl
    {
        public FormPreviewNavigationView()
        {
            // Loads the matching markup; skipping it leaves the control blank.
            this.InitializeComponent();
        }
    }
}
