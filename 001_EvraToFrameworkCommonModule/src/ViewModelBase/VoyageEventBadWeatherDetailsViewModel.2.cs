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
    public class VoyageEventBadWeatherDetailsViewModel : BaseEntityWrapper<VoyageEventBadWeatherDetails>
    {
        /// <summary>
        /// These two values live on the view model, not on the record, so changing them leaves the
        /// wrapped entity untouched.
        /// </summary>
        private string _posId, _vesselId;
        public string PosId
        {
            get { return _posId; }
            set { Set(() => PosId, ref _posId, value); }
        }
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }
        /// <summary>
        /// All entity-backed properties follow this pattern. With no entity, the getter returns the
        /// type default and the setter silently drops the value. Only a real change marks the model
        /// dirty. The change notification is raised even when the value is equal, so bindings still
        /// refresh. DateTime equality compares ticks only, so a value that differs just in Kind
        /// does not count as a change.
        /// </summary>
        public DateTime EventDate
        {
            get { return Entity == null ? default(DateTime) : Entity.EventDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EventDate, value))
                    {
                        Entity.EventDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventDate);
                }
            }
        }
        public string EventId
        {
            get { return Entity == null ? default(string) : Entity.EventId; }
            set
            {
                if (Entity != null)
                {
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
        /// object.Equals on the nullable int treats null to null as no change. Null to 0 is a
        /// change and marks the model dirty.
        /// </summary>
        public int? MaxWindForceScale
        {
            get { return Entity == null ? default(int?) : Entity.MaxWindForceScale; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxWindForceScale, value))
                    {
                        Entity.MaxWindForceScale = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxWindForceScale);
                }
            }
        }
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
        private void OnCreated()
        {
        }
        private void OnInitialised()
        {
        }
    }
}
