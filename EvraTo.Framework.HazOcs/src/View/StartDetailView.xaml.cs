/*
 * WPF user control code-behind with no logic; its layout lives in the XAML.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.HazOcs.View
{
    /// <summary>
    /// Interaction logic for StartDetailView.xaml
    /// </summary>
    public partial class StartDetailView : UserControl
    {
        public StartDetailView()
        {
            // Builds the element tree declared in the XAML before use.
            this.InitializeComponent();
        }
    }
}
