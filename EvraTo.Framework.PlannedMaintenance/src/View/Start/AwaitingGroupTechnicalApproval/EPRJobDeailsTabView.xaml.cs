/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML-defined content
 * when constructed.
 */
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    /// <summary>
    /// Interaction logic for EPRJobDeailsTabView.xaml
    /// </summary>
    public partial class EPRJobDeailsTabView : UserControl
    {
        #region Constructors

        public EPRJobDeailsTabView()
        {
            // Skipping this call leaves the control with no content.
            InitializeComponent();
        }

        #endregion
    }
}
