using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.PayscaleTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for AddPayscaleTemplateView.xaml
    /// AddPayscaleTemplateView
    /// This class is the code behind of the View AddPayscaleTemplateView.
    /// </summary>
    public partial class AddPayscaleTemplateView : UserControl
    {
        /// <summary>
        /// AddPayscaleTemplateView constructor.
        /// </summary>
        public AddPayscaleTemplateView()
        {
            // Builds template details, the available and selected pay element grids, and a numeric
            // Sequence column that gives the selected elements their order.
            InitializeComponent();
        }
    }
}
