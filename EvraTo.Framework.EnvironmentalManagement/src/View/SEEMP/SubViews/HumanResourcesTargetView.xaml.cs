/*
 * Holds no logic beyond loading the XAML that defines this WPF user control.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SubViews
{
    /// <summary>
    /// Interaction logic for HumanResourcesTargetView.xaml
    /// </summary>
    public partial class HumanResourcesTargetView : UserControl
    {
        public HumanResourcesTargetView()
        {
            // Without this call the control would render empty.
            this.InitializeComponent();
        }
    }
}
