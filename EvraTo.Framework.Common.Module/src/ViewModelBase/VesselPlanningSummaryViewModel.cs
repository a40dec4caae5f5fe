/*
 * Wraps a crew VesselPlanningSummary entity so one vessel tile can bind to it. Each property
 * writes through to the entity, marks the wrapper dirty only on a real change, and notifies the
 * view. OnInitialised registers the instance with the default MvvmLight messenger and derives the
 * doughnut data and StautsNew from the counts. Clicking a detail flag stores SelectedFlag and
 * broadcasts a SelectionMessage carrying this instance; each registered tile receives it in
 * ChangeFlag, where the tile with the same VesselId toggles the matching arrow and the other tiles
 * clear all arrows. Commands are created lazily and open the vessel's crew list or lineup tab, or
 * load a vessel summary through the crewing data service, and Cleanup unregisters from the
 * messenger and drops the cached collection, summary and commands before calling the base.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Messaging;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselPlanningSummaryViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Crew.VesselPlanningSummary>
    {
        #region Public Properties

        /// <summary>
        /// With no Entity the getter returns null and the setter does nothing, not even a
        /// notification. With an Entity, AddConditionalIsDirty runs only when object.Equals finds
        /// the value different, yet PropertyChanged is raised on every set, so writing the same
        /// value again refreshes bindings without dirtying the wrapper. ChangeFlag compares this
        /// value with the VesselId of the selected tile to decide whether a selection belongs here,
        /// and the command handlers pass it to the data and navigation services.
        /// </summary>
        public string VesselId
        {
            get => Entity != null ? Entity.VesselId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }

            }
        }
        /// <summary>
        /// Passed with VesselId to both navigation calls; follows the same write-through, dirty and
        /// notify rules as VesselId.
        /// </summary>
        public string VesselName
        {
            get => Entity != null ? Entity.VesselName : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselName);
                }

            }
        }
        public string VesselType
        {
            get => Entity != null ? Entity.VesselType : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselType);
                }

            }
        }
        public string Name
        {
            get => Entity != null ? Entity.Name : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Name);
                }

            }
        }
        /// <summary>
        /// Integer counts read 0 when there is no Entity, and object.Equals compares the boxed ints
        /// by value, so setting an equal number never marks the wrapper dirty. NANCount is the
        /// second doughnut value built by OnInitialised; this setter does not rebuild that
        /// collection, so a later change is not reflected in it.
        /// </summary>
        public int NANCount
        {
            get => Entity != null ? Entity.NANCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NANCount, value))
                    {
                        Entity.NANCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NANCount);
                }

            }
        }
        /// <summary>
        /// Counted in OnInitialised's all-zero test but not placed in the doughnut collection.
        /// </summary>
        public int CustomerApprovalCount
        {
            get => Entity != null ? Entity.CustomerApprovalCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerApprovalCount, value))
                    {
                        Entity.CustomerApprovalCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CustomerApprovalCount);
                }

            }
        }
        /// <summary>
        /// Feeds the first doughnut value and is compared with CrewComplementCount to decide
        /// StautsNew.
        /// </summary>
        public int UnplannedBerthCount
        {
            get => Entity != null ? Entity.UnplannedBerthCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnplannedBerthCount, value))
                    {
                        Entity.UnplannedBerthCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UnplannedBerthCount);
                }

            }
        }
        /// <summary>
        /// When this equals UnplannedBerthCount during OnInitialised, StautsNew becomes true; with
        /// no Entity both read 0, so that case sets it too.
        /// </summary>
        public int CrewComplementCount
        {
            get => Entity != null ? Entity.CrewComplementCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewComplementCount, value))
                    {
                        Entity.CrewComplementCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewComplementCount);
                }

            }
        }

        /// <summary>
        /// This and the other critical, warning and recent counts are plain pass-throughs; nothing
        /// else in this class reads them.
        /// </summary>
        public int NANCriticalCount
        {
            get => Entity != null ? Entity.NANCriticalCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NANCriticalCount, value))
                    {
                        Entity.NANCriticalCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NANCriticalCount);
                }

            }
        }
        public int CustomerApprovalCriticalCount
        {
            get => Entity != null ? Entity.CustomerApprovalCriticalCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustomerApprovalCriticalCount, value))
                    {
                        Entity.CustomerApprovalCriticalCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CustomerApprovalCriticalCount);
                }

            }
        }
        public int UnplannedBerthCriticalCount
        {
            get => Entity != null ? Entity.UnplannedBerthCriticalCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnplannedBerthCriticalCount, value))
                    {
                        Entity.UnplannedBerthCriticalCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UnplannedBerthCriticalCount);
                }

            }
        }
        /// <summary>
        /// Fifth and last doughnut value, and part of the all-zero test.
        /// </summary>
        public int CrewRequirementCount
        {
            get => Entity != null ? Entity.CrewRequirementCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRequirementCount, value))
                    {
                        Entity.CrewRequirementCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewRequirementCount);
                }

            }
        }
        public int CrewForMobilisationCount
        {
            get => Entity != null ? Entity.CrewForMobilisationCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewForMobilisationCount, value))
                    {
                        Entity.CrewForMobilisationCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewForMobilisationCount);
                }

            }
        }
        public int CrewReleasedCount
        {
            get => Entity != null ? Entity.CrewReleasedCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewReleasedCount, value))
                    {
                        Entity.CrewReleasedCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewReleasedCount);
                }

            }
        }
        /// <summary>
        /// Part of OnInitialised's all-zero test only; it is not placed in the doughnut collection.
        /// </summary>
        public int CrewEscalatedCount
        {
            get => Entity != null ? Entity.CrewEscalatedCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewEscalatedCount, value))
                    {
                        Entity.CrewEscalatedCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewEscalatedCount);
                }

            }
        }
        public int WarningOverdueContractsCount
        {
            get => Entity != null ? Entity.WarningOverdueContractsCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WarningOverdueContractsCount, value))
                    {
                        Entity.WarningOverdueContractsCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.WarningOverdueContractsCount);
                }

            }
        }
        public int CriticalOverdueContractsCount
        {
            get => Entity != null ? Entity.CriticalOverdueContractsCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CriticalOverdueContractsCount, value))
                    {
                        Entity.CriticalOverdueContractsCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CriticalOverdueContractsCount);
                }

            }
        }
        public int RecentOverdueContractsCount
        {
            get => Entity != null ? Entity.RecentOverdueContractsCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecentOverdueContractsCount, value))
                    {
                        Entity.RecentOverdueContractsCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RecentOverdueContractsCount);
                }

            }
        }
        public int OnboardCrewCount
        {
            get => Entity != null ? Entity.OnboardCrewCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardCrewCount, value))
                    {
                        Entity.OnboardCrewCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OnboardCrewCount);
                }

            }
        }
        public int RequirementCriticalCount
        {
            get => Entity != null ? Entity.RequirementCriticalCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequirementCriticalCount, value))
                    {
                        Entity.RequirementCriticalCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RequirementCriticalCount);
                }

            }
        }
        public int EscalatedCriticalCount
        {
            get => Entity != null ? Entity.EscalatedCriticalCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EscalatedCriticalCount, value))
                    {
                        Entity.EscalatedCriticalCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EscalatedCriticalCount);
                }

            }
        }
        public int UnplannedBerthWarningCount
        {
            get => Entity != null ? Entity.UnplannedBerthWarningCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnplannedBerthWarningCount, value))
                    {
                        Entity.UnplannedBerthWarningCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UnplannedBerthWarningCount);
                }

            }
        }
        public int UnplannedBerthRecentCount
        {
            get => Entity != null ? Entity.UnplannedBerthRecentCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnplannedBerthRecentCount, value))
                    {
                        Entity.UnplannedBerthRecentCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UnplannedBerthRecentCount);
                }

            }
        }
        public string OptimisedVessel
        {
            get => Entity != null ? Entity.OptimisedVessel : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OptimisedVessel, value))
                    {
                        Entity.OptimisedVessel = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OptimisedVessel);
                }

            }
        }
        public int OptimisedBerthCount
        {
            get => Entity != null ? Entity.OptimisedBerthCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OptimisedBerthCount, value))
                    {
                        Entity.OptimisedBerthCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OptimisedBerthCount);
                }

            }
        }
        public int OptimisedSlotCount
        {
            get => Entity != null ? Entity.OptimisedSlotCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OptimisedSlotCount, value))
                    {
                        Entity.OptimisedSlotCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OptimisedSlotCount);
                }

            }
        }
        public string OptimiserRequestId
        {
            get => Entity != null ? Entity.OptimiserRequestId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OptimiserRequestId, value))
                    {
                        Entity.OptimiserRequestId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OptimiserRequestId);
                }

            }
        }
        public int TotalNumberOfRequirementBerth
        {
            get => Entity != null ? Entity.TotalNumberOfRequirementBerth : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalNumberOfRequirementBerth, value))
                    {
                        Entity.TotalNumberOfRequirementBerth = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TotalNumberOfRequirementBerth);
                }

            }
        }
        /// <summary>
        /// Third doughnut value and part of the all-zero test.
        /// </summary>
        public int PendingApprovalCount
        {
            get => Entity != null ? Entity.PendingApprovalCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PendingApprovalCount, value))
                    {
                        Entity.PendingApprovalCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PendingApprovalCount);
                }

            }
        }
        /// <summary>
        /// Fourth doughnut value and part of the all-zero test.
        /// </summary>
        public int DisputeCount
        {
            get => Entity != null ? Entity.DisputeCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DisputeCount, value))
                    {
                        Entity.DisputeCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DisputeCount);
                }

            }
        }
        public int ContractExtensionCount
        {
            get => Entity != null ? Entity.ContractExtensionCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractExtensionCount, value))
                    {
                        Entity.ContractExtensionCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ContractExtensionCount);
                }

            }
        }

        #endregion

        #region Private Fields
        /// <summary>
        /// Holds the values charted by the tile's doughnut, or null when every count tested in
        /// OnInitialised is zero.
        /// </summary>
        private SpecialisedObservableCollection<int> _fleetLandingDoughnutData;
        /// <summary>
        /// Filled by GetVesselSummaryDetails; it holds an empty object while the request is
        /// running.
        /// </summary>
        private CrewListVesselSummary _vesselSummary;
        /// <summary>
        /// Each arrow field is toggled by ChangeFlag when this tile's own selection names its flag,
        /// and cleared when another tile is selected.
        /// </summary>
        private bool _arrowFlagUnplannedBerth;
        private bool _arrowFlagNan;
        private bool _arrowFlagCustomerApproval;
        private bool _arrowFlagRecruitment;
        private bool _arrowFlagEscalation;
        private bool _statusNew;
        /// <summary>
        /// Set by VesselItemChangeFlagClicked before broadcasting, because receivers read it back
        /// from the message's SelectedItem.
        /// </summary>
        private FleetLandingVesselDetailFlags _selectedFlag;

        #endregion

        #region Methods

        /// <summary>
        /// Registers ChangeFlag for selection messages from any tile of this type, this one
        /// included, then derives chart data as a snapshot of the current counts. Example:
        /// UnplannedBerthCount 2, NANCount 0, PendingApprovalCount 1, DisputeCount 0 and
        /// CrewRequirementCount 4 give the collection 2, 0, 1, 0, 4 in that order. If all seven
        /// tested counts are 0, the data is null instead.
        /// </summary>
        private void OnInitialised()
        {
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<SelectionMessage<VesselPlanningSummaryViewModel>>(this, ChangeFlag);
            // The test covers seven counts while the collection holds five; CustomerApprovalCount
            // and CrewEscalatedCount only decide between null and a collection.
            if (UnplannedBerthCount == 0 && NANCount == 0 && CustomerApprovalCount == 0 && CrewRequirementCount == 0 && CrewEscalatedCount == 0 && DisputeCount == 0 && PendingApprovalCount == 0)
            {
                FleetLandingDoughnutData = null;
            }
            else
            {
                // The order of the items fixes which value lands at which position: unplanned
                // berths, NAN, pending approvals, disputes, crew requirements.
                var theCollection = new SpecialisedObservableCollection<int>()
                {
                    UnplannedBerthCount,
                    NANCount,
                    PendingApprovalCount,
                    DisputeCount,
                    CrewRequirementCount
                };

                FleetLandingDoughnutData = theCollection;
            }
            // StautsNew is set only to true in this class and never reset to false, so a later
            // change in either count leaves it as it was.
            if (CrewComplementCount == UnplannedBerthCount)
            {
                StautsNew = true;
            }

        }
        #endregion

        #region Commands

        private RelayCommand _vesselDetailsCommand;

        /// <summary>
        /// Built on first read and cached in the field; Cleanup nulls the field, so a read after
        /// cleanup builds a fresh command.
        /// </summary>
        public RelayCommand VesselDetailsCommand => _vesselDetailsCommand ?? (_vesselDetailsCommand = new RelayCommand(GetVesselSummaryDetails));

        private RelayCommand<FleetLandingVesselDetailFlags> _vesselItemClickedChangeFlagCommand;

        /// <summary>
        /// Takes the clicked flag as its command parameter and hands it to
        /// VesselItemChangeFlagClicked.
        /// </summary>
        public RelayCommand<FleetLandingVesselDetailFlags> VesselItemClickedChangeFlagCommand => _vesselItemClickedChangeFlagCommand ?? (_vesselItemClickedChangeFlagCommand = new RelayCommand<FleetLandingVesselDetailFlags>(VesselItemChangeFlagClicked));

        private RelayCommand _planRelieverShowCrewListCommand;

        /// <summary>
        /// Lazily created and cached like the other commands; runs ShowCrewList.
        /// </summary>
        public RelayCommand PlanRelieverShowCrewListCommand => _planRelieverShowCrewListCommand ?? (_planRelieverShowCrewListCommand = new RelayCommand(ShowCrewList));

        private RelayCommand _navigateToPlanningViewCommand;

        public RelayCommand NavigateToPlanningViewCommand => _navigateToPlanningViewCommand ?? (_navigateToPlanningViewCommand = new RelayCommand(ShowPlanningView));






        /// <summary>
        /// Runs on every registered tile for each selection message, including the tile that sent
        /// it. A null message or a null SelectedItem is ignored and leaves the arrows unchanged.
        /// Example: tile A sends NAN, so ArrowFlagNan on A flips from false to true while every
        /// arrow on tile B is cleared; a second NAN click on A flips it back to false.
        /// </summary>
        private void ChangeFlag(SelectionMessage<VesselPlanningSummaryViewModel> selectionMessage)
        {
            if (selectionMessage != null)
            {
                if (selectionMessage.SelectedItem != null)
                {
                    // A selection from another vessel, or any PendingApproval selection, clears
                    // all five arrows. The test is string equality on VesselId, so two tiles with
                    // the same VesselId both treat the selection as their own.
                    if (selectionMessage.SelectedItem.VesselId != VesselId || selectionMessage.SelectedItem.SelectedFlag.Equals(FleetLandingVesselDetailFlags.PendingApproval))
                    {
                        ArrowFlagUnplannedBerth = ArrowFlagNan = ArrowFlagCustomerApproval = ArrowFlagRecruitment = ArrowFlagEscalation = false;
                    }
                    else
                    {
                        // Only the matching arrow flips and the other arrows on this tile keep
                        // their values, so selecting NAN and then UnplannedBerth on the same tile
                        // leaves both arrows true.
                        switch (selectionMessage.SelectedItem.SelectedFlag)
                        {
                            case FleetLandingVesselDetailFlags.UnplannedBerth:
                                ArrowFlagUnplannedBerth = !ArrowFlagUnplannedBerth;
                                break;
                            case FleetLandingVesselDetailFlags.NAN:
                                ArrowFlagNan = !ArrowFlagNan;
                                break;
                            case FleetLandingVesselDetailFlags.CustomerApproval:
                                ArrowFlagCustomerApproval = !ArrowFlagCustomerApproval;
                                break;
                            case FleetLandingVesselDetailFlags.Recruitment:
                                ArrowFlagRecruitment = !ArrowFlagRecruitment;
                                break;
                            case FleetLandingVesselDetailFlags.Escalation:
                                ArrowFlagEscalation = !ArrowFlagEscalation;
                                break;
                            // Any other flag value clears all arrows.
                            default:
                                ArrowFlagUnplannedBerth = ArrowFlagNan = ArrowFlagCustomerApproval = ArrowFlagRecruitment = ArrowFlagEscalation = false;
                                break;
                        }
                    }
                }
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Declared async void, so callers cannot await it. The summary is first replaced by an
        /// empty object, so bindings see a non-null value and not the previous result while
        /// loading. AddIsBusy is paired with RemoveIsBusy in finally, so the busy state is released
        /// on success, cancellation or error.
        /// </summary>
        private async void GetVesselSummaryDetails()
        {
            VesselSummary = new CrewListVesselSummary();

            AddIsBusy();

            try
            {
                // The second argument is passed as null. A cancelled request is swallowed and
                // leaves the empty summary in place; any other exception is not caught here and
                // leaves the method after RemoveIsBusy has run.
                VesselSummary = await VMService.DataService.CrewingDataserviceAPI.GetVesselDetailForCrewList(VesselId, null, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Opens the crew list of the tile's vessel, where a reliever is planned.
        /// </summary>
        private void ShowCrewList()
        {
            VMService.ModuleNavigationService.Crew.CrewListStartView(VesselId, VesselName, false);
        }

        /// <summary>
        /// Opens the lineup (crew planning) tab of the tile's vessel's crew list, with no lineup
        /// preselected.
        /// </summary>
        private void ShowPlanningView()
        {
            VMService.ModuleNavigationService.Crew.NavigateToCrewlistLineupTab(VesselId, VesselName, null);
        }

        /// <summary>
        /// SelectedFlag must be set before sending, because every receiver, this tile included,
        /// reads the flag from the message's SelectedItem in ChangeFlag.
        /// </summary>
        private void VesselItemChangeFlagClicked(FleetLandingVesselDetailFlags selectedflag)
        {

            SelectedFlag = selectedflag;
            // The second constructor argument is the navigation context's ID, or an empty string
            // when there is no context.
            var msg = new SelectionMessage<VesselPlanningSummaryViewModel>(this, this.NavigationContext != null ? this.NavigationContext.ID : string.Empty, null);

            // Messenger.Default is the same instance OnInitialised registered with, so this tile's
            // own ChangeFlag receives the message as well.
            Messenger.Default.Send(msg);
        }
        /// <summary>
        /// Unregistering comes first, so ChangeFlag no longer runs for selections made after
        /// cleanup. The doughnut collection gets its own cleanup calls, is emptied and then set to
        /// null through its property so bindings are notified. The summary and each cached command
        /// are dropped, the commands being rebuilt lazily if read again, and the base cleanup runs
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<SelectionMessage<VesselPlanningSummaryViewModel>>(this, ChangeFlag);
            if (FleetLandingDoughnutData != null)
            {
                FleetLandingDoughnutData.CleanupItems();
                FleetLandingDoughnutData.Cleanup();
                FleetLandingDoughnutData.Clear();
                FleetLandingDoughnutData = null;
            }
            if (VesselSummary != null)
            {
                VesselSummary = null;
            }
            if (_vesselDetailsCommand != null)
            {
                _vesselDetailsCommand = null;
            }
            if (_vesselItemClickedChangeFlagCommand != null)
            {
                _vesselItemClickedChangeFlagCommand = null;
            }
            if (_planRelieverShowCrewListCommand != null)
            {
                _planRelieverShowCrewListCommand = null;
            }
            _navigateToPlanningViewCommand = null;
            base.Cleanup();
        }
        #endregion Methods


        /// <summary>
        /// The setter raises PropertyChanged on every assignment with no equality check, unlike
        /// StautsNew.
        /// </summary>
        public SpecialisedObservableCollection<int> FleetLandingDoughnutData
        {
            get { return _fleetLandingDoughnutData; }
            set
            {
                _fleetLandingDoughnutData = value;
                RaisePropertyChanged(() => FleetLandingDoughnutData);
            }
        }

        /// <summary>
        /// Set twice per GetVesselSummaryDetails call, first to an empty object and then to the
        /// service result.
        /// </summary>
        public CrewListVesselSummary VesselSummary
        {
            get { return _vesselSummary; }
            set
            {
                _vesselSummary = value;
                RaisePropertyChanged(() => VesselSummary);
            }
        }

        /// <summary>
        /// The arrow setters notify on every set, so ChangeFlag's chained assignments raise one
        /// notification per arrow even when an arrow was already false.
        /// </summary>
        public bool ArrowFlagUnplannedBerth
        {
            get { return _arrowFlagUnplannedBerth; }
            set
            {
                _arrowFlagUnplannedBerth = value;
                RaisePropertyChanged(() => ArrowFlagUnplannedBerth);
            }
        }

        public bool ArrowFlagNan
        {
            get { return _arrowFlagNan; }
            set
            {
                _arrowFlagNan = value;
                RaisePropertyChanged(() => ArrowFlagNan);
            }
        }

        public bool ArrowFlagCustomerApproval
        {
            get { return _arrowFlagCustomerApproval; }
            set
            {
                _arrowFlagCustomerApproval = value;
                RaisePropertyChanged(() => ArrowFlagCustomerApproval);
            }
        }

        public bool ArrowFlagRecruitment
        {
            get { return _arrowFlagRecruitment; }
            set
            {
                _arrowFlagRecruitment = value;
                RaisePropertyChanged(() => ArrowFlagRecruitment);
            }
        }

        public bool ArrowFlagEscalation
        {
            get { return _arrowFlagEscalation; }
            set
            {
                _arrowFlagEscalation = value;
                RaisePropertyChanged(() => ArrowFlagEscalation);
            }
        }

        /// <summary>
        /// Read by ChangeFlag on the sending tile's instance through the message's SelectedItem.
        /// </summary>
        public FleetLandingVesselDetailFlags SelectedFlag
        {
            get { return _selectedFlag; }
            set
            {
                _selectedFlag = value;
                RaisePropertyChanged(() => SelectedFlag);
            }
        }

        private bool _stautsNew;
        /// <summary>
        /// Uses MvvmLight's Set, which raises PropertyChanged only when the value actually changes.
        /// </summary>
        public bool StautsNew
        {
            get { return _stautsNew; }
            set { Set(() => StautsNew, ref _stautsNew, value); }
        }
    }
}
