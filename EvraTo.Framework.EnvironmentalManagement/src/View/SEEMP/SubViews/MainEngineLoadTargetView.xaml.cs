/*
 * Supplies only construction for a WPF user control laid out in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SubViews
{
    /// <summary>
    /// Interaction logic for MainEngineLoadTargetView.xaml
    /// </summary>
    public partial class MainEngineLoadTargetView : UserControl
    {
        public MainEngineLoadTargetView()
        {
            // Parses the markup and connects its named elements to this instance.
            this.InitializeComponent();
        }
    }
}
