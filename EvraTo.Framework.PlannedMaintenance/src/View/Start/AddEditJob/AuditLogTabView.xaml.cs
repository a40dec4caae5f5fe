/*
 * Code-behind for a WPF user control with no logic of its own; it keeps no state and handles no
 * events.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob
{
    /// <summary>
    /// AuditLogTabView.xaml の相互作用ロジック
    /// </summary>
    public partial class AuditLogTabView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Primary constructor
        /// </summary>
        public AuditLogTabView()
        {
            // Loads the paired XAML markup and builds the control.
            InitializeComponent();
        }

        #endregion Constructors
    }
}
