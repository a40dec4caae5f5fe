/*
 * Backs a WPF user control; everything shown comes from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SubViews
{
    /// <summary>
    /// Interaction logic for MainEngineTargetView.xaml
    /// </summary>
    public partial class MainEngineTargetView : UserControl
    {
        public MainEngineTargetView()
        {
            // Builds the visual tree; named elements cannot be used before it.
            this.InitializeComponent();
        }
    }
}
