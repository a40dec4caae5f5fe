/*
 * Builds a fixed, closed outline of map coordinates as a Telerik LocationCollection and stores it
 * in the view model's IslandOfWestCoast property. The one method takes no input and reads no other
 * state, so it can run at any time. Each call creates a new collection and replaces whatever the
 * property held before.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Map;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Command;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;

using Telerik.Windows.Controls.GridView;
using Unity;

using Telerik.Windows.Documents.Spreadsheet.Model;
using System.Windows;
using EvraTo.Contracts;
using System.Resources;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Maps {
    public partial class MapShapeFileViewModel : BaseNavigationViewModel {

        /// <summary>
        /// Fills a local collection first and assigns it to the property only at the end, so the
        /// property goes straight from its old value to the finished outline and never holds a
        /// partly filled one.
        /// </summary>
        private void GetIslandOfWestCoast() {
            // A new collection on every call means repeated calls never append points to an
            // earlier outline.
            LocationCollection locationCollection = new LocationCollection();

            // Each Location takes latitude first, then longitude, so every point here lies between
            // latitudes 15.6 and 25.6 and longitudes -151.3 and -163.8. The order of the calls is
            // the order of the outline's vertices, and each pair of neighbouring points forms one
            // edge. Reordering them would make the edges cross.
            locationCollection.Add(new Location(22.5483, -153.009));
            locationCollection.Add(new Location(23.1014, -153.477));
            locationCollection.Add(new Location(23.5364, -154.037));
            locationCollection.Add(new Location(23.8631, -154.613));
            locationCollection.Add(new Location(24.3636, -155.854));
            locationCollection.Add(new Location(24.6964, -156.458));
            locationCollection.Add(new Location(24.9592, -157.371));
            locationCollection.Add(new Location(25.2281, -157.904));
            locationCollection.Add(new Location(25.4253, -158.510));
            locationCollection.Add(new Location(25.5219, -159.163));
            locationCollection.Add(new Location(25.5086, -159.906));
            locationCollection.Add(new Location(25.3647, -160.665));
            locationCollection.Add(new Location(25.0017, -161.643));
            locationCollection.Add(new Location(24.6803, -162.220));
            locationCollection.Add(new Location(24.2647, -162.719));
            locationCollection.Add(new Location(23.6806, -163.217));
            locationCollection.Add(new Location(23.0556, -163.549));
            locationCollection.Add(new Location(22.3358, -163.745));
            locationCollection.Add(new Location(21.6125, -163.768));
            locationCollection.Add(new Location(20.9239, -163.629));
            locationCollection.Add(new Location(20.2261, -163.320));
            locationCollection.Add(new Location(19.6508, -162.897));
            locationCollection.Add(new Location(19.1619, -162.343));
            locationCollection.Add(new Location(18.6544, -161.321));
            locationCollection.Add(new Location(18.5086, -160.642));
            locationCollection.Add(new Location(18.4919, -159.938));
            locationCollection.Add(new Location(18.1781, -159.236));
            locationCollection.Add(new Location(17.5214, -158.949));
            locationCollection.Add(new Location(16.9017, -158.508));
            locationCollection.Add(new Location(16.4303, -157.990));
            locationCollection.Add(new Location(15.9992, -157.293));
            locationCollection.Add(new Location(15.6769, -156.352));
            locationCollection.Add(new Location(15.6267, -155.371));
            locationCollection.Add(new Location(15.7294, -154.777));
            locationCollection.Add(new Location(15.9256, -154.218));
            locationCollection.Add(new Location(16.7742, -152.820));
            locationCollection.Add(new Location(17.5617, -152.009));
            locationCollection.Add(new Location(18.5044, -151.507));
            locationCollection.Add(new Location(19.0464, -151.371));
            locationCollection.Add(new Location(19.5794, -151.330));
            locationCollection.Add(new Location(20.1283, -151.383));
            locationCollection.Add(new Location(20.6453, -151.527));
            locationCollection.Add(new Location(21.4858, -151.997));
            locationCollection.Add(new Location(22.1161, -152.524));
            // Repeats the first point (22.5483, -153.009) so the ring ends where it began. That
            // gives 45 entries for 44 distinct vertices. Dropping this line leaves the last edge,
            // back to the start, out of the point list.
            locationCollection.Add(new Location(22.5483, -153.009));

            // Only this assignment publishes the result. The collection is not kept anywhere else
            // in this method.
            this.IslandOfWestCoast = locationCollection;
        }
    }
}
