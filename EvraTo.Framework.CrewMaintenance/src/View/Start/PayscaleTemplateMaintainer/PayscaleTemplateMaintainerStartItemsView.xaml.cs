using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.PayscaleTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for PayscaleTemplateMaintainerStartItemsView.xaml
    /// PayscaleTemplateMaintainerStartItemsView
    /// This class is the code behind of the View PayscaleTemplateMaintainerStartItemsView.
    /// </summary>
    public partial class PayscaleTemplateMaintainerStartItemsView : UserControl
    {
        /// <summary>
        /// PayscaleTemplateMaintainerStartItemsView constructor.
        /// </summary>
        public PayscaleTemplateMaintainerStartItemsView()
        {
            // Creates the template side list; the search control and combo box dock at the top in
            // declared order, and the list box fills the remaining space.
            InitializeComponent();
        }
    }
}
