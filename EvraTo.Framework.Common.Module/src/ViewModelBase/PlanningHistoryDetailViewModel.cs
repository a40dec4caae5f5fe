/*
 * Presents a PlanningHistoryDetail entity for binding and turns its StatusId into display values
 * for the planning status. The entity-backed properties forward to the entity, call
 * AddConditionalIsDirty only when a value actually changes, and raise a notification whenever an
 * entity exists. PlanningStatusShortCode and PlanningStatusDescription are held only in this view
 * model. They are filled solely by SetStatusShortCode, which callers must run after StatusId is
 * set, because assigning StatusId does not refresh them.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Enums;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Message;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PlanningHistoryDetailViewModel : BaseEntityWrapper<PlanningHistoryDetail>
    {
        /// <summary>
        /// Set only through PlanningStatusShortCode, which SetStatusShortCode fills from the
        /// matched status. It is never written back to the entity.
        /// </summary>
        private string _planningStatusShortCode;
        /// <summary>
        /// Holds the matched status's enum member name. Like the short code, it is view-only and
        /// does not affect the dirty state.
        /// </summary>
        private string _planningStatusDescription;

        #region Properties
        /// <summary>
        /// Same guarded pattern for every entity property. A null entity makes the setter a no-op
        /// and the getter return null or a default. An unchanged value skips the write and the
        /// dirty call, but the change notification still fires.
        /// </summary>
        public string CrewFirstName
        {
            get => Entity?.CrewFirstName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }
        public string CrewLastName
        {
            get => Entity?.CrewLastName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }
        public string CrewMiddleName
        {
            get => Entity?.CrewMiddleName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }
        /// <summary>
        /// SetStatusShortCode compares this key against the CrewPlanningStatus key values. Setting
        /// it does not re-run that method, so the display status stays stale until the method is
        /// called again.
        /// </summary>
        public string StatusId
        {
            get => Entity?.StatusId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        public string UpdatedBy
        {
            get => Entity?.UpdatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }
        public string Notes
        {
            get => Entity?.Notes;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }
        public string BerthId
        {
            get => Entity?.BerthId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BerthId, value))
                    {
                        Entity.BerthId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthId);
                }
            }
        }
        /// <summary>
        /// Nullable date. A null assigned over a null counts as unchanged, so it leaves the dirty
        /// state alone.
        /// </summary>
        public DateTime? PlannedDate
        {
            get => Entity?.PlannedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedDate, value))
                    {
                        Entity.PlannedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedDate);
                }
            }
        }
        /// <summary>
        /// Without an entity this returns default(DateTime), the minimum date, instead of null.
        /// </summary>
        public DateTime UpdatedOn
        {
            get => Entity?.UpdatedOn ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        public string SubStatus
        {
            get => Entity?.SubStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SubStatus, value))
                    {
                        Entity.SubStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubStatus);
                }
            }
        }
        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string CrewRankShortCode
        {
            get => Entity?.CrewRankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewRankShortCode, value))
                    {
                        Entity.CrewRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewRankShortCode);
                }
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Creates a fresh empty entity and hands it to the base constructor with the caller's
        /// isStartMarkingDirty flag. OnInitialised then runs after the base setup. The planning
        /// status fields start as null until SetStatusShortCode is called.
        /// </summary>
        public PlanningHistoryDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
               : base(new PlanningHistoryDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }       
        #endregion
        #region Methods

        /// <summary>
        /// Maps StatusId onto one of ten CrewPlanningStatus members by comparing it with each
        /// member's key value in a fixed order. The first match wins. The short code comes from the
        /// member's description through EnumsHelper.GetDescription, while the description property
        /// gets the enum member name from ToString. For example, a StatusId equal to the Planned
        /// key sets the description to "Planned" and the short code to the description attached to
        /// Planned.
        /// </summary>
        public void SetStatusShortCode()
        {
            // A null StatusId skips all matching, so both display values keep whatever they held
            // before.
            if (StatusId != null)
            {
                // Each branch sets both properties together, so the short code and the description
                // always come from the same status.
                if (StatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Cleared))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Cleared);
                    PlanningStatusDescription = CrewPlanningStatus.Cleared.ToString();
                }
                else if (StatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.ExpiredCleared))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.ExpiredCleared);
                    PlanningStatusDescription = CrewPlanningStatus.ExpiredCleared.ToString();
                }
                else if (StatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.ApprovalPending))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.ApprovalPending);
                    PlanningStatusDescription = CrewPlanningStatus.ApprovalPending.ToString();
                }
                else if (StatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Requested))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Requested);
                    PlanningStatusDescription = CrewPlanningStatus.Requested.ToString();
                }
                else if (StatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Planned))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Planned);
                    PlanningStatusDescription = CrewPlanningStatus.Planned.ToString();
                }
                else if (StatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Accepted))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Accepted);
                    PlanningStatusDescription = CrewPlanningStatus.Accepted.ToString();
                }
                else if (StatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Provisional))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Provisional);
                    PlanningStatusDescription = CrewPlanningStatus.Provisional.ToString();
                }
                else if (StatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Confirmed))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Confirmed);
                    PlanningStatusDescription = CrewPlanningStatus.Confirmed.ToString();
                }
                else if (StatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.OwnerApproved))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.OwnerApproved);
                    PlanningStatusDescription = CrewPlanningStatus.OwnerApproved.ToString();
                }
                else if (StatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Wanted))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Wanted);
                    // If no branch matches, nothing is assigned. Values left from an earlier call
                    // stay in place rather than being cleared.
                    PlanningStatusDescription = CrewPlanningStatus.Wanted.ToString();
                }


            }
        }
        #endregion

        /// <summary>
        /// View-only and not stored on the entity. Each assignment raises the notification and
        /// never marks the wrapper dirty.
        /// </summary>
        public string PlanningStatusShortCode
        {
            get { return _planningStatusShortCode; }
            set
            {
                _planningStatusShortCode = value;
                RaisePropertyChanged(() => PlanningStatusShortCode);
            }
        }

        /// <summary>
        /// Receives the enum member name, such as "ApprovalPending", from SetStatusShortCode. Like
        /// the short code, it notifies on every assignment and is not tracked for dirtiness.
        /// </summary>
        public string PlanningStatusDescription
        {
            get { return _planningStatusDescription; }
            set
            {
                _planningStatusDescription = value;
                RaisePropertyChanged(() => PlanningStatusDescription);
            }
        }
    }
}
