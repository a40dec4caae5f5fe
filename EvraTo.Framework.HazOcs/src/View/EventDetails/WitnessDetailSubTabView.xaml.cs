/*
 * Code-behind for a WPF user control laid out in XAML.
 */
namespace EvraTo.Framework.HazOcs.View.EventDetails
{
    using System.Windows.Controls;

    public partial class WitnessDetailSubTabView : UserControl
    {
        public WitnessDetailSubTabView()
        {
            this.InitializeComponent();
        }
    }
}
