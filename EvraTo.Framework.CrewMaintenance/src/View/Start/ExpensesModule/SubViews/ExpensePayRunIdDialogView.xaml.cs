/*
 * Creates a WPF user control laid out by its matching XAML, with no further setup here.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ExpensesModule.SubViews
{
    /// <summary>
    /// Interaction logic for ExpensePayRunIdDialogView.xaml
    /// </summary>
    public partial class ExpensePayRunIdDialogView : UserControl
    {
        public ExpensePayRunIdDialogView()
        {
            // Builds the controls declared in markup; without it the control has no content.
            this.InitializeComponent();
        }
    }
}
