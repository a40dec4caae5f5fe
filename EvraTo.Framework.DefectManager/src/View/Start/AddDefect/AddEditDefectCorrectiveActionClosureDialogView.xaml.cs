/*
 * WPF code-behind for a user control whose only logic is its constructor, so its layout, bindings
 * and behaviour come from the paired XAML markup.
 */
namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddEditDefectCorrectiveActionClosureDialogView.xaml
    /// </summary>
    public partial class AddEditDefectCorrectiveActionClosureDialogView : UserControl
    {
        #region Construction

        public AddEditDefectCorrectiveActionClosureDialogView()
        {
            // Loads the compiled XAML; the markup's named elements stay null until this call runs.
            InitializeComponent();
        }
        #endregion
    }
}
