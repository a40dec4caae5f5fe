/*
 * Code side of a WPF user control that does nothing beyond building its visual tree from the XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV
{
    /// <summary>
    /// Interaction logic for EUMRVEditCommentsNavigationView.xaml
    /// </summary>
    public partial class EUMRVEditCommentsNavigationView : UserControl
    {
        public EUMRVEditCommentsNavigationView()
        {
            InitializeComponent();
        }
    }
}
