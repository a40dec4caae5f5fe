/*
 * Code-behind for a WPF user control whose whole layout comes from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.EventDetails
{
    /// <summary>
    /// Interaction logic for EventDetailOverviewSubTabView.xaml
    /// </summary>
    public partial class EventDetailOverviewSubTabView : UserControl
    {
        public EventDetailOverviewSubTabView()
        {
            // Loads the matching XAML markup; this must run before any named element is used.
            InitializeComponent();
        }

        
    }
}
