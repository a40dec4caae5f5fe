/*
 * WPF user-control code-behind with no behaviour beyond loading its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Actions
{
    /// <summary>
    /// Interaction logic for HazoccActionDetailTabView.xaml
    /// </summary>
    public partial class HazoccActionDetailTabView : UserControl
    {
        public HazoccActionDetailTabView()
        {
            // Loads the XAML content; leaving it out leaves the control empty and its named fields
            // null.
            InitializeComponent();
        }
    }
}
