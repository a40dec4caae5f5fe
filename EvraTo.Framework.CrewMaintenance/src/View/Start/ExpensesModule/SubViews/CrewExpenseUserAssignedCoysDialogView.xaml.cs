/*
 * Builds a WPF user control from its XAML markup; this part of the class holds no logic beyond the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ExpensesModule.SubViews
{
    /// <summary>
    /// Interaction logic for CrewExpenseUserAssignedCoysDialogView.xaml
    /// </summary>
    public partial class CrewExpenseUserAssignedCoysDialogView : UserControl
    {
        public CrewExpenseUserAssignedCoysDialogView()
        {
            // Loads the paired XAML and creates its element tree, so named elements exist only
            // after this call.
            this.InitializeComponent();
        }
    }
}
