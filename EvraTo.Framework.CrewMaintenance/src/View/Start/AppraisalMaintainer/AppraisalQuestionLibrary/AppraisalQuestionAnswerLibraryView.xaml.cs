using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.AppraisalMaintainer.AppraisalQuestionLibrary
{
    /// <summary>
    /// Interaction logic for AppraisalQuestionAnswerLibraryView.xaml
    /// </summary>
    public partial class AppraisalQuestionAnswerLibraryView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AppraisalQuestionAnswerLibraryView"/> class.
        /// </summary>
        public AppraisalQuestionAnswerLibraryView()
        {
            // Builds only a Close button and an empty VTabControl. The tabs are not declared in
            // XAML, so they are supplied at run time after this call returns.
            InitializeComponent();
        }
    }
}
