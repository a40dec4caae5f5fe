/*
 * Code-behind for a user control that adds no logic of its own; its constructor only loads the
 * layout defined in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonMapLandingItem
{
    /// <summary>
    /// Interaction logic for CommonMapLandingItemWizardView.xaml
    /// </summary>
    public partial class CommonMapLandingItemWizardView : UserControl
    {
        public CommonMapLandingItemWizardView() : base()
        {
            this.InitializeComponent();
        }
    }
}
