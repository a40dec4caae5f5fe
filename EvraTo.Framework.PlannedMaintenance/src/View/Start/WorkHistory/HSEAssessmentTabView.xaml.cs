#region Using directives

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for HSEAssessmentTabView.xaml
    /// </summary>
    public partial class HSEAssessmentTabView : UserControl
    {
        #region Constructor

        /// <summary>
        ///  Initializes a new instance of the <see cref="HSEAssessmentTabView"/> class.
        /// </summary>
        public HSEAssessmentTabView()
        {
            // Builds a presenter whose look depends on the template chosen for the bound
            // assessment object.
            InitializeComponent();
        }

        #endregion
    }
}
