/*
 * WPF code-behind for a user control; all visible content and behaviour come from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Management
{
    /// <summary>
    /// Interaction logic for ManageFleetNavigationView.xaml
    /// </summary>
    public partial class ManageFleetNavigationView : UserControl
    {
        public ManageFleetNavigationView()
        {
            // Builds the element tree from the markup, so this call must stay first in the
            // constructor.
            InitializeComponent();
        }
    }
}
