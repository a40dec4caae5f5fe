/*
 * Code-behind for a WPF user control; all its content comes from the XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Illness.ThirdPartyIllness
{
    /// <summary>
    /// Interaction logic for ThirdPartyIllnessDetailsTabView.xaml
    /// </summary>
    public partial class ThirdPartyIllnessDetailsTabView : UserControl
    {
        public ThirdPartyIllnessDetailsTabView()
        {
            // Loads the control's XAML content; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
