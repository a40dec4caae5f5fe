/*
 * WPF user control without code-behind logic; its constructor just loads the elements declared in
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    /// <summary>
    /// Interaction logic for PortStateControlDetentionView.xaml
    /// </summary>
    public partial class PortStateControlDetentionView : UserControl
    {
        public PortStateControlDetentionView()
        {
            InitializeComponent();
        }
    }
}
