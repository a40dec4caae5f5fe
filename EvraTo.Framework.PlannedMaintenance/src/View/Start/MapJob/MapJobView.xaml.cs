/*
 * Code-behind for the MapJob user control; its only logic is the constructor call to
 * InitializeComponent, which builds the visual tree declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EntitySortExpression = SD.LLBLGen.Pro.ORMSupportClasses.SortExpression;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Helpers.View;
using EvraTo.Framework.Resource.ViewModels;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.MapJob
{
    /// <summary>
    /// Interaction logic for MapJobView.xaml
    /// </summary>
    public partial class MapJobView : UserControl
    {
        public MapJobView()
        {
            // Content defined in markup is only available after this call.
            InitializeComponent();
        }
    }
}
