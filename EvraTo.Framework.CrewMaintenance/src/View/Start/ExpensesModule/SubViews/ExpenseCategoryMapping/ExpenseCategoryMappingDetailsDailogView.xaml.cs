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
    /// Interaction logic for ExpenseCategoryMappingDetailsDailogView.xaml
    /// </summary>
    public partial class ExpenseCategoryMappingDetailsDailogView : UserControl
    {
        public ExpenseCategoryMappingDetailsDailogView()
        {
            // Loads the XAML layout and creates its elements, which must happen before they are
            // used.
            this.InitializeComponent();
        }
    }
}
