/*
 * Constructs a WPF user control whose layout lives wholly in paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SubViews
{
    /// <summary>
    /// Interaction logic for ShaftAlternatorTargetView.xaml
    /// </summary>
    public partial class ShaftAlternatorTargetView : UserControl
    {
        public ShaftAlternatorTargetView()
        {
            // Loads that layout and assigns named elements before any use.
            this.InitializeComponent();
        }
    }
}
