/*
 * Wraps one vessel risk-assessment summary entity for data binding: each entity-backed property
 * reads from the wrapped entity and writes back to it, marking the wrapper dirty and raising
 * change notification. Three lazily built commands act on the summary. One opens the job's start
 * view, one hands the summary to whoever listens on SubmitTorvalixForApprovalRequested, and one
 * fetches the job's approvers and wraps them as child view models. The status id decides which of
 * the last two commands can run, and the risk factor id is turned into a readable description when
 * initialised. Cleanup tears down the child view models, commands and navigation callback before
 * the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselTorvalixSummaryDetailsViewModel : BaseEntityWrapper<VesselTorvalixSummaryDetails>
    {
        /// <summary>
        /// Backing field for RiskFactorDescription, which lives only on this wrapper and not on the
        /// entity, so changing it never marks the wrapper dirty.
        /// </summary>
        private string _riskFactorDescription;

        /// <summary>
        /// Raised after the job of the summary has been opened.
        /// </summary>
        public Action OnNavigated;

        /// <summary>
        /// Gets or sets the description of the summary's risk factor.
        /// </summary>
        public string RiskFactorDescription
        {
            get { return _riskFactorDescription; }
            // MvvmLight's Set stores the value and raises PropertyChanged only when the new value
            // differs from the stored one.
            set { Set(() => RiskFactorDescription, ref _riskFactorDescription, value); }
        }

        #region Private Properties

        private string _riskFactoreDescription;

        #endregion

        #region Public Properties

        /// <summary>
        /// Entity-backed properties here share one shape: with no entity the getter yields null,
        /// zero or the default date, and the setter does nothing at all, not even notify; with an
        /// entity the value is written and the wrapper marked dirty only when object.Equals sees a
        /// change. This id is also sent with navigation and with the approver lookup.
        /// </summary>
        public string JobDetailsId
        {
            get
            {
                return Entity?.JobDetailsId;
            }
            set
            {
                // Without a wrapped entity the assignment is silently dropped and bindings get no
                // notification.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobDetailsId, value))
                    {
                        Entity.JobDetailsId = value;
                        // Reached only on a real change, so assigning the current value again
                        // never marks the wrapper dirty.
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity exists, even when nothing
                    // changed, e.g. setting "A" over "A" notifies but leaves the dirty state
                    // alone.
                    RaisePropertyChanged(() => JobDetailsId);
                }
            }
        }

        public string TorvalixName
        {
            get
            {
                return Entity?.TorvalixName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TorvalixName, value))
                    {
                        Entity.TorvalixName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TorvalixName);
                }
            }
        }

        public DateTime? JoiningDate
        {
            get
            {
                return Entity?.JoiningDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JoiningDate, value))
                    {
                        Entity.JoiningDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JoiningDate);
                }
            }
        }

        /// <summary>
        /// Passed to the start-view navigation and to the approver lookup together with
        /// JobDetailsId.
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
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity?.VesselName;
            }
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

        public int CrewCount
        {
            get
            {
                // Returns 0 with no entity, which bindings cannot tell apart from a real crew
                // count of zero.
                return Entity != null ? Entity.CrewCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares their values, so 5 against 5
                    // counts as unchanged.
                    if (!object.Equals(Entity.CrewCount, value))
                    {
                        Entity.CrewCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewCount);
                }
            }
        }

        public DateTime TorvalixCreatedDate
        {
            get
            {
                // Falls back to default(DateTime), i.e. DateTime.MinValue, when no entity is
                // wrapped.
                return Entity != null ? Entity.TorvalixCreatedDate : default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TorvalixCreatedDate, value))
                    {
                        Entity.TorvalixCreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TorvalixCreatedDate);
                }
            }
        }

        public DateTime? SubmittedForApprovalOn
        {
            get
            {
                return Entity?.SubmittedForApprovalOn ;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SubmittedForApprovalOn, value))
                    {
                        Entity.SubmittedForApprovalOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubmittedForApprovalOn);
                }
            }
        }

        public string SubmittedForApprovalTo
        {
            get
            {
                return Entity?.SubmittedForApprovalTo ;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SubmittedForApprovalTo, value))
                    {
                        Entity.SubmittedForApprovalTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubmittedForApprovalTo);
                }
            }
        }

        public DateTime? TorvalixApprovedOn
        {
            get
            {
                return Entity?.TorvalixApprovedOn ;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TorvalixApprovedOn, value))
                    {
                        Entity.TorvalixApprovedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TorvalixApprovedOn);
                }
            }
        }

        public string TorvalixApprovedBy
        {
            get
            {
                return Entity?.TorvalixApprovedBy ;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TorvalixApprovedBy, value))
                    {
                        Entity.TorvalixApprovedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TorvalixApprovedBy);
                }
            }
        }

        /// <summary>
        /// Read each time either command's CanExecute is queried; compared against the key values
        /// of TorvalixJobStatus members.
        /// </summary>
        public string TorvalixStatusId
        {
            get
            {
                return Entity?.TorvalixStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TorvalixStatusId, value))
                    {
                        Entity.TorvalixStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TorvalixStatusId);
                }
            }
        }

        public string TorvalixStatusDescription
        {
            get
            {
                return Entity?.TorvalixStatusDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TorvalixStatusDescription, value))
                    {
                        Entity.TorvalixStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TorvalixStatusDescription);
                }
            }
        }

        public string TorvalixStatusShortCode
        {
            get
            {
                return Entity?.TorvalixStatusShortCode;
            }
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
            get
            {
                return Entity?.TorvalixStatusColorCode;
            }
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

        /// <summary>
        /// Used by OnInitialised to derive RiskFactorDescription; assigning it through this setter
        /// does not update that description.
        /// </summary>
        public string RiskFactorId
        {
            get
            {
                return Entity?.RiskFactorId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RiskFactorId, value))
                    {
                        Entity.RiskFactorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskFactorId);
                }
            }
        }

        public int RiskFactorCount
        {
            get
            {
                // Zero when no entity is wrapped.
                return Entity != null ? Entity.RiskFactorCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RiskFactorCount, value))
                    {
                        Entity.RiskFactorCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskFactorCount);
                }
            }
        }

        public string RiskFactorColorCode
        {
            get
            {
                return Entity?.RiskFactorColorCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RiskFactorColorCode, value))
                    {
                        Entity.RiskFactorColorCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskFactorColorCode);
                }
            }
        }

        public string PortName
        {
            get
            {
                return Entity?.PortName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        public string PortId
        {
            get
            {
                return Entity?.PortId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }

        public DateTime? ApprovalDate
        {
            get
            {
                return Entity?.ApprovalDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovalDate, value))
                    {
                        Entity.ApprovalDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovalDate);
                }
            }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Turns the stored risk factor id into its enum description. A blank id leaves
        /// RiskFactorDescription as it was, while an id that matches no RiskFactorKeyValue member
        /// falls back to Medium via GetValueOrDefault, so an unknown id still shows Medium's
        /// description.
        /// </summary>
        private void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(RiskFactorId))
            {
                RiskFactorDescription = EnumsHelper.GetDescription(EnumsHelper.TryGetEnumById<RiskFactorKeyValue>(RiskFactorId).GetValueOrDefault(RiskFactorKeyValue.Medium));
            }
        }

        #endregion

        #region Commands & Events

        /// <summary>
        /// Raised with this view model as argument by the submit command; the subscriber performs
        /// the actual submission.
        /// </summary>
        public event Action<VesselTorvalixSummaryDetailsViewModel> SubmitTorvalixForApprovalRequested;

        #endregion
        RelayCommand _navigateToTORVALIXCommand;
        /// <summary>
        /// Created once on first access and has no CanExecute predicate, so the binding is always
        /// enabled.
        /// </summary>
        public RelayCommand NavigateToTORVALIXCommand { get { return _navigateToTORVALIXCommand ?? (_navigateToTORVALIXCommand = new RelayCommand(NavigateToTORVALIX)); } }

        RelayCommand _submitTorvalixForApprovalCommand;
        /// <summary>
        /// The command is built lazily on first access. Its CanExecute reads TorvalixStatusId each time
        /// it is queried.
        /// </summary>
        public RelayCommand SubmitTorvalixForApprovalCommand { get { return _submitTorvalixForApprovalCommand ?? (_submitTorvalixForApprovalCommand = new RelayCommand(SubmitTorvalixForApproval, CanSubmitTorvalixForApproval)); } }


        RelayCommand _showTorvalixApproverDetailsCommand;
        /// <summary>
        /// Built lazily like the others; whether it can run depends on CanShowApproverDetails and
        /// the current status id.
        /// </summary>
        public RelayCommand ShowApproverDetailsCommand { get { return _showTorvalixApproverDetailsCommand ?? (_showTorvalixApproverDetailsCommand = new RelayCommand(ShowApproverDetails, CanShowApproverDetails)); } }

        /// <summary>
        /// Backing field for the approver child view models; null until a lookup returns at least
        /// one entry with a non-blank JjpId.
        /// </summary>
        private List<TorvalixJobApproverDetailsViewModel> _torvalixJobApprovers;



        #region Command Methods

        /// <summary>
        /// Builds the navigation parameter from the job id, vessel id and vessel name, and only
        /// after that call invokes OnNavigated so listeners react after the view change has been
        /// requested.
        /// </summary>
        private void NavigateToTORVALIX()
        {
            VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToTORVALIXStartView(new TorvalixNavigationParameter
            {
                JobId = JobDetailsId,
                VesselId = VesselId,
                VesselName = VesselName
            });
            OnNavigated?.Invoke();
        }

        /// <summary>
        /// True only while the status id equals the key of New or RevisionReady; a blank id, or
        /// e.g. the Approved key, yields false.
        /// </summary>
        private bool CanSubmitTorvalixForApproval()
        {
            return !string.IsNullOrWhiteSpace(TorvalixStatusId)
                && (TorvalixStatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.New)
                 || TorvalixStatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.RevisionReady));
        }

        /// <summary>
        /// Does nothing when no handler is attached to SubmitTorvalixForApprovalRequested.
        /// </summary>
        private void SubmitTorvalixForApproval()
        {
            SubmitTorvalixForApprovalRequested?.Invoke(this);
        }

        /// <summary>
        /// True only for Posted, Approved, Reviewed or ClosedOut, so approver details are offered
        /// for exactly these statuses and never for New or RevisionReady.
        /// </summary>
        private bool CanShowApproverDetails()
        {
            return !string.IsNullOrWhiteSpace(TorvalixStatusId)
                && (TorvalixStatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.Posted)
                 || TorvalixStatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.Approved)
                 || TorvalixStatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.Reviewed)
                 || TorvalixStatusId == EnumsHelper.GetKeyValue(TorvalixJobStatus.ClosedOut));
        }

        /// <summary>
        /// Async void command handler: it cleans up and clears any previously loaded approvers,
        /// fetches the approvers for this vessel and job, then rebuilds the list from the reply.
        /// The busy counter is added before the call and removed in finally, so the indicator is
        /// released whether the call returns, is cancelled or throws.
        /// </summary>
        private async void ShowApproverDetails()
        {
            if (TorvalixJobApprovers != null && TorvalixJobApprovers.Any())
            {
                // Previous child view models are cleaned up before the list is dropped, so a
                // repeated lookup does not leave them attached.
                TorvalixJobApprovers.ForEach(x => x.Cleanup());
            }

            // Clearing first means bindings show no approvers while the new request runs, and the
            // list stays null if it yields nothing.
            TorvalixJobApprovers = null;
            List<TorvalixJobApproverDetails> response = null;
            // The current token is released before a new one is created for this request.
            ReleaseCurrentCancelationToken();
            AddIsBusy();

            try
            {
                // Cancellation is caught and swallowed below, leaving response null so the list
                // simply stays empty.
                response = await VMService.DataService.CrewingDataserviceAPI.GetTorvalixApplicableApproversDetails(VesselId, JobDetailsId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Entries with a blank JjpId are dropped; e.g. three entries with one blank give two
            // child view models, and if every entry is blank the list stays null rather than
            // empty.
            if (response != null && response.Any(x => !string.IsNullOrWhiteSpace(x.JjpId)))
            {
                // Each kept entry is wrapped with this view model's NavigationContext and the
                // result is assigned once, raising a single notification.
                TorvalixJobApprovers = response.Where(x => !string.IsNullOrWhiteSpace(x.JjpId)).Select(x => new TorvalixJobApproverDetailsViewModel(x, NavigationContext)).ToList();
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Child approver view models are cleaned up and released first, then the navigation
        /// callback and all three cached commands are cleared, and base.Cleanup runs last. A
        /// command accessed after this is rebuilt lazily.
        /// </summary>
        public override void Cleanup()
        {
            if (TorvalixJobApprovers != null)
            {
                TorvalixJobApprovers.ForEach(x => x.Cleanup());
                TorvalixJobApprovers = null;
            }

            OnNavigated = null;
            _showTorvalixApproverDetailsCommand = null;
            _navigateToTORVALIXCommand = null;
            _submitTorvalixForApprovalCommand = null;
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// The setter stores and notifies on every assignment without comparing, so assigning null
        /// still refreshes bindings.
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
    }
}
