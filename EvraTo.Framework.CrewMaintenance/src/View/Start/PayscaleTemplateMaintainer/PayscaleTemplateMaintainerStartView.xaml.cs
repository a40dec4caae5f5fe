/*
 * Supplies only the constructor for a WPF user control, which turns its XAML into live elements.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.PayscaleTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for PayscaleTemplateMaintainerStartView.xaml
    /// </summary>
    public partial class PayscaleTemplateMaintainerStartView : UserControl
    {
        public PayscaleTemplateMaintainerStartView()
        {
            this.InitializeComponent();
        }
    }
}
