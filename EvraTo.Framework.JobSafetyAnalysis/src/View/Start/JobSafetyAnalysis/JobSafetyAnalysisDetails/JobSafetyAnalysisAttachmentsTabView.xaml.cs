/*
 * Code-behind for a WPF user control whose only member is a parameterless constructor. That
 * constructor builds the control from its XAML, so the control's layout and bindings are defined
 * in the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Interaction logic for JobSafetyAnalysisAttachmentsTabView.xaml
    /// </summary>
    public partial class JobSafetyAnalysisAttachmentsTabView : System.Windows.Controls.UserControl
    {
        #region Constructor

        /// <summary>
        /// CTOR
        /// </summary>
        public JobSafetyAnalysisAttachmentsTabView()
        {
            // The public parameterless constructor lets XAML create this control, and this call
            // then loads the control's own markup.
            InitializeComponent();
        }

        #endregion
    }
}
