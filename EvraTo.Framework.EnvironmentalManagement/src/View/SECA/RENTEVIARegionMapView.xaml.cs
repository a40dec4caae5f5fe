/*
 * Draws regions, trip routes and city markers on a Telerik map, and keeps them under the view as
 * it pans round the globe. On load it stores the view model and the center longitude, then draws
 * the region polylines; routes are built only after the view model messages true. Each 360-degree
 * drift of the center moves the view model's marks and the routes by the same amount.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls.Map;

namespace EvraTo.Framework.EnvironmentalManagement.View.SECA
{
    /// <summary>
    /// Interaction logic for RENTEVIARegionMapView.xaml
    /// </summary>
    public partial class RENTEVIARegionMapView : UserControl
    {
        /// <summary>
        /// Longitude the center is measured against; set to the center on load, then moved in
        /// 360-degree steps.
        /// </summary>
        private double pivotLongitude;
        private const double LongitudeWidth = 360;
        /// <summary>
        /// Set in PositionMap_Loaded and read by route building, shifting and region drawing, so
        /// those need the map loaded first.
        /// </summary>
        private ViewModel.SECA.RENTEVIARegionMapViewModel model;
        public RENTEVIARegionMapView()
        {
            InitializeComponent();

            // Map details are drawn only after the view model sends true on the "RENTEVIAMapLoaded"
            // token; a false message leaves the route layer empty.
            Messenger.Default.Register<bool>(this, "RENTEVIAMapLoaded", LoadMapDetails);
        }

        private void LoadMapDetails(bool obj)
        {
            if (obj)
            {
                this.InitializeFlightsLayer();
            }
        }

        private void PositionMap_Loaded(object sender, RoutedEventArgs e)
        {
            this.pivotLongitude = PositionMap.Center.Longitude;

            // The cast throws if the data context is not an RENTEVIARegionMapViewModel, and later route
            // and mark shifts depend on this field.
            this.model = (ViewModel.SECA.RENTEVIARegionMapViewModel)this.DataContext;
            this.pivotLongitude = this.PositionMap.Center.Longitude;
            // Attached after the model is stored, so pan-triggered shifts have a view model to
            // update.
            this.PositionMap.CenterChanged += (object o, EventArgs ee) => this.RefreshTrip(this.PositionMap.Center.Longitude);
            this.BuildPolyline();
        }

        /// <summary>
        /// Example: pivot 0 and center 370 give diff 370, so content moves +360 and the pivot
        /// becomes 360; center 200 changes nothing.
        /// </summary>
        internal void RefreshTrip(double longitude)
        {
            double diff = Math.Abs(longitude - this.pivotLongitude);
            if (diff < RENTEVIARegionMapView.LongitudeWidth)
            {
                return;
            }

            // A center west of the pivot moves content by -360, otherwise by +360.
            double shiftWidth = longitude < this.pivotLongitude ? -360 : RENTEVIARegionMapView.LongitudeWidth;
            this.pivotLongitude += shiftWidth;

            this.model.ShiftMarksList(shiftWidth);
            this.ShiftRoutes(shiftWidth);
        }

        /// <summary>
        /// Expects each item as InitializeFlightsLayer builds it: a PathData whose first figure
        /// starts with a quadratic Bézier segment.
        /// </summary>
        private void ShiftRoutes(double offset)
        {
            foreach (PathData pathData in this.flightsLayer.Items)
            {
                PathGeometryData geometryData = pathData.Data;
                PathFigureData figure = geometryData.Figures[0];
                QuadraticBezierSegmentData segmentData = figure.Segments[0] as QuadraticBezierSegmentData;
                figure.StartPoint = new Location(figure.StartPoint.Latitude, figure.StartPoint.Longitude + offset);
                segmentData.Point2 = new Location(segmentData.Point2.Latitude, segmentData.Point2.Longitude + offset);
                // The control point is recomputed from the moved endpoints rather than offset.
                segmentData.Point1 = ViewModel.Data.TripPartModel.CalculateMiddleLocation(figure.StartPoint, segmentData.Point2, 8);
            }
        }

        /// <summary>
        /// Zoom 4 and above shows labels, below shows pushpins; zoom 3.5 picks pushpins.
        /// </summary>
        private void Map_ZoomChanged(object sender, EventArgs e)
        {
            DataTemplate dt;
            if (this.PositionMap.ZoomLevel >= 4)
            {
                dt = this.rootGrid.Resources["cityLabelTemplate"] as DataTemplate;
            }
            else
            {
                dt = this.rootGrid.Resources["cityPushPinTemplate"] as DataTemplate;
            }

            // Reassigned only on change, so zooming within one range leaves the items untouched.
            if (this.citiesLayer.ItemTemplate != dt)
            {
                this.citiesLayer.ItemTemplate = dt;
            }
        }

        /// <summary>
        /// Async void: region lines appear after GetPositionList completes, and the Loaded handler
        /// does not wait for it.
        /// </summary>
        private async void BuildPolyline()
        {
            await this.model.GetPositionList();

            // A null collection draws nothing; each entry's points become one polyline and the key
            // is unused.
            if (this.model.RegionCollection != null)
            {
                foreach (KeyValuePair<string, LocationCollection> regionList in this.model.RegionCollection)
                {
                    MapPolyline polyline = new MapPolyline();
                    polyline.Points = regionList.Value;
                    this.SetDefaultStyle(polyline);
                    this.polylineLayer.Items.Add(polyline);
                }
            }
        }

        /// <summary>
        /// Four points give three lines, and one or no points give none; each line is tagged with
        /// its source polyline.
        /// </summary>
        private void BuildLines(MapPolyline polyline)
        {
            if (polyline == null || polyline.Points == null)
            {
                return;
            }

            for (int i = 0; i < polyline.Points.Count - 1; i++)
            {
                Location p1 = polyline.Points[i];
                Location p2 = polyline.Points[i + 1];

                MapLine line = new MapLine() { Point1 = p1, Point2 = p2 };
                this.SetDefaultStyle(line);
                line.MouseLeftButtonDown += this.line_MouseLeftButtonDown;
                line.Tag = polyline;
                this.lineLayer.Items.Add(line);
            }
        }

        private void line_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MapLine mapLine = sender as MapLine;
        }

        /// <summary>
        /// Styles come from the control's own resources, unlike the zoom templates on rootGrid.
        /// </summary>
        private void SetDefaultStyle(MapShape shape)
        {
            if (shape is MapLine)
            {
                shape.Style = this.Resources["defaultLineStyle"] as Style;
            }
            else
            {
                shape.Style = this.Resources["defaultPolylineStyle"] as Style;
            }
        }

        /// <summary>
        /// Each trip part becomes one path from departure to arrival, with its middle location as
        /// the control point.
        /// </summary>
        private void InitializeFlightsLayer()
        {
            foreach (ViewModel.Data.TripPartModel trip in this.model.TripParts)
            {
                QuadraticBezierSegmentData segmentData = new QuadraticBezierSegmentData()
                {
                    Point1 = trip.MiddleLocation,
                    Point2 = trip.ArrivalLocation
                };

                PathFigureData figure = new PathFigureData()
                {
                    StartPoint = trip.DepartureLocation,
                };

                figure.Segments.Add(segmentData);

                PathGeometryData geometryData = new PathGeometryData();
                geometryData.Figures.Add(figure);

                PathData pathData = new PathData();
                pathData.Data = geometryData;

                this.flightsLayer.Items.Add(pathData);
            }
        }
    }
}
