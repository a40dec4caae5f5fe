/*
 * WPF user control code-behind that adds no behaviour; layout and any bindings are declared in the
 * paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Review
{
    /// <summary>
    /// Interaction logic for ReviewWorkOrderDetailsDialogView.xaml
    /// </summary>
    public partial class ReviewWorkOrderDetailsDialogView : UserControl
    {
        public ReviewWorkOrderDetailsDialogView()
        {
            // Loads the compiled XAML, so any code added after this line can reach named elements.
            InitializeComponent();
        }
    }
}
