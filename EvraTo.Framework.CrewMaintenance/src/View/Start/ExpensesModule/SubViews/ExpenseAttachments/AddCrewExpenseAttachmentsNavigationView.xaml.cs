/*
 * Sets up a WPF user control from its XAML; the constructor is the only code in this part.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ExpensesModule.SubViews.ExpenseAttachments
{
    /// <summary>
    /// Interaction logic for AddCrewExpenseAttachmentsNavigationView.xaml
    /// </summary>
    public partial class AddCrewExpenseAttachmentsNavigationView : UserControl
    {
        public AddCrewExpenseAttachmentsNavigationView()
        {
            // Builds the element tree declared in XAML; the control shows nothing until this runs.
            this.InitializeComponent();
        }
    }
}
