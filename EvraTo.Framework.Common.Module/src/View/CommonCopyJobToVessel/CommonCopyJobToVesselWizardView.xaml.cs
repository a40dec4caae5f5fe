/*
 * Code-behind for a WPF user control whose layout is defined by its paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonCopyJobToVessel
{
    /// <summary>
    /// Interaction logic for CommonCopyJobToVesselWizardView.xaml
    /// </summary>
    public partial class CommonCopyJobToVesselWizardView : UserControl
    {
        public CommonCopyJobToVesselWizardView()
        {
            // Builds the XAML's visual tree; without this call nothing renders.
            InitializeComponent();
        }
    }
}
