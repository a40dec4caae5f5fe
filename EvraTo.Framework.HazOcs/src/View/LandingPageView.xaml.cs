/*
 * WPF user control code-behind that only loads its XAML layout, with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.HazOcs.View
{
    /// <summary>
    /// Interaction logic for LandingPageView.xaml
    /// </summary>
    public partial class LandingPageView : UserControl
    {
        public LandingPageView()
        {
            // Builds the XAML-declared element tree; without it the control shows nothing.
            InitializeComponent();
        }
    }
}
