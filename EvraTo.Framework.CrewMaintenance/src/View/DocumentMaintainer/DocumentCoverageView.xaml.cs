using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.DocumentMaintainer
{
    /// <summary>
    /// Interaction logic for DocumentCoverageView.xaml
    /// </summary>
    public partial class DocumentCoverageView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentCoverageView"/> class.
        /// </summary>
        public DocumentCoverageView()
        {
            // Both document grids allow multiple selection with a select column, so the add and
            // remove buttons work on sets.
            InitializeComponent();
        }
    }
}
