/*
 * Code-behind for a WPF user control holding only a constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.EventDetails
{
    /// <summary>
    /// Interaction logic for EventDetailsTabView.xaml
    /// </summary>
    public partial class EventDetailsTabView : UserControl
    {
        public EventDetailsTabView()
        {
            // Builds the content declared in the paired XAML so its named elements can be used.
            InitializeComponent();
        }

        
    }
}
