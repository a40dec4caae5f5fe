#region Using directives

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for RelatedJobsTabView.xaml
    /// </summary>
    public partial class RelatedJobsTabView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RelatedJobsTabView"/> class.
        /// </summary>
        public RelatedJobsTabView()
        {
            // Builds a presenter that renders the bound related jobs through their data template.
            InitializeComponent();
        }

        #endregion
    }
}
