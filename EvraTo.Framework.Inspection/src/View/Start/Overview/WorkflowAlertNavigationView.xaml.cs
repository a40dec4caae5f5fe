using System.Windows.Controls;
using System.CodeDom.Compiler;

namespace EvraTo.Framework.Inspection.View.Start.Overview
{
    /// <summary>
    /// Interaction logic for WorkflowAlertNavigationView.xaml
    /// </summary>
    public partial class WorkflowAlertNavigationView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkflowAlertNavigationView"/> class.
        /// </summary>
        public WorkflowAlertNavigationView()
        {
            // Creates the alert rows and their link buttons from the XAML; the named buttons are
            // null until this call completes, so wire handlers only afterwards.
            InitializeComponent();
        }
        #endregion Constructor
    }
}
