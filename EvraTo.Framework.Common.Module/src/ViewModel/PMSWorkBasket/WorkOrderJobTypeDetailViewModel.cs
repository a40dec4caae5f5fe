/*
 * Wraps a WorkOrderJobTypeDetail entity so its fields can be bound and edited, and turns it into a
 * LandingPageDetails tile plus a KPI value. Each entity-backed setter runs a Changing hook, writes
 * the entity and marks the wrapper dirty only on a real change, then runs a Changed hook and
 * raises notification. OnInitialised builds the tile from the entity's current values and shares
 * one parameters dictionary holding vessel id, vessel name and a flag. The tile's command goes
 * through ActionMethod to whatever delegate the owner has put in ActionCommandMethod. Cleanup
 * drops that delegate, the tile and the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using WorkOrderJobTypeDetail = EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderJobTypeDetail;


namespace EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket
{
    /// <summary>
    /// Represents the data wrapper for the entity <see cref="WorkOrderJobTypeDetail" />.
    /// </summary>
    public partial class WorkOrderJobTypeDetailViewModel : BaseEntityWrapper<WorkOrderJobTypeDetail>
    {
        private LandingPageDetails _jobType;

        public LandingPageDetails JobType
        {
            get
            {
                return _jobType;
            }
            set
            {
                // Assigns and notifies without an equality check, unlike the Set-based properties,
                // so every OnInitialised call raises a JobType change.
                _jobType = value;
                RaisePropertyChanged(() => JobType);
            }
        }

        #region Constructor

        /// <summary> 
        /// Initializes a new instance of the <see cref="WorkOrderJobTypeDetailViewModel"/> class.
        /// </summary> 
        /// <param name="entity">Specifies the actual <see cref="WorkOrderJobTypeDetail" /> that needs to be wrapped.</param>
        /// <param name="context"><see cref="INavigationContext"/></param>
        public WorkOrderJobTypeDetailViewModel(
            WorkOrderJobTypeDetail entity,
            INavigationContext context, string vesselName) : this(entity, context, true)
        {
            _vesselName = vesselName;
            // OnInitialised has already run once inside the chained constructor with a null vessel
            // name. Paramters is non-null by then, so this second call keeps the first dictionary
            // and only rebuilds JobType and the KPI; the vessel name is set in it here.
            Paramters["VesselName"] = _vesselName;
            // The new LandingPageDetails replaces the one built by the chained call and gets the
            // same dictionary reference, so its ParametersData carries the vessel name stored just
            // above.
            OnInitialised();
        }
        /// <summary>
        /// Builds JobType and the KPI from the wrapped entity's values as they are now. The base
        /// receives false as its third argument, where the constructor that creates an empty entity
        /// passes true.
        /// </summary>
        public WorkOrderJobTypeDetailViewModel(WorkOrderJobTypeDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Runs no OnInitialised; used for a placeholder item that only carries a value.
        /// </summary>
        public WorkOrderJobTypeDetailViewModel()
        {
        }

        /// <summary>
        /// Wraps a new empty entity. OnCreated runs before OnInitialised, so any entity values it
        /// sets are what the tile and KPI are built from.
        /// </summary>
        public WorkOrderJobTypeDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WorkOrderJobTypeDetail(), context, true, isStartMarkingDirty, true)
        {
            #region Registration

            OnCreated();

            OnInitialised();

            #endregion Registration
        }
        #endregion Constructor

        /// <summary>
        /// Set only in OnInitialised and exposed without a setter or change notification, so a
        /// PjcId change after construction leaves this value as it was.
        /// </summary>
        private KPI _workOrderType;
        public KPI WorkOrderType
        {
            get { return _workOrderType; }
        }

        /// <summary>
        /// Gets or Sets the value of Value for the entity.
        /// </summary>
        private int _value;

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        public int Value
        {
            get { return _value; }
            set
            {
                // Kept only on the wrapper, not in the entity, and not copied into JobType. Set
                // raises notification only when the value differs.
                Set(() => Value, ref _value, value);
            }
        }

        /// <summary>
        /// Assigned by the owner. ActionMethod reads it at the moment a tile command fires, so it
        /// may be set after construction. Cleanup clears it.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        /// <summary>
        /// Gets or Sets the value of VesId for the entity.
        /// </summary>
        public String VesId
        {
            get
            {
                // With no entity the string getters return null and the setters do nothing.
                return Entity ?.VesId;
            }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook can rewrite value by ref before the comparison.
                    // Notification is raised even when the value is unchanged, but dirty marking
                    // and the Changed hook happen only on a real change.
                    OnVesIdChanging(ref value);

                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value; AddConditionalIsDirty();

                        OnVesIdChanged();
                    }

                    this.RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets the value of PjcId for the entity.
        /// </summary>
        public String PjcId
        {
            get
            {
                return Entity ?.PjcId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPjcIdChanging(ref value);

                    if (!object.Equals(Entity.PjcId, value))
                    {
                        Entity.PjcId = value; AddConditionalIsDirty();

                        OnPjcIdChanged();
                    }

                    this.RaisePropertyChanged(() => PjcId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets the value of JobTypeShortCode for the entity.
        /// </summary>
        public String JobTypeShortCode
        {
            get
            {
                return Entity ?.JobTypeShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeShortCodeChanging(ref value);

                    if (!object.Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value; AddConditionalIsDirty();

                        OnJobTypeShortCodeChanged();
                    }

                    this.RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or Sets the value of JobTypeDescription for the entity.
        /// </summary>
        public String JobTypeDescription
        {
            get
            {
                return Entity ?.JobTypeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeDescriptionChanging(ref value);

                    if (!object.Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value; AddConditionalIsDirty();

                        OnJobTypeDescriptionChanged();
                    }

                    this.RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }

        /// <summary>
        /// Gets or Sets the value of Count for the entity.
        /// </summary>
        public Int32 Count
        {
            get
            {
                return (Entity != null ? Entity.Count : default(Int32));
            }
            set
            {
                if (Entity != null)
                {
                    OnCountChanging(ref value);

                    if (!object.Equals(Entity.Count, value))
                    {
                        // JobType took a copy of Count in OnInitialised. Changing Count here does
                        // not update the tile's ValueData until OnInitialised runs again.
                        Entity.Count = value; AddConditionalIsDirty();

                        OnCountChanged();
                    }

                    this.RaisePropertyChanged(() => Count);
                }
            }
        }

        public Int32 CriticalJobCount
        {
            get
            {
                return Entity == null ? 0 : Entity.CriticalJobCount;
            }
            set
            {
                // Same pattern with an early return. Without an entity the getter yields 0.
                if (Entity == null)
                    return;
                OnCriticalJobCountChanging(ref value);
                if (!object.Equals(Entity.CriticalJobCount, value))
                {
                    Entity.CriticalJobCount = value;
                    AddConditionalIsDirty();
                    OnCriticalJobCountChanged();
                }
                RaisePropertyChanged(() => CriticalJobCount);
            }
        }

        public int InsufficientSpareWOCount
        {
            get
            {
                return Entity == null ? 0 : Entity.InsufficientSpareWOCount;
            }
            set
            {
                if (Entity == null)
                    return;
                OnInsufficientSpareWOCountChanging(ref value);
                if (!object.Equals(Entity.InsufficientSpareWOCount, value))
                {
                    Entity.InsufficientSpareWOCount = value;
                    AddConditionalIsDirty();
                    // The Changed hook for this property is named OnInsufficientSpareWOChanged,
                    // matching its declaration below.
                    OnInsufficientSpareWOChanged();
                }
                RaisePropertyChanged(() => InsufficientSpareWOCount);
            }
        }

        private Dictionary<string, object> _paramters = null;
        public Dictionary<string, object> Paramters
        {
            get
            {
                return _paramters;
            }
            set
            {
                // Notifies only when a different dictionary instance is assigned. Adding to or
                // indexing into the existing dictionary raises nothing.
                Set<Dictionary<string, object>>(() => Paramters, ref _paramters, value);
            }
        }
        string _vesselName = null;
        /// <summary>
        /// Runs from every constructor except the parameterless one. It can run twice on one
        /// instance: the dictionary survives the second call, while JobType and the KPI are
        /// rebuilt.
        /// </summary>
        private void OnInitialised()
        {

            // The dictionary is built only once per instance, so the VesselId captured on the
            // first call stays fixed even if VesId changes later.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
                Paramters.Add("VesselId", VesId);
                Paramters.Add("VesselName", _vesselName);
                // Always true for tiles built here.
                Paramters.Add("IsVesselClickedKey", true);
            }

            // CommandData points at ActionMethod rather than at the delegate itself, so a tile
            // built before ActionCommandMethod is assigned still reaches it later.
            JobType = new LandingPageDetails
            {
                ValueData = Count,
                Id = PjcId,
                CommandData = ActionMethod,
                Type = Enumerations.PlannedMaintenanceType.JobType,
                Description = JobTypeDescription,
                ParametersData = Paramters,
                CriticalJobCount = CriticalJobCount,
                InsufficientSpareWOCount = InsufficientSpareWOCount
            };

            _workOrderType = GetKPIForJobType();
        }


        public KPI GetKPIForJobType()
        {
            // Checks run in order and the first match wins. EnumsHelper.GetKeyValue gives the key
            // string that PjcId is compared with. For example, a PjcId equal to the Dry_Dock key
            // gives OverDueDrydockJobs, and a null or unmatched PjcId falls through to KPI.None.
            if (this.PjcId == EnumsHelper.GetKeyValue(JobClassType.Critical))
                return KPI.OverDueCriticalJobs;

            if (this.PjcId == EnumsHelper.GetKeyValue(JobClassType.Critical_MO))
                return KPI.OverDueCritical_MO_Jobs;

            if (this.PjcId == EnumsHelper.GetKeyValue(JobClassType.Dry_Dock))
                return KPI.OverDueDrydockJobs;

            if (this.PjcId == EnumsHelper.GetKeyValue(JobClassType.Non_Critical))
                return KPI.OverDueNonCriticalJobs;

            if (this.PjcId == EnumsHelper.GetKeyValue(JobClassType.Non_Critical_MO))
                return KPI.OverDueNonCritical_MO_Jobs;

            return KPI.None;
        }

        #region ActionMethods



        /// <summary>
        /// Invokes the action command with the given details.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            // If no delegate is assigned, or Cleanup has already cleared it, a tile command does
            // nothing instead of throwing.
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }
        #endregion ActionMethods

        /// <summary>
        /// Performs the basic tasks required for a <see cref="WorkOrderJobTypeDetailViewModel"/> to properly cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            if (JobType != null)
            {
                // The tile's own Cleanup runs before the reference is dropped. Setting it to null
                // then raises a JobType change through the setter.
                JobType.Cleanup();
                JobType = null;
            }
            if (Paramters != null)
            {
                // This is the same dictionary object that was handed to JobType as ParametersData,
                // so clearing it empties it for any holder of that reference.
                Paramters.Clear();
                Paramters = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Hooks with no body in this file. Calls to a partial method with no implementation are
        /// omitted. The ref parameter lets a Changing hook replace the incoming value before it is
        /// compared.
        /// </summary>
        partial void OnVesIdChanging(ref String value);
        partial void OnVesIdChanged();
        partial void OnPjcIdChanging(ref String value);
        partial void OnPjcIdChanged();
        partial void OnJobTypeShortCodeChanging(ref String value);
        partial void OnJobTypeShortCodeChanged();
        partial void OnJobTypeDescriptionChanging(ref String value);
        partial void OnJobTypeDescriptionChanged();
        partial void OnCountChanging(ref Int32 value);
        partial void OnCountChanged();
        partial void OnCriticalJobCountChanging(ref Int32 value);
        partial void OnCriticalJobCountChanged();
        partial void OnInsufficientSpareWOCountChanging(ref int value);
        partial void OnInsufficientSpareWOChanged();
    }
}
