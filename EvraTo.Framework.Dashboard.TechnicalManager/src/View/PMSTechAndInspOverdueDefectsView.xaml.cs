/*
 * WPF user control with an empty code-behind; the only work done here is loading its XAML-declared
 * element tree.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    /// <summary>
    /// Interaction logic for PMSTechAndInspOverdueDefectsView.xaml
    /// </summary>
    public partial class PMSTechAndInspOverdueDefectsView : UserControl
    {
        public PMSTechAndInspOverdueDefectsView()
        {
            InitializeComponent();
        }
    }
}
