/*
 * WPF user control code-behind that adds nothing beyond its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    public partial class ReviewRequestLinkJobDialogView : UserControl
    {
        #region Constructor

        public ReviewRequestLinkJobDialogView()
        {
            // Creates the XAML-defined elements; before this, named fields are null.
            InitializeComponent();
        }

        #endregion
    }
}
