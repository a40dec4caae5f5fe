/*
 * Backs a WPF user control whose visible parts come from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SubViews
{
    /// <summary>
    /// Interaction logic for TurboAlternatorTargetView.xaml
    /// </summary>
    public partial class TurboAlternatorTargetView : UserControl
    {
        public TurboAlternatorTargetView()
        {
            // Builds those parts from markup; named elements are null beforehand.
            this.InitializeComponent();
        }
    }
}
