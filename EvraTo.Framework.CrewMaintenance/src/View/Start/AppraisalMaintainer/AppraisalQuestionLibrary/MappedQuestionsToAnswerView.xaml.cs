using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.AppraisalMaintainer.AppraisalQuestionLibrary
{
    /// <summary>
    /// Interaction logic for MappedQuestionsToAnswerView.xaml
    /// </summary>
    public partial class MappedQuestionsToAnswerView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MappedQuestionsToAnswerView"/> class.
        /// </summary>
        public MappedQuestionsToAnswerView()
        {
            // After this call TextBlockHeader and GridViewMappedQuestionList are set. The grid
            // sits in the star row, so it takes whatever height the header and Cancel rows leave.
            InitializeComponent();
        }
    }
}
