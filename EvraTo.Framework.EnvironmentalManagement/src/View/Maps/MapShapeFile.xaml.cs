/*
 * Code-behind for a XAML-defined view; the constructor calls InitializeComponent, which creates
 * the elements declared in markup and must run before any of them are accessed.
 */
using Telerik.Windows.Controls.Map;
using Telerik.Windows.Data;
using EvraTo.DataServices.ShipSure.DAL;

namespace EvraTo.Framework.EnvironmentalManagement.View.Maps
{
    public partial class MapShapeFile
    {
        public MapShapeFile()
        {
            InitializeComponent();
        }

        private void MainPage_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {


        }
    }
}
