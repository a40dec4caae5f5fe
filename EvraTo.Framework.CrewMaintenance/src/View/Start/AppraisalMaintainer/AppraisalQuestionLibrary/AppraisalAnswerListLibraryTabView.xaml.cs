using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.AppraisalMaintainer.AppraisalQuestionLibrary
{
    /// <summary>
    /// Interaction logic for AppraisalAnswerListLibraryTabView.xaml
    /// </summary>
    public partial class AppraisalAnswerListLibraryTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AppraisalAnswerListLibraryTabView"/> class.
        /// </summary>
        public AppraisalAnswerListLibraryTabView()
        {
            // Named elements such as ComboBoxActiveFlag and GridViewUserDefinedList exist only
            // after this call; the grid's columns are fixed because AutoGenerateColumns is off.
            InitializeComponent();
        }
    }
}
