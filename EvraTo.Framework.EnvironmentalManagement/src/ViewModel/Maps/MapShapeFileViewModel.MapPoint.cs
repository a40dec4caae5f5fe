/*
 * Tests the entered latitude and longitude against the IslandOfWestCoast outline. MapPoint shows
 * the vessel at that location and centres the map there, projects the vessel and every outline
 * point to plane coordinates, and sets Message to "Inside" or "Outside" from a polygon collision
 * test. CanMapPoint guards the command.
 */
using System;
using System.Linq;
using Telerik.Windows.Controls.Map;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;


namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Maps
{
    public partial class MapShapeFileViewModel : BaseNavigationViewModel
    {
        private void MapPoint()
        {
           
            // Value is read directly, so this needs both coordinates set; with either missing it
            // throws InvalidOperationException.
            VesselPosition = new Location(Latitude.Value, Longitude.Value);
            MapCenter = new Location(Latitude.Value, Longitude.Value);
            IsVesselVisible = true;
            // Math.Cos and Math.Sin take radians, so the latitude and longitude values are
            // converted from degrees to radians in this projection.
            Double VesselPositionX = 6371 * Math.Cos(Latitude.Value * Math.PI / 180) * Math.Cos(Longitude.Value * Math.PI / 180);
            Double VesselPositionY = 6371 * Math.Cos(Latitude.Value * Math.PI / 180) * Math.Sin(Longitude.Value * Math.PI / 180);
            var mainPolygon = new Polygon();
            // For latitude 0 and longitude 0 the vessel projects to (6371, 0); the two extra
            // points sit one unit up-right and one unit down-left of it, so all three lie on one
            // diagonal line.
            mainPolygon.Points.Add(new Vector((float)VesselPositionX, (float)VesselPositionY));
            mainPolygon.Points.Add(new Vector((float)VesselPositionX + 1f, (float)VesselPositionY + 1f));
            mainPolygon.Points.Add(new Vector((float)VesselPositionX - 1f, (float)VesselPositionY - 1f));


            var islandPolygon = new Polygon();
            // Each outline point is projected with the same formula in the order the collection
            // yields it, so the polygon follows that order.
            IslandOfWestCoast.ToList().ForEach(dt =>
            {
                Double IslandOfWestCoastX = 6371 * Math.Cos(dt.Latitude * Math.PI / 180) * Math.Cos(dt.Longitude * Math.PI / 180);
                Double IslandOfWestCoastY = 6371 * Math.Cos(dt.Latitude * Math.PI / 180) * Math.Sin(dt.Longitude * Math.PI / 180);
                islandPolygon.Points.Add(new Vector((float)IslandOfWestCoastX, (float)IslandOfWestCoastY));
             });
            mainPolygon.BuildEdges();
            islandPolygon.BuildEdges();
 
            Collision.PolygonCollisionResult r = Collision.PolygonCollision(mainPolygon, islandPolygon, new Vector{ X = -14, Y = 0});

            if (r.Intersect)
            {
                Message = "Inside";
            }else
            {
                Message = "Outside";
            }
        }
        private bool CanMapPoint()
        {
            var result = Latitude.HasValue && Longitude.HasValue? true : false;
            return result;
        }
        public override void RaiseCommandChanges()
        {
            if (_mapPointCommand != null)
            {
                 _mapPointCommand.RaiseCanExecuteChanged();
            }
        }
    }
}
