/*
 * Code-behind for a WPF user control; its only behaviour is the constructor building the layout
 * declared in the matching XAML.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.View.Start.MobilisationOverview
{
    /// <summary>
    /// Interaction logic for CrewApprovedAcceptanceView.xaml
    /// </summary>
    public partial class CrewApprovedAcceptanceView : UserControl
    {
        public CrewApprovedAcceptanceView()
        {
            InitializeComponent();
        }
    }
}
