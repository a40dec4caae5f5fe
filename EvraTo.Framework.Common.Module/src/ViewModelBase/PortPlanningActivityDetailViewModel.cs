/*
 * Wraps a port-planning activity record for binding in a view. Each property reads and writes
 * straight through to the wrapped Entity, marks the wrapper dirty only on a real change, and
 * raises a change notice. Construction with an entity runs OnInitialised, which registers field
 * validations and creates the crew and rank lookups. Their selection callbacks write crew, name
 * and rank fields back into the entity, while SetRankDetails goes the other way and rebuilds the
 * lookup selections from stored values. Comment view models are built from the entity's history by
 * FillCommentsList and copied back by SaveCommentsHistory, with their edits relayed through
 * ExternalChanges.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortPlanningActivityDetailViewModel : BaseEntityWrapper<PortPlanningActivityDetail>
    {
        /// <summary>
        /// Parameterless constructor that does not call OnInitialised, so no validations are
        /// registered and CrewLookup and RankLookup stay null until assigned; SetRankDetails and
        /// OnIsNotInCrewListChanged check for those nulls before touching the lookups.
        /// </summary>
        public PortPlanningActivityDetailViewModel()
        {
        }

        /// <summary>
        /// Wraps an existing entity. OnInitialised runs after the base constructor has stored the
        /// entity, so the crew lookup can read this entity's VesselId when it is created.
        /// </summary>
        public PortPlanningActivityDetailViewModel(PortPlanningActivityDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Convenience overload that always passes true for isStartMarkingDirty.
        /// </summary>
        public PortPlanningActivityDetailViewModel(PortPlanningActivityDetail entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Creates a fresh, empty PortPlanningActivityDetail to edit; it has no PpaId yet, so
        /// CanDelete is false and GetPortActivityParameters hands the in-memory entity over as
        /// SharedObject.
        /// </summary>
        public PortPlanningActivityDetailViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new PortPlanningActivityDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Backs CanAdd, a plain flag that callers set; nothing in this class computes it.
        /// </summary>
        private bool _canAdd;
        private bool _canEditTask;
        #pragma warning disable 618
        
        #region Private Fields
        /// <summary>
        /// When true, the ToDate validation rejects an empty to-date in addition to the ordering
        /// check.
        /// </summary>
        private bool _isEndDateMandatory;
        /// <summary>
        /// Owned by this wrapper: created in InitialiseRankLookup and released in Cleanup.
        /// </summary>
        private RankLookupControlViewModel _rankLookup;
        /// <summary>
        /// Owned by this wrapper: created in InitialiseCrewLookup and released in Cleanup.
        /// </summary>
        private OnBoardCrewLookupControlViewModel _crewLookup;
        private bool _isAddButton;
        private RelayCommand _addCommand;
        private RelayCommand _editTaskCommand;
        /// <summary>
        /// Built by FillCommentsList; remains null until then, which AreAnyCommentsDirty and
        /// SaveCommentsHistory both treat as having no edits.
        /// </summary>
        private SpecialisedObservableCollection<PortPlanningCommentViewModel> _commentList;
        private string _inspActivityType;
        /// <summary>
        /// Lower bound for FromDate, read by ValidateFromDate; null turns that bound check off.
        /// </summary>
        private DateTime? _defaultFromDate;
        #endregion

        #region Public Properties

        /// <summary>
        /// Every entity-backed property follows this pattern. With a null Entity the setter does
        /// nothing at all, not even a notice. Object.Equals copes with nulls, so setting null over
        /// null is not a change. Dirty marking happens only on a real change, but the change notice
        /// is raised on every set, even when the value is the same.
        /// </summary>
        public string PpaId
        {
            get
            {
                // Empty or blank while the activity is unsaved. CanDelete, HasPortActivity and
                // GetPortActivityParameters all use that to tell new activities from stored ones.
                return Entity?.PpaId;
            }
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.PpaId, value))
                    {
                        Entity.PpaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PpaId);
                }
            }
        }
        /// <summary>
        /// Copied into the crew lookup only once, when InitialiseCrewLookup creates it; changing
        /// this value later leaves the lookup's VesselId unchanged.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string PosId
        {
            get
            {
                return Entity?.PosId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PosId);
                }
            }
        }
        public string Title
        {
            get
            {
                return Entity?.Title;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Title);
                }
            }
        }
        public string CategoryId
        {
            get
            {
                return Entity?.CategoryId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }
        public string CategoryName
        {
            get
            {
                return Entity?.CategoryName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CategoryName);
                }
            }
        }
        public string Description
        {
            get
            {
                return Entity?.Description;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }
        /// <summary>
        /// Validated by ValidateFromDate: it must be present and not earlier than DefaultFromDate,
        /// and the ToDate rule also compares against it.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return Entity?.FromDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
        public DateTime? ToDate
        {
            get
            {
                return Entity?.ToDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
        public decimal? Amount
        {
            get
            {
                return Entity?.Amount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Amount);
                }
            }
        }
        public string CurrencyId
        {
            get
            {
                return Entity?.CurrencyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }
        public string UnitId
        {
            get
            {
                return Entity?.UnitId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitId, value))
                    {
                        Entity.UnitId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnitId);
                }
            }
        }
        /// <summary>
        /// The getter maps a null Entity to false, because bool cannot carry null the way the
        /// string properties do.
        /// </summary>
        public bool IsNotInCrewList
        {
            get
            {
                return Entity?.IsNotInCrewList ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNotInCrewList, value))
                    {
                        Entity.IsNotInCrewList = value;
                        AddConditionalIsDirty();
                        // Runs only when the value actually flips, after the change is marked
                        // dirty and before the notice. It wipes the crew and rank selection, so
                        // switching between free-text name and crew pick starts from empty fields.
                        OnIsNotInCrewListChanged();
                    }

                    RaisePropertyChanged(() => IsNotInCrewList);
                }
            }
        }
        /// <summary>
        /// Either CrewId or CrewTmpId identifies the chosen crew member. When both are blank and a
        /// name is present, SetRankDetails treats the activity as not in the crew list.
        /// </summary>
        public string CrewId
        {
            get
            {
                return Entity?.CrewId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        /// <summary>
        /// Held as "Last, First" when filled by OnCrewSelected; GetLastName and GetFirstName split
        /// it back for the crew lookup.
        /// </summary>
        public string ResponsiblePersonName
        {
            get
            {
                return Entity?.ResponsiblePersonName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsiblePersonName, value))
                    {
                        Entity.ResponsiblePersonName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ResponsiblePersonName);
                }
            }
        }
        public string RankId
        {
            get
            {
                return Entity?.RankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }
        public string RankName
        {
            get
            {
                return Entity?.RankName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankName, value))
                    {
                        Entity.RankName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankName);
                }
            }
        }
        public string Comments
        {
            get
            {
                return Entity?.Comments;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Comments);
                }
            }
        }
        /// <summary>
        /// Drives GetActivityStatus, GetActivityStatusShortCode and GetActivityStatusColor, which
        /// compare it against PortPlanningStatus key values.
        /// </summary>
        public string StatusId
        {
            get
            {
                return Entity?.StatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        // Partial method hook, called only on a real change, after the new status
                        // is stored and marked dirty but before the notice for StatusId.
                        OnStatusIdChanged();
                    }

                    RaisePropertyChanged(() => StatusId);
                }
            }
        }        

        /// <summary>
        /// Selects the path taken by Add and GeInspectionPortDetails: blank means a plain port
        /// activity, and the Inspections module key means an inspection record.
        /// </summary>
        public string VlkIdModule
        {
            get
            {
                return Entity?.VlkIdModule;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VlkIdModule, value))
                    {
                        Entity.VlkIdModule = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VlkIdModule);
                }
            }
        }
        /// <summary>
        /// Passed as InspectionId by NavigateModule to open the linked inspection.
        /// </summary>
        public string RecordId
        {
            get
            {
                return Entity?.RecordId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecordId, value))
                    {
                        Entity.RecordId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecordId);
                }
            }
        }
        public string AssociationTypeId
        {
            get
            {
                return Entity?.AssociationTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AssociationTypeId, value))
                    {
                        Entity.AssociationTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AssociationTypeId);
                }
            }
        }
        /// <summary>
        /// Combined with IsAuditType by GeInspectionPortDetails into InspActivityType text.
        /// </summary>
        public bool IsInternal
        {
            get
            {
                return Entity?.IsInternal ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsInternal, value))
                    {
                        Entity.IsInternal = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsInternal);
                }
            }
        }
        public bool IsAuditType
        {
            get
            {
                return Entity?.IsAuditType ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAuditType, value))
                    {
                        Entity.IsAuditType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAuditType);
                }
            }
        }
        public string StatusShortCode
        {
            get
            {
                return Entity?.StatusShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        public string Status
        {
            get
            {
                return Entity?.Status;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }
        public VesModuleAssociationDetail ModuleAssociationDetail
        {
            get
            {
                return Entity?.ModuleAssociationDetail;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModuleAssociationDetail, value))
                    {
                        Entity.ModuleAssociationDetail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ModuleAssociationDetail);
                }
            }
        }
        public string InspectorSurname
        {
            get
            {
                return Entity?.InspectorSurname;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectorSurname, value))
                    {
                        Entity.InspectorSurname = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InspectorSurname);
                }
            }
        }
        public string InspectorForename
        {
            get
            {
                return Entity?.InspectorForename;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectorForename, value))
                    {
                        Entity.InspectorForename = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InspectorForename);
                }
            }
        }
        public string DepId
        {
            get
            {
                return Entity?.DepId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepId);
                }
            }
        }
        public string VlkIdStaffType
        {
            get
            {
                return Entity?.VlkIdStaffType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VlkIdStaffType, value))
                    {
                        Entity.VlkIdStaffType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VlkIdStaffType);
                }
            }
        }
        public string CmpId
        {
            get
            {
                return Entity?.CmpId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CmpId);
                }
            }
        }
        public string CrewTmpId
        {
            get
            {
                return Entity?.CrewTmpId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewTmpId, value))
                    {
                        Entity.CrewTmpId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewTmpId);
                }
            }
        }
        public string ResponsibilityId
        {
            get
            {
                return Entity?.ResponsibilityId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibilityId, value))
                    {
                        Entity.ResponsibilityId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ResponsibilityId);
                }
            }
        }
        public string Responsibility
        {
            get
            {
                return Entity?.Responsibility;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Responsibility, value))
                    {
                        Entity.Responsibility = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Responsibility);
                }
            }
        }
        public string UserId
        {
            get
            {
                return Entity?.UserId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserId);
                }
            }
        }
        public string UserName
        {
            get
            {
                return Entity?.UserName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserName);
                }
            }
        }
        public string VmaId
        {
            get
            {
                return Entity?.VmaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VmaId);
                }
            }
        }     
        
        public string InspectionTypeId
        {
            get
            {
                return Entity?.InspectionTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectionTypeId, value))
                    {
                        Entity.InspectionTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InspectionTypeId);
                }
            }
        }

        /// <summary>
        /// NavigateModule prefers this and RecordEndDate over the caller's filter dates, falling
        /// back to the filter only when these are null.
        /// </summary>
        public DateTime? RecordStartDate
        {
            get
            {
                return Entity?.RecordStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecordStartDate, value))
                    {
                        Entity.RecordStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecordStartDate);
                }
            }
        }

        public DateTime? RecordEndDate
        {
            get
            {
                return Entity?.RecordEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecordEndDate, value))
                    {
                        Entity.RecordEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecordEndDate);
                }
            }
        }
        #endregion

        #region Actions
        /// <summary>
        /// Each field is cleared through its property setter, so each clear that changes a value
        /// also marks the wrapper dirty and raises its own notice. The fields checked are the
        /// backing fields, so a lookup that was never created is skipped instead of dereferenced.
        /// </summary>
        private void OnIsNotInCrewListChanged()
        {
            ResponsiblePersonName = null;
            CrewId = null;
            CrewTmpId = null;

            if (_crewLookup != null)
                CrewLookup.SelectedItem = null;

            RankName = null;
            RankId = null;

            if (_rankLookup != null)
                RankLookup.SelectedItem = null;
        }

        #endregion

        #region Commands
        /// <summary>
        /// Created on first access and reused until Cleanup nulls the field, after which the next
        /// access builds a new command.
        /// </summary>
        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd)); }
        }

        /// <summary>
        /// Lazily created like AddCommand and cached in _editTaskCommand.
        /// </summary>
        public RelayCommand EditTaskCommand
        {
            get { return _editTaskCommand ?? (_editTaskCommand = new RelayCommand(EditTask, CanEditTask)); }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Acts only for activities linked to the Inspections module. It fills the display status,
        /// the short code and the activity type text. For example, IsInternal true and IsAuditType
        /// false give "Internal - Inspection".
        /// </summary>
        private void GeInspectionPortDetails()
        {
            if(!string.IsNullOrWhiteSpace(VlkIdModule) && VlkIdModule == EnumsHelper.GetKeyValue(VesselModules.Inspections))
            {
                Status = GetActivityStatus();
                StatusShortCode = GetActivityStatusShortCode();
                InspActivityType = (IsInternal ? "Internal" : "External") + " - " + (IsAuditType ? "Audit" : "Inspection");
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The second argument is always false here; the data service receives the raw entity and
        /// its response is returned unchanged to the base save logic.
        /// </summary>
        protected override async Task<UpdateResponse<PortPlanningActivityDetail>> ExecuteSave(PortPlanningActivityDetail entity, CancellationToken token)
        {
            return await VMService.DataService.PortPlanningService.SavePortPlanningActivity(entity, false, token);
        }

        /// <summary>
        /// Returns null both when there is no PpaId to delete and when the service reports failure,
        /// so the two cases look the same to the caller. On success it reports one affected record,
        /// with Result set to the wrapped Entity rather than the parameter.
        /// </summary>
        protected override async Task<UpdateResponse<PortPlanningActivityDetail>> ExecuteDelete(PortPlanningActivityDetail entity, CancellationToken token)
        {
            bool isDeleted = false;
            if(entity != null && !string.IsNullOrWhiteSpace(entity.PpaId))
            {
                isDeleted = await VMService.DataService.PortPlanningService.DeletePortPlanningActivity(entity.PpaId, token);
            }
            return !isDeleted ? null : new UpdateResponse<PortPlanningActivityDetail>()
            {
                Result = Entity,
                OperationSuccess = true,
                RecordsAffected = 1
            };
        }

        /// <summary>
        /// An unsaved activity, one without a PpaId, can never be deleted, whatever the base class
        /// allows.
        /// </summary>
        public override bool CanDelete()
        {
            return base.CanDelete() && !string.IsNullOrWhiteSpace(PpaId);            
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Maps the current StatusId to a short code; for example, the Planned key yields "P". A
        /// StatusId that is null or matches none of the five listed statuses yields null.
        /// </summary>
        private string GetActivityStatusShortCode()
        {
            if (StatusId == EnumsHelper.GetKeyValue(PortPlanningStatus.YetToConduct))
            {
                return "CO";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(PortPlanningStatus.Planned))
            {
                return "P";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(PortPlanningStatus.Canceled))
            {
                return "CA";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(PortPlanningStatus.Rescheduled))
            {
                return "RE";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(PortPlanningStatus.Inprogress))
            {
                return "IP";
            }
            return null;
        }
        /// <summary>
        /// Gives the description text of the matching PortPlanningStatus; a null or unknown
        /// StatusId returns null, which GeInspectionPortDetails stores as Status.
        /// </summary>
        private string GetActivityStatus()
        {
            if (StatusId == EnumsHelper.GetKeyValue(PortPlanningStatus.YetToConduct))
            {
                return EnumsHelper.GetDescription(PortPlanningStatus.YetToConduct);
            }
            else if (StatusId == EnumsHelper.GetKeyValue(PortPlanningStatus.Planned))
            {
                return EnumsHelper.GetDescription(PortPlanningStatus.Planned);
            }
            else if (StatusId == EnumsHelper.GetKeyValue(PortPlanningStatus.Canceled))
            {
                return EnumsHelper.GetDescription(PortPlanningStatus.Canceled);
            }
            else if (StatusId == EnumsHelper.GetKeyValue(PortPlanningStatus.Rescheduled))
            {
                return EnumsHelper.GetDescription(PortPlanningStatus.Rescheduled);
            }
            else if (StatusId == EnumsHelper.GetKeyValue(PortPlanningStatus.Inprogress))
            {
                return EnumsHelper.GetDescription(PortPlanningStatus.Inprogress);
            }            
            return null;
        }
        /// <summary>
        /// Only YetToConduct (Blue) and Canceled (Orange) get their own colours. Planned,
        /// Rescheduled, Inprogress, unknown keys and a blank StatusId all end at the final Black.
        /// </summary>
        private KPI GetActivityStatusColor()
        {
            if(!string.IsNullOrWhiteSpace(StatusId))
            {
                if (StatusId == EnumsHelper.GetKeyValue(PortPlanningStatus.YetToConduct))
                {
                    return KPI.Blue;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(PortPlanningStatus.Planned))
                {
                    return KPI.Black;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(PortPlanningStatus.Canceled))
                {
                    return KPI.Orange;
                }
            }
            return KPI.Black;
        }       

        /// <summary>
        /// Always replaces CommentList with a new collection, even when the entity has no history,
        /// so after this call the list is never null. Each comment view model gets a callback that
        /// fires ExternalChanges when it is edited.
        /// </summary>
        private void FillCommentsList()
        {
            CommentList = new SpecialisedObservableCollection<PortPlanningCommentViewModel>(NavigationContext);

            if(Entity != null && Entity.CommentHistoryList != null && Entity.CommentHistoryList.Any())
            {
                CommentList.AddRange(Entity.CommentHistoryList.Select(comment => new PortPlanningCommentViewModel(comment, NavigationContext) {OnCommentsEdited = () => RaiseExternalChanges()}));
            }
        }

        private void SaveCommentsHistory()
        {
            // Nothing is copied unless at least one comment is dirty and the entity already has
            // history entries. Once that holds, every comment in the list is copied, not only the
            // dirty ones.
            if(_commentList != null && _commentList.Any(comment => comment.IsDirty) && Entity != null && Entity.CommentHistoryList != null && Entity.CommentHistoryList.Any())
            {
                foreach(var newComment in _commentList)
                {
                    // Matching is by PpcId. A comment view model with no matching history entry is
                    // skipped, so this method only updates existing entries and never adds new
                    // ones.
                    var comment = Entity.CommentHistoryList.FirstOrDefault(oComment => oComment.PpcId == newComment.PpcId);
                    
                    if (comment != null)
                    {
                        comment.Comment = newComment.Comment;
                        // Deletion is carried as a flag on the history entry; the entry stays in
                        // CommentHistoryList.
                        comment.IsDeleted = newComment.IsDeleted;
                    }
                }
            }
        }

        /// <summary>
        /// False when the comment list has not been built yet.
        /// </summary>
        public bool AreAnyCommentsDirty()
        {
            return _commentList != null && _commentList.Any(comment => comment.IsDirty);
        }
        /// <summary>
        /// Pushes the stored crew and rank values into the lookups so they show the saved
        /// selection. For example, CrewId "X" with name "Smith, John" selects a crew item with
        /// LastName "Smith" and FirstName "John".
        /// </summary>
        public void SetRankDetails()
        {
            if(Entity != null)
            {
                if ((!string.IsNullOrWhiteSpace(CrewId) || !string.IsNullOrWhiteSpace(CrewTmpId)) && CrewLookup != null)
                {
                    CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse()
                    {
                        FirstName = GetFirstName(),
                        LastName = GetLastName(),
                        CrewId = CrewId,
                        CrewTempId = CrewTmpId,
                    }, NavigationContext, false), NavigationContext);
                }

                if(!string.IsNullOrWhiteSpace(RankId) && RankLookup != null)
                {
                    RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse()
                    {
                        RankDescription = RankName,
                        RankId = RankId,
                    }, NavigationContext);
                }                

                // Written to the entity directly, not through the property. That avoids the dirty
                // marking and avoids OnIsNotInCrewListChanged, which would wipe the crew and rank
                // fields just restored. For example, blank CrewId and CrewTmpId with name "Doe"
                // gives true.
                Entity.IsNotInCrewList = string.IsNullOrWhiteSpace(CrewId) && string.IsNullOrWhiteSpace(CrewTmpId) && !string.IsNullOrWhiteSpace(ResponsiblePersonName);
                RaisePropertyChanged(() => IsNotInCrewList);
            }
        }

        private string GetLastName()
        {
            string lName = null;

            if(!string.IsNullOrWhiteSpace(ResponsiblePersonName))
            {
                // Splits at the first comma or space into at most two parts. "Smith, John" gives
                // "Smith" and " John", but "Van Dyke, Ann" gives "Van" and "Dyke, Ann".
                var names = ResponsiblePersonName.Split(new char[] { ',', ' ' }, 2);

                // A name with no comma or space yields one part, so the last name stays null.
                if (names != null && names.Length > 1 && !string.IsNullOrWhiteSpace(names[0]))
                {
                    lName = names[0].Trim();
                }
            }

            return lName;
        }

        /// <summary>
        /// Uses the same two-part split as GetLastName but takes the second part, trimmed; a
        /// single-word name gives null.
        /// </summary>
        private string GetFirstName()
        {
            string fName = null;

            if (!string.IsNullOrWhiteSpace(ResponsiblePersonName))
            {
                var names = ResponsiblePersonName.Split(new char[] { ',', ' ' }, 2);

                if (names != null && names.Length > 1 && !string.IsNullOrWhiteSpace(names[1]))
                {
                    fName = names[1].Trim();
                }
            }

            return fName;
        }

        /// <summary>
        /// Relays a comment edit to whoever has assigned ExternalChanges; nothing happens when no
        /// handler is set, including after Cleanup.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Opens this activity in the port activity editor.
        /// </summary>
        public void EditTask()
        {
            VMService.ModuleNavigationService.PortPlanning.NavigateEditPortActivity(NavigationContext, GetPortActivityParameters());
        }

        /// <summary>
        /// Three cases: a blank module opens the port activity add/edit editor, and the Inspections
        /// module opens the never-done inspections view marked as coming from port planning. Any
        /// other module value does nothing.
        /// </summary>
        private void Add()
        {
            if(string.IsNullOrWhiteSpace(VlkIdModule))
            {
                VMService.ModuleNavigationService.PortPlanning.NavigateAddEditPortActivity(NavigationContext, GetPortActivityParameters());
            }
            else if (VlkIdModule == EnumsHelper.GetKeyValue(VesselModules.Inspections))
            {
                VMService.ModuleNavigationService.Common.NavigateVesselInspectionNeverDoneView(NavigationContext, new InspectionsStartParameters()
                {
                    VesselId = VesselId,
                    PosId = PosId,
                    IsFromPortPlanning = true
                });
            }            
        }

        /// <summary>
        /// Opens the linked inspection in the Inspections module for this vessel. The menu item
        /// carries the given vessel name as display text and VesselId as identifier. Record dates
        /// take priority over the filter dates, so with RecordStartDate null and filterStart set,
        /// filterStart is used. InspectionTypeList always has exactly one element, which may itself
        /// be null.
        /// </summary>
        public void NavigateModule(string vesselName, DateTime? filterStart, DateTime? filterEnd)
        {
            EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem item = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem();
            item.UserMenuItemType = UserMenuItemType.Inspections;
            item.DisplayText = vesselName;
            item.Identifier = VesselId;
            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(RecordStartDate.HasValue ? RecordStartDate.Value : filterStart, RecordEndDate.HasValue ? RecordEndDate.Value : filterEnd, VesselId, string.Empty, null, item, "", "")
            {
                InspectionId = RecordId,
                InspectionTypeList = new List<string>() { InspectionTypeId },
            }
            );
        }

        /// <summary>
        /// ParentId is this view model's ID. An unsaved activity, one with a blank PpaId, passes
        /// its in-memory entity as SharedObject; a saved one passes null there, so only its ids are
        /// handed over.
        /// </summary>
        private Dictionary<string, object> GetPortActivityParameters()
        {
            return new Dictionary<string, object>
            {
                { "VesselId", VesselId },
                { "ParentId", ID },
                { "PosId", PosId},
                { "PpaId", PpaId },
                { "VlkIdModule", VlkIdModule},
                { "SharedObject", string.IsNullOrWhiteSpace(PpaId) ? Entity : null },                
            };
        }

        /// <summary>
        /// Validations are registered before the lookups are created. Both lookup initialisers do
        /// nothing when their lookup already exists, so repeated calls keep the current instances.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
            InitialiseCrewLookup();
            InitialiseRankLookup();
        }

        private void InitialiseCrewLookup()
        {
            if (_crewLookup == null)
            {
                // The selection callback is OnCrewSelected; the meaning of the final true is
                // decided by the lookup class.
                CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, OnCrewSelected, true);
                CrewLookup.VesselId = VesselId;
            }
        }

        /// <summary>
        /// Blank ids from the search result are stored as null. The name is built as "Last, First",
        /// the form GetLastName and GetFirstName expect. Clearing the selection nulls both ids and
        /// the name. Each assignment goes through a property setter and so marks the wrapper dirty
        /// when it changes a value.
        /// </summary>
        private void OnCrewSelected(BaseScrollItem<OnboardCrewSearchResponseViewModel> crew)
        {
            if (crew != null && crew.Entity != null)
            {
                CrewId = !string.IsNullOrWhiteSpace(crew.Entity.CrewId) ? crew.Entity.CrewId : null;
                CrewTmpId = !string.IsNullOrWhiteSpace(crew.Entity.CrewTempId) ? crew.Entity.CrewTempId : null;
            }
            else
            {
                CrewId = CrewTmpId = null;
            }

            ResponsiblePersonName = crew != null && crew.Entity != null ? crew.Entity.LastName + ", " + crew.Entity.FirstName : null;
        }

        private void InitialiseRankLookup()
        {
            if(_rankLookup == null)
            {
                RankLookup = new RankLookupControlViewModel(NavigationContext, OnRankSelected);
            }            
        }

        /// <summary>
        /// A null selection, or one without an entity, clears both rank fields together, so the id
        /// and the name stay in step.
        /// </summary>
        private void OnRankSelected(BaseScrollItem<SearchCrewRankResponse> rank)
        {
            RankId = rank != null && rank.Entity != null ? rank.Entity.RankId : null;
            RankName = rank != null && rank.Entity != null ? rank.Entity.RankDescription : null;
        }

        /// <summary>
        /// Each rule returns an empty string to mean valid and a message otherwise. The lambdas
        /// read the current values each time they run, so changes to IsEndDateMandatory or FromDate
        /// take effect on the next evaluation.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => Title, () => string.IsNullOrWhiteSpace(Title) ? "Title cannot be blank." : string.Empty);
            AddPropertyValidation(() => FromDate, ValidateFromDate);
            // The mandatory check comes first; the ordering check applies only when both dates
            // exist. From 10:00 and To 09:00 on the same day gives "To date cannot be less than
            // from date."
            AddPropertyValidation(() => ToDate, () => {return (IsEndDateMandatory && ToDate == null) ? "To date cannot be blank." : (FromDate != null && ToDate != null && FromDate > ToDate ? "To date cannot be less than from date." : string.Empty);});            
            // A responsible person name is required only when the person is not picked from the
            // crew list.
            AddPropertyValidation(() => ResponsiblePersonName, () => IsNotInCrewList && string.IsNullOrWhiteSpace(ResponsiblePersonName) ? "Name cannot be blank." : string.Empty);
        }

        private string ValidateFromDate()
        {
            // A null FromDate fails first. Otherwise, with a bound of 5 March 08:00, a FromDate of
            // 5 March 07:00 fails with that date and time in the current culture's short formats.
            return (FromDate == null) ? "From date cannot be blank." : _defaultFromDate.HasValue && FromDate != null && FromDate < _defaultFromDate ? string.Format("From date cannot be less than {0} {1}.", _defaultFromDate.Value.ToShortDateString(), _defaultFromDate.Value.ToShortTimeString()) : string.Empty;
        }

        /// <summary>
        /// PopupOrigin is set to this view model's ID, and the current dates and ids go with the
        /// request so the dialog starts from this activity's values.
        /// </summary>
        public void OpenPostPoneActivityDialog(PortPlanningPosponeModules posponeModule)
        {
            VMService.ModuleNavigationService.Common.NavigateToCommonPostponeToNextPortCallDialog(NavigationContext, new CommonViewNavigationParameter
            {
                VesselId = VesselId,
                PopupOrigin = ID,
                PpaId = PpaId,
                PosId = PosId,
                FromDate = FromDate,
                ToDate = ToDate,
                ModuleName = posponeModule,
            });
        }

        #endregion

        /// <summary>
        /// Releases the child view models this wrapper created and drops the ExternalChanges
        /// handler, so comment edits cannot call back into a discarded owner. The base cleanup runs
        /// last, after the wrapper's own fields are cleared.
        /// </summary>
        public override void Cleanup()
        {
            _addCommand = null;
            _editTaskCommand = null;

            if (_commentList != null)
            {
                _commentList.Cleanup();
                _commentList = null;
            }
            if (_crewLookup != null)
            {
                _crewLookup.Cleanup();
                _crewLookup = null;
            }
            if (_rankLookup != null)
            {
                _rankLookup.Cleanup();
                _rankLookup = null;
            }

            ExternalChanges = null;

            base.Cleanup();
        }

        /// <summary>
        /// Invoked through RaiseExternalChanges whenever a comment built by FillCommentsList
        /// reports an edit.
        /// </summary>
        public System.Action ExternalChanges;
        /// <summary>
        /// Hook called from the StatusId setter; it has no body in this class.
        /// </summary>
        partial void OnStatusIdChanged();

        /// <summary>
        /// Plain flag; the setter raises a notice on every assignment, even an unchanged one.
        /// </summary>
        public bool IsEndDateMandatory
        {
            get { return _isEndDateMandatory; }
            set
            {
                _isEndDateMandatory = value;
                RaisePropertyChanged(() => IsEndDateMandatory);
            }
        }

        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set
            {
                _rankLookup = value;
                RaisePropertyChanged(() => RankLookup);
            }
        }

        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set
            {
                _crewLookup = value;
                RaisePropertyChanged(() => CrewLookup);
            }
        }

        /// <summary>
        /// Replaced wholesale by FillCommentsList; the setter does not clean up the collection it
        /// replaces.
        /// </summary>
        public SpecialisedObservableCollection<PortPlanningCommentViewModel> CommentList
        {
            get { return _commentList; }
            set
            {
                _commentList = value;
                RaisePropertyChanged(() => CommentList);
            }
        }

        /// <summary>
        /// Display text filled by GeInspectionPortDetails, in the form "Internal - Audit" or
        /// "External - Inspection".
        /// </summary>
        public string InspActivityType
        {
            get { return _inspActivityType; }
            set
            {
                _inspActivityType = value;
                RaisePropertyChanged(() => InspActivityType);
            }
        }

        public bool CanAdd
        {
            get { return _canAdd; }
            set
            {
                _canAdd = value;
                RaisePropertyChanged(() => CanAdd);
            }
        }

        /// <summary>
        /// Plain flag set by callers; EditTask itself does not check it.
        /// </summary>
        public bool CanEditTask
        {
            get { return _canEditTask; }
            set
            {
                _canEditTask = value;
                RaisePropertyChanged(() => CanEditTask);
            }
        }
        /// <summary>
        /// Whether this item is the card that adds an activity rather than an activity.
        /// </summary>
        public bool IsAddButton
        {
            get { return _isAddButton; }
            // Set assigns the field and raises the notice for IsAddButton.
            set { Set(() => IsAddButton, ref _isAddButton, value); }
        }

        /// <summary>
        /// The earliest from-date the activity may have (the start of the port call); validation
        /// rejects an earlier one.
        /// </summary>
        public DateTime? DefaultFromDate
        {
            get { return _defaultFromDate; }
            // Stored in the same field that ValidateFromDate reads, so a new value changes the
            // lower bound used the next time FromDate is validated.
            set { Set(() => DefaultFromDate, ref _defaultFromDate, value); }
        }

        /// <summary>
        /// True only when a port activity id is present.
        /// </summary>
        public bool HasPortActivity => !string.IsNullOrWhiteSpace(PpaId);

        /// <summary>
        /// Shows an information alert only; it makes no change to the activity or its status.
        /// </summary>
        public void ShowCantMoveCardToCompletedAlert()
        {
            VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Kindly complete the inspection from the Inspection module.");
        }
    }
}
