using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.CrewRiskAssessment.View
{
    /// <summary>
    /// Interaction logic for ReopenCancelTorvalixJobDetailsView.xaml
    /// </summary>
    public partial class ReopenCancelTorvalixJobDetailsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReopenCancelTorvalixJobDetailsView" /> class
        /// </summary>
        public ReopenCancelTorvalixJobDetailsView()
        {
            // Builds the remarks box with Save and Cancel buttons; reopen and cancel both use this
            // one view.
            InitializeComponent();
        }
    }
}
