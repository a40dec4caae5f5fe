/*
 * WPF user control whose content comes solely from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Insurance.View.Start.DamageReport
{
    /// <summary>
    /// Interaction logic for EffectsOnVesselTabView.xaml
    /// </summary>
    public partial class EffectsOnVesselTabView : UserControl
    {
        public EffectsOnVesselTabView()
        {
            // Named markup elements stay null until this runs.
            InitializeComponent();
        }
    }
}
