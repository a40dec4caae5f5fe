/*
 * WPF code-behind with no logic of its own; the control's content is defined in the paired XAML
 * markup.
 */
namespace EvraTo.Framework.CrewMaintenance.View.Start.AppraisalMaintainer.AppraisalQuestionLibrary
{    
    using System.Windows.Controls;
    /// <summary>
    /// Interaction logic for AddEditAppraisaAnswerListView.xaml
    /// </summary>
    public partial class AddEditAppraisalAnswerListView : UserControl
    {
        public AddEditAppraisalAnswerListView()
        {
            // Builds the XAML-defined element tree; named elements stay null until this runs.
            this.InitializeComponent();
        }
    }
}
