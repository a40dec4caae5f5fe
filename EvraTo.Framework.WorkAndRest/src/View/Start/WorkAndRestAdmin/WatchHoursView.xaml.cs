/*
 * WPF user control code-behind; the constructor only loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for WatchHoursView.xaml
    /// </summary>
    public partial class WatchHoursView : UserControl
    {
        public WatchHoursView()
        {
            // Builds the child elements from the XAML; without this call the control shows
            // nothing.
            InitializeComponent();
        }
    }
}
