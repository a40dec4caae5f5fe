using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JSASummaryTab
{
    /// <summary>
    /// Interaction logic for JSAComponentDetailsDialogView.xaml
    /// </summary>
    public partial class JSAComponentDetailsDialogView : UserControl
    {
        #region -- Constructor --

        /// <summary>
        /// Default Constructor
        /// </summary>
        public JSAComponentDetailsDialogView()
        {
            // Loads the XAML, which builds GridViewComponentList with its name, position, maker
            // and model columns; nothing named exists before this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
