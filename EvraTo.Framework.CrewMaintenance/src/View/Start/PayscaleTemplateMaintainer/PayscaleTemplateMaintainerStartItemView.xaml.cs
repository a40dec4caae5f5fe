/*
 * Code-behind for a WPF user control; constructing it builds the visual tree described by its XAML
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.PayscaleTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for PayscaleTemplateMaintainerStartItemView.xaml
    /// </summary>
    public partial class PayscaleTemplateMaintainerStartItemView : UserControl
    {
        public PayscaleTemplateMaintainerStartItemView()
        {
            // Without this call the control renders blank.
            this.InitializeComponent();
        }
    }
}
