/*
 * Only loads the XAML markup that makes up this WPF user control.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SubViews
{
    /// <summary>
    /// Interaction logic for SteamPlantTargetView.xaml
    /// </summary>
    public partial class SteamPlantTargetView : UserControl
    {
        public SteamPlantTargetView()
        {
            // Skipping this leaves the control without content or named elements.
            this.InitializeComponent();
        }
    }
}
