/*
 * Its constructor only builds the control's visual tree from its XAML markup; no state or event
 * handlers live here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Crew
{
    /// <summary>
    /// Interaction logic for CrewPersonalDetailsNavigationView.xaml
    /// </summary>
    public partial class CrewPersonalDetailsNavigationView : UserControl
    {
        public CrewPersonalDetailsNavigationView()
        {
            InitializeComponent();
        }
    }
}
