/*
 * WPF user control whose content comes from its XAML; the code only loads that markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    /// <summary>
    /// Interaction logic for RequisitionsTabView.xaml
    /// </summary>
    public partial class RequisitionsTabView : UserControl
    {
        public RequisitionsTabView()
        {
            // Must stay in the constructor so the markup's elements exist before the control is
            // shown.
            InitializeComponent();
        }
    }
}
