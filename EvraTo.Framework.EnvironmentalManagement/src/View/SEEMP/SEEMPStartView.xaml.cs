/*
 * The code-behind adds no logic; this view's layout and behavior live in its XAML.
 */
namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SEEMPStartView.xaml
    /// </summary>
    public partial class SEEMPStartView : UserControl
    {
        public SEEMPStartView()
        {
            // Without this call the control would show nothing.
            this.InitializeComponent();
        }
    }
}
