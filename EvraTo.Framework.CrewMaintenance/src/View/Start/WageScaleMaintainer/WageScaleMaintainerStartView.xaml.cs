/*
 * Code-behind for a WPF user control whose content comes entirely from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.WageScaleMaintainer
{
    /// <summary>
    /// Interaction logic for WageScaleMaintainerStartView.xaml
    /// </summary>
    public partial class WageScaleMaintainerStartView : UserControl
    {
        public WageScaleMaintainerStartView()
        {
            // Creates the elements declared in the XAML, so it must run before any named element
            // is used.
            InitializeComponent();
        }
    }
}
