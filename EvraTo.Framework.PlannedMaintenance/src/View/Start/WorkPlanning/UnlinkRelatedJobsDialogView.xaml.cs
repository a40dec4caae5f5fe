using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning
{
    /// <summary>
    /// Interaction logic for UnlinkRelatedJobsDialogView.xaml
    /// </summary>
    public partial class UnlinkRelatedJobsDialogView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UnlinkRelatedJobsDialogView" /> class.
        /// </summary>
        public UnlinkRelatedJobsDialogView()
        {
            // Loads the XAML tree, including the checkbox column of the related jobs grid; the
            // Save and Cancel buttons get no handlers here, so their actions are attached outside
            // this class.
            InitializeComponent();
        }

        #endregion
    }
}
