/*
 * Two MVVM view models for crew risk assessment jobs, each wrapping a contract entity through
 * BaseEntityWrapper. TorvalixJobApproverDetailsViewModel exposes one approver record, works out
 * its initial selection from JjpId, and keeps the approval date and approver only when a job
 * status id is present. TorvalixJobDetailResponseViewModel exposes one job record, offers commands
 * to open the job's start view, request submission for approval, and load approver details. That
 * load replaces its list of approver view models, so a job owns its approvers and cleans them up
 * before reloading and on Cleanup. Both Cleanup overrides drop event subscribers and callbacks
 * before calling the base Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class TorvalixJobApproverDetailsViewModel : BaseEntityWrapper<TorvalixJobApproverDetails>
    {

        /// <summary>
        /// Backing field for IsSelected. OnInitialised writes it directly so that building the view
        /// model neither marks it dirty nor raises IsSelectedChanged.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Every entity-backed property follows this pattern. The getter returns the type's default
        /// when there is no Entity. The setter does nothing, not even a notification, when Entity
        /// is null. It writes the value and calls AddConditionalIsDirty only when Equals reports a
        /// difference, but it raises PropertyChanged even when the value is unchanged. A non-blank
        /// JjpId also makes the approver start selected.
        /// </summary>
        public string JjpId
        {
            get => Entity == null ? null : Entity.JjpId;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.JjpId, value))
                {
                    Entity.JjpId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JjpId);
            }
        }

        public string JjdId
        {
            get => Entity == null ? null : Entity.JjdId;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.JjdId, value))
                {
                    Entity.JjdId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JjdId);
            }
        }

        public string VjrId
        {
            get => Entity == null ? null : Entity.VjrId;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.VjrId, value))
                {
                    Entity.VjrId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VjrId);
            }
        }

        public string RoleIdentifier
        {
            get => Entity == null ? null : Entity.RoleIdentifier;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.RoleIdentifier, value))
                {
                    Entity.RoleIdentifier = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RoleIdentifier);
            }
        }

        public string RoleName
        {
            get => Entity == null ? null : Entity.RoleName;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.RoleName, value))
                {
                    Entity.RoleName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RoleName);
            }
        }

        public string TorvalixJobStatusId
        {
            get => Entity == null ? null : Entity.TorvalixJobStatusId;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.TorvalixJobStatusId, value))
                {
                    Entity.TorvalixJobStatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TorvalixJobStatusId);
            }
        }

        public string TorvalixJobStatusDescription
        {
            get => Entity == null ? null : Entity.TorvalixJobStatusDescription;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.TorvalixJobStatusDescription, value))
                {
                    Entity.TorvalixJobStatusDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TorvalixJobStatusDescription);
            }
        }

        /// <summary>
        /// Unlike the string properties, this returns false rather than null when there is no
        /// Entity.
        /// </summary>
        public bool IsCancelled
        {
            get => Entity == null ? false : Entity.IsCancelled;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.IsCancelled, value))
                {
                    Entity.IsCancelled = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsCancelled);
            }
        }

        public string Remarks
        {
            get => Entity == null ? null : Entity.Remarks;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.Remarks, value))
                {
                    Entity.Remarks = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Remarks);
            }
        }

        public string ApprovedBy
        {
            get => Entity == null ? null : Entity.ApprovedBy;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.ApprovedBy, value))
                {
                    Entity.ApprovedBy = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ApprovedBy);
            }
        }

        /// <summary>
        /// Source for ActualApprovedOn, which copies it only when TorvalixJobStatusId is non-blank
        /// at construction.
        /// </summary>
        public DateTime? ApprovedOn
        {
            get => Entity == null ? null : Entity.ApprovedOn;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.ApprovedOn, value))
                {
                    Entity.ApprovedOn = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ApprovedOn);
            }
        }

        public string ErrorMessage
        {
            get => Entity == null ? null : Entity.ErrorMessage;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.ErrorMessage, value))
                {
                    Entity.ErrorMessage = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ErrorMessage);
            }
        }

        /// <summary>
        /// Raised by the IsSelected setter only when the value actually changes. Subscribers are
        /// detached in Cleanup.
        /// </summary>
        public event EventHandler IsSelectedChanged;

        /// <summary>
        /// Set returns true only on a real change, and it raises its own property notification. The
        /// dirty mark and the event both sit inside the subscriber check, so with no handler
        /// attached the flag changes without AddConditionalIsDirty being called.
        /// </summary>
        public override bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (IsSelectedChanged != null)
                    {
                        AddConditionalIsDirty();
                        IsSelectedChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Not backed by the entity and never marked dirty. It is set once in OnInitialised from
        /// ApprovedOn, or to null when the approver has no job status id.
        /// </summary>
        public DateTime? ActualApprovedOn
        {
            get
            {
                return _actualApprovedOn;
            }
            set
            {
                _actualApprovedOn = value;
                RaisePropertyChanged(() => ActualApprovedOn);
            }
        }

        /// <summary>
        /// Same rule as ActualApprovedOn, but derived from ApprovedBy.
        /// </summary>
        public string ActualApprovedBy
        {
            get
            {
                return _actualApprovedBy;
            }
            set
            {
                _actualApprovedBy = value;
                RaisePropertyChanged(() => ActualApprovedBy);
            }
        }

        /// <summary>
        /// Builds a fresh TorvalixJobApproverDetails and passes true as the base's third argument.
        /// The wrapping constructor below passes false.
        /// </summary>
        public TorvalixJobApproverDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TorvalixJobApproverDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains with isStartMarkingDirty set to true. ShowApproverDetails uses this overload for
        /// every approver it loads.
        /// </summary>
        public TorvalixJobApproverDetailsViewModel(TorvalixJobApproverDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public TorvalixJobApproverDetailsViewModel(TorvalixJobApproverDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Runs after the base constructor has attached Entity, so the getters read real values.
        /// Example: JjpId "" with TorvalixJobStatusId "" gives IsSelected false and both Actual
        /// fields null.
        /// </summary>
        private void OnInitialised()
        {
            // Writes the field rather than the property, so IsSelectedChanged and
            // AddConditionalIsDirty are skipped during construction. The notification is raised by
            // hand on the next line.
            _isSelected = !string.IsNullOrWhiteSpace(JjpId);
            RaisePropertyChanged(() => IsSelected);

            // When TorvalixJobStatusId is blank, ApprovedOn is ignored even if it holds a date,
            // and ActualApprovedOn becomes null.
            ActualApprovedOn = string.IsNullOrWhiteSpace(TorvalixJobStatusId) ? null : ApprovedOn;
            ActualApprovedBy = string.IsNullOrWhiteSpace(TorvalixJobStatusId) ? null : ApprovedBy;

        }

        /// <summary>
        /// Each delegate is removed one by one before the event is nulled, so this object keeps no
        /// reference to its subscribers after Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (IsSelectedChanged != null)
            {
                foreach (var d in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= (EventHandler)d;
                }
                IsSelectedChanged = null;
            }
            base.Cleanup();
        }

        private DateTime? _actualApprovedOn;

        private string _actualApprovedBy;
    }

    public partial class TorvalixJobDetailResponseViewModel : BaseEntityWrapper<TorvalixJobDetailResponse>
    {
        /// <summary>
        /// Attaches no entity and does not run OnInitialised, so the entity-backed getters return
        /// defaults until an entity is supplied.
        /// </summary>
        public TorvalixJobDetailResponseViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public TorvalixJobDetailResponseViewModel(TorvalixJobDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public TorvalixJobDetailResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        private bool _isSelected;
        /// <summary>
        /// Display text built by SetJobNumbers as site, a backslash, then the reference number.
        /// </summary>
        private string _jobNumber;
        private EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem _selectedVessel;
        /// <summary>
        /// Sort key from SetJobNumbers. The reference number is the whole part and a fraction ranks
        /// the site within it.
        /// </summary>
        private decimal _jobSortNumber;
        private string _responsibility;
        private string _vesselName;
        /// <summary>
        /// Starts true. OnIsSelectedChanging reads it to force a selection to false.
        /// </summary>
        private bool _isEnabled = true;

        /// <summary>
        /// Owned by this job. Earlier instances are cleaned up before each reload and again in
        /// Cleanup.
        /// </summary>
        private List<TorvalixJobApproverDetailsViewModel> _torvalixJobApprovers;

        /// <summary>
        /// Public callback fields, not events. Cleanup nulls them, and NavigateToTORVALIX and
        /// RaiseOnSelected invoke them only when set.
        /// </summary>
        public Action OnSelected;
        public Action OnNavigated;


        /// <summary>
        /// Plain property outside the entity, so setting it never marks the wrapper dirty and
        /// always raises PropertyChanged.
        /// </summary>
        public string JobNumber
        {
            get
            {
                return _jobNumber;
            }
            set
            {
                _jobNumber = value;
                RaisePropertyChanged(() => JobNumber);
            }
        }

        public decimal JobSortNumber
        {
            get
            {
                return _jobSortNumber;
            }
            set
            {
                _jobSortNumber = value;
                RaisePropertyChanged(() => JobSortNumber);
            }
        }

        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }

        /// <summary>
        /// Null until ShowApproverDetails finds at least one approver with a non-blank JjpId.
        /// Consumers must handle null as well as a populated list.
        /// </summary>
        public List<TorvalixJobApproverDetailsViewModel> TorvalixJobApprovers
        {
            get
            {
                return _torvalixJobApprovers;
            }
            set
            {
                _torvalixJobApprovers = value;
                RaisePropertyChanged(() => TorvalixJobApprovers);
            }
        }

        /// <summary>
        /// Entity-backed with the same null and dirty rules as the approver properties.
        /// NavigateToTORVALIX and the approver lookup both pass it along.
        /// </summary>
        public string VesselId
        {
            get => Entity == null ? null : Entity.VesselId;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselId);
            }
        }

        public string JobId
        {
            get => Entity == null ? null : Entity.JobId;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.JobId, value))
                {
                    Entity.JobId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JobId);
            }
        }

        public string JobType
        {
            get => Entity == null ? null : Entity.JobType;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.JobType, value))
                {
                    Entity.JobType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JobType);
            }
        }

        public string JobTypeId
        {
            get => Entity == null ? null : Entity.JobTypeId;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.JobTypeId, value))
                {
                    Entity.JobTypeId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JobTypeId);
            }
        }

        /// <summary>
        /// Returns 0 rather than null when there is no Entity.
        /// </summary>
        public int RiskFactor
        {
            get => Entity == null ? 0 : Entity.RiskFactor;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.RiskFactor, value))
                {
                    Entity.RiskFactor = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RiskFactor);
            }
        }

        public string RiskFactorDescription
        {
            get => Entity == null ? null : Entity.RiskFactorDescription;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.RiskFactorDescription, value))
                {
                    Entity.RiskFactorDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RiskFactorDescription);
            }
        }

        public string RiskColorCode
        {
            get => Entity == null ? null : Entity.RiskColorCode;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.RiskColorCode, value))
                {
                    Entity.RiskColorCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RiskColorCode);
            }
        }

        public string Status
        {
            get => Entity == null ? null : Entity.Status;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.Status, value))
                {
                    Entity.Status = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Status);
            }
        }

        /// <summary>
        /// CanShowApproverDetails reads this property, which is null without an Entity. The submit
        /// check reads Entity.StatusId directly.
        /// </summary>
        public string StatusId
        {
            get => Entity == null ? null : Entity.StatusId;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.StatusId, value))
                {
                    Entity.StatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => StatusId);
            }
        }

        public string StatusShortCode
        {
            get => Entity == null ? null : Entity.StatusShortCode;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.StatusShortCode, value))
                {
                    Entity.StatusShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => StatusShortCode);
            }
        }

        public string StatusColorCode
        {
            get => Entity == null ? null : Entity.StatusColorCode;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.StatusColorCode, value))
                {
                    Entity.StatusColorCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => StatusColorCode);
            }
        }

        public string JobName
        {
            get => Entity == null ? null : Entity.JobName;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.JobName, value))
                {
                    Entity.JobName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JobName);
            }
        }

        /// <summary>
        /// Its letter picks the fractional part of JobSortNumber in SetJobNumbers.
        /// </summary>
        public string UpdatedSite
        {
            get => Entity == null ? null : Entity.UpdatedSite;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.UpdatedSite, value))
                {
                    Entity.UpdatedSite = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => UpdatedSite);
            }
        }

        /// <summary>
        /// Returns 0 without an Entity. SetJobNumbers uses it as both the visible number and the
        /// whole part of the sort key.
        /// </summary>
        public int RefNumber
        {
            get => Entity == null ? 0 : Entity.RefNumber;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.RefNumber, value))
                {
                    Entity.RefNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RefNumber);
            }
        }

        public string PortId
        {
            get => Entity == null ? null : Entity.PortId;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.PortId, value))
                {
                    Entity.PortId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PortId);
            }
        }

        public string PortName
        {
            get => Entity == null ? null : Entity.PortName;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.PortName, value))
                {
                    Entity.PortName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PortName);
            }
        }

        public DateTime? JoiningDate
        {
            get => Entity == null ? null : Entity.JoiningDate;
            set
            {
                if (Entity == null)
                    return;
                if (!Equals(Entity.JoiningDate, value))
                {
                    Entity.JoiningDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JoiningDate);
            }
        }

        /// <summary>
        /// Wraps an existing entity, passing false as the base's third argument. The (entity,
        /// context) overload above reaches this one with isStartMarkingDirty true.
        /// </summary>
        public TorvalixJobDetailResponseViewModel(TorvalixJobDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a new TorvalixJobDetailResponse and passes true as the base's third argument.
        /// </summary>
        public TorvalixJobDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TorvalixJobDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// SubmitTorvalixForApprovalCommand only raises this event and does no work itself. A
        /// subscriber gets this view model and must carry out the submission.
        /// </summary>
        public event Action<TorvalixJobDetailResponseViewModel> SubmitTorvalixForApprovalRequested;

        #region Commands

        private RelayCommand _navigateToTORVALIXCommand;
        /// <summary>
        /// Created lazily and cached. Cleanup nulls the field, so a later read builds a new
        /// command.
        /// </summary>
        public RelayCommand NavigateToTORVALIXCommand
        {
            get
            {
                return _navigateToTORVALIXCommand ?? (_navigateToTORVALIXCommand = new RelayCommand(NavigateToTORVALIX));
            }
        }
        
        private RelayCommand _submitTorvalixForApprovalCommand;
        public RelayCommand SubmitTorvalixForApprovalCommand
        {
            get
            {
                // CanSubmitTorvalixForApproval reads the status each time it is queried, so the button
                // state follows status changes only when command re-evaluation is triggered.
                return _submitTorvalixForApprovalCommand ?? (_submitTorvalixForApprovalCommand = new RelayCommand(SubmitTorvalixForApproval, CanSubmitTorvalixForApproval));
            }
        }

        private RelayCommand _showTorvalixApproverDetailsCommand;
        public RelayCommand ShowApproverDetailsCommand
        {
            get
            {
                return _showTorvalixApproverDetailsCommand ?? (_showTorvalixApproverDetailsCommand = new RelayCommand(ShowApproverDetails, CanShowApproverDetails));
            }
        }

        /// <summary>
        /// Determines whether the TORVALIX can be submitted for approval.
        /// </summary>
        /// <returns>True if the TORVALIX can be submitted for approval, false otherwise.</returns>
        private bool CanSubmitTorvalixForApproval()
        {
            // False when there is no Entity or the status id is blank. Otherwise true only when
            // the id equals EnumsHelper's key value for Draft or AwaitingAmendments.
            return Entity != null 
                && !string.IsNullOrWhiteSpace(Entity.StatusId) 
                && (Entity.StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.Draft) || Entity.StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.AwaitingAmendments));
        }

        /// <summary>
        /// Raises the event only when at least one handler is attached. With none, executing the
        /// command has no effect.
        /// </summary>
        private void SubmitTorvalixForApproval()
        {
            SubmitTorvalixForApprovalRequested?.Invoke(this);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Example: UpdatedSite "o" and RefNumber 42 give JobNumber "o \ 42" and JobSortNumber
        /// 42.1. Site "V" gives 42.2, any other non-blank site gives 42.3, and a blank site leaves
        /// 42. Within one reference number, sites therefore sort O, then V, then the rest.
        /// </summary>
        private void SetJobNumbers()
        {
            // "\\" is a single backslash in C#. A null UpdatedSite concatenates as empty, so
            // RefNumber 7 with no site gives " \ 7".
            JobNumber = UpdatedSite + " \\ " + Convert.ToString(RefNumber);
            JobSortNumber = Convert.ToDecimal(RefNumber);

            // The test upper-cases the site, so "o" and "O" rank the same. Only a single-letter
            // site equal to O or V gets its own rank.
            if (!string.IsNullOrWhiteSpace(UpdatedSite))
            {
                if (UpdatedSite.ToUpper().Equals("O"))
                {
                    JobSortNumber += 0.1m;
                }
                else if (UpdatedSite.ToUpper().Equals("V"))
                {
                    JobSortNumber += 0.2m;
                }
                else
                {
                    JobSortNumber += 0.3m;
                }
            }
        }

        /// <summary>
        /// Passed by ref so it can override a requested selection. When _isEnabled is false, any
        /// incoming value becomes false.
        /// </summary>
        private void OnIsSelectedChanging(ref bool value)
        {
            if (!_isEnabled)
            {
                value = false;
            }
        }

        /// <summary>
        /// Does nothing when no OnSelected callback is set.
        /// </summary>
        private void RaiseOnSelected()
        {
            OnSelected?.Invoke();
        }

        private void NavigateToTORVALIX()
        {
            // The navigation parameter carries only JobId, VesselId and VesselName. OnNavigated
            // runs after this call returns.
            VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToTORVALIXStartView(new TorvalixNavigationParameter { JobId = JobId, VesselId = VesselId, VesselName = VesselName });
            OnNavigated?.Invoke();
        }

        private bool CanShowApproverDetails()
        {
            // StatusId must be non-blank and equal to EnumsHelper's key value for one of
            // InProgress, PendingApproval, AwaitingNoticeOfAmendment or AwaitingVerification. It
            // is null without an Entity, so the blank check also covers that case.
            return !string.IsNullOrWhiteSpace(StatusId) && (StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.InProgress) || StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.PendingApproval) || StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.AwaitingNoticeOfAmendment) || StatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.AwaitingVerification));
        }

        /// <summary>
        /// Runs as an async void command handler. The previous approvers are cleaned up and the
        /// list is set to null before the request starts, so the view shows no approvers while
        /// loading.
        /// </summary>
        private async void ShowApproverDetails()
        {
            if(TorvalixJobApprovers != null && TorvalixJobApprovers.Any())
                TorvalixJobApprovers.ForEach(x => x.Cleanup());

            TorvalixJobApprovers = null;
            List<TorvalixJobApproverDetails> response = null;
            // The current cancellation token is released before a new one is created for this
            // request, so at most one token is current for this view model.
            ReleaseCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // Queries approvers for this vessel and job. A cancellation is caught and leaves
                // response null, which is handled the same way as an empty result.
                response = await VMService.DataService.CrewingDataserviceAPI.GetTorvalixApplicableApproversDetails(VesselId, JobId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Placed in finally so every AddIsBusy is matched by RemoveIsBusy, even when the
                // request is cancelled or throws.
                RemoveIsBusy();
            }

            // Only approvers with a non-blank JjpId are kept. If none qualify, or the load failed,
            // TorvalixJobApprovers stays null rather than an empty list.
            if (response != null && response.Any(x => !string.IsNullOrWhiteSpace(x.JjpId)))
            {
                // Each kept record is wrapped with this job's NavigationContext through the
                // two-argument constructor, so each approver starts with dirty marking enabled.
                TorvalixJobApprovers = response.Where(x => !string.IsNullOrWhiteSpace(x.JjpId)).Select(x => new TorvalixJobApproverDetailsViewModel(x, NavigationContext)).ToList();
            }
        }

        /// <summary>
        /// Cleans up child approvers first, then drops callbacks, cached commands, the selected
        /// vessel and event subscribers, and finally runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (TorvalixJobApprovers != null)
            {
                TorvalixJobApprovers.ForEach(x => x.Cleanup());
                TorvalixJobApprovers = null;
            }
            OnNavigated = null;
            OnSelected = null;
            // Nulling the cached commands makes the getters build fresh RelayCommands if the view
            // model is read again after Cleanup.
            _showTorvalixApproverDetailsCommand = null;
            _navigateToTORVALIXCommand = null;
            _selectedVessel = null;
            _submitTorvalixForApprovalCommand = null;
            // Removes each subscriber one by one, then nulls the event, so no handler keeps this
            // view model alive.
            if (SubmitTorvalixForApprovalRequested != null)
            {
                foreach (var d in SubmitTorvalixForApprovalRequested.GetInvocationList())
                {
                    SubmitTorvalixForApprovalRequested -= (Action<TorvalixJobDetailResponseViewModel>)d;
                }
                SubmitTorvalixForApprovalRequested = null;
            }
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Plain property that is not stored in the entity and never marked dirty. Cleanup clears
        /// its backing field.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                _selectedVessel = value;
                RaisePropertyChanged(() => SelectedVessel);
            }
        }
    }
}
