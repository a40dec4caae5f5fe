using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.AddJob
{
    /// <summary>
    /// View for attachment Navigation
    /// </summary>
    public partial class AttachmentNavigationView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AttachmentNavigationView"/> class.
        /// </summary>
        public AttachmentNavigationView()
        {
            // Creates the embedded AddAttachmentControl; anything set on it before this call would
            // hit a null field.
            InitializeComponent();
        }
        #endregion
    }
}
