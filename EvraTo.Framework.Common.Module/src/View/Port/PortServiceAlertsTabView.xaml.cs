/*
 * WPF user control whose constructor only loads its XAML, so elements named in that markup are
 * usable once construction finishes.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Port
{
    /// <summary>
    /// Interaction logic for PortServiceAlertsTabView.xaml
    /// </summary>
    public partial class PortServiceAlertsTabView : UserControl
    {
        public PortServiceAlertsTabView()
        {
            InitializeComponent();
        }
    }
}
