using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.UpdateCOC
{
    /// <summary>
    /// Interaction logic for UpdateCOCDetailsTabView.xaml
    /// </summary>
    public partial class UpdateCOCDetailsTabView : UserControl
    {
        /// <summary>
        /// The constructor.
        /// </summary>
        public UpdateCOCDetailsTabView()
        {
            // Builds the tabs from the markup; the named controls, such as the flag and class
            // approval fields, are null until this runs.
            InitializeComponent();
        }
    }
}
