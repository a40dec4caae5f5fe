using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.DocumentMaintainer
{
    /// <summary>
    /// Interaction logic for AddEditDocumentDialogView.xaml
    /// </summary>
    public partial class AddEditDocumentDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditDocumentDialogView"/> class.
        /// </summary>
        public AddEditDocumentDialogView()
        {
            // The four tab items are created here with no content declared; their bodies must be
            // attached to these named items afterwards.
            InitializeComponent();
        }
    }
}
