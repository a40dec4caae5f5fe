/*
 * Code-behind for the MapJob resource detail user control; its constructor only calls
 * InitializeComponent, so the control adds no behaviour beyond what its XAML declares.
 */
using System.Windows;
using System.Windows.Controls;
using SD.LLBLGen.Pro.ORMSupportClasses;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.Helpers.View;
using EntitySortExpression = SD.LLBLGen.Pro.ORMSupportClasses.SortExpression;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.MapJob
{
    /// <summary>
    /// Interaction logic for MapJobResourceDetailView.xaml
    /// </summary>
    public partial class MapJobResourceDetailView : UserControl
    {
        public MapJobResourceDetailView()
        {
            // Named elements from the markup exist only after this call returns.
            InitializeComponent();
        }
    }
}
