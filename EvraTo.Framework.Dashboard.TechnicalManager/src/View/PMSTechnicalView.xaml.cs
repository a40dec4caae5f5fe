/*
 * WPF user control whose code-behind does nothing but load its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    /// <summary>
    /// Interaction logic for PMSTechnicalView.xaml
    /// </summary>
    public partial class PMSTechnicalView : UserControl
    {
        public PMSTechnicalView()
        {
            // Builds the declared visual tree.
            InitializeComponent();
        }
    }
}
