using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.AppraisalMaintainer.AppraisalQuestionLibrary
{
    /// <summary>
    /// Interaction logic for AppraisalQuestionLibraryTabView.xaml
    /// </summary>
    public partial class AppraisalQuestionLibraryTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AppraisalQuestionLibraryTabView"/> class.
        /// </summary>
        public AppraisalQuestionLibraryTabView()
        {
            // InitializeComponent loads the XAML and assigns the named fields such as
            // GridViewQuestionDetail; touching any of them before this call finds null. No
            // handlers are wired here, so toolbar and search actions come from bindings.
            InitializeComponent();
        }
    }
}
