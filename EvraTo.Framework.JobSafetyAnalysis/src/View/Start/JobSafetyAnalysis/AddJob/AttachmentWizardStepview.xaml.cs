using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.AddJob
{
    /// <summary>
    /// Interaction logic for AttachmentWizardStepview.xaml
    /// </summary>
    public partial class AttachmentWizardStepview : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AttachmentWizardStepview"/> class.
        /// </summary>
        public AttachmentWizardStepview()
        {
            // After this call, ControlContentAttachments exists but stays empty until a caller
            // assigns its content.
            InitializeComponent();
        }
        #endregion
    }
}
