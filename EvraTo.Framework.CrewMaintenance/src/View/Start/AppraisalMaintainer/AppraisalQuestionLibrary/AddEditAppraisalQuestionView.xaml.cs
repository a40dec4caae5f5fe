/*
 * Code-behind for a WPF control defined wholly in its paired XAML, with nothing added here.
 */
namespace EvraTo.Framework.CrewMaintenance.View.Start.AppraisalMaintainer.AppraisalQuestionLibrary
{    
    using System.Windows.Controls;
    /// <summary>
    /// Interaction logic for AddEditAppraisalQuestionView.xaml
    /// </summary>
    public partial class AddEditAppraisalQuestionView : UserControl
    {
        public AddEditAppraisalQuestionView()
        {
            // Loads the markup, so it must run before any named control is touched.
            this.InitializeComponent();
        }
    }
}
