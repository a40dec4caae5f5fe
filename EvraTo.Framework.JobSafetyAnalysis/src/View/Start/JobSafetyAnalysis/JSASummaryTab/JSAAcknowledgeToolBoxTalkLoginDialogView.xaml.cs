/*
 * Code-behind for a WPF user control whose only logic is building its content from the matching
 * XAML when constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JSASummaryTab
{
    /// <summary>
    /// Interaction logic for JSAAcknowledgeToolBoxTalkLoginDialogView.xaml
    /// </summary>
    public partial class JSAAcknowledgeToolBoxTalkLoginDialogView : UserControl
    {
        #region -- Constructor --

        /// <summary>
        /// Default Constructor
        /// </summary>
        public JSAAcknowledgeToolBoxTalkLoginDialogView()
        {
            // Builds the elements declared in the XAML; without this call the control renders
            // empty.
            this.InitializeComponent();
        }

        #endregion
    }
}
