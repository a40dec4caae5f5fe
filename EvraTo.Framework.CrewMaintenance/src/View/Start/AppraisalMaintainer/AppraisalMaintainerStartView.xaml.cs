/*
 * A WPF user control with no logic of its own; its content comes from the matching XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.AppraisalMaintainer
{
    /// <summary>
    /// Interaction logic for AppraisalMaintainerStartView.xaml
    /// </summary>
    public partial class AppraisalMaintainerStartView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary> 
        public AppraisalMaintainerStartView()
        {
            // Loads that markup; without this call the control has no content and renders empty.
            InitializeComponent();
        }
        #endregion
    }
}
