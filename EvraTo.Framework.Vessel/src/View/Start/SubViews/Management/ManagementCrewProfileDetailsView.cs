/*
 * WPF code-behind for a user control; its content is declared in XAML and loaded here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Management
{
    /// <summary>
    /// Interaction logic for ManagementCrewProfileDetailsView.xaml
    /// </summary>
    public partial class ManagementCrewProfileDetailsView : UserControl
    {
        public ManagementCrewProfileDetailsView()
        {
            // Creates the markup's elements; code added to the constructor must come after this
            // call.
            InitializeComponent();
        }
    }
}
