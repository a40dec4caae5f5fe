using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.CrewRiskAssessment.View
{
    /// <summary>
    /// Interaction logic for ApproveRejectJobDetailsView.xaml
    /// </summary>
    public partial class ApproveRejectJobDetailsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApproveRejectJobDetailsView" /> class
        /// </summary>
        public ApproveRejectJobDetailsView()
        {
            // Builds the remarks box with Save and Cancel buttons; approve and reject both use
            // this one view.
            InitializeComponent();
        }
    }
}
