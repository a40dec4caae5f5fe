/*
 * Code-behind for a WPF user control that has no logic of its own beyond building its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewComplianceTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for NewAddEditComplianceTemplateView.xaml
    /// </summary>
    public partial class NewAddEditComplianceTemplateView : UserControl
    {
        public NewAddEditComplianceTemplateView()
        {
            // This call must run before any named element is used, because it creates those
            // elements.
            InitializeComponent();
        }
    }
}
