/*
 * Code-behind for a WPF user control defined entirely in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    public partial class ReviewRequestLinkJobTab : UserControl
    {
        #region Constructor

        public ReviewRequestLinkJobTab()
        {
            // Loads the XAML markup, which creates and connects the named elements.
            InitializeComponent();
        }

        #endregion
    }
}
