/*
 * WPF user control code-behind with no logic; its layout lives in the XAML.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.HazOcs.View
{
    /// <summary>
    /// Interaction logic for NavDetailView.xaml
    /// </summary>
    public partial class NavDetailView : UserControl
    {
        public NavDetailView()
        {
            // Builds the element tree declared in the XAML before use.
            InitializeComponent();
        }
    }
}
