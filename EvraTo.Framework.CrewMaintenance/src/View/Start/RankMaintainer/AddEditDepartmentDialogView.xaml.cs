/*
 * Code-behind for a WPF user control whose layout comes from its paired XAML file.
 */
using System.Windows.Controls;


namespace EvraTo.Framework.CrewMaintenance.View.Start.RankMaintainer
{

    /// <summary>
    /// Interaction logic for AddEditDepartmentDialogView.xaml
    /// </summary>
    public partial class AddEditDepartmentDialogView : UserControl
    {

        public AddEditDepartmentDialogView()
        {
            // Builds the element tree from the XAML, so named elements are null until this call
            // returns.
            InitializeComponent();
        }
    }
}
