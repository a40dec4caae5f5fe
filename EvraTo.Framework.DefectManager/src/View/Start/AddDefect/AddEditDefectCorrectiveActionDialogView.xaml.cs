/*
 * WPF code-behind for a user control with no logic beyond building its content from the paired
 * XAML markup.
 */
namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddEditDefectCorrectiveActionDialogView.xaml
    /// </summary>
    public partial class AddEditDefectCorrectiveActionDialogView : UserControl
    {
        #region Construction

        public AddEditDefectCorrectiveActionDialogView()
        {
            // Must run before the markup's named elements are touched, since it creates them from
            // the compiled XAML.
            InitializeComponent();
        }
        #endregion
    }
}
