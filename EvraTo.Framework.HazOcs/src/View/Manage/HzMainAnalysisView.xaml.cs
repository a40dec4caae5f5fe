/*
 * Code-behind for the main analysis control; the constructor only calls InitializeComponent to
 * load its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Manage
{
    /// <summary>
    /// Interaction logic for HzMainAnalysisView.xaml
    /// </summary>
    public partial class HzMainAnalysisView : UserControl
    {
        public HzMainAnalysisView()
        {
            InitializeComponent();
        }
    }
}
