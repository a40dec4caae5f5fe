/*
 * Wraps one vessel's management-of-change dashboard response and exposes its fields as notifying
 * properties that mark the wrapper dirty when a value really changes. The constructor runs
 * OnCreated and then OnInitialised, which reads the entity once to compute VesselAge, fill the
 * Paramters dictionary and build one LandingPageDetails tile per status count. Every tile routes
 * its click through ActionMethod to the ActionCommandMethod callback that the owner assigns. Three
 * lazily built commands fetch the senior officer names, open the operational index dialog and
 * start voyage reporting. Setting IsChecked to true broadcasts the vessel through the default
 * messenger, and Cleanup releases the tiles, the sentinel child and cached data before the base
 * cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.ManagementOfChange;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChange
{
    public partial class ManagementOfChangeDashboardResponseViewModel : BaseEntityWrapper<ManagementOfChangeDashboardResponse>
    {
        /// <summary>
        /// Callback set by the owning view. ActionMethod forwards every tile click to it, and
        /// clicks do nothing while it is null.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// Cache of the last officer list returned by the service. Null means no fetch has returned
        /// a list yet, so ShowSeniorOfficerDetail calls the service. Cleanup resets it to null,
        /// which allows another fetch.
        /// </summary>
        private List<OnboardSeniorOfficer> _onBoardSeniorOfficer;
        /// <summary>
        /// Backing fields for the status tiles. The property setters store the value and raise the
        /// change with no equality check, so assigning the same tile again still notifies bindings.
        /// </summary>
        private LandingPageDetails _requestForChange;
        private LandingPageDetails _approvalPending;
        private LandingPageDetails _ready;
        private LandingPageDetails _inProgress;
        private LandingPageDetails _completed;
        private LandingPageDetails _temporaryClosed;
        private LandingPageDetails _permanentClosed;
        private LandingPageDetails _expiredPermits;
        private LandingPageDetails _openEscalations;
        private LandingPageDetails _approvedEscalations;
        private LandingPageDetails _finalApprovalPending;
        private LandingPageDetails _stakeholderPending;
        private LandingPageDetails _stakeholderReviewed;

        #region Default Constructor

        /// <summary>
        /// The wrapped entity is always a fresh ManagementOfChangeDashboardResponse. The counts,
        /// vessel fields and ratings read in OnInitialised are therefore whatever that new object
        /// holds once OnCreated has run. Values written to the entity after construction reach the
        /// entity properties but not the tiles' ValueData or HasOtherRatings.
        /// </summary>
        public ManagementOfChangeDashboardResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ManagementOfChangeDashboardResponse(), context, true, isStartMarkingDirty, true)
        {
            //Created
            OnCreated();

            // Initialise
            OnInitialised();
        }

        #endregion

        #region Methods

        #region Initialisation

        /// <summary>
        /// Runs once from the constructor, after OnCreated, and captures values at that moment.
        /// VesselAge, the tile counts and HasOtherRatings are not recalculated when the entity
        /// properties change later. A null VesselBuiltDate is passed straight to
        /// CalculateVesselAge.
        /// </summary>
        private void OnInitialised()
        {
            //Calculate VesselAge
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);

            // Paramters is only created when null. An existing dictionary is reused and extended,
            // and the Add calls below assume it does not already hold these keys.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }

            // Dictionary.Add throws if a key already exists, so a second run of OnInitialised on
            // the same Paramters instance would fail. VesselId and VesselName are read here, so
            // they reflect the entity at this moment and are not kept in step with later edits.
            Paramters.Add("VesselId", VesselId);
            Paramters.Add("VesselName", VesselName);
            Paramters.Add("IsVesselClickedKey", true);


            // Constructing Commands with parameters
            RequestForChange = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(RequestForChangeCount),
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Description = EnumsHelper.GetDescription(MOCLandingType.Planned),
                Type = MOCLandingType.Planned,
                ParametersData = Paramters
            };

            // Every tile follows the same shape: its count as ValueData, a delegate to
            // ActionMethod, the enum description as label, the enum itself as Type and Paramters
            // as ParametersData. Only Type tells the tiles apart once a click reaches
            // ActionCommandMethod. Convert.ToInt32 on an int returns it unchanged, so a count of 0
            // still produces a tile with ValueData 0 rather than no tile.
            ApprovalPending = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(ApprovalPendingCount),
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Description = EnumsHelper.GetDescription(MOCLandingType.ApprovalPending),
                Type = MOCLandingType.ApprovalPending,
                ParametersData = Paramters
            };

            // The property is named Ready but the tile Type is ImplementationReady, and the
            // RequestForChange tile above uses Planned. A click handler that switches on Type sees
            // these enum values, not the property names.
            Ready = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(ReadyCount),
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Description = EnumsHelper.GetDescription(MOCLandingType.ImplementationReady),
                Type = MOCLandingType.ImplementationReady,
                ParametersData = Paramters
            };

            // InProgressCount feeds the tile whose Type is ImplementationInProgress.
            InProgress = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(InProgressCount),
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Description = EnumsHelper.GetDescription(MOCLandingType.ImplementationInProgress),
                Type = MOCLandingType.ImplementationInProgress,
                ParametersData = Paramters
            };

            // CompletedCount feeds the tile whose Type is ImplementationCompleted.
            Completed = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(CompletedCount),
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Description = EnumsHelper.GetDescription(MOCLandingType.ImplementationCompleted),
                Type = MOCLandingType.ImplementationCompleted,
                ParametersData = Paramters
            };

            // Temporary and permanent closures get separate tiles, each with its own count and its
            // own Type.
            TemporaryClosed = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(TemporaryClosedCount),
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Description = EnumsHelper.GetDescription(MOCLandingType.TemporaryClosed),
                Type = MOCLandingType.TemporaryClosed,
                ParametersData = Paramters
            };

            PermanentClosed = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(PermanentClosedCount),
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Description = EnumsHelper.GetDescription(MOCLandingType.PermanentClosed),
                Type = MOCLandingType.PermanentClosed,
                ParametersData = Paramters
            };

            // The count property is singular while the tile property and enum member are plural.
            // The value is carried over as is: an ExpiredPermitCount of 3 gives this tile
            // ValueData 3.
            ExpiredPermits = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(ExpiredPermitCount),
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Description = EnumsHelper.GetDescription(MOCLandingType.ExpiredPermits),
                Type = MOCLandingType.ExpiredPermits,
                ParametersData = Paramters
            };

            // Open and approved escalations are separate tiles, each fed by its own count.
            OpenEscalations = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(OpenEscalationsCount),
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Description = EnumsHelper.GetDescription(MOCLandingType.OpenEscalations),
                Type = MOCLandingType.OpenEscalations,
                ParametersData = Paramters
            };

            ApprovedEscalations = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(ApprovedEscalationsCount),
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Description = EnumsHelper.GetDescription(MOCLandingType.ApprovedEscalations),
                Type = MOCLandingType.ApprovedEscalations,
                ParametersData = Paramters
            };

            // FinalApprovalPending is a distinct tile and Type from ApprovalPending, with its own
            // count.
            FinalApprovalPending = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(FinalApprovalPendingCount),
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Description = EnumsHelper.GetDescription(MOCLandingType.FinalApprovalPending),
                Type = MOCLandingType.FinalApprovalPending,
                ParametersData = Paramters
            };

            // The two stakeholder tiles are built the same way as the others and also share
            // Paramters and the ActionMethod delegate.
            StakeholderPending = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(StakeholderPendingCount),
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Description = EnumsHelper.GetDescription(MOCLandingType.StakeholderPending),
                Type = MOCLandingType.StakeholderPending,
                ParametersData = Paramters
            };

            StakeholderReviewed = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(StakeholderReviewedCount),
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Description = EnumsHelper.GetDescription(MOCLandingType.StakeholderReviewed),
                Type = MOCLandingType.StakeholderReviewed,
                ParametersData = Paramters
            };

            // The backing field is written directly because HasOtherRatings has no setter. The
            // change is raised by hand, and it is not re-evaluated when GHGRating or
            // CIIRatingValue change later.
            _hasOtherRatings = !string.IsNullOrWhiteSpace(GHGRating) || CIIRatingValue != null;
            // Example: a GHGRating of only spaces with CIIRatingValue null gives false, because
            // IsNullOrWhiteSpace treats blank text as missing. A GHGRating of "A" gives true
            // whatever CIIRatingValue holds.
            RaisePropertyChanged(() => HasOtherRatings);   
        }

        #endregion 

        /// <summary>
        /// Bound through ShowSeniorOfficerDetailCommand. Being async void, it hands control back to
        /// the command at the first await, so the command cannot see when the fetch finishes or
        /// whether it failed. A second click while the first fetch is still pending finds the cache
        /// still null and starts another request.
        /// </summary>
        private async void ShowSeniorOfficerDetail()
        {
            // The officers are fetched at most once per instance. A non-null list, including an
            // empty one, stops every later call.
            if (_onBoardSeniorOfficer == null)
            {
                // AddIsBusy and RemoveIsBusy must stay paired. Exceptions from the service call are
                // caught below, so RemoveIsBusy always runs.
                AddIsBusy();

                //Release current cancelation token and create a new instance
                ReleaseCurrentCancelationToken();
                // The new token is passed to the service call, so cancelling it ends the wait with
                // OperationCanceledException, which the first catch absorbs, leaving the cache
                // null.
                var token = CreateCurrentCancelationToken();

                try
                {
                    // ConfigureAwait(true) resumes on the UI thread, which the property setters
                    // below need because they raise change notifications.
                    _onBoardSeniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, token).ConfigureAwait(true);
                    // A null or empty result leaves VesselMasterName and ChiefEnggName at their
                    // previous values. Rank is compared with the key value of each OnBoardCrewRank
                    // member, and when several entries share a rank only the first one's names are
                    // used.
                    if (_onBoardSeniorOfficer != null && _onBoardSeniorOfficer.Any())
                    {
                        // The name is built as surname, a space, then forename. If there is no
                        // Master entry, both parts are null and the result is a single space, not
                        // null.
                        VesselMasterName = _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue<OnBoardCrewRank>(OnBoardCrewRank.Master)).Select(x => x.SurName).FirstOrDefault() + " " + _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue<OnBoardCrewRank>(OnBoardCrewRank.Master)).Select(x => x.ForeName).FirstOrDefault();
                        // Same shape as the master name. With no ChiefEngineer rank present,
                        // ChiefEnggName becomes " ".
                        ChiefEnggName = _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue<OnBoardCrewRank>(OnBoardCrewRank.ChiefEngineer)).Select(x => x.SurName).FirstOrDefault() + " " + _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue<OnBoardCrewRank>(OnBoardCrewRank.ChiefEngineer)).Select(x => x.ForeName).FirstOrDefault();
                    }
                }
                catch (OperationCanceledException)
                {

                }
                catch (Exception)
                {
                    // The list stays null, so a later call fetches again.
                }

                // Reached after success, cancellation or any other service error, which keeps
                // AddIsBusy and RemoveIsBusy balanced for the fetch.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Public entry point that each tile's CommandData invokes. Nothing happens when no
        /// callback has been assigned.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            // ActionCommandMethod is read on each click rather than captured when the tiles are
            // built, so a callback the owner assigns or replaces later takes effect on the next
            // click without rebuilding any tile.
            if (ActionCommandMethod != null)
            {
                // The details object received is forwarded unchanged, so the callback can use its
                // Type and ParametersData to decide what to open.
                ActionCommandMethod.Invoke(details);
            }
        }

        /// <summary>
        /// Opens the operational index dialog for this vessel only. Only VesselId is passed.
        /// </summary>
        private void ViewVOIDetails()
        {
            // A new parameter object is built on each call, so nothing carries over between
            // openings of the dialog.
            CommonViewNavigationParameter commonViewNavigationParameter = new CommonViewNavigationParameter();
            commonViewNavigationParameter.VesselId = VesselId;

            // The dialog opens within this view model's NavigationContext, and the VesselId sent
            // is the value at the moment of the click.
            VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(NavigationContext, commonViewNavigationParameter);
        }

        /// <summary>
        /// Bound through NavigateVoyageReportingCommand. AddMonths clamps to the last valid day of
        /// the month, so opening on 31 March gives a start of 28 or 29 February and an end of 30
        /// April. The VesselPreview is built from the current VesselId, VesselName and
        /// VesselBuiltDate, not from Paramters.
        /// </summary>
        private void NavigateVoyageReport()
        {
            // The report list is filtered to a two-month window centred on the current local time.
            // For example, if opened on 15 March, the range runs from 15 February to 15 April.
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter
            {
                VesselId = VesselId,
                FilterStartDate = DateTime.Now.AddMonths(-1),
                FilterEndDate = DateTime.Now.AddMonths(1),
                VesselDetail = new VesselPreview
                {
                    Id = VesselId,
                    Name = VesselName,
                    VesselBuiltDate = VesselBuiltDate
                }
            });
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Only the backing field of Paramters is cleared, so no property change is raised. Each
        /// tile gets Cleanup before its reference is dropped.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the shared dictionary reference here does not affect the tiles' own
            // ParametersData references, which are cleaned separately below.
            if (_paramters != null)
            {
                _paramters = null;
            }

            // Dropping the officer cache means ShowSeniorOfficerDetail would call the service
            // again if it ran after Cleanup. The names already shown in VesselMasterName and
            // ChiefEnggName are left as they are.
            if (_onBoardSeniorOfficer != null)
            {
                _onBoardSeniorOfficer = null;
            }

            // Each tile below is cleaned up first and then cleared through its property setter,
            // which raises a change so bindings see null. Cleanup must come before the null
            // assignment, since afterwards no reference to the tile remains.
            if (RequestForChange != null)
            {
                RequestForChange.Cleanup();
                RequestForChange = null;
            }

            // Same cleanup-then-clear step for the ApprovalPending tile.
            if (ApprovalPending != null)
            {
                ApprovalPending.Cleanup();
                ApprovalPending = null;
            }

            if (Ready != null)
            {
                Ready.Cleanup();
                Ready = null;
            }

            if (InProgress != null)
            {
                InProgress.Cleanup();
                InProgress = null;
            }

            if (Completed != null)
            {
                Completed.Cleanup();
                Completed = null;
            }

            if (TemporaryClosed != null)
            {
                TemporaryClosed.Cleanup();
                TemporaryClosed = null;
            }

            if (PermanentClosed != null)
            {
                PermanentClosed.Cleanup();
                PermanentClosed = null;
            }

            // Same cleanup-then-clear step for the ExpiredPermits tile.
            if (ExpiredPermits != null)
            {
                ExpiredPermits.Cleanup();
                ExpiredPermits = null;
            }

            if (OpenEscalations != null)
            {
                OpenEscalations.Cleanup();
                OpenEscalations = null;
            }

            if (ApprovedEscalations != null)
            {
                ApprovedEscalations.Cleanup();
                ApprovedEscalations = null;
            }

            if (FinalApprovalPending != null)
            {
                FinalApprovalPending.Cleanup();
                FinalApprovalPending = null;
            }
            // VesselSentinelValue is owned by this instance and is cleaned up with it.
            if (_vesselSentinelValue != null)
            {
                // The sentinel child is cleaned up before the base cleanup, and its field is
                // cleared directly, so unlike the tiles no change is raised for
                // VesselSentinelValue.
                _vesselSentinelValue.Cleanup();
                _vesselSentinelValue = null;
            }
            // The command fields are nulled so that the lazy getters would build fresh commands if
            // they were read again. _showSeniorOfficerDetailCommand is not reset here.
            _viewVOIDetailsCommand = null;
            _navigateVoyageReportingCommand = null;

            // The base cleanup runs last, after the owned child objects have been released.
            base.Cleanup();
        }

        #endregion

        #region Properties

        #region ManagementOfChangeDashboardResponse

        /// <summary>
        /// Wrapper pattern used by every entity property below. Reads return null, false or 0 when
        /// there is no entity, and writes are ignored. The Changing hook may rewrite the value
        /// through ref before the comparison. Dirty marking and the Changed hook run only on a real
        /// change, but PropertyChanged is raised on every set.
        /// </summary>
        public string VesselId
        {
            // VesselId is captured once into Paramters, but the officer fetch, both navigation
            // methods and the IsChecked message read it live, so a later set reaches those callers
            // and not the tile parameters.
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                // With no entity the setter returns at once, so not even PropertyChanged is raised
                // for the value that was passed in.
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    // object.Equals compares strings by value, and null differs from an empty
                    // string, so setting "" over null counts as a change, marks the wrapper dirty
                    // and runs the Changed hook.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    };
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            // Captured once into Paramters, but read live by the voyage report preview and by the
            // IsChecked message.
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    };
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string VesselDescription
        {
            // Stored and notified only. No other member of this class reads it.
            get { return Entity != null ? Entity.VesselDescription : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselDescriptionChanging(ref value);
                    if (!object.Equals(Entity.VesselDescription, value))
                    {
                        Entity.VesselDescription = value;
                        AddConditionalIsDirty();
                        OnVesselDescriptionChanged();
                    };
                    RaisePropertyChanged(() => VesselDescription);
                }
            }
        }

        public DateTime? VesselBuiltDate
        {
            // Read live by NavigateVoyageReport, but VesselAge is computed from it only in
            // OnInitialised, so a later set does not change VesselAge.
            get { return Entity?.VesselBuiltDate; }
            set
            {
                if (Entity != null)
                {
                    OnVesselBuiltDateChanging(ref value);
                    if (!object.Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                        OnVesselBuiltDateChanged();
                    };
                    RaisePropertyChanged(() => VesselBuiltDate);
                }
            }
        }

        /// <summary>
        /// Drives VesselPosition. Its setter raises only its own name, so bindings to
        /// VesselPosition are not notified when it changes.
        /// </summary>
        public bool IsNextPositionAvailable
        {
            get { return Entity != null ? Entity.IsNextPositionAvailable : false; }
            set
            {
                if (Entity != null)
                {
                    OnIsNextPositionAvailableChanging(ref value);
                    if (!object.Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                        OnIsNextPositionAvailableChanged();
                    };
                    RaisePropertyChanged(() => IsNextPositionAvailable);
                }
            }
        }

        public int? VoiRatingValue
        {
            get { return Entity?.VoiRatingValue; }
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingValueChanging(ref value);
                    // The nullable value is boxed for the comparison, so null over null is no
                    // change, and 4 over null is a change that marks the wrapper dirty.
                    if (!object.Equals(Entity.VoiRatingValue, value))
                    {
                        Entity.VoiRatingValue = value;
                        AddConditionalIsDirty();
                        OnVoiRatingValueChanged();
                    };
                    RaisePropertyChanged(() => VoiRatingValue);
                }
            }
        }

        public string VoiRatingColor
        {
            get { return Entity != null ? Entity.VoiRatingColor : null; }
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingColorChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingColor, value))
                    {
                        Entity.VoiRatingColor = value;
                        AddConditionalIsDirty();
                        OnVoiRatingColorChanged();
                    };
                    RaisePropertyChanged(() => VoiRatingColor);
                }
            }
        }

        public string VoiRatingId
        {
            get { return Entity != null ? Entity.VoiRatingId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingIdChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingId, value))
                    {
                        Entity.VoiRatingId = value;
                        AddConditionalIsDirty();
                        OnVoiRatingIdChanged();
                    };
                    RaisePropertyChanged(() => VoiRatingId);
                }
            }
        }

        public string VoiRatingImpact
        {
            get { return Entity != null ? Entity.VoiRatingImpact : null; }
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingImpactChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingImpact, value))
                    {
                        Entity.VoiRatingImpact = value;
                        AddConditionalIsDirty();
                        OnVoiRatingImpactChanged();
                    };
                    RaisePropertyChanged(() => VoiRatingImpact);
                }
            }
        }

        public decimal? RightShipValue
        {
            get { return Entity?.RightShipValue; }
            set
            {
                if (Entity != null)
                {
                    OnRightShipValueChanging(ref value);
                    // object.Equals on decimals compares numerically, so replacing 1.0 with 1.00
                    // counts as no change. The entity keeps 1.0 with no dirty mark, though
                    // PropertyChanged is still raised.
                    if (!object.Equals(Entity.RightShipValue, value))
                    {
                        Entity.RightShipValue = value;
                        AddConditionalIsDirty();
                        OnRightShipValueChanged();
                    };
                    RaisePropertyChanged(() => RightShipValue);
                }
            }
        }

        /// <summary>
        /// Together with CIIRatingValue this feeds HasOtherRatings. That flag is captured once
        /// during initialisation.
        /// </summary>
        public string GHGRating
        {
            get { return Entity != null ? Entity.GHGRating : null; }
            set
            {
                if (Entity != null)
                {
                    OnGHGRatingChanging(ref value);
                    if (!object.Equals(Entity.GHGRating, value))
                    {
                        Entity.GHGRating = value;
                        AddConditionalIsDirty();
                        OnGHGRatingChanged();
                    };
                    RaisePropertyChanged(() => GHGRating);
                }
            }
        }

        public string GHGRatingBackgroundColor
        {
            get { return Entity != null ? Entity.GHGRatingBackgroundColor : null; }
            set
            {
                if (Entity != null)
                {
                    OnGHGRatingBackgroundColorChanging(ref value);
                    if (!object.Equals(Entity.GHGRatingBackgroundColor, value))
                    {
                        Entity.GHGRatingBackgroundColor = value;
                        AddConditionalIsDirty();
                        OnGHGRatingBackgroundColorChanged();
                    };
                    RaisePropertyChanged(() => GHGRatingBackgroundColor);
                }
            }
        }

        public string GHGRatingFontColor
        {
            get { return Entity != null ? Entity.GHGRatingFontColor : null; }
            set
            {
                if (Entity != null)
                {
                    OnGHGRatingFontColorChanging(ref value);
                    if (!object.Equals(Entity.GHGRatingFontColor, value))
                    {
                        Entity.GHGRatingFontColor = value;
                        AddConditionalIsDirty();
                        OnGHGRatingFontColorChanged();
                    };
                    RaisePropertyChanged(() => GHGRatingFontColor);
                }
            }
        }

        public decimal? CIIRatingValue
        {
            // Any non-null value, including 0, made HasOtherRatings true when that flag was
            // captured.
            get { return Entity?.CIIRatingValue; }
            set
            {
                if (Entity != null)
                {
                    OnCIIRatingValueChanging(ref value);
                    if (!object.Equals(Entity.CIIRatingValue, value))
                    {
                        Entity.CIIRatingValue = value;
                        AddConditionalIsDirty();
                        OnCIIRatingValueChanged();
                    };
                    RaisePropertyChanged(() => CIIRatingValue);
                }
            }
        }

        public string CIIRatingGrade
        {
            get { return Entity != null ? Entity.CIIRatingGrade : null; }
            set
            {
                if (Entity != null)
                {
                    OnCIIRatingGradeChanging(ref value);
                    if (!object.Equals(Entity.CIIRatingGrade, value))
                    {
                        Entity.CIIRatingGrade = value;
                        AddConditionalIsDirty();
                        OnCIIRatingGradeChanged();
                    };
                    RaisePropertyChanged(() => CIIRatingGrade);
                }
            }
        }

        public string CIIRatingColor
        {
            get { return Entity != null ? Entity.CIIRatingColor : null; }
            set
            {
                if (Entity != null)
                {
                    OnCIIRatingColorChanging(ref value);
                    if (!object.Equals(Entity.CIIRatingColor, value))
                    {
                        Entity.CIIRatingColor = value;
                        AddConditionalIsDirty();
                        OnCIIRatingColorChanged();
                    };
                    RaisePropertyChanged(() => CIIRatingColor);
                }
            }
        }

        public decimal? CIIAttainedValue
        {
            // Decimals are compared numerically here too, so a value that differs only in trailing
            // zeros does not mark the wrapper dirty.
            get { return Entity?.CIIAttainedValue; }
            set
            {
                if (Entity != null)
                {
                    OnCIIAttainedValueChanging(ref value);
                    if (!object.Equals(Entity.CIIAttainedValue, value))
                    {
                        Entity.CIIAttainedValue = value;
                        AddConditionalIsDirty();
                        OnCIIAttainedValueChanged();
                    };
                    RaisePropertyChanged(() => CIIAttainedValue);
                }
            }
        }

        public string PLKIDRecordType
        {
            // Stored and notified only. No other member of this class reads it.
            get { return Entity != null ? Entity.PLKIDRecordType : null; }
            set
            {
                if (Entity != null)
                {
                    OnPLKIDRecordTypeChanging(ref value);
                    if (!object.Equals(Entity.PLKIDRecordType, value))
                    {
                        Entity.PLKIDRecordType = value;
                        AddConditionalIsDirty();
                        OnPLKIDRecordTypeChanged();
                    };
                    RaisePropertyChanged(() => PLKIDRecordType);
                }
            }
        }

        /// <summary>
        /// Read only during initialisation to build the RequestForChange tile. Later sets update
        /// the entity but not the tile.
        /// </summary>
        public int RequestForChangeCount
        {
            get { return Entity != null ? Entity.RequestForChangeCount : 0; }
            set
            {
                if (Entity != null)
                {
                    OnRequestForChangeCountChanging(ref value);
                    if (!object.Equals(Entity.RequestForChangeCount, value))
                    {
                        Entity.RequestForChangeCount = value;
                        AddConditionalIsDirty();
                        OnRequestForChangeCountChanged();
                    };
                    RaisePropertyChanged(() => RequestForChangeCount);
                }
            }
        }

        public int ApprovalPendingCount
        {
            // As with RequestForChangeCount, this and every count property below are read only
            // when OnInitialised builds the tiles. Each tile's ValueData is therefore a snapshot,
            // and a set here changes the entity without touching the tile.
            get { return Entity != null ? Entity.ApprovalPendingCount : 0; }
            set
            {
                if (Entity != null)
                {
                    OnApprovalPendingCountChanging(ref value);
                    if (!object.Equals(Entity.ApprovalPendingCount, value))
                    {
                        Entity.ApprovalPendingCount = value;
                        AddConditionalIsDirty();
                        OnApprovalPendingCountChanged();
                    };
                    RaisePropertyChanged(() => ApprovalPendingCount);
                }
            }
        }

        public int ReadyCount
        {
            get { return Entity != null ? Entity.ReadyCount : 0; }
            set
            {
                if (Entity != null)
                {
                    OnReadyCountChanging(ref value);
                    if (!object.Equals(Entity.ReadyCount, value))
                    {
                        Entity.ReadyCount = value;
                        AddConditionalIsDirty();
                        OnReadyCountChanged();
                    };
                    RaisePropertyChanged(() => ReadyCount);
                }
            }
        }

        public int InProgressCount
        {
            get { return Entity != null ? Entity.InProgressCount : 0; }
            set
            {
                if (Entity != null)
                {
                    OnInProgressCountChanging(ref value);
                    if (!object.Equals(Entity.InProgressCount, value))
                    {
                        Entity.InProgressCount = value;
                        AddConditionalIsDirty();
                        OnInProgressCountChanged();
                    };
                    RaisePropertyChanged(() => InProgressCount);
                }
            }
        }

        public int CompletedCount
        {
            get { return Entity != null ? Entity.CompletedCount : 0; }
            set
            {
                if (Entity != null)
                {
                    OnCompletedCountChanging(ref value);
                    if (!object.Equals(Entity.CompletedCount, value))
                    {
                        Entity.CompletedCount = value;
                        AddConditionalIsDirty();
                        OnCompletedCountChanged();
                    };
                    RaisePropertyChanged(() => CompletedCount);
                }
            }
        }

        public int TemporaryClosedCount
        {
            get { return Entity != null ? Entity.TemporaryClosedCount : 0; }
            set
            {
                if (Entity != null)
                {
                    OnTemporaryClosedCountChanging(ref value);
                    if (!object.Equals(Entity.TemporaryClosedCount, value))
                    {
                        Entity.TemporaryClosedCount = value;
                        AddConditionalIsDirty();
                        OnTemporaryClosedCountChanged();
                    };
                    RaisePropertyChanged(() => TemporaryClosedCount);
                }
            }
        }

        public int PermanentClosedCount
        {
            get { return Entity != null ? Entity.PermanentClosedCount : 0; }
            set
            {
                if (Entity != null)
                {
                    OnPermanentClosedCountChanging(ref value);
                    if (!object.Equals(Entity.PermanentClosedCount, value))
                    {
                        Entity.PermanentClosedCount = value;
                        AddConditionalIsDirty();
                        OnPermanentClosedCountChanged();
                    };
                    RaisePropertyChanged(() => PermanentClosedCount);
                }
            }
        }

        public int ExpiredPermitCount
        {
            // Feeds the ExpiredPermits tile. The property name is singular, the tile name plural.
            get { return Entity != null ? Entity.ExpiredPermitCount : 0; }
            set
            {
                if (Entity != null)
                {
                    OnExpiredPermitCountChanging(ref value);
                    if (!object.Equals(Entity.ExpiredPermitCount, value))
                    {
                        Entity.ExpiredPermitCount = value;
                        AddConditionalIsDirty();
                        OnExpiredPermitCountChanged();
                    };
                    RaisePropertyChanged(() => ExpiredPermitCount);
                }
            }
        }

        public int OpenEscalationsCount
        {
            get { return Entity != null ? Entity.OpenEscalationsCount : 0; }
            set
            {
                if (Entity != null)
                {
                    OnOpenEscalationsCountChanging(ref value);
                    if (!object.Equals(Entity.OpenEscalationsCount, value))
                    {
                        Entity.OpenEscalationsCount = value;
                        AddConditionalIsDirty();
                        OnOpenEscalationsCountChanged();
                    };
                    RaisePropertyChanged(() => OpenEscalationsCount);
                }
            }
        }

        public int ApprovedEscalationsCount
        {
            get { return Entity != null ? Entity.ApprovedEscalationsCount : 0; }
            set
            {
                if (Entity != null)
                {
                    OnApprovedEscalationsCountChanging(ref value);
                    if (!object.Equals(Entity.ApprovedEscalationsCount, value))
                    {
                        Entity.ApprovedEscalationsCount = value;
                        AddConditionalIsDirty();
                        OnApprovedEscalationsCountChanged();
                    };
                    RaisePropertyChanged(() => ApprovedEscalationsCount);
                }
            }
        }

        public int FinalApprovalPendingCount
        {
            get { return Entity != null ? Entity.FinalApprovalPendingCount : 0; }
            set
            {
                if (Entity != null)
                {
                    OnFinalApprovalPendingCountChanging(ref value);
                    if (!object.Equals(Entity.FinalApprovalPendingCount, value))
                    {
                        Entity.FinalApprovalPendingCount = value;
                        AddConditionalIsDirty();
                        OnFinalApprovalPendingCountChanged();
                    };
                    RaisePropertyChanged(() => FinalApprovalPendingCount);
                }
            }
        }

        public int StakeholderPendingCount
        {
            // Feeds the StakeholderPending tile, and StakeholderReviewedCount below feeds the
            // StakeholderReviewed tile, both read only at initialisation.
            get { return Entity != null ? Entity.StakeholderPendingCount : 0; }
            set
            {
                if (Entity != null)
                {
                    OnStakeholderPendingCountChanging(ref value);
                    if (!object.Equals(Entity.StakeholderPendingCount, value))
                    {
                        Entity.StakeholderPendingCount = value;
                        AddConditionalIsDirty();
                        OnStakeholderPendingCountChanged();
                    };
                    RaisePropertyChanged(() => StakeholderPendingCount);
                }
            }
        }

        public int StakeholderReviewedCount
        {
            get { return Entity != null ? Entity.StakeholderReviewedCount : 0; }
            set
            {
                if (Entity != null)
                {
                    OnStakeholderReviewedCountChanging(ref value);
                    if (!object.Equals(Entity.StakeholderReviewedCount, value))
                    {
                        Entity.StakeholderReviewedCount = value;
                        AddConditionalIsDirty();
                        OnStakeholderReviewedCountChanged();
                    };
                    RaisePropertyChanged(() => StakeholderReviewedCount);
                }
            }
        }


        #endregion 

        #region CUSTOM PROPERTIES

        /// <summary>
        /// Set only by ShowSeniorOfficerDetail, as surname, a space, then forename. Example:
        /// surname X and forename Y give "X Y", and a Master entry with a null surname gives " Y".
        /// Set raises the change only when the text differs.
        /// </summary>
        public string VesselMasterName
        {
            get { return _vesselMasterName; }
            set
            {
                Set(() => VesselMasterName, ref _vesselMasterName, value);
            }
        }

        /// <summary>
        /// Filled the same way from the ChiefEngineer rank. It starts null and stays null until a
        /// fetch returns a non-empty list.
        /// </summary>
        public string ChiefEnggName
        {
            get { return _chiefEnggName; }
            set
            {
                Set(() => ChiefEnggName, ref _chiefEnggName, value);
            }
        }

        /// <summary>
        /// Derived value with no backing field: Yes when a next position is available, otherwise
        /// Neutral.
        /// </summary>
        public KPI VesselPosition
        {
            get => IsNextPositionAvailable ? KPI.Yes : KPI.Neutral;
        }

        /// <summary>
        /// Shared by every count tile as ParametersData. It holds the keys VesselId, VesselName and
        /// IsVesselClickedKey.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            // The getter returns the dictionary that OnInitialised filled, so a caller that adds
            // or removes keys changes that same instance.
            get
            {
                return _paramters;
            }

            set
            {
                // Assigning a new dictionary after initialisation does not change the tiles'
                // ParametersData, which were set from the value at construction.
                Set(() => Paramters, ref _paramters, value);
            }
        }

        /// <summary>
        /// Held only for bindings. Nothing in this class reads it, and unlike IsChecked it sends no
        /// message.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                Set(() => IsSelected, ref _isSelected, value);
            }
        }
        /// <summary>
        /// Written once by OnInitialised from VesselBuiltDate. Later changes to the built date
        /// leave it as is unless it is set again.
        /// </summary>
        public int VesselAge
        {
            get
            {
                return _vesselAge;
            }

            set
            {
                Set(() => VesselAge, ref _vesselAge, value);
            }
        }

        /// <summary>
        /// The message is sent only when the value actually changes to true. Unchecking, or setting
        /// true again, sends nothing.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Set returns true only when the stored value actually changes, and that gates the
                // message. Example sequence: false to true sends, true to false sends nothing,
                // then false to true sends again.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    if (value)
                    {
                        // The message payload carries only VesselId and VesselName. It does not
                        // include the IsVesselClickedKey flag that the tile parameters hold.
                        var VesselIDInfo = new Dictionary<string, object>
                    {
                        { "VesselId", VesselId },
                        { "VesselName", VesselName }
                    };

                        // Sent with the token "ChoosedVessel", so only recipients registered with
                        // that exact token receive it.
                        Messenger.Default.Send(VesselIDInfo,"ChoosedVessel");
                    }
                }
            }
        }

        /// <summary>
        /// This class never assigns it. Replacing it through the setter does not clean up the
        /// previous instance, and only the one held when Cleanup runs is cleaned up.
        /// </summary>
        public VesselSentinelScoreResponseViewModel VesselSentinelValue
        {
            get
            {
                return _vesselSentinelValue;
            }

            set
            {
                Set(() => VesselSentinelValue, ref _vesselSentinelValue, value);
            }
        }
        /// <summary>
        /// Read-only for bindings. It is set only in OnInitialised, which raises the change
        /// notification itself.
        /// </summary>
        public bool HasOtherRatings
        {
            get => _hasOtherRatings;
        }


        #endregion

        /// <summary>
        /// The tile setters assign and notify with no equality check and do not clean up a tile
        /// they replace. Within this class, tiles are cleaned up only in Cleanup.
        /// </summary>
        public LandingPageDetails RequestForChange
        {
            get
            {
                return _requestForChange;
            }
            set
            {
                _requestForChange = value;
                RaisePropertyChanged(() => RequestForChange);
            }
        }

        public LandingPageDetails ApprovalPending
        {
            get
            {
                return _approvalPending;
            }
            set
            {
                _approvalPending = value;
                RaisePropertyChanged(() => ApprovalPending);
            }
        }

        public LandingPageDetails Ready
        {
            get
            {
                return _ready;
            }
            set
            {
                _ready = value;
                RaisePropertyChanged(() => Ready);
            }
        }

        public LandingPageDetails InProgress
        {
            get
            {
                return _inProgress;
            }
            set
            {
                _inProgress = value;
                RaisePropertyChanged(() => InProgress);
            }
        }

        public LandingPageDetails Completed
        {
            get
            {
                return _completed;
            }
            set
            {
                _completed = value;
                RaisePropertyChanged(() => Completed);
            }
        }

        public LandingPageDetails TemporaryClosed
        {
            get
            {
                return _temporaryClosed;
            }
            set
            {
                _temporaryClosed = value;
                RaisePropertyChanged(() => TemporaryClosed);
            }
        }

        public LandingPageDetails PermanentClosed
        {
            get
            {
                return _permanentClosed;
            }
            set
            {
                _permanentClosed = value;
                RaisePropertyChanged(() => PermanentClosed);
            }
        }

        public LandingPageDetails ExpiredPermits
        {
            get
            {
                return _expiredPermits;
            }
            set
            {
                _expiredPermits = value;
                RaisePropertyChanged(() => ExpiredPermits);
            }
        }

        public LandingPageDetails OpenEscalations
        {
            get
            {
                return _openEscalations;
            }
            set
            {
                _openEscalations = value;
                RaisePropertyChanged(() => OpenEscalations);
            }
        }

        public LandingPageDetails ApprovedEscalations
        {
            get
            {
                return _approvedEscalations;
            }
            set
            {
                _approvedEscalations = value;
                RaisePropertyChanged(() => ApprovedEscalations);
            }
        }

        public LandingPageDetails FinalApprovalPending
        {
            get
            {
                return _finalApprovalPending;
            }
            set
            {
                _finalApprovalPending = value;
                RaisePropertyChanged(() => FinalApprovalPending);
            }
        }

        public LandingPageDetails StakeholderPending
        {
            get
            {
                return _stakeholderPending;
            }
            set
            {
                _stakeholderPending = value;
                RaisePropertyChanged(() => StakeholderPending);
            }
        }

        public LandingPageDetails StakeholderReviewed
        {
            get
            {
                return _stakeholderReviewed;
            }
            set
            {
                _stakeholderReviewed = value;
                RaisePropertyChanged(() => StakeholderReviewed);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// The command is created lazily on first read and cached in its field.
        /// </summary>
        public RelayCommand ShowSeniorOfficerDetailCommand => _showSeniorOfficerDetailCommand
           ?? (_showSeniorOfficerDetailCommand = new RelayCommand(ShowSeniorOfficerDetail));

        /// <summary>
        /// Cleanup clears this field, so a read after Cleanup builds a new command bound to the
        /// same instance.
        /// </summary>
        public RelayCommand ViewVOIDetailsCommand => _viewVOIDetailsCommand
            ?? (_viewVOIDetailsCommand = new RelayCommand(ViewVOIDetails));


        /// <summary>
        /// Built lazily like the command above, and also cleared by Cleanup, so it is rebuilt on
        /// the next read.
        /// </summary>
        public RelayCommand NavigateVoyageReportingCommand => _navigateVoyageReportingCommand
          ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReport));

        #endregion

        #region Variables

        /// <summary>
        /// Backing fields for the custom properties. They start at their default values of null,
        /// false or 0 until something sets them.
        /// </summary>
        private string _vesselMasterName;
        private string _chiefEnggName;
        private Dictionary<string, object> _paramters;
        private bool _isSelected;
        private int _vesselAge;
        private bool _isChecked;
        private VesselSentinelScoreResponseViewModel _vesselSentinelValue;
        private bool _hasOtherRatings;
        private RelayCommand _showSeniorOfficerDetailCommand;
        private RelayCommand _viewVOIDetailsCommand;
        private RelayCommand _navigateVoyageReportingCommand;
        #endregion
        /// <summary>
        /// Each Changing hook receives the incoming value by ref and can rewrite it before the
        /// equality check, and each Changed hook runs only after the entity holds the new value.
        /// Partial methods return void and may have no body, in which case the calls in the setters
        /// do nothing and the value passes through unchanged.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnVesselDescriptionChanging(ref string value);
        partial void OnVesselDescriptionChanged();
        partial void OnVesselBuiltDateChanging(ref DateTime? value);
        partial void OnVesselBuiltDateChanged();
        partial void OnIsNextPositionAvailableChanging(ref bool value);
        partial void OnIsNextPositionAvailableChanged();
        partial void OnVoiRatingValueChanging(ref int? value);
        partial void OnVoiRatingValueChanged();
        partial void OnVoiRatingColorChanging(ref string value);
        partial void OnVoiRatingColorChanged();
        partial void OnVoiRatingIdChanging(ref string value);
        partial void OnVoiRatingIdChanged();
        partial void OnVoiRatingImpactChanging(ref string value);
        partial void OnVoiRatingImpactChanged();
        partial void OnRightShipValueChanging(ref decimal? value);
        partial void OnRightShipValueChanged();
        partial void OnGHGRatingChanging(ref string value);
        partial void OnGHGRatingChanged();
        partial void OnGHGRatingBackgroundColorChanging(ref string value);
        partial void OnGHGRatingBackgroundColorChanged();
        partial void OnGHGRatingFontColorChanging(ref string value);
        partial void OnGHGRatingFontColorChanged();
        partial void OnCIIRatingValueChanging(ref decimal? value);
        partial void OnCIIRatingValueChanged();
        partial void OnCIIRatingGradeChanging(ref string value);
        partial void OnCIIRatingGradeChanged();
        partial void OnCIIRatingColorChanging(ref string value);
        partial void OnCIIRatingColorChanged();
        partial void OnCIIAttainedValueChanging(ref decimal? value);
        partial void OnCIIAttainedValueChanged();
        partial void OnPLKIDRecordTypeChanging(ref string value);
        partial void OnPLKIDRecordTypeChanged();
        partial void OnRequestForChangeCountChanging(ref int value);
        partial void OnRequestForChangeCountChanged();
        partial void OnApprovalPendingCountChanging(ref int value);
        partial void OnApprovalPendingCountChanged();
        partial void OnReadyCountChanging(ref int value);
        partial void OnReadyCountChanged();
        partial void OnInProgressCountChanging(ref int value);
        partial void OnInProgressCountChanged();
        partial void OnCompletedCountChanging(ref int value);
        partial void OnCompletedCountChanged();
        partial void OnTemporaryClosedCountChanging(ref int value);
        partial void OnTemporaryClosedCountChanged();
        partial void OnPermanentClosedCountChanging(ref int value);
        partial void OnPermanentClosedCountChanged();
        partial void OnExpiredPermitCountChanging(ref int value);
        partial void OnExpiredPermitCountChanged();
        partial void OnOpenEscalationsCountChanging(ref int value);
        partial void OnOpenEscalationsCountChanged();
        partial void OnApprovedEscalationsCountChanging(ref int value);
        partial void OnApprovedEscalationsCountChanged();
        partial void OnFinalApprovalPendingCountChanging(ref int value);
        partial void OnFinalApprovalPendingCountChanged();
        partial void OnStakeholderPendingCountChanging(ref int value);
        partial void OnStakeholderPendingCountChanged();
        partial void OnStakeholderReviewedCountChanging(ref int value);
        partial void OnStakeholderReviewedCountChanged();
    }
}
