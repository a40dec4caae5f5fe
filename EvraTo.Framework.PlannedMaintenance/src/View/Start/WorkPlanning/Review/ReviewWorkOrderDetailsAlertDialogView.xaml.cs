/*
 * WPF user control code-behind with no logic of its own; its content comes from the paired XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Review
{
    /// <summary>
    /// Interaction logic for ReviewWorkOrderDetailsAlertDialogView.xaml
    /// </summary>
    public partial class ReviewWorkOrderDetailsAlertDialogView : UserControl
    {
        public ReviewWorkOrderDetailsAlertDialogView()
        {
            // Builds the control from its compiled XAML; named elements are null until this call
            // returns.
            InitializeComponent();
        }
    }
}
