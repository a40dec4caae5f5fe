#region Using directives

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for ReportFormsTabView.xaml
    /// </summary>
    public partial class ReportFormsTabView  : UserControl
    {
        #region Constructor

        /// <summary>
        ///  Initializes a new instance of the <see cref="ReportFormsTabView"/> class.
        /// </summary>
        public ReportFormsTabView()
        {
            // Builds a presenter that renders the bound report forms through their data template.
            InitializeComponent();
        }
        #endregion
    }
}
