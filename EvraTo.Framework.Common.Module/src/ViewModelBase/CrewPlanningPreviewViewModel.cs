/*
 * Wraps a CrewPlanningPreview entity for display and editing. Most properties read and write
 * straight through to the entity and mark it dirty when a value changes. The constructors call
 * OnInitialised once, which turns the entity's raw ids and flags into display values kept in
 * private fields: status codes, pool description, search-type letter and colour, lock visibility,
 * vessel header and the TBA flag. Those display values are not recomputed when an entity property
 * changes later. Only SetStatusShortCode and SetPlanningSearchTypeBackground are public, so
 * callers can rerun them. Mobilisation notes follow an edit, snapshot and save cycle that ends in
 * an event, and approver details load asynchronously into a list of child view models.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewPlanningPreviewViewModel : BaseEntityWrapper<CrewPlanningPreview>
    {
       #region Properties

        /// <summary>
        /// Snapshot written by EditMobilisationNotes and compared in CanSaveMobilisationNotes. It
        /// is null until the first edit, so before any edit the save check compares the current
        /// notes against null.
        /// </summary>
        private string _mobilisationNotesBeforeEdit;

        /// <summary>
        /// Raised with the service id and the notes when edited mobilisation notes are saved.
        /// </summary>
        public event Action<string, string> OnSaveMobilisationNotesRequested;
        /// <summary>
        /// Backing fields for display values that are derived from the entity but not stored on it.
        /// Their setters neither touch the entity nor mark anything dirty.
        /// </summary>
        private string _planningStatusShortCode;
        private string _planningStatusDescription;
        private KPI _planningSearchTypeBackground;
        private string _planningSearchTypeShortCode;
        private string _planningSearchTypeDescription;
        private string _poolStatusDescription;
        private string _vesselNameSFCTypeHeader;
        private bool _isPlanningStatusTBA;
        private List<TorvalixJobApproverDetailsViewModel> _torvalixJobApprovers;

        private RelayCommand _showTorvalixApproverDetailsCommand;
        private RelayCommand _editMobilisationNotesCommand;
        private RelayCommand _saveMobilisationNotesCommand;

        /// <summary>
        /// Pass-through pattern shared by the entity-backed properties below. With no Entity, the
        /// getter returns null or the type's default and the setter ignores the write. Otherwise
        /// the setter marks dirty only when object.Equals reports a change, but it raises
        /// PropertyChanged even when the value is unchanged.
        /// </summary>
        public string ServiceId
        {
            get { return Entity?.ServiceId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceId, value))
                    {
                        Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised outside the change check, so assigning the same
                    // value still refreshes bindings without marking the entity dirty.
                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string PlanningStatusId
        {
            get { return Entity?.PlanningStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlanningStatusId, value))
                    {
                        Entity.PlanningStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningStatusId);
                }
            }
        }

        public string PlanningStatus
        {
            get { return Entity?.PlanningStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlanningStatus, value))
                    {
                        Entity.PlanningStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningStatus);
                }
            }
        }

        public string Rank
        {
            get { return Entity?.Rank; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }

        /// <summary>
        /// With no entity this returns default(DateTime), 0001-01-01 00:00, rather than null, so a
        /// missing entity cannot be told apart from a real minimum date.
        /// </summary>
        public DateTime StartDate
        {
            get { return Entity?.StartDate ?? new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both DateTime values and compares them by value, so
                    // setting the same date and time is not treated as a change.
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public int ContractLength
        {
            // Falls back to 0 when there is no entity. ContractLengthUnits is a separate string
            // property, so the number alone does not say whether it counts days, months or
            // anything else.
            get { return Entity?.ContractLength ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }

        public string ContractLengthUnits
        {
            get { return Entity?.ContractLengthUnits; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractLengthUnits, value))
                    {
                        Entity.ContractLengthUnits = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLengthUnits);
                }
            }
        }

        public string PlannedBy
        {
            get { return Entity?.PlannedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlannedBy, value))
                    {
                        Entity.PlannedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedBy);
                }
            }
        }

        public string CrewFirstName
        {
            get { return Entity?.CrewFirstName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFirstName, value))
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
            get { return Entity?.CrewLastName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLastName, value))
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
            get { return Entity?.CrewMiddleName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        public string CrewId
        {
            get { return Entity?.CrewId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string Notes
        {
            get { return Entity?.Notes; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        public string CrewOffice
        {
            get { return Entity?.CrewOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewOffice, value))
                    {
                        Entity.CrewOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewOffice);
                }
            }
        }

        public string Nationality
        {
            get { return Entity?.Nationality; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Nationality);
                }
            }
        }

        /// <summary>
        /// Like StartDate, this returns default(DateTime) when there is no entity.
        /// </summary>
        public DateTime ContractEndDate
        {
            get { return Entity?.ContractEndDate ?? new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractEndDate, value))
                    {
                        Entity.ContractEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractEndDate);
                }
            }
        }

        /// <summary>
        /// Nullable, so a missing entity and an entity holding no overlap both read as null.
        /// object.Equals treats two nulls as equal, so writing null over null does not mark the
        /// entity dirty.
        /// </summary>
        public int? OverlapDays
        {
            get { return Entity?.OverlapDays; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverlapDays, value))
                    {
                        Entity.OverlapDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverlapDays);
                }
            }
        }

        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string SvlId
        {
            get { return Entity?.SvlId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SvlId, value))
                    {
                        Entity.SvlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SvlId);
                }
            }
        }

        public DateTime PlannedOn
        {
            get { return Entity?.PlannedOn ?? new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlannedOn, value))
                    {
                        Entity.PlannedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedOn);
                }
            }
        }

        public string WageScaleHeaderDescription
        {
            get { return Entity?.WageScaleHeaderDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WageScaleHeaderDescription, value))
                    {
                        Entity.WageScaleHeaderDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WageScaleHeaderDescription);
                }
            }
        }

        public string CrewContractDetailId
        {
            get { return Entity?.CrewContractDetailId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewContractDetailId, value))
                    {
                        Entity.CrewContractDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewContractDetailId);
                }
            }
        }

        /// <summary>
        /// Read by SetStatusShortCode and compared with an int converted from an enum key value. It
        /// falls back to 0 when there is no entity.
        /// </summary>
        public int ServiceActiveStatusId
        {
            get { return Entity?.ServiceActiveStatusId ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceActiveStatusId, value))
                    {
                        Entity.ServiceActiveStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceActiveStatusId);
                }
            }
        }


        /// <summary>
        /// A string id compared against an enum key value in SetStatusShortCode. In the finished
        /// branch this id becomes the displayed short code as is.
        /// </summary>
        public string CrewStatusId
        {
            get { return Entity?.CrewStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewStatusId, value))
                    {
                        Entity.CrewStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewStatusId);
                }
            }
        }

        public DateTime? EstimatedReadiness
        {
            get { return Entity?.EstimatedReadiness; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EstimatedReadiness, value))
                    {
                        Entity.EstimatedReadiness = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedReadiness);
                }
            }
        }

        public string LineUpName
        {
            get { return Entity?.LineUpName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineUpName, value))
                    {
                        Entity.LineUpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineUpName);
                }
            }
        }

        public string CrewCoordinatorName
        {
            get { return Entity?.CrewCoordinatorName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewCoordinatorName, value))
                    {
                        Entity.CrewCoordinatorName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewCoordinatorName);
                }
            }
        }

        public string CrewCoordinatorId
        {
            get { return Entity?.CrewCoordinatorId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewCoordinatorId, value))
                    {
                        Entity.CrewCoordinatorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewCoordinatorId);
                }
            }
        }

        public string ServiceExtensionId
        {
            get { return Entity?.ServiceExtensionId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceExtensionId, value))
                    {
                        Entity.ServiceExtensionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceExtensionId);
                }
            }
        }

        public string MobilisationCellId
        {
            get { return Entity?.MobilisationCellId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MobilisationCellId, value))
                    {
                        Entity.MobilisationCellId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisationCellId);
                }
            }
        }

        public string PlanningCellDescription
        {
            get { return Entity?.PlanningCellDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlanningCellDescription, value))
                    {
                        Entity.PlanningCellDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCellDescription);
                }
            }
        }

        /// <summary>
        /// Nullable int matched against VesselConfigurationRuleType key values in
        /// SetPoolStatusDescription. A null here leaves PoolStatusDescription untouched.
        /// </summary>
        public int? CrewPoolStatus
        {
            get { return Entity?.CrewPoolStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPoolStatus, value))
                    {
                        Entity.CrewPoolStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPoolStatus);
                }
            }
        }

        /// <summary>
        /// Matched against PlanningSearchType key values in SetPlanningSearchTypeBackground. A null
        /// skips that method entirely.
        /// </summary>
        public int? PlanningSearchStatus
        {
            get { return Entity?.PlanningSearchStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlanningSearchStatus, value))
                    {
                        Entity.PlanningSearchStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningSearchStatus);
                }
            }
        }

        /// <summary>
        /// Together with IsUserTPA, this decides the onboard lock in SetLockVisiblility, which
        /// reads both during construction.
        /// </summary>
        public bool IsCrewTPA
        {
            get { return Entity?.IsCrewTPA ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCrewTPA, value))
                    {
                        Entity.IsCrewTPA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewTPA);
                }
            }
        }

        public bool IsUserTPA
        {
            get { return Entity?.IsUserTPA ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsUserTPA, value))
                    {
                        Entity.IsUserTPA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsUserTPA);
                }
            }
        }

        public int? SFCType
        {
            get { return Entity?.SFCType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SFCType, value))
                    {
                        Entity.SFCType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SFCType);
                }
            }
        }

        /// <summary>
        /// When this has non-whitespace text, SetVesselNameSFCTypeHeader appends it in brackets
        /// after the vessel name.
        /// </summary>
        public string SFCTypeDescription
        {
            get { return Entity?.SFCTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SFCTypeDescription, value))
                    {
                        Entity.SFCTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SFCTypeDescription);
                }
            }
        }

        public DateTime ServiceEndDate
        {
            get { return Entity?.ServiceEndDate ?? new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceEndDate, value))
                    {
                        Entity.ServiceEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceEndDate);
                }
            }
        }

        public string CrewOwnerPoolId
        {
            get { return Entity?.CrewOwnerPoolId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewOwnerPoolId, value))
                    {
                        Entity.CrewOwnerPoolId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewOwnerPoolId);
                }
            }
        }

        public bool IsContractTypePermanent
        {
            get { return Entity?.IsContractTypePermanent ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsContractTypePermanent, value))
                    {
                        Entity.IsContractTypePermanent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsContractTypePermanent);
                }
            }
        }

        public string JsaJobDetailId
        {
            get { return Entity?.JsaJobDetailId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JsaJobDetailId, value))
                    {
                        Entity.JsaJobDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaJobDetailId);
                }
            }
        }

        public string JsaJobDetailName
        {
            get { return Entity?.JsaJobDetailName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JsaJobDetailName, value))
                    {
                        Entity.JsaJobDetailName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JsaJobDetailName);
                }
            }
        }

        /// <summary>
        /// Compared against TorvalixJobStatus key values by CanShowApproverDetails to enable or
        /// disable the approver command.
        /// </summary>
        public string TORVALIXStatusId
        {
            get { return Entity?.TORVALIXStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TORVALIXStatusId, value))
                    {
                        Entity.TORVALIXStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TORVALIXStatusId);
                }
            }
        }

        public string TORVALIXStatusDescription
        {
            get { return Entity?.TORVALIXStatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TORVALIXStatusDescription, value))
                    {
                        Entity.TORVALIXStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TORVALIXStatusDescription);
                }
            }
        }

        public string TorvalixStatusShortCode
        {
            get { return Entity?.TorvalixStatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TorvalixStatusShortCode, value))
                    {
                        Entity.TorvalixStatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TorvalixStatusShortCode);
                }
            }
        }

        public string TorvalixStatusColorCode
        {
            get { return Entity?.TorvalixStatusColorCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TorvalixStatusColorCode, value))
                    {
                        Entity.TorvalixStatusColorCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TorvalixStatusColorCode);
                }
            }
        }

        public string RankId
        {
            get { return Entity?.RankId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// This is the only pass-through property that also calls a hook, and it calls it only on a
        /// real change after marking dirty. The save command compares this value with the edit
        /// snapshot.
        /// </summary>
        public string MobilisationServiceNotes
        {
            get { return Entity?.MobilisationServiceNotes; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MobilisationServiceNotes, value))
                    {
                        Entity.MobilisationServiceNotes = value;
                        AddConditionalIsDirty();
                        // Runs the partial method declared further down. A partial method with no
                        // implementing declaration compiles to nothing, so this call then has no
                        // effect.
                        OnMobilisationServiceNotesChanged();
                    }
                    RaisePropertyChanged(() => MobilisationServiceNotes);
                }
            }
        }

        #endregion
        
        #region Methods
        /// <summary>
        /// Starts true. SetLockVisiblility only ever sets it to false, so it stays true only when
        /// the user is TPA and the crew is not.
        /// </summary>
        private bool _isCrewOnboardLockVisible = true;

        #region Constructors
        /// <summary>
        /// Convenience overload that marks dirty from the start by passing true for
        /// isStartMarkingDirty.
        /// </summary>
        public CrewPlanningPreviewViewModel(CrewPlanningPreview entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity. The third base argument is false here and true in the overload
        /// that builds a new entity.
        /// </summary>
        public CrewPlanningPreviewViewModel(CrewPlanningPreview entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The derived display values are computed here, once, from the entity as it stands at
            // construction.
            OnInitialised();
        }

        /// <summary>
        /// Builds a fresh empty CrewPlanningPreview. OnInitialised then runs on empty values, so
        /// most derived fields stay null, except that the lock turns invisible because IsUserTPA
        /// reads false.
        /// </summary>
        public CrewPlanningPreviewViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewPlanningPreview(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        /// <summary>
        /// The order is mostly independent because each step reads only entity values. Only
        /// SetLockVisiblility depends on the field initialiser having set the lock to true before
        /// it runs.
        /// </summary>
        private void OnInitialised()
        {
            SetStatusShortCode();
            SetPoolStatusDescription();
            SetPlanningSearchTypeBackground();
            SetLockVisiblility();
            SetVesselNameSFCTypeHeader();
            // A string comparison of the planning status id with the ToBeArranged key. A null id
            // gives false unless the key value is also null.
            IsPlanningStatusTBA = PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.ToBeArranged);
        }

        /// <summary>
        /// Recomputed on each read: true when either the general notes or the mobilisation notes
        /// contain non-whitespace text.
        /// </summary>
        public bool IsNotesVisible
        {
            get
            {
                return !string.IsNullOrWhiteSpace(Notes) || !string.IsNullOrWhiteSpace(MobilisationServiceNotes);
            }
        }

        /// <summary>
        /// Created lazily on first read and cached until Cleanup nulls the field.
        /// CanShowApproverDetails decides whether it can run.
        /// </summary>
        public RelayCommand ShowApproverDetailsCommand
        {
            get
            {
                return _showTorvalixApproverDetailsCommand
                    ?? (_showTorvalixApproverDetailsCommand = new RelayCommand(ShowApproverDetails, CanShowApproverDetails));
            }
        }
 
        /// <summary>
        /// Has no CanExecute, so editing is always allowed. It only captures the snapshot that the
        /// save check relies on.
        /// </summary>
        public RelayCommand EditMobilisationNotesCommand
        {
            get
            {
                return _editMobilisationNotesCommand
                    ?? (_editMobilisationNotesCommand = new RelayCommand(EditMobilisationNotes));
            }
        }

        /// <summary>
        /// Its CanExecute depends on the service id, the current notes and the edit snapshot, and
        /// it is requeried through RaiseCommandChanges.
        /// </summary>
        public RelayCommand SaveMobilisationNotesCommand
        {
            get
            {
                return _saveMobilisationNotesCommand
                    ?? (_saveMobilisationNotesCommand = new RelayCommand(SaveMobilisationNotes, CanSaveMobilisationNotes));
            }
        }

        /// <summary>
        /// Reading SaveMobilisationNotesCommand creates the command if needed, so this override
        /// also instantiates it. The save command is requeried before the base requeries its own
        /// commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (SaveMobilisationNotesCommand != null)
            {
                SaveMobilisationNotesCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Keeps the notes as they were before editing, so a save is offered only for a change.
        /// </summary>
        private void EditMobilisationNotes()
        {
            _mobilisationNotesBeforeEdit = MobilisationServiceNotes;

            // Right after the snapshot is taken, the current text equals the snapshot, so this
            // requery disables Save until the notes change.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Saving needs a service id and non-blank current notes, and the text must differ from
        /// the snapshot taken before the edit. The snapshot may be blank.
        /// </summary>
        private bool CanSaveMobilisationNotes()
        {
            // Worked cases: snapshot "a" and current "a" gives false, current "b" gives true,
            // current "  " gives false. A blank ServiceId gives false whatever the text.
            return !string.IsNullOrWhiteSpace(ServiceId)
                && !string.IsNullOrWhiteSpace(MobilisationServiceNotes)
                && !object.Equals(_mobilisationNotesBeforeEdit, MobilisationServiceNotes);
        }

        private void SaveMobilisationNotes()
        {
            // The event is raised only when a handler is attached. The view model itself does not
            // persist the notes.
            if (OnSaveMobilisationNotesRequested != null)
            {
                OnSaveMobilisationNotesRequested(ServiceId, MobilisationServiceNotes);
            }

            // The snapshot is not refreshed here, so after a save the command stays enabled as
            // long as the text differs from the value captured at the last edit.
            RaiseCommandChanges();
        }

        /// <summary>
        /// The service active status chooses between two mappings. If it equals
        /// FinishedWithEngines, only an Onboard crew status is shown. Otherwise the planning status
        /// id is mapped. Ids that match nothing leave the previous short code and description as
        /// they were, which is null on the first run.
        /// </summary>
        public void SetStatusShortCode()
        {
            // The enum key value is converted with Convert.ToInt32 so it can be compared with the
            // int status. A key that is not numeric would throw here.
            if (ServiceActiveStatusId == Convert.ToInt32(EnumsHelper.GetKeyValue<CrewServiceActiveStatus>(CrewServiceActiveStatus.FinishedWithEngines)))
            {
                // This if has no braces, so the inner if below is its whole body. A null crew
                // status skips the mapping.
                if (CrewStatusId != null)

                    if (CrewStatusId == EnumsHelper.GetKeyValue<CrewStatus>(CrewStatus.Onboard))
                    {
                        // In this branch the short code is the raw crew status id and the
                        // description comes from GetDescription. That is the reverse of the
                        // planning branch below.
                        PlanningStatusShortCode = CrewStatusId;
                        PlanningStatusDescription = CrewStatus.Onboard.GetDescription();
                    }
            }
            else
            {
                // Each match puts the enum's GetDescription text in the short code and the enum
                // member name from ToString in the description. The conditions are tested in order
                // and the first match wins.
                if (PlanningStatusId != null)
                {
                    if (PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.McuRequested))
                    {
                        PlanningStatusShortCode = CrewPlanningStatus.McuRequested.GetDescription();
                        PlanningStatusDescription = CrewPlanningStatus.McuRequested.ToString();
                    }
                    else if (PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.McuScheduled))
                    {
                        PlanningStatusShortCode = CrewPlanningStatus.McuScheduled.GetDescription();
                        PlanningStatusDescription = CrewPlanningStatus.McuScheduled.ToString();
                    }
                    else if (PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Onboard))
                    {
                        PlanningStatusShortCode = CrewPlanningStatus.Onboard.GetDescription();
                        PlanningStatusDescription = CrewPlanningStatus.Onboard.ToString();
                    }
                    else if (PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.FlightRequested))
                    {
                        PlanningStatusShortCode = CrewPlanningStatus.FlightRequested.GetDescription();
                        PlanningStatusDescription = CrewPlanningStatus.FlightRequested.ToString();
                    }

                    else if (PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Ordered))
                    {
                        PlanningStatusShortCode = CrewPlanningStatus.Ordered.GetDescription();
                        PlanningStatusDescription = CrewPlanningStatus.Ordered.ToString();
                    }
                    else if (PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Accommodation))
                    {
                        PlanningStatusShortCode = CrewPlanningStatus.Accommodation.GetDescription();
                        PlanningStatusDescription = CrewPlanningStatus.Accommodation.ToString();
                    }
                    else if (PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.RepatriationRequested))
                    {
                        PlanningStatusShortCode = CrewPlanningStatus.RepatriationRequested.GetDescription();
                        PlanningStatusDescription = CrewPlanningStatus.RepatriationRequested.ToString();
                    }
                    else if (PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Reliever))
                    {
                        PlanningStatusShortCode = CrewPlanningStatus.Reliever.GetDescription();
                        PlanningStatusDescription = CrewPlanningStatus.Reliever.ToString();
                    }

                    else if (PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Extension))
                    {
                        PlanningStatusShortCode = CrewPlanningStatus.Extension.GetDescription();
                        PlanningStatusDescription = CrewPlanningStatus.Extension.ToString();
                    }
                    else if (PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.RelieverOnboard))
                    {
                        PlanningStatusShortCode = CrewPlanningStatus.RelieverOnboard.GetDescription();
                        PlanningStatusDescription = CrewPlanningStatus.RelieverOnboard.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Maps the numeric pool status to a VesselConfigurationRuleType description. Null or
        /// unmatched values leave PoolStatusDescription unchanged.
        /// </summary>
        private void SetPoolStatusDescription()
        {
            if (CrewPoolStatus != null)
            {
                // As in the other mappers, the enum key value goes through Convert.ToInt32 before
                // being compared with the nullable int.
                if (CrewPoolStatus == Convert.ToInt32(EnumsHelper.GetKeyValue<VesselConfigurationRuleType>(VesselConfigurationRuleType.Crew)))
                {
                    PoolStatusDescription = VesselConfigurationRuleType.Crew.GetDescription();
                }
                else if (CrewPoolStatus == Convert.ToInt32(EnumsHelper.GetKeyValue<VesselConfigurationRuleType>(VesselConfigurationRuleType.Relief)))
                {
                    PoolStatusDescription = VesselConfigurationRuleType.Relief.GetDescription();
                }
                else if (CrewPoolStatus == Convert.ToInt32(EnumsHelper.GetKeyValue<VesselConfigurationRuleType>(VesselConfigurationRuleType.AgentPool)))
                {
                    PoolStatusDescription = VesselConfigurationRuleType.AgentPool.GetDescription();
                }
                else if (CrewPoolStatus == Convert.ToInt32(EnumsHelper.GetKeyValue<VesselConfigurationRuleType>(VesselConfigurationRuleType.General)))
                {
                    PoolStatusDescription = VesselConfigurationRuleType.General.GetDescription();
                }
            }
        }

        /// <summary>
        /// Sets a one-letter code, a description and, for two of the three types, a background KPI.
        /// Unmatched values change nothing.
        /// </summary>
        public void SetPlanningSearchTypeBackground()
        {
            if (PlanningSearchStatus.HasValue)
            {
                if (PlanningSearchStatus.Value == Convert.ToInt32(EnumsHelper.GetKeyValue<PlanningSearchType>(PlanningSearchType.MovementReason)))
                {
                    PlanningSearchTypeShortCode = "M";
                    PlanningSearchTypeDescription = PlanningSearchType.MovementReason.GetDescription();
                    PlanningSearchTypeBackground = KPI.Poor;
                }
                else if (PlanningSearchStatus.Value == Convert.ToInt32(EnumsHelper.GetKeyValue<PlanningSearchType>(PlanningSearchType.OutSigner)))
                {
                    // OutSigner sets no background, so the background keeps its previous value,
                    // which on the first run is the KPI field's default.
                    PlanningSearchTypeShortCode = "O";
                    PlanningSearchTypeDescription = PlanningSearchType.OutSigner.GetDescription();
                }
                else if (PlanningSearchStatus.Value == Convert.ToInt32(EnumsHelper.GetKeyValue<PlanningSearchType>(PlanningSearchType.InSigner)))
                {
                    PlanningSearchTypeShortCode = "S";
                    PlanningSearchTypeDescription = PlanningSearchType.InSigner.GetDescription();
                    PlanningSearchTypeBackground = KPI.Good;
                }
            }
            
        }

        /// <summary>
        /// Builds "Last, First Middle" and adds separators only between present parts. Examples: L,
        /// F, M gives "L, F M"; L alone gives "L"; blank last with F and M gives "F M"; L and M
        /// with no first name gives "L, M"; all blank gives "".
        /// </summary>
        private string GetFullName()
        {
            var name = string.Empty;
            if (!string.IsNullOrWhiteSpace(CrewLastName))
            {
                name += CrewLastName;
                // The comma is added only when something will follow it, so a last name with no
                // other parts gets no trailing ", ".
                if (!string.IsNullOrWhiteSpace(CrewFirstName) || !string.IsNullOrWhiteSpace(CrewMiddleName))
                {
                    name += ", ";
                }
            }
            if (!string.IsNullOrWhiteSpace(CrewFirstName))
            {
                name += CrewFirstName;
                if (!string.IsNullOrWhiteSpace(CrewMiddleName))
                {
                    name += " ";
                }
            }
            if (!string.IsNullOrWhiteSpace(CrewMiddleName))
            {
                name += CrewMiddleName;
            }
            return name;
        }

        /// <summary>
        /// Truth table: user TPA and crew TPA hides the lock; user TPA and crew not TPA keeps it
        /// visible; user not TPA hides it whatever the crew flag.
        /// </summary>
        private void SetLockVisiblility()
        {
            if (IsUserTPA)
            {
                if (IsCrewTPA)
                {
                    IsCrewOnboardLockVisible = false;
                }
            }
            else
            {
                IsCrewOnboardLockVisible = false;
            }
        }


        private void SetVesselNameSFCTypeHeader()
        {
            // Examples: vessel "V" with type "T" gives "V (T)"; a blank type gives "V". A null
            // VesselName with a type gives " (T)" because string concatenation treats null as
            // empty.
            VesselNameSFCTypeHeader = !string.IsNullOrWhiteSpace(SFCTypeDescription) ? VesselName + " (" + SFCTypeDescription + ")" : VesselName;
        }

        /// <summary>
        /// The approver details are available only for the Proposed, Reviewed, Returned and
        /// LessonsLearned TORVALIX statuses. A blank status id always disables the command.
        /// </summary>
        private bool CanShowApproverDetails()
        {
            // The status id strings are compared with the enum key values by ordinal equality, so
            // a differently cased id does not match.
            return !string.IsNullOrWhiteSpace(TORVALIXStatusId) &&
                (
                    TORVALIXStatusId == EnumsHelper.GetKeyValue<TorvalixJobStatus>(TorvalixJobStatus.Proposed) ||
                    TORVALIXStatusId == EnumsHelper.GetKeyValue<TorvalixJobStatus>(TorvalixJobStatus.Reviewed) ||
                    TORVALIXStatusId == EnumsHelper.GetKeyValue<TorvalixJobStatus>(TorvalixJobStatus.Returned) ||
                    TORVALIXStatusId == EnumsHelper.GetKeyValue<TorvalixJobStatus>(TorvalixJobStatus.LessonsLearned)
                );
        }

        /// <summary>
        /// Loads the approvers for the job into TorvalixJobApprovers. This runs as async void from a
        /// RelayCommand, so the caller never sees a failure. Cancellation and request failures are
        /// caught here and leave the list empty.
        /// </summary>
        private async void ShowApproverDetails()
        {
            // The old child view models are cleaned up before the list is dropped, so they release
            // their resources before being replaced.
            if (TorvalixJobApprovers != null && TorvalixJobApprovers.Any())
            {
                TorvalixJobApprovers.ForEach(x => x.Cleanup());
            }

            // The list is cleared before the request, so the view shows no approvers while loading
            // and none if the request fails.
            TorvalixJobApprovers = null;

            List<TorvalixJobApproverDetails> response = null;

            // The previous token is released before CreateCurrentCancelationToken makes a new one
            // for this request, and this happens before the busy indicator is raised.
            ReleaseCurrentCancelationToken();

            // Paired with RemoveIsBusy in the finally block, so the busy state is undone on
            // success, cancellation or failure.
            AddIsBusy();

            try
            {
                // The request is keyed by this row's VesselId and JsaJobDetailId. Either may be
                // null if the entity lacks it.
                response = await VMService.DataService.CrewingDataserviceAPI.GetTorvalixApplicableApproversDetails(VesselId, JsaJobDetailId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
                // continue
            }
            catch (Exception)
            {
                // The request failed; the approver list stays empty.
                response = null;
            }
            finally
            {
                RemoveIsBusy();
            }

            // Entries with a blank JjpId are dropped. If every entry is blank, or the response is
            // empty, TorvalixJobApprovers stays null rather than becoming an empty list.
            if (response != null && response.Any(x => !string.IsNullOrWhiteSpace(x.JjpId)))
            {
                // Each surviving entry is wrapped in its own child view model that shares this
                // view model's NavigationContext.
                TorvalixJobApprovers = response.Where(x => !string.IsNullOrWhiteSpace(x.JjpId)).Select(x => new TorvalixJobApproverDetailsViewModel(x, NavigationContext)).ToList();
            }
        }

        /// <summary>
        /// Child approver view models are cleaned up first, then every handler is detached, then
        /// the commands are dropped, and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (TorvalixJobApprovers != null)
            {
                TorvalixJobApprovers.ForEach(x => x.Cleanup());
                TorvalixJobApprovers = null;
            }

            if (OnSaveMobilisationNotesRequested != null)
            {
                // GetInvocationList returns a copy, so removing handlers while iterating over it
                // is allowed.
                foreach (Action<string, string> item in OnSaveMobilisationNotesRequested.GetInvocationList())
                {
                    OnSaveMobilisationNotesRequested -= item;
                }

                OnSaveMobilisationNotesRequested = null;
            }

            // Nulling the fields means that reading a command property after Cleanup would lazily
            // create a new command.
            _editMobilisationNotesCommand = null;
            _saveMobilisationNotesCommand = null;
            _showTorvalixApproverDetailsCommand = null;

            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Hook run by the MobilisationServiceNotes setter after a real change. It only has an
        /// effect if another declaration of this partial class implements it.
        /// </summary>
        partial void OnMobilisationServiceNotesChanged();

        /// <summary>
        /// Display-only: written by SetStatusShortCode, held in a field, and notified on every set,
        /// even when the value is the same.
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

        public string PlanningStatusDescription
        {
            get { return _planningStatusDescription; }
            set
            {
                _planningStatusDescription = value;
                RaisePropertyChanged(() => PlanningStatusDescription);
            }
        }

        /// <summary>
        /// Written only by SetPlanningSearchTypeBackground, for the MovementReason and InSigner
        /// types.
        /// </summary>
        public KPI PlanningSearchTypeBackground
        {
            get { return _planningSearchTypeBackground; }
            set
            {
                _planningSearchTypeBackground = value;
                RaisePropertyChanged(() => PlanningSearchTypeBackground);
            }
        }

        /// <summary>
        /// One of "M", "O" or "S" after a match, otherwise null.
        /// </summary>
        public string PlanningSearchTypeShortCode
        {
            get { return _planningSearchTypeShortCode; }
            set
            {
                _planningSearchTypeShortCode = value;
                RaisePropertyChanged(() => PlanningSearchTypeShortCode);
            }
        }

        public string PlanningSearchTypeDescription
        {
            get { return _planningSearchTypeDescription; }
            set
            {
                _planningSearchTypeDescription = value;
                RaisePropertyChanged(() => PlanningSearchTypeDescription);
            }
        }

        public string PoolStatusDescription
        {
            get { return _poolStatusDescription; }
            set
            {
                _poolStatusDescription = value;
                RaisePropertyChanged(() => PoolStatusDescription);
            }
        }

        /// <summary>
        /// Set once by SetVesselNameSFCTypeHeader. Later changes to VesselName or
        /// SFCTypeDescription do not update it.
        /// </summary>
        public string VesselNameSFCTypeHeader
        {
            get { return _vesselNameSFCTypeHeader; }
            set
            {
                _vesselNameSFCTypeHeader = value;
                RaisePropertyChanged(() => VesselNameSFCTypeHeader);
            }
        }

        /// <summary>
        /// Set once in OnInitialised from the planning status id. Setting PlanningStatusId later
        /// does not change it.
        /// </summary>
        public bool IsPlanningStatusTBA
        {
            get { return _isPlanningStatusTBA; }
            set
            {
                _isPlanningStatusTBA = value;
                RaisePropertyChanged(() => IsPlanningStatusTBA);
            }
        }

        /// <summary>
        /// Null when nothing is loaded, while a load is in progress, after a failure, or when every
        /// returned entry has a blank JjpId. It is never an empty list.
        /// </summary>
        public List<TorvalixJobApproverDetailsViewModel> TorvalixJobApprovers
        {
            get { return _torvalixJobApprovers; }
            set
            {
                _torvalixJobApprovers = value;
                RaisePropertyChanged(() => TorvalixJobApprovers);
            }
        }

        /// <summary>
        /// Set only during construction by SetLockVisiblility, starting from the field's initial
        /// true.
        /// </summary>
        public bool IsCrewOnboardLockVisible
        {
            get { return _isCrewOnboardLockVisible; }
            set
            {
                _isCrewOnboardLockVisible = value;
                RaisePropertyChanged(() => IsCrewOnboardLockVisible);
            }
        }

        /// <summary>
        /// Creates a new empty entity through the (context, isStartMarkingDirty) overload, with
        /// marking dirty enabled from the start.
        /// </summary>
        public CrewPlanningPreviewViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}
