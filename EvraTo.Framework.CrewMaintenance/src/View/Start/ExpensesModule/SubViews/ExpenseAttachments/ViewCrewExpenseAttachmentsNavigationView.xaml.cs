/*
 * Minimal code-behind for a WPF user control.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ExpensesModule.SubViews.ExpenseAttachments
{
    /// <summary>
    /// Interaction logic for ViewCrewExpenseAttachmentsNavigationView.xaml
    /// </summary>
    public partial class ViewCrewExpenseAttachmentsNavigationView : UserControl
    {
        public ViewCrewExpenseAttachmentsNavigationView()
        {
            // Parses and applies the associated XAML, creating child elements and connecting any
            // named fields and event handlers declared there.
            InitializeComponent();
        }
    }
}
