/*
 * Code-behind for the master planner view, which builds its XAML-defined UI and stops the
 * Backspace key from reaching the rank category and rank combo boxes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Dashboard.MasterPlanner.View.Start.MasterPlanner
{
    /// <summary>
    /// Interaction logic for MasterPlannerView.xaml
    /// </summary>
    public partial class MasterPlannerView
    {
        /// <summary>
        /// Constructor of the MasterPlannerView.
        /// </summary>
        public MasterPlannerView()
        {
            this.InitializeComponent();
        }

        #region Event Handler

        /// <summary>
        /// Handling Backspace in the preview phase stops it before the combo box receives it, and
        /// all other keys pass through unchanged.
        /// </summary>
        private void ComboBoxRankCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same Backspace filter, applied to the rank combo box.
        /// </summary>
        private void ComboBoxRank_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back)
            {
                e.Handled = true;
            }
        }

        #endregion
    }
}
