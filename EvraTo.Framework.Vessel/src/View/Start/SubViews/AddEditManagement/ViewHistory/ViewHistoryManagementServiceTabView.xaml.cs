/*
 * Code-behind for a WPF UserControl whose constructor does nothing but build the content declared
 * in its markup.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement.ViewHistory
{
    /// <summary>
    /// Interaction logic for ViewHistoryManagementServiceTabView.xaml
    /// </summary>
    public partial class ViewHistoryManagementServiceTabView : UserControl
    {
        public ViewHistoryManagementServiceTabView()
        {
            // Loads the compiled markup and assigns its named element fields.
            InitializeComponent();
        }     
    }
}
