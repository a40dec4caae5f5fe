using System.CodeDom.Compiler;
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Logs
{
    /// <summary>
    /// Interaction logic for InspectionAuditLogTabView.xaml
    /// </summary>
    public partial class InspectionAuditLogTabView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="InspectionAuditLogTabView"/> class.
        /// </summary>
        public InspectionAuditLogTabView()
        {
            // Loads the audit log grid and its six columns from the XAML; the named fields stay
            // null until this call returns.
            InitializeComponent();
        }
        #endregion Constructor
    }
}
