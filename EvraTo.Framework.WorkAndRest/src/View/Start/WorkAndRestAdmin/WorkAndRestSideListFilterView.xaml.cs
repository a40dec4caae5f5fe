/*
 * Code-behind for a filter side-list view whose constructor only calls InitializeComponent to
 * build the view from its markup.
 */
using Telerik.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for WorkAndRestSideListFilterView.xaml
    /// </summary>
    public partial class WorkAndRestSideListFilterView
    {
        public WorkAndRestSideListFilterView()
        {
            InitializeComponent();
        }
    }
}
