/*
 * Holds the state a shape-file map view binds to: typed latitude and longitude, a vessel marker's
 * position and visibility, the map center, a status message and several location collections for
 * drawn shapes. Each property setter goes through Set, so bound controls are notified when it
 * changes. The coordinate setters also call RaiseCommandChanges, which ties them to
 * MapPointCommand. The constructor runs its loading calls one after another between AddIsBusy and
 * RemoveIsBusy, all before the instance is returned.
 */
using System.IO;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls.Map;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Maps
{
    public partial class MapShapeFileViewModel : BaseNavigationViewModel
    {
        #region Fields

        private SpecialisedObservableCollection<Location> _positionList;
        private double? _latitude;
        private double? _longitude;
        private bool _isVesselVisible;
        private string _message;
        private Location _vesselPosition;
        private Location _mapCenter;
        private LocationCollection _westCoastOfUsaRENTEVIAPoints;
        private LocationCollection _islandOfWestCoast;
        private LocationCollection _eastCoastOfUsaBottom;
        private LocationCollection _westCoastOfUsaPolygon;
        private LocationCollection _eastOfUsa;
        private RelayCommand _mapPointCommand;

        #endregion

        #region Properties

        public SpecialisedObservableCollection<Location> PositionList
        {
            get => _positionList;
            set => Set(() => PositionList, ref _positionList, value);
        }

        public double? Latitude
        {
            get => _latitude;
            set
            {
                Set(() => Latitude, ref _latitude, value);
                // Called after Set on every assignment, even one that leaves the value unchanged.
                // Longitude does the same.
                RaiseCommandChanges();
            }
        }

        public double? Longitude
        {
            get => _longitude;
            set
            {
                Set(() => Longitude, ref _longitude, value);
                RaiseCommandChanges();
            }
        }

        public bool IsVesselVisible
        {
            get => _isVesselVisible;
            set => Set(() => IsVesselVisible, ref _isVesselVisible, value);
        }

        public string Message
        {
            get => _message;
            set => Set(() => Message, ref _message, value);
        }

        public Location VesselPosition
        {
            get => _vesselPosition;
            set => Set(() => VesselPosition, ref _vesselPosition, value);
        }

        public Location MapCenter
        {
            get => _mapCenter;
            set => Set(() => MapCenter, ref _mapCenter, value);
        }

        public LocationCollection WestCoastOfUsaRENTEVIAPoints
        {
            get => _westCoastOfUsaRENTEVIAPoints;
            set => Set(() => WestCoastOfUsaRENTEVIAPoints, ref _westCoastOfUsaRENTEVIAPoints, value);
        }

        public LocationCollection IslandOfWestCoast
        {
            get => _islandOfWestCoast;
            set => Set(() => IslandOfWestCoast, ref _islandOfWestCoast, value);
        }


        public LocationCollection EastCoastOfUsaBottom
        {
            get => _eastCoastOfUsaBottom;
            set => Set(() => EastCoastOfUsaBottom, ref _eastCoastOfUsaBottom, value);
        }

        public LocationCollection WestCoastOfUsaPolygon
        {
            get => _westCoastOfUsaPolygon;
            set => Set(() => WestCoastOfUsaPolygon, ref _westCoastOfUsaPolygon, value);
        }

        
        public LocationCollection EastOfUsa
        {
            get => _eastOfUsa;
            set => Set(() => EastOfUsa, ref _eastOfUsa, value);
        }
        
        /// <summary>
        /// Created on first read and cached in _mapPointCommand, so every binding gets the same
        /// instance. MapPoint is the action and CanMapPoint decides whether it may run.
        /// </summary>
        public RelayCommand MapPointCommand => _mapPointCommand ?? (_mapPointCommand = new RelayCommand(MapPoint, CanMapPoint));
        #endregion

        public MapShapeFileViewModel()
            : base("Shape File", "", null)
        {
            // Busy is raised before the first load and cleared only after the last of them
            // returns.
            AddIsBusy();
            // .Result blocks the constructor's thread until the task finishes, so construction
            // does not complete before this list is loaded.
            var res = GetRENTEVIAList().Result;
            GetWestCoastOfUsaRENTEVIAPoints();
            GetIslandOfWestCoast();
            RemoveIsBusy();
        }
    }
}
