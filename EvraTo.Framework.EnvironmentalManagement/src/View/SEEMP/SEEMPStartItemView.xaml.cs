/*
 * WPF user control whose content comes entirely from its paired XAML.
 */
namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SEEMPStartItemView.xaml
    /// </summary>
    public partial class SEEMPStartItemView : UserControl
    {
        public SEEMPStartItemView()
        {
            // Builds the control tree from that markup.
            this.InitializeComponent();
        }
    }
}
