/*
 * WPF user control with no logic of its own; everything it shows comes from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV
{
    /// <summary>
    /// Interaction logic for EUMRVStartView.xaml
    /// </summary>
    public partial class EUMRVStartView : UserControl
    {
        public EUMRVStartView()
        {
            InitializeComponent();
        }
    }
}
