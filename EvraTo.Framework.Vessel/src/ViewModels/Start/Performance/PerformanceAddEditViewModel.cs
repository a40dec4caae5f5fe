/*
 * Wraps one main-engine trial preview entity as a list row and copies its place, type and date
 * into bindable properties once, at construction. The constructor stores the vessel and trial
 * identifiers and then calls SetData. SetData fills Place, Location, TrialType and TrialDate from
 * Entity and raises a change for LatLong. When the trial place is blank, Location falls back to a
 * formatted coordinate string. LatLong rebuilds that string from Entity on every read.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    public class PerformanceAddEditViewModel : BaseAddEditViewModel<MainEngineTrialPreviewViewModel>
    {
        #region Private Members

        private string _trialId;
        private string _vesselId;
        private string _vesselName;
        private string _trialType;
        private string _place;
        private string _location;
        private DateTime? _trialDate;
        private string _latLong;

        #endregion

        #region Public Properties

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public string TrialType
        {
            get { return _trialType; }
            set { Set(() => TrialType, ref _trialType, value); }
        }

        public string Place
        {
            get { return _place; }
            set { Set(() => Place, ref _place, value); }
        }

        public string Location
        {
            get { return _location; }
            set { Set(() => Location, ref _location, value); }
        }

        public DateTime? TrialDate
        {
            get { return _trialDate; }
            set { Set(() => TrialDate, ref _trialDate, value); }
        }

        public string LatLong
        {
            get
            {
                // Every read recomputes the text from Entity and overwrites the backing field, so
                // the field only holds the last value read. The getter relies on Entity being set,
                // because GetLatLong reads its members directly.
                return _latLong = GetLatLong();
            }
        }

        #endregion

        #region Constructor

        public PerformanceAddEditViewModel(INavigationContext context, MainEngineTrialPreviewViewModel entity, string vesselId, string vesselName, string trialId)
             : base(context, entity, false)
        {
            _vesselId = vesselId;
            _vesselName = vesselName;
            _trialId = trialId;

            SetData();
        }

        #endregion

        #region Private Methods

        private void SetData()
        {
            if (Entity != null)
            {
                Place = Entity.TrialPlace;
                // A null, empty or whitespace-only TrialPlace makes Location the coordinate text
                // built by GetLatLong instead of the place name.
                Location = !string.IsNullOrWhiteSpace(Place) ? Place : LatLong;
                TrialType = Entity.TrialType;
                TrialDate = Entity.TrialDate;

                // LatLong has no setter, so this notification is what makes bindings read the
                // freshly computed coordinates.
                RaisePropertyChanged(() => LatLong);
            }
        }

        private string GetLatLong()
        {
            // Null degree or minute values become 0. The literal ".00'" is appended after each
            // minutes value, so 12 degrees and 30 minutes render as "12°, 30.00'" followed by the
            // direction value.
            return Entity.LatitudeDegrees.GetValueOrDefault().ToString() + "°, " + Entity.LatitudeMinutes.GetValueOrDefault().ToString() + ".00' " + Entity.LatitudeDirection + " / " +
                    Entity.LongitudeDegrees.GetValueOrDefault().ToString() + "°, " + Entity.LongitudeMinutes.GetValueOrDefault().ToString() + ".00' " + Entity.LongitudeDirection;
        }
        #endregion

        #region Public Methods

        public override void Cleanup()
        {
            base.Cleanup();
        }

        #endregion
    }
}
