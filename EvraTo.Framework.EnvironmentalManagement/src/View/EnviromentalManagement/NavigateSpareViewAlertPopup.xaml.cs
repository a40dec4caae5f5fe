/*
 * WPF user control whose whole appearance comes from its XAML markup, with nothing added in code.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement
{
    /// <summary>
    /// Interaction logic for NavigateSpareViewAlertPopup.xaml
    /// </summary>
    public partial class NavigateSpareViewAlertPopup : UserControl
    {
        public NavigateSpareViewAlertPopup()
        {
            // Parses the XAML into this instance, so without this call the control renders
            // nothing.
            InitializeComponent();
        }
    }
}
