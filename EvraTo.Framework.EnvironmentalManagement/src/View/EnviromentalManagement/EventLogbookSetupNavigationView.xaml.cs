/*
 * WPF user control whose content is defined wholly in its XAML markup, with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement
{
    /// <summary>
    /// Interaction logic for EventLogbookSetupNavigationView.xaml
    /// </summary>
    public partial class EventLogbookSetupNavigationView : UserControl
    {
        public EventLogbookSetupNavigationView()
        {
            // Loads the XAML markup and builds the visual tree, so without it the control stays
            // empty.
            InitializeComponent();
        }
    }
}
