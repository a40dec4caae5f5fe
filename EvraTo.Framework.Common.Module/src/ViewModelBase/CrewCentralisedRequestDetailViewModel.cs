/*
 * Backs the editing screen for a single centralised crew request by wrapping a
 * CrewCentralisedRequestDetail entity and exposing its fields as change-tracked, validated
 * properties. Setting the crew or linking a service record fills in vessel, rank and service data,
 * and UpdateCrewStatus turns that data into a display status and colour. Memos are held in a child
 * MemoViewModel whose collection changes mark the request dirty. ExecuteSave sends a prepared copy
 * of the entity, with only the new memos, to the crewing data service and returns that copy
 * updated with the server's identifier and summary. Cleanup detaches handlers and releases the
 * memo model and link command.
 */
#region Directives

using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewCentralisedRequestDetailViewModel : BaseEntityWrapper<CrewCentralisedRequestDetail>
    {
        #region Fields

        #region Control Fields

        /// <summary>
        /// Child memo model created in OnInitialised for the request's CrqId and released in
        /// Cleanup.
        /// </summary>
        private MemoViewModel _memo;
        /// <summary>
        /// Upper-case status text set by UpdateCrewStatus for the service active states it
        /// recognises, and cleared when the crew is removed.
        /// </summary>
        private string _crewStatus;
        /// <summary>
        /// Colour indicator paired with _crewStatus: OnTrack for an onboard crew, Na for signed off
        /// or for no crew.
        /// </summary>
        private EvraTo.Framework.Common.Model.KPI _statusColor;
        /// <summary>
        /// Short code and name of the planning status, filled by SetPlanningStatusShortCode when
        /// the service is not in a recognised active state.
        /// </summary>
        private string _planningStatusShortCode;
        private string _planningStatusDescription;
        private CrewCentralisedRequestRequirement _selectedRequirement;
        /// <summary>
        /// Lookup control used to pick the requesting user, limited to the Marine, DryDock and
        /// Operations departments.
        /// </summary>
        private UserLookupControlViewModel _requestedByUserLookup;
        /// <summary>
        /// Requesting user shown in the lookup. It is seeded from the current user for new records
        /// and from the stored name and id for existing ones.
        /// </summary>
        private BaseScrollItem<UserSearchResponse> _selectedRequestedByUser;

        #endregion

        #region Command Fields

        /// <summary>
        /// Created lazily by LinkServiceCommand and set to null in Cleanup, so a later access would
        /// build a fresh command.
        /// </summary>
        private RelayCommand _linkServiceCommand;

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Raised by OnCplIdChanged, only when CplId actually changes value, so listeners can react
        /// to a new queue selection.
        /// </summary>
        public event EventHandler QueueSelectionChanged;
        /// <summary>
        /// Raised by OnRqrIdChanged when RqrId changes value.
        /// </summary>
        public event EventHandler RequirementSelectionChanged;
        /// <summary>
        /// Raised by OnTypeIdChanged when TypeId changes value.
        /// </summary>
        public event EventHandler TypeSelectionChanged;

        #endregion

        #region Commands

        /// <summary>
        /// Opens the service record picker for the current crew. It can run only while CrwId is not
        /// blank, and RaiseCommandChanges and OnCrwIdChanged refresh that state.
        /// </summary>
        public RelayCommand LinkServiceCommand
        {
            get
            {
                // The command is built on first access and reused after that.
                return _linkServiceCommand ?? (_linkServiceCommand = new RelayCommand(LinkService, CanLinkService));
            }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Prepares and sends a save. Changes are made to the object returned by GetClone, not to
        /// Entity. The result returned is that object carrying the CrqId and SummaryDetail from the
        /// server. A null entity sends no request and returns null.
        /// </summary>
        protected override async Task<UpdateResponse<CrewCentralisedRequestDetail>> ExecuteSave(CrewCentralisedRequestDetail entity, System.Threading.CancellationToken token)
        {
            UpdateResponse<CrewCentralisedRequestDetail> response = null;

            // The payload is prepared on the returned copy, so clearing memos and setting the
            // summary flag do not touch the bound entity.
            var entityForSave = entity is null ? null : entity.GetClone();

            if (entityForSave != null)
            {
                // Any memo details on the copy are dropped, so only memos collected below from the
                // memo model are sent. The flag asks the save to return summary data.
                entityForSave.MemoDetails = null;
                entityForSave.IsFetchSummaryDetail = true;
            }

            // Only memos created since loading are sent. Memos that already exist are left out of
            // the request.
            var memoListForSave = Memo?.GetNewMemosList();

            // Memo details stay null unless there is at least one new memo, so a save with no new
            // memos sends MemoDetails as null, not as an empty list.
            if (Memo != null && memoListForSave is not null && memoListForSave.Any() && entity is not null)
            {
                entityForSave.MemoDetails = new List<SaveCrewMemoDetailsRequest>();
                // Each new memo becomes a request tied to this crew and this request, typed as a
                // CRQ memo, and sent oldest first by CreatedDate. The memo type key from
                // EnumsHelper is converted to int because the request field is numeric.
                entityForSave.MemoDetails.AddRange(memoListForSave.OrderBy(x => x.CreatedDate).Select(y => new SaveCrewMemoDetailsRequest { CrewId = entity.CrwId, FkMatchId = entity.CrqId, MemoType = Convert.ToInt32(EnumsHelper.GetKeyValue(CrewMemoType.CRQ)), Notes = y.Notes }).ToList());
            }

            // The data service is called only when there is a copy to save. Otherwise the response
            // stays null.
            response = entityForSave is not null ? await VMService.DataService.CrewingDataserviceAPI.SaveCrewCentralisedRequestDetail(entityForSave, token) : null;

            // On a successful result the server's CrqId and SummaryDetail are copied onto the
            // prepared copy, and that copy replaces the result. A new record therefore comes back
            // with its server id while keeping the values that were sent.
            if (response?.Result is not null && entityForSave is not null)
            {
                entityForSave.CrqId = response.Result.CrqId;
                entityForSave.SummaryDetail = response.Result.SummaryDetail;
                response.Result = entityForSave;
            }

            return response;
        }

        /// <summary>
        /// Refreshes the CanExecute state of this view model's own command before letting the base
        /// class refresh its commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            /**** Begin: Relay Command Se Raise CanExecute [Do not Remove, automatically generated against the ViewModel Expansion Conditions] ***/

            _linkServiceCommand?.RaiseCanExecuteChanged();

            /**** End: Relay Command Se Raise CanExecute [Do not Remove, automatically generated against the ViewModel Expansion Conditions] ***/

            base.RaiseCommandChanges();
        }

        #endregion

        #region Private Methods

        #region Validations

        /// <summary>
        /// Registers one rule per property. Each rule returns an error message or null when the
        /// value is acceptable. Every rule reads the current property values, so rules that compare
        /// dates depend on RequestedOn as well as their own field.
        /// </summary>
        private void AddPropertyValidations()
        {
            AddPropertyValidation(() => CrwId, () =>
            {
                // Blank or whitespace ids fail. The same check is used for status, type,
                // requirement, queue and requesting user below.
                return string.IsNullOrWhiteSpace(CrwId) ? "Crew name cannot be blank." : null;
            });

            AddPropertyValidation(() => StatusId, () =>
            {
                return string.IsNullOrWhiteSpace(StatusId) ? "Status cannot be blank." : null;
            });

            AddPropertyValidation(() => TypeId, () =>
            {
                return string.IsNullOrWhiteSpace(TypeId) ? "Type cannot be blank." : null;
            });

            AddPropertyValidation(() => RqrId, () =>
            {
                return string.IsNullOrWhiteSpace(RqrId) ? "Requirement cannot be blank." : null;
            });

            AddPropertyValidation(() => CplId, () =>
            {
                return string.IsNullOrWhiteSpace(CplId) ? "Queue cannot be blank." : null;
            });

            AddPropertyValidation(() => RequestedByUsrId, () =>
            {
                return string.IsNullOrWhiteSpace(RequestedByUsrId) ? "Request by cannot be blank." : null;
            });

            AddPropertyValidation(() => RequestedOn, () =>
            {
                return !RequestedOn.HasValue ? "Request date cannot be blank." : null;
            });

            // DueDate is required and must not fall before the day of RequestedOn. The compare
            // uses RequestedOn.Date, so any due date on the same day passes. DueDate itself is
            // moved to 23:59:59 by OnDueDateChanging.
            AddPropertyValidation(() => DueDate, () =>
            {
                if (!DueDate.HasValue)
                {
                    return "Due date cannot be blank.";
                }
                else if (DueDate.HasValue && RequestedOn.HasValue && DueDate.Value < RequestedOn.Value.Date)
                {
                    return "The due date cannot be prior to requested date.";
                }
                else
                {
                    return null;
                }
            });

            AddPropertyValidation(() => DeliveryDate, () =>
            {
                // DeliveryDate is optional. It is checked only when both it and RequestedOn have
                // values, and it may fall on the requested day but not before it.
                return (DeliveryDate.HasValue && RequestedOn.HasValue && DeliveryDate.Value < RequestedOn.Value.Date) ? "The delivery date cannot be prior to requested date." : null;
            });

            AddPropertyValidation(() => CrqUrgentReasonId, () =>
            {
                // A reason is required only when the request is flagged urgent. A null IsCrqUrgent
                // counts as not urgent, so no reason is needed.
                return (IsCrqUrgent.GetValueOrDefault() && string.IsNullOrEmpty(CrqUrgentReasonId)) ? "Urgent Request Reason cannot be blank." : null;
            });

            /**** End: Page Control Validation [Do not Remove, automatically generated against the ViewModel Expansion Conditions] ***/
        }

        #endregion

        #region Inits

        /// <summary>
        /// Builds the requesting user lookup and sets its first selection. A new request defaults
        /// to the current vessel user and to the current time for RequestedOn. An existing request
        /// shows the stored user.
        /// </summary>
        private void InitRequestedByUserLookup()
        {
            RequestedByUserLookup = new UserLookupControlViewModel(this.NavigationContext, new List<UserDepartmentViewModel>
                                                                                             {
                                                                                                    new UserDepartmentViewModel(Departments.Marine,this.NavigationContext),
                                                                                                    new UserDepartmentViewModel(Departments.DryDock,this.NavigationContext),
                                                                                                    new UserDepartmentViewModel(Departments.Operations,this.NavigationContext),
                                                                                             }
                                                                , null, null, true);
            // IsNew comes from the base wrapper, so this branch depends on the entity state at
            // construction time.
            if (IsNew)
            {
                // The current user comes from VesselUserDetail, so a new request starts out
                // attributed to the user who is logged in.
                SelectedRequestedByUser = new BaseScrollItem<UserSearchResponse>(new UserSearchResponse { UserName = VMService.ModuleService.VesselUserDetail.UserDisplayName, UserId = VMService.ModuleService.VesselUserDetail.UsrId });
                // The kind is set to Unspecified so the local clock time is stored without a
                // local-time marker. For example, 09:15 local stays 09:15 with Kind Unspecified.
                RequestedOn = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
            }
            else
            {
                // The backing field is set directly and the change notification is raised by hand
                // on the next line.
                _selectedRequestedByUser = new BaseScrollItem<UserSearchResponse>(new UserSearchResponse { UserName = RequestedByUsrName, UserId = RequestedByUsrId });
                this.RaisePropertyChanged(() => SelectedRequestedByUser);
            }
        }

        #endregion

        #region Base Data Functionality

        /// <summary>
        /// Can the relative crew service element be linked to the CEN record.
        /// Checked by always having a crew definition that is being linked.
        /// </summary>
        /// <returns>True if is crew reference is available, else false.</returns>
        private bool CanLinkService()
        {
            return !string.IsNullOrWhiteSpace(CrwId);
        }

        /// <summary>
        /// When can link service, navigate to the preview details.
        /// </summary>
        private void LinkService()
        {
            if (CanLinkService())
            {
                // Opens the overlap service record view for this crew, dated today, and passes
                // LinkServiceDetails as the delegate that receives the chosen record. The
                // CanLinkService check repeats the command guard for direct calls.
                VMService.ModuleNavigationService.Crew.CrewingNavigateOverlapServiceRecord(NavigationContext, null, CrwId, false, LinkServiceDetails, DateTime.Now.Date, null, true);
            }
        }

        /// <summary>
        /// Set crew service details of the selected vessel.
        /// </summary>
        public void LinkServiceDetails(object serviceDetails)
        {
            // A service history record fills the signed on and off dates, vessel with flag,
            // service ids, planning status and rank. Each assignment goes through the property
            // setter, so each changed value marks the request dirty.
            if (serviceDetails is CrewServiceHistory c)
            {
                this.SignedOnDate = c.ServiceStartDate;
                this.SignedOffDate = c.ServiceEndDate;
                this.VesselName = c.VesselName;
                this.VesselId = c.VesselId;
                this.VesselFlag = c.VesselFlag;
                this.VesselFlagDesc = c.VesselFlagDesc;
                this.SetId = c.CrewServiceId;
                this.StsId = c.StsId;
                this.SasId = c.ServiceActiveStatusId;
                this.CsaId = c.PlanningStatusId;
                this.RankId = c.BerthRankId;
                this.RankDesc = c.RankDescription;
                this.RankShortCode = c.RankShortCode;
            }

            // A planning preview record sets the same fields apart from vessel flag, flag
            // description and StsId, so those keep their earlier values. Both rank description and
            // short code are taken from p.Rank.
            if (serviceDetails is CrewPlanningPreview p)
            {
                this.SignedOnDate = p.StartDate;
                this.SignedOffDate = p.ContractEndDate;
                this.VesselName = p.VesselName;
                this.VesselId = p.VesselId;
                this.SetId = p.ServiceId;
                this.SasId = p.ServiceActiveStatusId;
                this.CsaId = p.PlanningStatusId;
                this.RankId = p.RankId;
                this.RankDesc = p.Rank;
                this.RankShortCode = p.Rank;
            }

            // Status and commands are refreshed only for the two record types above. Any other
            // object, including null, changes nothing.
            if (serviceDetails is CrewServiceHistory || serviceDetails is CrewPlanningPreview)
            {
                UpdateCrewStatus();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Works out the display status. SasId 1 shows ONBOARD with the OnTrack colour. SasId 2
        /// shows SIGNED OFF with the Na colour. Any other value, including null, leaves CrewStatus
        /// and StatusColor unchanged and sets the planning status from CsaId.
        /// </summary>
        private void UpdateCrewStatus()
        {
            if (SasId == 1 || SasId == 2)
            {
                CrewStatus = (SasId == 1 ? "Onboard" : "Signed Off").ToUpper();
                StatusColor = SasId == 1 ? EvraTo.Framework.Common.Model.KPI.OnTrack : EvraTo.Framework.Common.Model.KPI.Na;
            }
            else
            {
                SetPlanningStatusShortCode(CsaId);
            }
        }

        /// <summary>
        /// Matches the planning status id against each CrewPlanningStatus key in turn. On a match
        /// the short code comes from the enum description and the description from the enum member
        /// name. An empty or unmatched id leaves both properties with their earlier values.
        /// </summary>
        private void SetPlanningStatusShortCode(string planningStatusId)
        {
            if (!string.IsNullOrEmpty(planningStatusId))
            {
                if (planningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.YetFix))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.YetFix);
                    PlanningStatusDescription = CrewPlanningStatus.YetFix.ToString();
                }
                else if (planningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.PlanFix))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.PlanFix);
                    PlanningStatusDescription = CrewPlanningStatus.PlanFix.ToString();
                }
                else if (planningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.SignOff))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.SignOff);
                    PlanningStatusDescription = CrewPlanningStatus.SignOff.ToString();
                }
                else if (planningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.SignOn))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.SignOn);
                    PlanningStatusDescription = CrewPlanningStatus.SignOn.ToString();
                }
                else if (planningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Proposal))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Proposal);
                    PlanningStatusDescription = CrewPlanningStatus.Proposal.ToString();
                }
                else if (planningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Accepted))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Accepted);
                    PlanningStatusDescription = CrewPlanningStatus.Accepted.ToString();
                }
                else if (planningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Approved))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Approved);
                    PlanningStatusDescription = CrewPlanningStatus.Approved.ToString();
                }
                else if (planningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Rejected))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Rejected);
                    PlanningStatusDescription = CrewPlanningStatus.Rejected.ToString();
                }
                else if (planningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Cancelled))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Cancelled);
                    PlanningStatusDescription = CrewPlanningStatus.Cancelled.ToString();
                }
                else if (planningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Archive))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Archive);
                    PlanningStatusDescription = CrewPlanningStatus.Archive.ToString();
                }
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Releases the command, detaches every subscriber from the three selection events, and
        /// unhooks and cleans up the memo model before calling the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            /**** Begin: Relay Command Cleanup [Do not Remove,automatically generated against the ViewModel Expansion Conditions] ***/

            _linkServiceCommand = null;

            /**** End: Relay Command Cleanup [Do not Remove,automatically generated against the ViewModel Expansion Conditions] ***/

            /** Begin: Event Unsubscription [Do not Remove,automatically generated against the ViewModel Expansion Conditions] ***/

            if (QueueSelectionChanged != null)
            {
                // Every delegate in the invocation list is removed one by one, and the field is
                // then set to null so no subscriber stays reachable from this view model.
                foreach (var @delegate in QueueSelectionChanged.GetInvocationList())
                {
                    QueueSelectionChanged -= (EventHandler)@delegate;
                }

                QueueSelectionChanged = null;
            }
            if (RequirementSelectionChanged != null)
            {
                foreach (var @delegate in RequirementSelectionChanged.GetInvocationList())
                {
                    RequirementSelectionChanged -= (EventHandler)@delegate;
                }

                RequirementSelectionChanged = null;
            }
            if (TypeSelectionChanged != null)
            {
                foreach (var @delegate in TypeSelectionChanged.GetInvocationList())
                {
                    TypeSelectionChanged -= (EventHandler)@delegate;
                }

                TypeSelectionChanged = null;
            }

            /** End: Event Unsubscription [Do not Remove,automatically generated against the ViewModel Expansion Conditions] ***/

            /** Begin: Child Model Cleanup [Do not Remove,automatically generated against the ViewModel Expansion Conditions] ***/

            if (Memo != null)
            {
                // The CollectionChanged handler is detached before Memo.Cleanup, so memo changes
                // made during cleanup do not mark this request dirty.
                if (Memo.Memos != null)
                {
                    Memo.Memos.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Memos_CollectionChanged);
                }

                Memo.Cleanup();
                // Setting Memo to null raises a property change, so bound views stop showing the
                // memo model.
                Memo = null;
            }

            /** End: Child Model Cleanup [Do not Remove,automatically generated against the ViewModel Expansion Conditions] ***/
            base.Cleanup();
        }

        #endregion

        #endregion

        #region Properties

        #region Entity Properties

        /// <summary>
        /// Every entity property follows the same pattern. Reading returns null or the default
        /// value when there is no entity. Writing stores the value and marks the record dirty only
        /// if it differs, then raises a change notification whether or not it differed. With no
        /// entity, a write is ignored.
        /// </summary>
        public string CrqId
        {
            get { return this.Entity != null ? this.Entity.CrqId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrqId, value))
                    {
                        this.Entity.CrqId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CrqId);
                }
            }
        }
        /// <summary>
        /// A real change to the crew also runs OnCrwIdChanged, which clears linked service data
        /// when the crew is cleared and refreshes the link command.
        /// </summary>
        public string CrwId
        {
            get { return this.Entity != null ? this.Entity.CrwId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrwId, value))
                    {
                        this.Entity.CrwId = value;
                        this.AddConditionalIsDirty();
                        // The hook runs after the new id is stored, so OnCrwIdChanged and
                        // CanLinkService see the new value.
                        OnCrwIdChanged();
                    }
                    this.RaisePropertyChanged(() => CrwId);
                }
            }
        }
        public string SetId
        {
            get { return this.Entity != null ? this.Entity.SetId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetId, value))
                    {
                        this.Entity.SetId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetId);
                }
            }
        }
        /// <summary>
        /// Numeric service active state read by UpdateCrewStatus. Values 1 and 2 are shown
        /// directly, and others fall back to the planning status.
        /// </summary>
        public int? SasId
        {
            get { return this.Entity != null ? this.Entity.SasId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SasId, value))
                    {
                        this.Entity.SasId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SasId);
                }
            }
        }
        public string StsId
        {
            get { return this.Entity != null ? this.Entity.StsId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StsId, value))
                    {
                        this.Entity.StsId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StsId);
                }
            }
        }
        /// <summary>
        /// Planning status id used by SetPlanningStatusShortCode when SasId is neither 1 nor 2.
        /// </summary>
        public string CsaId
        {
            get { return this.Entity != null ? this.Entity.CsaId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CsaId, value))
                    {
                        this.Entity.CsaId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CsaId);
                }
            }
        }
        public string VesselId
        {
            get { return this.Entity != null ? this.Entity.VesselId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string VesselName
        {
            get { return this.Entity != null ? this.Entity.VesselName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string VesselFlag
        {
            get { return this.Entity != null ? this.Entity.VesselFlag : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselFlag, value))
                    {
                        this.Entity.VesselFlag = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselFlag);
                }
            }
        }
        public string VesselFlagDesc
        {
            get { return this.Entity != null ? this.Entity.VesselFlagDesc : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselFlagDesc, value))
                    {
                        this.Entity.VesselFlagDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselFlagDesc);
                }
            }
        }
        public string RankId
        {
            get { return this.Entity != null ? this.Entity.RankId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankId, value))
                    {
                        this.Entity.RankId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RankId);
                }
            }
        }
        public string RankDesc
        {
            get { return this.Entity != null ? this.Entity.RankDesc : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankDesc, value))
                    {
                        this.Entity.RankDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RankDesc);
                }
            }
        }
        public string RankShortCode
        {
            get { return this.Entity != null ? this.Entity.RankShortCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankShortCode, value))
                    {
                        this.Entity.RankShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RankShortCode);
                }
            }
        }
        public DateTime? SignedOnDate
        {
            get { return this.Entity != null ? this.Entity.SignedOnDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SignedOnDate, value))
                    {
                        this.Entity.SignedOnDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SignedOnDate);
                }
            }
        }
        public DateTime? SignedOffDate
        {
            get { return this.Entity != null ? this.Entity.SignedOffDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SignedOffDate, value))
                    {
                        this.Entity.SignedOffDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SignedOffDate);
                }
            }
        }
        /// <summary>
        /// A real change of queue raises QueueSelectionChanged after the new value is stored.
        /// </summary>
        public string CplId
        {
            get { return this.Entity != null ? this.Entity.CplId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CplId, value))
                    {
                        this.Entity.CplId = value;
                        this.AddConditionalIsDirty();
                        OnCplIdChanged();
                    }

                    this.RaisePropertyChanged(() => CplId);
                }
            }
        }
        /// <summary>
        /// A real change of type raises TypeSelectionChanged after the new value is stored.
        /// </summary>
        public string TypeId
        {
            get { return this.Entity != null ? this.Entity.TypeId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TypeId, value))
                    {
                        this.Entity.TypeId = value;
                        this.AddConditionalIsDirty();
                        OnTypeIdChanged();
                    }

                    this.RaisePropertyChanged(() => TypeId);
                }
            }
        }
        public string StatusId
        {
            get { return this.Entity != null ? this.Entity.StatusId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StatusId);
                }
            }
        }
        /// <summary>
        /// A real change of requirement raises RequirementSelectionChanged after the new value is
        /// stored.
        /// </summary>
        public string RqrId
        {
            get { return this.Entity != null ? this.Entity.RqrId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RqrId, value))
                    {
                        this.Entity.RqrId = value;
                        this.AddConditionalIsDirty();
                        OnRqrIdChanged();
                    }
                    this.RaisePropertyChanged(() => RqrId);
                }
            }
        }
        public string RequestedByUsrId
        {
            get { return this.Entity != null ? this.Entity.RequestedByUsrId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequestedByUsrId, value))
                    {
                        this.Entity.RequestedByUsrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RequestedByUsrId);
                }
            }
        }
        public string RequestedByUsrName
        {
            get { return this.Entity != null ? this.Entity.RequestedByUsrName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequestedByUsrName, value))
                    {
                        this.Entity.RequestedByUsrName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RequestedByUsrName);
                }
            }
        }
        public DateTime? RequestedOn
        {
            get { return this.Entity != null ? this.Entity.RequestedOn : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequestedOn, value))
                    {
                        this.Entity.RequestedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RequestedOn);
                }
            }
        }
        /// <summary>
        /// Incoming values are first moved to the end of their day by OnDueDateChanging. The
        /// equality check and dirty marking then work on the adjusted value.
        /// </summary>
        public DateTime? DueDate
        {
            get { return this.Entity != null ? this.Entity.DueDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    // The value is adjusted before comparing, so picking another time on the
                    // stored day compares equal and does not mark the record dirty.
                    OnDueDateChanging(ref value);

                    if (!object.Equals(this.Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DueDate);
                }
            }
        }
        public DateTime? DeliveryDate
        {
            get { return this.Entity != null ? this.Entity.DeliveryDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DeliveryDate, value))
                    {
                        this.Entity.DeliveryDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DeliveryDate);
                }
            }
        }
        public string DocId
        {
            get { return this.Entity != null ? this.Entity.DocId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DocId, value))
                    {
                        this.Entity.DocId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DocId);
                }
            }
        }
        public string AssignedToUsrId
        {
            get { return this.Entity != null ? this.Entity.AssignedToUsrId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AssignedToUsrId, value))
                    {
                        this.Entity.AssignedToUsrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AssignedToUsrId);
                }
            }
        }
        public string AssignedToUsrName
        {
            get { return this.Entity != null ? this.Entity.AssignedToUsrName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AssignedToUsrName, value))
                    {
                        this.Entity.AssignedToUsrName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AssignedToUsrName);
                }
            }
        }
        public bool IsCancelled
        {
            get { return this.Entity != null ? this.Entity.IsCancelled : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCancelled, value))
                    {
                        this.Entity.IsCancelled = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsCancelled);
                }
            }
        }
        /// <summary>
        /// Set on the save copy in ExecuteSave rather than through this property, so the bound
        /// entity keeps its own value.
        /// </summary>
        public bool IsFetchSummaryDetail
        {
            get { return this.Entity != null ? this.Entity.IsFetchSummaryDetail : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsFetchSummaryDetail, value))
                    {
                        this.Entity.IsFetchSummaryDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsFetchSummaryDetail);
                }
            }
        }
        /// <summary>
        /// Filled from the save response on the returned copy in ExecuteSave.
        /// </summary>
        public CrewCentralisedRequestSummaryDetail SummaryDetail
        {
            get { return this.Entity != null ? this.Entity.SummaryDetail : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SummaryDetail, value))
                    {
                        this.Entity.SummaryDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SummaryDetail);
                }
            }
        }
        /// <summary>
        /// A real change runs OnIsCrqUrgentChanged, which clears the reason when the request stops
        /// being urgent.
        /// </summary>
        public bool? IsCrqUrgent
        {
            get { return this.Entity != null ? this.Entity.IsCrqUrgent : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCrqUrgent, value))
                    {
                        this.Entity.IsCrqUrgent = value;
                        this.AddConditionalIsDirty();
                        OnIsCrqUrgentChanged();
                    }
                    this.RaisePropertyChanged(() => IsCrqUrgent);
                }
            }
        }
        public string CrqUrgentReasonId
        {
            get { return this.Entity != null ? this.Entity.CrqUrgentReasonId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrqUrgentReasonId, value))
                    {
                        this.Entity.CrqUrgentReasonId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CrqUrgentReasonId);
                }
            }
        }
        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Wraps a fresh CrewCentralisedRequestDetail and finishes setup in OnInitialised. The
        /// meaning of the extra boolean arguments to the base constructor is set by
        /// BaseEntityWrapper.
        /// </summary>
        public CrewCentralisedRequestDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewCentralisedRequestDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }


        /// <summary>
        /// Setup order: status for existing records, then the memo model, then the requesting user
        /// lookup, and validation rules last. Rules added last see the defaults set for a new
        /// record, such as RequestedOn.
        /// </summary>
        private void OnInitialised()
        {
            if (!IsNew)
            {
                UpdateCrewStatus();
            }

            if (Entity != null)
            {
                // The memo model is keyed by the request's CrqId and the CRQ memo type.
                Memo = new MemoViewModel(Entity.CrqId, CrewMemoType.CRQ, this.NavigationContext);

                if (Memo.Memos != null)
                {
                    // Hooked only when the memo model exposes a collection. Cleanup removes this
                    // same handler.
                    Memo.Memos.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Memos_CollectionChanged);
                }
            }

            InitRequestedByUserLookup();
            this.AddPropertyValidations();
        }

        /// <summary>
        /// A memo added to or removed from the request counts as a change to save.
        /// </summary>
        private void Memos_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Marks the record dirty through the same conditional path the property setters use,
            // then refreshes command states.
            AddConditionalIsDirty();
            RaiseCommandChanges();
        }

        #endregion

        #region Events

        #region Event Handlers

        /// <summary>
        /// Runs only when CrwId actually changes. Clearing the crew blanks every field filled from
        /// a linked service and resets the status display to no text with the Na colour. Setting a
        /// new crew leaves the linked data in place.
        /// </summary>
        private void OnCrwIdChanged()
        {
            if (string.IsNullOrWhiteSpace(CrwId))
            {
                SignedOnDate = null;
                SignedOffDate = null;
                VesselName = null;
                VesselId = null;
                SetId = null;
                StsId = null;
                SasId = null;
                CsaId = null;
                RankId = null;
                RankDesc = null;
                RankShortCode = null;
                CrewStatus = null;
                StatusColor = EvraTo.Framework.Common.Model.KPI.Na;
            }

            // The link command can run only with a crew set, so its state is refreshed on every
            // crew change.
            _linkServiceCommand?.RaiseCanExecuteChanged();
        }

        #endregion

        #region Events Raise

        private void OnCplIdChanged()
        {
            QueueSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnTypeIdChanged()
        {
            TypeSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnRqrIdChanged()
        {
            RequirementSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Moves a due date to the last second of its day with Unspecified kind. For example, 5
        /// March 14:30 becomes 5 March 23:59:59. A null value passes through unchanged.
        /// </summary>
        private void OnDueDateChanging(ref DateTime? value)
        {
            if (value.HasValue)
            {
                value = DateTime.SpecifyKind(value.Value.Date.AddDays(1).AddSeconds(-1), DateTimeKind.Unspecified);
            }
        }

        /// <summary>
        /// Clears the urgent reason when urgency is turned off or set to null. The reason setter
        /// then marks the record dirty and raises its own notification.
        /// </summary>
        private void OnIsCrqUrgentChanged()
        {
            if (!string.IsNullOrEmpty(CrqUrgentReasonId) && !IsCrqUrgent.GetValueOrDefault())
            {
                CrqUrgentReasonId = null;
            }
        }

        #endregion

        #endregion


        /// <summary>
        /// Display and helper properties below are not stored on the entity. Their setters always
        /// raise a change notification and never mark the record dirty.
        /// </summary>
        public MemoViewModel Memo
        {
            get { return _memo; }
            set
            {
                _memo = value;
                RaisePropertyChanged(() => Memo);
            }
        }

        public string CrewStatus
        {
            get { return _crewStatus; }
            set
            {
                _crewStatus = value;
                RaisePropertyChanged(() => CrewStatus);
            }
        }

        /// <summary>
        /// Colour key for the crew status, set together with CrewStatus.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI StatusColor
        {
            get { return _statusColor; }
            set
            {
                _statusColor = value;
                RaisePropertyChanged(() => StatusColor);
            }
        }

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

        public UserLookupControlViewModel RequestedByUserLookup
        {
            get { return _requestedByUserLookup; }
            set
            {
                _requestedByUserLookup = value;
                RaisePropertyChanged(() => RequestedByUserLookup);
            }
        }

        /// <summary>
        /// Changing the selection here does not write RequestedByUsrId or RequestedByUsrName on the
        /// entity.
        /// </summary>
        public BaseScrollItem<UserSearchResponse> SelectedRequestedByUser
        {
            get { return _selectedRequestedByUser; }
            set
            {
                _selectedRequestedByUser = value;
                RaisePropertyChanged(() => SelectedRequestedByUser);
            }
        }
    }
}
