/*
 * Constructs a WPF user control whose visual structure comes entirely from the paired XAML markup
 * in this part of the class.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ExpensesModule.SubViews.ExpenseCategoryMapping
{
    /// <summary>
    /// Interaction logic for AddEditCategoryMappingDetailsDailogView.xaml
    /// </summary>
    public partial class AddEditCategoryMappingDetailsDailogView : UserControl
    {
        public AddEditCategoryMappingDetailsDailogView()
        {
            // Runs the XAML loader for this control; its named parts cannot be reached before this
            // returns.
            this.InitializeComponent();
        }
    }
}
