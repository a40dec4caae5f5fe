/*
 * Code-behind for a WPF dialog view: the constructor loads the view's markup and adds no behaviour
 * of its own in this file.
 */
namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewComplianceTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for NewCopyComplianceTemplateDialogView.xaml
    /// </summary>
    public partial class NewCopyComplianceTemplateDialogView
    {
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public NewCopyComplianceTemplateDialogView()
        {
            // InitializeComponent loads the compiled XAML and creates its named elements, so it
            // must run before any code touches those elements.
            InitializeComponent();
        }

        #endregion constructors
    }
}
