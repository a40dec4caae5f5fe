/*
 * Exposes the event, swell and wind fields of one bad weather record for binding, with PosId and
 * VesselId held on the view model instead. Record-backed setters do nothing without a record, mark
 * dirty only on a real change and raise PropertyChanged either way. Three constructors differ in
 * the flags passed to the base and in whether a fresh record is created, and each ends by running
 * OnInitialised.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one VoyageEventBadWeatherDetails record. Every property except PosId and VesselId
    /// reads and writes straight through to that record.
    /// </summary>
    public partial class VoyageEventBadWeatherDetailsViewModel : BaseEntityWrapper<VoyageEventBadWeatherDetails>
    {
        public string PosId
        {
            get { return _posId; }
            // Stored in a view model field, not on the record, so changing it never calls
            // AddConditionalIsDirty.
            set { Set(() => PosId, ref _posId, value); }
        }
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }
        public string EventId
        {
            // Returns null when there is no record rather than throwing.
            get { return Entity == null ? default(string) : Entity.EventId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals copes with null on either side, so clearing an already empty
                    // value is not treated as a change.
                    if (!object.Equals(Entity.EventId, value))
                    {
                        Entity.EventId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventId);
                }
            }
        }
        public string EventName
        {
            get { return Entity == null ? default(string) : Entity.EventName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EventName, value))
                    {
                        Entity.EventName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventName);
                }
            }
        }
        public string MaxSwellLength
        {
            get { return Entity == null ? default(string) : Entity.MaxSwellLength; }
            set
            {
                if (Entity != null)
                {
                    // The length and its description are separate record fields; setting one
                    // leaves the other untouched.
                    if (!object.Equals(Entity.MaxSwellLength, value))
                    {
                        Entity.MaxSwellLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxSwellLength);
                }
            }
        }
        public string MaxSwellLengthDscription
        {
            get { return Entity == null ? default(string) : Entity.MaxSwellLengthDscription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxSwellLengthDscription, value))
                    {
                        Entity.MaxSwellLengthDscription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxSwellLengthDscription);
                }
            }
        }
        public string MaxWindForce
        {
            get { return Entity == null ? default(string) : Entity.MaxWindForce; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxWindForce, value))
                    {
                        Entity.MaxWindForce = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxWindForce);
                }
            }
        }
        /// <summary>
        /// Wraps an existing record, passing true for both base flags, then runs OnInitialised once
        /// the base holds the entity.
        /// </summary>
        public VoyageEventBadWeatherDetailsViewModel(VoyageEventBadWeatherDetails entity, INavigationContext context) : base(entity, context, true, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// isStartMarkingDirty is passed straight to the base, so the caller decides when dirty
        /// tracking begins.
        /// </summary>
        public VoyageEventBadWeatherDetailsViewModel(VoyageEventBadWeatherDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Only this constructor creates a fresh record, and only it runs OnCreated. That step
        /// comes before OnInitialised, so anything set on creation is in place before the
        /// initialisation step runs.
        /// </summary>
        public VoyageEventBadWeatherDetailsViewModel(INavigationContext context) : base(new VoyageEventBadWeatherDetails(), context, false, true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Empty, so creating a new record adds nothing beyond the base's own setup.
        /// </summary>
        private void OnCreated()
        {
        }
        /// <summary>
        /// Empty, so every constructor ends with no further setup beyond the base.
        /// </summary>
        private void OnInitialised()
        {
        }
    }
}
