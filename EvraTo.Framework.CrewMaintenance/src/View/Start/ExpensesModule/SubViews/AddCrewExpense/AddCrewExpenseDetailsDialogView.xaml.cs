/*
 * Code-behind for a WPF user control with no code beyond loading its XAML markup when it is
 * constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ExpensesModule.SubViews.AddCrewExpense
{
    /// <summary>
    /// Interaction logic for AddCrewExpenseDetailsDialogView.xaml
    /// </summary>
    public partial class AddCrewExpenseDetailsDialogView : UserControl
    {
        public AddCrewExpenseDetailsDialogView()
        {
            InitializeComponent();
        }
    }
}
