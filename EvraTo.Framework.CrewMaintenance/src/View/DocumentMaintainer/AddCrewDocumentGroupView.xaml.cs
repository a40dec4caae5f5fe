using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.DocumentMaintainer
{
    /// <summary>
    /// Interaction logic for AddCrewDocumentGroupView.xaml
    /// </summary>
    public partial class AddCrewDocumentGroupView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddCrewDocumentGroupView"/> class.
        /// </summary>
        public AddCrewDocumentGroupView()
        {
            // Loads the group form inside RadBusyIndicator. Save and Cancel dock right in declared
            // order, so Save lands rightmost.
            InitializeComponent();
        }
    }
}
