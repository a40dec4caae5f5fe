using System.Windows.Controls;
using System.CodeDom.Compiler;

namespace EvraTo.Framework.Inspection.View.Start.Overview
{
    /// <summary>
    /// Interaction logic for ReopenInspReportView.xaml
    /// </summary>
    public partial class ReopenInspReportView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ReopenInspReportView"/> class.
        /// </summary>
        public ReopenInspReportView()
        {
            // InitializeComponent loads the XAML and assigns the named fields; no named control
            // can be touched before this call returns, so any setup code must go after it.
            InitializeComponent();
        }
        #endregion Constructor
    }
}
