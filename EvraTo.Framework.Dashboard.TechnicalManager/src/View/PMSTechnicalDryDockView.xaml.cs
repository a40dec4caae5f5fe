/*
 * WPF user control; construction only loads the layout declared in the matching XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    /// <summary>
    /// Interaction logic for PMSTechnicalDryDockView.xaml
    /// </summary>
    public partial class PMSTechnicalDryDockView : UserControl
    {
        public PMSTechnicalDryDockView()
        {
            InitializeComponent();
        }
    }
}
