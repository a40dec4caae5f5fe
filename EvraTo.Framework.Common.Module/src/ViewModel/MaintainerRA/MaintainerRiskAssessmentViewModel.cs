/*
 * Manages the risk assessments mapped to one maintenance source, plus a group of free-standing
 * additional job hazards, and builds the request that saves them. Refresh loads the risk matrix
 * and the mapped detail into WorkActivityList. Its top-level rows are mapped risk assessments and
 * a row labelled "Additional Job Hazards", and each row nests its individual hazards in Hazards,
 * ActiveHazards and DeActiveHazards. Commands open dialogs tagged with this instance's ID, and
 * Messenger handlers registered in the constructor apply the replies to the rows, then recompute
 * counts, visibility, averages and the worst risk. Removed rows are kept aside so GetSaveRequest
 * can send them as deleted, and Cleanup unregisters the handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.CommonMaintainerRA;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using RiskAssessment = EvraTo.DataServices.Shared.Enumerations.Vessel.RiskAssessment;

using Icons = EvraTo.Framework.Common.Model.Icons;
namespace EvraTo.Framework.Common.Module.ViewModel.MaintainerRA
{
    public partial class MaintainerRiskAssessmentViewModel : BaseViewModel
    {
        /// <summary>
        /// Invoked through RaiseExternalChanges after Refresh, after SetActivityDetails and at the
        /// end of FCMAdded, so an owner can react once the summary values have been recomputed; a
        /// null delegate means nothing is called.
        /// </summary>
        public System.Action ExternalChanges;
        /// <summary>
        /// Source keys from the constructor. GetHazards makes no request unless both are non-blank,
        /// both go into the save request, and _vlkSourceId is also written into each entity built
        /// for it.
        /// </summary>
        string _sourceId;
        string _vlkSourceId;
        /// <summary>
        /// Rows taken out by RemoveRiskAssessment or RemoveHazard, created on the first removal.
        /// GetSaveRequest sends those that carry an MraId or MrhId as deleted entries and leaves
        /// the others out.
        /// </summary>
        List<MaintainerHazardDetailViewModel> _workActivityListForDelete;
        /// <summary>
        /// Risk matrix entries loaded by GetMatrixValues. The SelectedWorkActivity setter looks up
        /// severity and likelihood definitions by RAT_ID, and risk-factor definitions by
        /// RAT_Description.
        /// </summary>
        List<RiskTypeDetail> _matrixValues;
        public List<RiskTypeDetail> MatrixValues
        {
            get { return _matrixValues; }
            set { Set(() => MatrixValues, ref _matrixValues, value); }
        }

        /// <summary>
        /// True while the selected row is shown in the side panel; the SelectedWorkActivity setter
        /// always assigns it together with DetailsView.IsVisible.
        /// </summary>
        private bool _isShowDetails;
        public bool IsShowDetails
        {
            get { return _isShowDetails; }
            set
            {
                Set(() => IsShowDetails, ref _isShowDetails, value);
            }
        }

        /// <summary>
        /// Set to true by every change of SelectedWorkActivity and set to false by GetHazards
        /// before it selects the first row.
        /// </summary>
        private bool isExpanded;
        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                Set(() => IsExpanded, ref isExpanded, value);
            }
        }

        /// <summary>
        /// Chooses whether the active or the deactivated hazards are counted and shown; the
        /// constructor and every change to the rows set it back to true.
        /// </summary>
        private bool _isActivated;
        public bool IsActivated
        {
            get { return _isActivated; }
            set
            {
                // Set returns true only when the value really changes, so assigning the current
                // value does not recount; callers that need a recount use SetActivityDetails as
                // well.
                if (Set(() => IsActivated, ref _isActivated, value))
                {
                    SetHazardCount();
                    SetHazardsVisibility();
                }
            }
        }

        /// <summary>
        /// Sum of ActiveHazards or DeActiveHazards over all top-level rows, depending on
        /// IsActivated; written only by SetHazardCount.
        /// </summary>
        int _hazardCount;
        public int HazardCount
        {
            get { return _hazardCount; }
            set { Set(() => HazardCount, ref _hazardCount, value); }
        }

        /// <summary>
        /// Colour of the worst active hazard across all rows, set by GetMaxRiskDescription through
        /// GetRiskColor.
        /// </summary>
        KPI _riskColor;
        public KPI RiskColor
        {
            get { return _riskColor; }
            set { Set(() => RiskColor, ref _riskColor, value); }
        }

        /// <summary>
        /// Full risk-factor text of the worst active hazard, reset to empty by each
        /// GetMaxRiskDescription run.
        /// </summary>
        string _riskDescription;
        public string RiskDesription
        {
            get { return _riskDescription; }
            set { Set(() => RiskDesription, ref _riskDescription, value); }
        }

        /// <summary>
        /// Top-level rows only: mapped assessments and the additional-hazard group. Hazards live in
        /// the nested lists of each row, yet SelectedWorkActivity may hold either a top-level row
        /// or a nested hazard.
        /// </summary>
        SpecialisedObservableCollection<MaintainerHazardDetailViewModel> _workActivityList;
        public SpecialisedObservableCollection<MaintainerHazardDetailViewModel> WorkActivityList
        {
            get
            {
                return _workActivityList;
            }
            set
            {
                Set(() => this.WorkActivityList, ref this._workActivityList, value);
            }
        }

        MaintainerHazardDetailViewModel _selectedWorkActivity;
        /// <summary>
        /// On a real change, the setter refreshes command availability, expands the view, makes
        /// sure the side panel exists, and then, for a non-null row, decides panel visibility and
        /// rebuilds the context menu. Setting null only runs the first three steps and leaves the
        /// panel and menu as they were.
        /// </summary>
        public MaintainerHazardDetailViewModel SelectedWorkActivity
        {
            get { return _selectedWorkActivity; }
            set
            {
                if (Set(() => SelectedWorkActivity, ref _selectedWorkActivity, value))
                {
                    // Runs before the menu is built, so the commands bound to the new menu items
                    // have already re-evaluated their predicates against the new selection.
                    RaiseCommandChange();
                    IsExpanded = true;
                    // Cleanup sets the panel to null, so it is created again here if a selection
                    // arrives afterwards.
                    if (DetailsView == null)
                    {
                        DetailsView = new MaintainerHazardSideDetailViewModel(NavigationContext, false);
                    }
                    if (SelectedWorkActivity != null)
                    {
                        // The panel shows hazard rows, which have a blank RiskArea, and rows with
                        // a RiskArea but neither hazard list. A row with a RiskArea and at least
                        // one hazard list hides the panel and sends a null selection instead.
                        if (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea)
                            || (!string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea)
                            && SelectedWorkActivity.ActiveHazards == null
                            && SelectedWorkActivity.DeActiveHazards == null))
                        {
                            IsShowDetails = true;
                            DetailsView.IsVisible = true;
                            // Definitions are filled only if the matrix has already been loaded,
                            // and FirstOrDefault leaves a definition null when no entry matches.
                            // Refresh loads the matrix and the hazards at the same time, so the
                            // first selection made by GetHazards can come before the matrix.
                            if (_matrixValues != null)
                            {
                                // Severity and likelihood match on the numeric RAT_ID, while the
                                // risk factor matches on its full description text.
                                SelectedWorkActivity.SeverityDefinition = _matrixValues.Where(x => x.RAT_ID == SelectedWorkActivity.SeverityId).Select(x => x.RAT_Definition).FirstOrDefault();
                                SelectedWorkActivity.LikelihoodDefinition = _matrixValues.Where(x => x.RAT_ID == SelectedWorkActivity.LikelihoodId).Select(x => x.RAT_Definition).FirstOrDefault();
                                SelectedWorkActivity.RiskFactorDefinition = _matrixValues.Where(x => x.RAT_Description == SelectedWorkActivity.RiskFactorDescription).Select(x => x.RAT_Definition).FirstOrDefault();
                            }
                            // Broadcasts the selection, tagged with the navigation context's ID,
                            // so the side panel can display the hazard; the else branch sends null
                            // for rows the panel does not show.
                            Messenger.Default.Send(new SelectionMessage<MaintainerHazardDetailViewModel>(SelectedWorkActivity, NavigationContext?.ID, null));
                        }
                        else
                        {
                            IsShowDetails = false;
                            DetailsView.IsVisible = false;
                            Messenger.Default.Send(new SelectionMessage<MaintainerHazardDetailViewModel>(null, NavigationContext?.ID, null));
                        }

                        if (MasterContextMenu == null)
                        {
                            MasterContextMenu = new SpecialisedObservableCollection<MenuItem>(NavigationContext);
                        }

                        // The menu is emptied on every selection so that items for the previous
                        // row never remain.
                        MasterContextMenu.Clear();

                        // Row kind picks the menu. A row with no ParentId that is not the
                        // additional group gets Unmap RA. A mapped hazard (ParentId set, blank
                        // RiskArea, not the additional label) gets further control measures and
                        // de-/re-activation. An additional hazard item gets edit and delete. The
                        // additional group row, with its label and no ParentId, matches no branch
                        // and gets an empty menu.
                        if (string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId)
                            && SelectedWorkActivity.RiskArea != "Additional Job Hazards")
                        {
                            MasterContextMenu.Add(new MenuItem()
                            {
                                Label = " Unmap RA",
                                Command = RemoveRiskAssessmentCommand,
                                Icon = new Icons.ResourceIcon("RemoveGeometry")
                            });
                        }
                        else if (!string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId)
                            && string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea)
                            && !SelectedWorkActivity.ParentId.Equals("Additional Job Hazards"))
                        {
                            // Mapped hazard branch; the preceding condition excludes items whose
                            // ParentId is the additional label, since those are handled by the
                            // last branch.
                            MasterContextMenu.Add(new MenuItem()
                            {
                                Label = "Add Further Control Measures",
                                Command = AddFCMCommand,
                                Icon = new Icons.ResourceIcon("PlusGeometry")
                            });

                            // The label and icon follow IsActivated: the active view offers
                            // de-activation, the deactivated view offers re-activation, and both
                            // run HazardTypeCommand.
                            MasterContextMenu.Add(new MenuItem()
                            {
                                Label = IsActivated ? "De-Activate" : "Re-Activate",
                                Command = HazardTypeCommand,
                                Icon = IsActivated ? new Icons.ResourceIcon("DeactivateRiskAssessmentGeometry") : new Icons.ResourceIcon("ActivateRiskAssessmentGeometry")
                            });

                            // The side panel's own menu items are appended after this view model's
                            // items.
                            if (DetailsView != null && DetailsView.ShowDetailsMenu != null)
                            {
                                MasterContextMenu.AddRange(DetailsView.ShowDetailsMenu.ToList());
                            }
                        }
                        else if (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea)
                            && SelectedWorkActivity.ParentId.Equals("Additional Job Hazards")
                            && SelectedWorkActivity.ActiveHazards == null
                            && SelectedWorkActivity.DeActiveHazards == null)
                        {
                            // Additional hazard item branch: blank RiskArea, ParentId equal to the
                            // group label, and no nested lists, which matches CanEditHazard and
                            // CanRemoveHazard.
                            MasterContextMenu.Add(new MenuItem()
                            {
                                Label = " Edit Additional Hazard",
                                Command = EditHazardCommand,
                                Icon = new Icons.ResourceIcon("EditGeometry")
                            });

                            MasterContextMenu.Add(new MenuItem()
                            {
                                Label = " Delete Additional Hazard",
                                Command = RemoveHazardCommand,
                                Icon = new Icons.ResourceIcon("RemoveGeometry")
                            });

                            if (DetailsView != null && DetailsView.ShowDetailsMenu != null)
                            {
                                MasterContextMenu.AddRange(DetailsView.ShowDetailsMenu.ToList());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Context menu bound to the selected row; created on the first non-null selection and
        /// rebuilt on each later one.
        /// </summary>
        SpecialisedObservableCollection<MenuItem> _masterContextMenu;
        public SpecialisedObservableCollection<MenuItem> MasterContextMenu
        {
            get { return _masterContextMenu; }
            set { Set(() => MasterContextMenu, ref _masterContextMenu, value); }
        }

        /// <summary>
        /// HazardAdded replaces this collection only when no additional group row exists, and then
        /// assigns it as the new group's ActiveHazards and Hazards. GetHazards builds its group
        /// from a local variable of the same name and leaves this property untouched.
        /// </summary>
        SpecialisedObservableCollection<MaintainerHazardDetailViewModel> _additionalHazardList;
        public SpecialisedObservableCollection<MaintainerHazardDetailViewModel> AdditionalHazardList
        {
            get { return _additionalHazardList; }
            set { Set(() => AdditionalHazardList, ref _additionalHazardList, value); }
        }

        /// <summary>
        /// Read by CanMapRiskAssessment and CanAddHazard; changing it does not raise
        /// CanExecuteChanged from this class.
        /// </summary>
        bool _isViewMode;
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        /// <summary>
        /// Side panel for the selected hazard; created in the constructor and again by the
        /// SelectedWorkActivity setter if it is null. Its ShowDetailsMenu items are added to
        /// MasterContextMenu.
        /// </summary>
        MaintainerHazardSideDetailViewModel _detailsView;
        public MaintainerHazardSideDetailViewModel DetailsView
        {
            get { return _detailsView; }
            set
            {
                Set(() => DetailsView, ref _detailsView, value);
            }
        }

        /// <summary>
        /// Each command is created on its first read, together with its CanExecute predicate.
        /// Cleanup sets the fields to null, so reading a command afterwards would build a new one.
        /// </summary>
        RelayCommand _mapRiskAssessmentCommand;
        public RelayCommand MapRiskAssessmentCommand
        {
            get { return _mapRiskAssessmentCommand ?? (_mapRiskAssessmentCommand = new RelayCommand(MapRiskAssessment, CanMapRiskAssessment)); }
        }

        RelayCommand _removeRiskAssessmentCommand;
        public RelayCommand RemoveRiskAssessmentCommand
        {
            get { return _removeRiskAssessmentCommand ?? (_removeRiskAssessmentCommand = new RelayCommand(RemoveRiskAssessment, CanRemoveRiskAssessment)); }
        }

        RelayCommand _addHazardCommand;
        public RelayCommand AddHazardCommand
        {
            get { return _addHazardCommand ?? (_addHazardCommand = new RelayCommand(AddHazard, CanAddHazard)); }
        }

        RelayCommand _editHazardCommand;
        public RelayCommand EditHazardCommand
        {
            get { return _editHazardCommand ?? (_editHazardCommand = new RelayCommand(EditHazard, CanEditHazard)); }
        }

        RelayCommand _removeHazardCommand;
        public RelayCommand RemoveHazardCommand
        {
            get { return _removeHazardCommand ?? (_removeHazardCommand = new RelayCommand(RemoveHazard, CanRemoveHazard)); }
        }

        RelayCommand _addFCMCommand;
        public RelayCommand AddFCMCommand
        {
            get { return _addFCMCommand ?? (_addFCMCommand = new RelayCommand(AddFCM, CanAddFCM)); }
        }

        RelayCommand _hazardTypeCommand;
        public RelayCommand HazardTypeCommand
        {
            get { return _hazardTypeCommand ?? (_hazardTypeCommand = new RelayCommand(HazardTypeChanged, CanHazardTypeChanged)); }
        }

        /// <summary>
        /// Expects sourceId and vlkIdSource to identify the maintenance source; without both,
        /// Refresh loads no assessments.
        /// </summary>
        public MaintainerRiskAssessmentViewModel(INavigationContext navigationContext, string sourceId, string vlkIdSource) : base(navigationContext)
        {
            // Each token is this instance's ID plus a suffix, so instances with other IDs do not
            // get these messages; the same ID is passed as ParentId to every dialog opened here.
            // Cleanup unregisters the same four tokens.
            Messenger.Default.Register<RiskAssessmentFilterResponseViewModel>(this, ID + "MapGenericRiskAssessment", RiskAssessmentMapped);
            Messenger.Default.Register<HazardsDetailViewModel>(this, ID + "HazardAdded", HazardAdded);
            Messenger.Default.Register<HazardsDetailViewModel>(this, ID + "HazardEdited", HazardEdited);
            Messenger.Default.Register<HazardsDetail>(this, base.ID + "FurtherControlMeasureAdded", FCMAdded);
            _sourceId = sourceId;
            _vlkSourceId = vlkIdSource;
            WorkActivityList = new SpecialisedObservableCollection<MaintainerHazardDetailViewModel>(NavigationContext);
            DetailsView = new MaintainerHazardSideDetailViewModel(NavigationContext, false);
            HazardCount = 0;
            // _isActivated starts false, so this assignment counts as a change and runs
            // SetHazardCount and SetHazardsVisibility on the empty list, leaving HazardCount at 0.
            IsActivated = true;
        }

        /// <summary>
        /// Design-time constructor: it uses the designer navigation context, registers no message
        /// handlers and sets no source keys.
        /// </summary>
        public MaintainerRiskAssessmentViewModel()
                : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// Runs the matrix load and the hazard load concurrently under one new token. The busy
        /// count is balanced in finally even when a load throws. RaiseExternalChanges runs only
        /// when neither load throws; both loads catch cancellation themselves, so a cancelled
        /// refresh still notifies.
        /// </summary>
        public async Task Refresh()
        {
            AddIsBusy();
            // The previous token is released before the new one is created, so both loads started
            // here share only the new token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                await Task.WhenAll( GetMatrixValues(token), 
                                    GetHazards(token));
            }
            finally
            {
                RemoveIsBusy();
            }
            RaiseExternalChanges();
        }

        /// <summary>
        /// Re-evaluates the five commands that depend on the selection. The map and add commands
        /// are not included, since their predicates read only IsViewMode.
        /// </summary>
        void RaiseCommandChange()
        {
            if (RemoveRiskAssessmentCommand != null)
            {
                RemoveRiskAssessmentCommand.RaiseCanExecuteChanged();
            }
            if (RemoveHazardCommand != null)
            {
                RemoveHazardCommand.RaiseCanExecuteChanged();
            }
            if (AddFCMCommand != null)
            {
                AddFCMCommand.RaiseCanExecuteChanged();
            }
            if (EditHazardCommand != null)
            {
                EditHazardCommand.RaiseCanExecuteChanged();
            }
            if (HazardTypeCommand != null)
            {
                HazardTypeCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Calls the ExternalChanges delegate when one is assigned; a null delegate is skipped.
        /// </summary>
        void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// A cancelled request leaves MatrixValues unchanged; any other exception propagates to
        /// Refresh and prevents its notification.
        /// </summary>
        public async Task GetMatrixValues(CancellationToken token)
        {
            try
            {
                MatrixValues = await VMService.DataService.VesselServiceCoreAPI.GetRiskTypeDetail(token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Loads the mapped assessments and the additional hazards, then always finishes by
        /// selecting the first row and recomputing count, visibility and worst risk, even when no
        /// request was made.
        /// </summary>
        async Task GetHazards(CancellationToken cancellationToken)
        {
            // Both source keys must be non-blank; otherwise the request is skipped and only the
            // final steps run on the current list.
            if (!string.IsNullOrWhiteSpace(_sourceId) && !string.IsNullOrWhiteSpace(_vlkSourceId))
            {
                MappedMaintainerRiskAssessmentDetail riskAssessmentDetail = null;
                try
                {
                    riskAssessmentDetail = await VMService.DataService.SSMarineAPI.GetMaintainerMappedRiskAssessmentDetail(new GetMappedMaintainerRiskAssessmentDetailRequest()
                    {
                        VlkIdSource = _vlkSourceId,
                        SourceId = _sourceId,
                    }, cancellationToken);
                }
                catch (OperationCanceledException) { }
                // Cancellation leaves riskAssessmentDetail null, so nothing is added.
                if (riskAssessmentDetail != null)
                {
                    // Rows are appended to the existing WorkActivityList, which this method does
                    // not clear. Each assessment not flagged IsDeleted is wrapped, and its
                    // WorkActivity row is added.
                    if (WorkActivityList != null && riskAssessmentDetail.RiskAssessments != null && riskAssessmentDetail.RiskAssessments.Any())
                    {
                        foreach (MaintainerRiskAssessmentDetail risk in riskAssessmentDetail.RiskAssessments.Where(x => !x.IsDeleted))
                        {
                            var RiskAssessment = new MaintainerRiskAssessmentDetailViewModel(risk, NavigationContext);
                            WorkActivityList.Add(RiskAssessment.WorkActivity);
                            IsExpanded = false;
                        }
                    }
                    // Additional hazards not flagged IsDeleted are gathered under one synthetic
                    // group row, which is added after the mapped assessments.
                    if (riskAssessmentDetail.AdditionalHazardList != null && riskAssessmentDetail.AdditionalHazardList.Any())
                    {
                        var AdditionalHazard = new MaintainerHazardDetailViewModel(NavigationContext);
                        // This local hides the AdditionalHazardList property; only the group row
                        // receives the new collection.
                        var AdditionalHazardList = new SpecialisedObservableCollection<MaintainerHazardDetailViewModel>(NavigationContext);

                        foreach (MaintainerHazardDetail hazard in riskAssessmentDetail.AdditionalHazardList.Where(x => !x.IsDeleted))
                        {
                            AdditionalHazardList.Add(new MaintainerHazardDetailViewModel(hazard, NavigationContext) { ParentId = "Additional Job Hazards" });
                        }
                        // ActiveHazards and Hazards get the same collection. Later code depends on
                        // that: HazardAdded and RemoveHazard change ActiveHazards, while
                        // SetAdditionalHazardData reads Hazards.
                        AdditionalHazard.ActiveHazards = AdditionalHazardList;
                        AdditionalHazard.Hazards = AdditionalHazardList;
                        // Worked example: hazards whose RiskFactorDescription starts with 2, 5 and
                        // 3 are numbered 1, 2 and 3, and Sum becomes 10. MaxCount rises to 2 and
                        // then 5, so the group takes the second hazard's text and Red from
                        // GetRiskColor(5). The comparison is strict, so on a tie the first hazard
                        // is kept.
                        int MaxCount = 0;
                        string MaxCountDescription = "";
                        double Sum = 0;
                        int HazardNum = 0;
                        foreach (MaintainerHazardDetailViewModel hazard in AdditionalHazardList)
                        {
                            HazardNum++;
                            hazard.HazardNumber = HazardNum;
                            // Only the first character of the description is parsed, so each risk
                            // factor must begin with a single digit; Convert.ToInt32 throws on a
                            // non-numeric character.
                            Sum = Sum + Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                            if (MaxCount < Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1)))
                            {
                                MaxCount = Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                                MaxCountDescription = hazard.RiskFactorDescription;
                                AdditionalHazard.ParentRiskColor = GetRiskColor(MaxCount);
                                AdditionalHazard.ParentRiskFactorDescription = MaxCountDescription;
                            }
                        }
                        // The average is turned into text and, when longer than four characters,
                        // cut to its first three. With a period separator, 10 / 3 becomes "3.3",
                        // while 2.25 stays "2.25" because its text is exactly four characters
                        // long.
                        AdditionalHazard.AvgCount = (Sum / AdditionalHazardList.ItemsCount).ToString();
                        if (AdditionalHazard.AvgCount.Length > 4)
                        {
                            AdditionalHazard.AvgCount = AdditionalHazard.AvgCount.Substring(0, 3);
                        }
                        // This label is what every other method uses to recognise the group row.
                        AdditionalHazard.RiskArea = "Additional Job Hazards";
                        WorkActivityList.Add(AdditionalHazard);
                    }
                }
            }
            // IsExpanded is cleared here, but the selection setter sets it again whenever the
            // first row differs from the current selection.
            IsExpanded = false;
            IsActivated = true;
            // Selects the first top-level row, or null for an empty or missing list; the selection
            // setter then builds the menu and the panel state for that row.
            SelectedWorkActivity = WorkActivityList?.FirstOrDefault();
            SetHazardCount();
            SetHazardsVisibility();
            GetMaxRiskDescription(WorkActivityList);
        }

        /// <summary>
        /// The RagIds already in the list go to the mapping dialog as ExistingIds, and this
        /// instance's ID goes as ParentId. RiskAssessmentMapped handles messages sent with the
        /// MapGenericRiskAssessment token.
        /// </summary>
        void MapRiskAssessment()
        {
            MarineMaintenanceParameter navigationParam = new MarineMaintenanceParameter();
            List<string> ExistingIds = new List<string>();
            if (WorkActivityList != null && WorkActivityList.Any())
            {
                ExistingIds.AddRange(WorkActivityList.Select(x => x.RagId).ToList());
            }
            navigationParam.ExistingIds = ExistingIds;
            navigationParam.ParentId = ID;
            VMService.ModuleNavigationService.Common.NavigateToMapRiskAssessmentDialog(NavigationContext, navigationParam);
        }

        /// <summary>
        /// Converts the generic assessment chosen in the dialog into a maintainer entity and adds
        /// it as a new row. Each hazard takes the same generic likelihood, severity, risk count and
        /// risk factor for both its initial and its current values. A null message is ignored.
        /// </summary>
        void RiskAssessmentMapped(RiskAssessmentFilterResponseViewModel risk)
        {
            if (risk != null)
            {
                MaintainerRiskAssessmentDetail RiskAssessment = new MaintainerRiskAssessmentDetail();
                RiskAssessment.RagId = risk.RagId;
                RiskAssessment.MaxRiskCount = risk.RiskCount;
                RiskAssessment.MaxRiskFactorDescription = risk.RagResidualRisk;
                RiskAssessment.Originator = risk.RagUpdatedSite;
                RiskAssessment.SystemAreaDescription = risk.SystemAreaDescription;
                RiskAssessment.SystemAreaId = risk.SystemAreaId;
                RiskAssessment.WorkActivityDescription = risk.RagActivity;
                RiskAssessment.RefNumber = risk.RagRef;

                if (risk.HazardList != null)
                {
                    List<MaintainerHazardDetail> Hazards = new List<MaintainerHazardDetail>();
                    foreach (GenericHazardsDetailViewModel item in risk.HazardList)
                    {
                        MaintainerHazardDetail Haz = new MaintainerHazardDetail();
                        Haz.HazardNumber = item.RghNumber;
                        Haz.Consequences = item.RghConsequences;
                        Haz.Controls = item.RghControls;
                        Haz.Description = item.RghDescription;
                        Haz.IsActive = item.RghActive;
                        Haz.InitialLikelihoodDescription = item.RghLikelihoodDescription;
                        Haz.InitialLikelihoodId = item.RghLikelihood;
                        Haz.InitialRiskCount = item.RghRiskCount;
                        Haz.InitialRiskFactorDescription = item.RghRiskFactor;
                        Haz.InitialSeverityDescription = item.RghSeverityDescription;
                        Haz.InitialSeverityId = item.RghSeverity;
                        Haz.LikelihoodDescription = item.RghLikelihoodDescription;
                        Haz.LikelihoodId = item.RghLikelihood;
                        Haz.RagId = item.RagId;
                        Haz.ReportedDate = item.RghUpdatedOn;
                        Haz.RghId = item.RghId;
                        Haz.RiskCount = item.RghRiskCount;
                        Haz.RiskFactorDescription = item.RghRiskFactor;
                        Haz.SeverityDescription = item.RghSeverityDescription;
                        Haz.SeverityId = item.RghSeverity;
                        Hazards.Add(Haz);
                    }
                    RiskAssessment.HazardList = Hazards;
                }

                AddIsDirty();
                // The new row is appended and the state is marked dirty. The selection then moves
                // to the first row of the list, which is the new row only when the list was empty.
                WorkActivityList.Add(SetWorkActivity(new MaintainerRiskAssessmentDetailViewModel(RiskAssessment, NavigationContext)));
                SelectedWorkActivity = WorkActivityList.FirstOrDefault();
                IsActivated = true;
                SetActivityDetails();
            }
        }

        /// <summary>
        /// Builds a top-level row from a wrapped assessment. When the entity has no hazards, every
        /// property copy is skipped, including RiskArea, RagId and the averages, and an otherwise
        /// blank row is returned.
        /// </summary>
        MaintainerHazardDetailViewModel SetWorkActivity(MaintainerRiskAssessmentDetailViewModel risk)
        {
            MaintainerHazardDetailViewModel Risk = new MaintainerHazardDetailViewModel(NavigationContext, true);
            if (risk.Entity.HazardList != null && risk.Entity.HazardList.Any())
            {
                // RiskArea is the risk number, a space and the activity description;
                // SetRiskAssessment later sends its first character as Originator.
                Risk.RiskArea = risk.RiskNumber + " " + risk.WorkActivityDescription;
                Risk.ParentRiskFactorDescription = risk.MaxRiskFactorDescription;
                // MaxRiskFactorDescription must start with a digit; for example, a description
                // starting with 4 gives Orange.
                Risk.ParentRiskColor = GetRiskColor(Convert.ToInt32(risk.MaxRiskFactorDescription.Substring(0, 1)));
                Risk.SystemAreaDescription = risk.SystemAreaDescription;
                // Each hazard row's ParentId is its own Description, which is non-blank for
                // described hazards, so the menu and command predicates treat it as a mapped
                // hazard.
                Risk.Hazards = new SpecialisedObservableCollection<MaintainerHazardDetailViewModel>(risk.Entity.HazardList.Select(x => new MaintainerHazardDetailViewModel(x, NavigationContext) { ParentId = x.Description }));
                if (Risk.Hazards != null && Risk.Hazards.Any())
                {
                    foreach (MaintainerHazardDetailViewModel DetailHazard in Risk.Hazards)
                    {
                        // Every newly mapped hazard starts active, and its initial values are
                        // copied from its current ones, including the colour.
                        DetailHazard.IsActive = true;
                        DetailHazard.HazardNumber = DetailHazard.HazardNumber;
                        DetailHazard.InitialLikelihoodDescription = DetailHazard.LikelihoodDescription;
                        DetailHazard.InitialLikelihoodId = DetailHazard.LikelihoodId;
                        DetailHazard.InitialRiskColor = DetailHazard.RiskColor;
                        DetailHazard.InitialRiskCount = DetailHazard.RiskCount;
                        DetailHazard.InitialRiskFactorDescription = DetailHazard.RiskFactorDescription;
                        DetailHazard.InitialSeverityDescription = DetailHazard.SeverityDescription;
                        DetailHazard.InitialSeverityId = DetailHazard.SeverityId;
                    }
                    // ActiveHazards is the same collection as Hazards here; DeActiveHazards stays
                    // unset until ChangeHazardStatus splits the hazards.
                    Risk.ActiveHazards = Risk.Hazards;
                }
                // The average is shortened the same way as elsewhere: text longer than four
                // characters keeps only its first three.
                Risk.AvgCount = risk.AverageRiskCount.ToString();
                if (Risk != null && Risk.AvgCount != null && Risk.AvgCount.Length > 4)
                {
                    Risk.AvgCount = Risk.AvgCount.Substring(0, 3);
                }
                Risk.RagId = risk.RagId;
                Risk.RefNum = risk.RefNumber;
                Risk.WorkActivityDescription = risk.WorkActivityDescription;
                Risk.WorkActivityId = risk.WorkActivityId;
                Risk.SystemAreaId = risk.SystemAreaId;
            }
            return Risk;
        }

        /// <summary>
        /// Example: two rows with 3 and 2 active hazards and one row with 1 deactivated hazard give
        /// 5 in the active view and 1 in the deactivated view. A null list leaves HazardCount
        /// unchanged.
        /// </summary>
        public void SetHazardCount()
        {
            if (WorkActivityList != null)
            {
                HazardCount = 0;
                foreach (MaintainerHazardDetailViewModel RiskAssessment in WorkActivityList)
                {
                    if (IsActivated)
                    {
                        HazardCount += RiskAssessment.ActiveHazards != null ? RiskAssessment.ActiveHazards.Count() : 0;
                    }
                    else
                    {
                        HazardCount += RiskAssessment.DeActiveHazards != null ? RiskAssessment.DeActiveHazards.Count() : 0;
                    }
                }
            }
        }

        /// <summary>
        /// A row is visible only when the list for the current view mode has items, so an
        /// assessment whose hazards are all deactivated is hidden in the active view, and one with
        /// none deactivated is hidden in the deactivated view.
        /// </summary>
        void SetHazardsVisibility()
        {
            if (WorkActivityList != null && WorkActivityList.Any())
            {
                foreach (MaintainerHazardDetailViewModel RiskAssessment in WorkActivityList)
                {
                    if (RiskAssessment.ActiveHazards != null && RiskAssessment.ActiveHazards.Any() && IsActivated)
                    {
                        RiskAssessment.IsRiskVisible = true;
                    }
                    else if (RiskAssessment.DeActiveHazards != null && RiskAssessment.DeActiveHazards.Any() && !IsActivated)
                    {
                        RiskAssessment.IsRiskVisible = true;
                    }
                    else
                    {
                        RiskAssessment.IsRiskVisible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Scans every row's full Hazards list and keeps the first active hazard with the highest
        /// leading digit. RiskDesription is reset to empty first, but RiskColor is assigned only
        /// when an active hazard is found, so without one it keeps its previous value.
        /// </summary>
        public void GetMaxRiskDescription(SpecialisedObservableCollection<MaintainerHazardDetailViewModel> ActivityList)
        {
            int MaxCount = 0;
            RiskDesription = "";
            if (ActivityList != null && ActivityList.Any())
            {
                foreach (MaintainerHazardDetailViewModel Activity in ActivityList)
                {
                    if (Activity.Hazards != null && Activity.Hazards.Any())
                    {
                        foreach (MaintainerHazardDetailViewModel Haz in Activity.Hazards)
                        {
                            // The digit is parsed before IsActive is checked, so inactive hazards
                            // also need a numeric first character.
                            if (MaxCount < Convert.ToInt32(Haz.RiskFactorDescription.Substring(0, 1))
                                 && Haz.IsActive)
                            {
                                MaxCount = Convert.ToInt32(Haz.RiskFactorDescription.Substring(0, 1));
                                RiskDesription = Haz.RiskFactorDescription;
                                RiskColor = GetRiskColor(MaxCount);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps 1–2 to Green, 3–4 to Orange and 5–6 to Red. Any other value, including 0, falls
        /// back to Green.
        /// </summary>
        KPI GetRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Green;
                case 3:
                case 4:
                    return KPI.Orange;
                case 5:
                case 6:
                    return KPI.Red;
                default:
                    return KPI.Green;
            }
        }

        /// <summary>
        /// Mapping a risk assessment and adding a hazard need no selection; only the view mode
        /// stops them.
        /// </summary>
        bool CanMapRiskAssessment()
        {
            return !IsViewMode;
        }

        bool CanAddHazard()
        {
            return !IsViewMode;
        }

        /// <summary>
        /// Only a top-level row with a RiskArea other than the additional group can be unmapped;
        /// hazard rows have a blank RiskArea. IsViewMode is not checked here.
        /// </summary>
        bool CanRemoveRiskAssessment()
        {
            if (SelectedWorkActivity != null)
            {
                if (!string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea)
                    && !SelectedWorkActivity.RiskArea.Equals("Additional Job Hazards"))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Acts only on a confirmed answer; a null or false result does nothing. The row is
        /// recorded in _workActivityListForDelete before it leaves the list, so GetSaveRequest can
        /// still send it as deleted.
        /// </summary>
        void RemoveRiskAssessment()
        {
            VMService.DialogService.Confirm("Are you sure to unmap the selected risk assessment ?", confirmed =>
            {
                if (confirmed.HasValue && confirmed.Value)
                {
                    AddIsDirty();
                    if (_workActivityListForDelete == null)
                    {
                        _workActivityListForDelete = new List<MaintainerHazardDetailViewModel>();
                    }
                    _workActivityListForDelete.Add(SelectedWorkActivity);
                    WorkActivityList.Remove(SelectedWorkActivity);
                    // Recomputes count, visibility and worst risk now that the row is gone, and
                    // notifies ExternalChanges.
                    SetActivityDetails();
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Risk assessment unmapped successfully");
                }
            });
        }

        /// <summary>
        /// Passes no SharedObject, while EditHazard passes the selected row to the same dialog;
        /// HazardAdded handles the reply.
        /// </summary>
        void AddHazard()
        {
            MarineMaintenanceParameter parameter = new MarineMaintenanceParameter();
            parameter.ParentId = ID;
            VMService.ModuleNavigationService.Common.NavigateToAddEditMaintainerAdditionalHazardDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// Builds an additional hazard from the dialog's selections, with equal initial and current
        /// values; SelectedLikelihood, SelectedSeverity and SelectedRiskFactor on the reply must
        /// all be set. The hazard either starts a new group row or joins the existing one, and the
        /// group is then renumbered and recomputed.
        /// </summary>
        void HazardAdded(HazardsDetailViewModel hazardAdded)
        {
            if (WorkActivityList == null)
            {
                WorkActivityList = new SpecialisedObservableCollection<MaintainerHazardDetailViewModel>(NavigationContext);
            }
            // A fresh AdditionalHazardList is created only when no group row exists; when a group
            // exists, the property is not used.
            if (!WorkActivityList.Any(x => x.RiskArea == "Additional Job Hazards"))
            {
                AdditionalHazardList = new SpecialisedObservableCollection<MaintainerHazardDetailViewModel>(NavigationContext);
            }
            MaintainerHazardDetailViewModel AdditionalHazard = new MaintainerHazardDetailViewModel(NavigationContext);
            MaintainerHazardDetailViewModel AdditionalHazardDetail = new MaintainerHazardDetailViewModel(NavigationContext, true);
            AdditionalHazardDetail.ReportedDate = hazardAdded.ReportedDate;
            AdditionalHazardDetail.Description = hazardAdded.HazardDescription;
            AdditionalHazardDetail.Consequences = hazardAdded.HazardConsequences;
            AdditionalHazardDetail.Controls = hazardAdded.HazardControls;
            AdditionalHazardDetail.IsActive = true;
            AdditionalHazardDetail.LikelihoodDescription = hazardAdded.SelectedLikelihood.LikelihoodDescription;
            AdditionalHazardDetail.InitialLikelihoodDescription = hazardAdded.SelectedLikelihood.LikelihoodDescription;
            AdditionalHazardDetail.SeverityDescription = hazardAdded.SelectedSeverity.SeverityDescription;
            AdditionalHazardDetail.InitialSeverityDescription = hazardAdded.SelectedSeverity.SeverityDescription;
            AdditionalHazardDetail.LikelihoodId = hazardAdded.SelectedLikelihood.LikelihoodId;
            AdditionalHazardDetail.InitialLikelihoodId = hazardAdded.SelectedLikelihood.LikelihoodId;
            AdditionalHazardDetail.SeverityId = hazardAdded.SelectedSeverity.SeverityId;
            AdditionalHazardDetail.InitialSeverityId = hazardAdded.SelectedSeverity.SeverityId;
            AdditionalHazardDetail.RiskFactorDescription = hazardAdded.SelectedRiskFactor.RiskFactorDescription;
            AdditionalHazardDetail.InitialRiskFactorDescription = hazardAdded.SelectedRiskFactor.RiskFactorDescription;
            AdditionalHazardDetail.IsAdditionalHazard = true;
            AdditionalHazardDetail.ParentId = "Additional Job Hazards";
            // Without a group, the hazard goes into the fresh collection, which becomes both
            // ActiveHazards and Hazards of a new group row appended to the list.
            if (!WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards").Any())
            {
                AdditionalHazardList.Add(AdditionalHazardDetail);
                AdditionalHazard.ActiveHazards = AdditionalHazardList;
                AdditionalHazard.Hazards = AdditionalHazardList;
                AdditionalHazard.RiskArea = "Additional Job Hazards";
                WorkActivityList.Add(AdditionalHazard);
            }
            else
            {
                foreach (MaintainerHazardDetailViewModel RiskArea in WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards"))
                {
                    // With two hazards already in the group, the new one gets number 3.
                    // SetAdditionalHazardData renumbers the whole group afterwards anyway.
                    AdditionalHazardDetail.HazardNumber = RiskArea.ActiveHazards.Count + 1;
                    RiskArea.ActiveHazards.Add(AdditionalHazardDetail);
                }
            }
            AddIsDirty();
            // Forces the active view so the new hazard is in the displayed list; when the view is
            // already active the setter does nothing, and SetActivityDetails performs the recount.
            IsActivated = true;
            SetAdditionalHazardData();
            SetActivityDetails();
        }

        /// <summary>
        /// Order matters: count, visibility and worst risk are recomputed before ExternalChanges is
        /// called, so listeners see updated values.
        /// </summary>
        void SetActivityDetails()
        {
            SetHazardCount();
            SetHazardsVisibility();
            GetMaxRiskDescription(WorkActivityList);
            RaiseExternalChanges();
        }

        /// <summary>
        /// Matches only additional hazard items: blank RiskArea, no nested lists and ParentId equal
        /// to the group label. CanRemoveHazard applies the same test.
        /// </summary>
        bool CanEditHazard()
        {
            if (SelectedWorkActivity != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea)
                    && SelectedWorkActivity.ActiveHazards == null
                    && SelectedWorkActivity.DeActiveHazards == null
                    && SelectedWorkActivity.ParentId == "Additional Job Hazards")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The selected row goes to the dialog as SharedObject. HazardEdited writes the reply onto
        /// whatever SelectedWorkActivity is when the reply arrives, so the selection has to stay on
        /// the edited hazard while the dialog is open.
        /// </summary>
        void EditHazard()
        {
            MarineMaintenanceParameter parameter = new MarineMaintenanceParameter();
            parameter.SharedObject = SelectedWorkActivity;
            parameter.ParentId = ID;
            VMService.ModuleNavigationService.Common.NavigateToAddEditMaintainerAdditionalHazardDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// Overwrites both current and initial values with the edited ones, so an edited additional
        /// hazard keeps no separate initial risk. Active status comes from the reply. The group is
        /// then renumbered and re-averaged, and the view returns to active mode.
        /// </summary>
        void HazardEdited(HazardsDetailViewModel hazardEdited)
        {
            if (hazardEdited != null)
            {
                AddIsDirty();
                SelectedWorkActivity.ReportedDate = hazardEdited.ReportedDate;
                SelectedWorkActivity.Description = hazardEdited.HazardDescription;
                SelectedWorkActivity.Consequences = hazardEdited.HazardConsequences;
                SelectedWorkActivity.Controls = hazardEdited.HazardControls;
                SelectedWorkActivity.IsActive = hazardEdited.HazardActiveStatus;
                SelectedWorkActivity.LikelihoodDescription = hazardEdited.SelectedLikelihood.LikelihoodDescription;
                SelectedWorkActivity.InitialLikelihoodDescription = hazardEdited.SelectedLikelihood.LikelihoodDescription;
                SelectedWorkActivity.SeverityDescription = hazardEdited.SelectedSeverity.SeverityDescription;
                SelectedWorkActivity.InitialSeverityDescription = hazardEdited.SelectedSeverity.SeverityDescription;
                SelectedWorkActivity.LikelihoodId = hazardEdited.SelectedLikelihood.LikelihoodId;
                SelectedWorkActivity.InitialLikelihoodId = hazardEdited.SelectedLikelihood.LikelihoodId;
                SelectedWorkActivity.SeverityId = hazardEdited.SelectedSeverity.SeverityId;
                SelectedWorkActivity.InitialSeverityId = hazardEdited.SelectedSeverity.SeverityId;
                SelectedWorkActivity.RiskFactorDescription = hazardEdited.SelectedRiskFactor.RiskFactorDescription;
                SelectedWorkActivity.InitialRiskFactorDescription = hazardEdited.SelectedRiskFactor.RiskFactorDescription;
                // Both colours come from the leading digit of the chosen risk factor; for example,
                // a factor starting with 6 gives Red.
                SelectedWorkActivity.RiskColor = GetRiskColor(Convert.ToInt32(hazardEdited.SelectedRiskFactor.RiskFactorDescription.Substring(0, 1)));
                SelectedWorkActivity.InitialRiskColor = GetRiskColor(Convert.ToInt32(hazardEdited.SelectedRiskFactor.RiskFactorDescription.Substring(0, 1)));
                SelectedWorkActivity.ParentId = "Additional Job Hazards";
                SetAdditionalHazardData();
                IsActivated = true;
                SetActivityDetails();
                // Re-sends the selection so the side panel shows the edited values.
                Messenger.Default.Send(new SelectionMessage<MaintainerHazardDetailViewModel>(SelectedWorkActivity, NavigationContext?.ID, null));
            }
        }

        bool CanRemoveHazard()
        {
            if (SelectedWorkActivity != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea)
                    && SelectedWorkActivity.ActiveHazards == null
                    && SelectedWorkActivity.DeActiveHazards == null
                    && SelectedWorkActivity.ParentId == "Additional Job Hazards")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Acts only on confirmation. The hazard is recorded for deletion and removed from the
        /// group row's ActiveHazards, and the selection moves to the group. An emptied group is
        /// removed from the list; otherwise it is renumbered and re-averaged.
        /// </summary>
        void RemoveHazard()
        {
            VMService.DialogService.Confirm("Are you sure to remove the selected additional hazard ?", confirmed =>
            {
                if (confirmed.HasValue && confirmed.Value)
                {
                    AddIsDirty();
                    if (_workActivityListForDelete == null)
                    {
                        _workActivityListForDelete = new List<MaintainerHazardDetailViewModel>();
                    }
                    _workActivityListForDelete.Add(SelectedWorkActivity);
                    // The group is found by a null ParentId and the group label, and its result is
                    // used directly, so the group row must exist when an additional hazard is
                    // selected.
                    WorkActivityList.Where(x => x.ParentId == null && x.RiskArea == "Additional Job Hazards").FirstOrDefault().ActiveHazards.Remove(SelectedWorkActivity);
                    SelectedWorkActivity = WorkActivityList.Where(x => x.ParentId == null && x.RiskArea == "Additional Job Hazards").FirstOrDefault();
                    if (!SelectedWorkActivity.ActiveHazards.Any())
                    {
                        WorkActivityList.Remove(SelectedWorkActivity);
                    }
                    else
                    {
                        SetAdditionalHazardData();
                    }
                    SetActivityDetails();
                    VMService.DialogService.AlertOnUI(
                    MessageType.Information, "Additional hazard removed successfully.");
                }
            });
        }

        /// <summary>
        /// Recomputes numbering, worst risk and average of the group row from its Hazards, which
        /// GetHazards and HazardAdded set to the same collection as ActiveHazards. Example: hazards
        /// starting with 1 and 4 are numbered 1 and 2, averaging 2.5, with Orange and the second
        /// hazard's text as the group's risk.
        /// </summary>
        void SetAdditionalHazardData()
        {
            int MaxCount = 0;
            string MaxCountDescription = "";
            double Sum = 0;
            int HazardNum = 0;
            foreach (MaintainerHazardDetailViewModel RiskArea in WorkActivityList)
            {
                if (RiskArea.RiskArea == "Additional Job Hazards")
                {
                    foreach (MaintainerHazardDetailViewModel hazard in RiskArea.Hazards)
                    {
                        HazardNum++;
                        hazard.HazardNumber = HazardNum;
                        Sum = Sum + Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                        if (MaxCount < Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1)))
                        {
                            MaxCount = Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                            MaxCountDescription = hazard.RiskFactorDescription;
                            RiskArea.ParentRiskColor = GetRiskColor(MaxCount);
                        }
                    }
                    // The average divides by the group's hazard count; text longer than four
                    // characters is cut to its first three.
                    RiskArea.AvgCount = (Sum / RiskArea.Hazards.Count).ToString();
                    if (RiskArea.AvgCount.Length > 4)
                    {
                        RiskArea.AvgCount = RiskArea.AvgCount.Substring(0, 3);
                    }
                    RiskArea.ParentRiskFactorDescription = MaxCountDescription;
                }
            }
        }

        /// <summary>
        /// Accepts any row with a blank RiskArea and no nested lists. Unlike the menu, it ignores
        /// ParentId, so additional hazard items also pass.
        /// </summary>
        bool CanAddFCM()
        {
            if (SelectedWorkActivity != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea)
                   && SelectedWorkActivity.DeActiveHazards == null
                   && SelectedWorkActivity.ActiveHazards == null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The selected hazard goes to the further-control-measure dialog as SharedObject; FCMAdded
        /// applies the reply to whatever row is selected when it arrives.
        /// </summary>
        void AddFCM()
        {
            var parameter = new MarineMaintenanceParameter();
            parameter.SharedObject = SelectedWorkActivity;
            parameter.ParentId = ID;
            VMService.ModuleNavigationService.Common.NavigateToAddMaintainerFcmDetailsDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// Applies a further-control-measure reply to the selected hazard. The stored measures are
        /// first matched against the reply, then replaced by the reply's measures. The hazard's
        /// current and initial risk values are overwritten, and its parent's average and the
        /// overall worst risk are recomputed.
        /// </summary>
        void FCMAdded(HazardsDetail fcmAddedHazard)
        {
            if (fcmAddedHazard != null)
            {
                if (SelectedWorkActivity != null && SelectedWorkActivity.Entity.FurtherControlMeasure == null)
                {
                    SelectedWorkActivity.Entity.FurtherControlMeasure = new List<MaintainerFurtherControlMeasureDetail>();
                }
                // Example: a stored measure with MfcNumber 2 and an MfcId, and a reply measure
                // whose AdditionalControlRARNumber is "2", are paired. The reply measure takes the
                // stored MfcId, and if its FurtherRisk differs it is flagged IsFCMEditable; with
                // the same FurtherRisk it keeps the id but stays unflagged.
                if (SelectedWorkActivity != null && SelectedWorkActivity.Entity.FurtherControlMeasure != null && SelectedWorkActivity.Entity.FurtherControlMeasure.Any())
                {
                    foreach (MaintainerFurtherControlMeasureDetail EntityFcm in SelectedWorkActivity.Entity.FurtherControlMeasure)
                    {
                        foreach (AdditionalControlMeasure FcmDetail in fcmAddedHazard.AdditionalControlMeasureDetails)
                        {
                            // AdditionalControlRARNumber is parsed with Convert.ToInt32, so it
                            // must hold a number.
                            if (EntityFcm != null && FcmDetail != null && EntityFcm.MfcNumber == Convert.ToInt32(FcmDetail.AdditionalControlRARNumber))
                            {
                                FcmDetail.AdditionalControlMeasureId = EntityFcm.MfcId;
                            }
                            if (!string.IsNullOrWhiteSpace(EntityFcm.MfcId) && !string.IsNullOrWhiteSpace(FcmDetail.AdditionalControlMeasureId)
                                && EntityFcm.MfcId.Equals(FcmDetail.AdditionalControlMeasureId)
                                && EntityFcm.FurtherRisk != FcmDetail.FurtherRisk)
                            {
                                FcmDetail.IsFCMEditable = true;
                            }
                        }
                    }
                    // The old entries are cleared only after their ids and risks have been
                    // compared; the list is then rebuilt from the reply's measures.
                    SelectedWorkActivity.Entity.FurtherControlMeasure.Clear();
                }
                if (SelectedWorkActivity != null)
                {
                    SelectedWorkActivity.LikelihoodDescription = fcmAddedHazard.HazardLikelihoodDescription;
                    SelectedWorkActivity.InitialLikelihoodId = fcmAddedHazard.HazardInitialLikelihoodId;
                    SelectedWorkActivity.SeverityDescription = fcmAddedHazard.HazardseverityDescription;
                    SelectedWorkActivity.InitialSeverityId = fcmAddedHazard.HazardInitialSeverityId;
                    SelectedWorkActivity.LikelihoodId = fcmAddedHazard.HazardLikelihoodId;
                    SelectedWorkActivity.SeverityId = fcmAddedHazard.HazardSeverityId;
                    SelectedWorkActivity.RiskFactorDescription = fcmAddedHazard.HazardRiskFactor;
                    SelectedWorkActivity.InitialRiskFactorDescription = fcmAddedHazard.InitialHazardRiskFactor;
                    SelectedWorkActivity.InitialRiskCount = fcmAddedHazard.InitialRiskCount;
                    SelectedWorkActivity.RiskCount = fcmAddedHazard.RiskCount;
                    // The current colour comes from the leading digit of HazardRiskFactor, which
                    // must be numeric.
                    SelectedWorkActivity.RiskColor = GetRiskColor(Convert.ToInt32(fcmAddedHazard.HazardRiskFactor.Substring(0, 1)));
                    SelectedWorkActivity.AddIsDirty();
                    if (fcmAddedHazard != null && fcmAddedHazard.AdditionalControlMeasureDetails != null && fcmAddedHazard.AdditionalControlMeasureDetails.Any())
                    {
                        foreach (AdditionalControlMeasure FCM in fcmAddedHazard.AdditionalControlMeasureDetails)
                        {
                            MaintainerFurtherControlMeasureDetail fcmDetails = new MaintainerFurtherControlMeasureDetail();
                            fcmDetails.ActionDate = FCM.ActionDate;
                            fcmDetails.MfcNumber = Convert.ToInt32(FCM.AdditionalControlRARNumber);
                            fcmDetails.FurtherRisk = FCM.FurtherRisk;
                            fcmDetails.MrhId = SelectedWorkActivity.MrhId;
                            fcmDetails.ReviewDate = FCM.ReviewDate;
                            fcmDetails.UpdatedBy = FCM.UpdatedBy;
                            fcmDetails.MfcId = FCM.AdditionalControlMeasureId;
                            // IsFCMUpdated carries the flag set above;
                            // SetFurtherControlMeasureDetails uses it to decide which stored
                            // measures are saved again.
                            fcmDetails.IsFCMUpdated = FCM.IsFCMEditable;
                            SelectedWorkActivity.Entity.FurtherControlMeasure.Add(fcmDetails);
                        }
                    }
                    // RefreshWorkActivity recomputes only rows that share the selected hazard's
                    // RagId.
                    RefreshWorkActivity();
                    GetMaxRiskDescription(WorkActivityList);
                    RaiseExternalChanges();
                    Messenger.Default.Send(new SelectionMessage<MaintainerHazardDetailViewModel>(SelectedWorkActivity, NavigationContext?.ID, null));
                }
            }
        }

        /// <summary>
        /// Only mapped hazard rows qualify: ParentId set and different from the additional label,
        /// with no nested lists.
        /// </summary>
        bool CanHazardTypeChanged()
        {
            if (SelectedWorkActivity != null)
            {
                if (!string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId))
                {
                    if (!SelectedWorkActivity.ParentId.Equals("Additional Job Hazards")
                   && SelectedWorkActivity.ActiveHazards == null
                   && SelectedWorkActivity.DeActiveHazards == null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// In the active view it asks to deactivate the selected hazard, subject to a guard; in the
        /// deactivated view it asks to reactivate it without any guard. ChangeHazardStatus does the
        /// work after confirmation.
        /// </summary>
        void HazardTypeChanged()
        {
            if (SelectedWorkActivity != null)
            {
                if (IsActivated)
                {
                    // Deactivation is allowed when an additional group exists, when any
                    // non-deleted mapped row has more than one active hazard, or when the selected
                    // hazard's row has more than one. A lone assessment with one active hazard and
                    // no additional hazards gets the warning instead.
                    if (WorkActivityList.Any(x => x.RiskArea == "Additional Job Hazards") || WorkActivityList.Where(x => x.RiskArea != "Additional Job Hazards" && !x.IsDeleted && x.ActiveHazards != null && x.ActiveHazards.Count > 1).Count() > 0 || WorkActivityList.Where(x => x.RagId == SelectedWorkActivity.RagId && !x.IsDeleted).FirstOrDefault().ActiveHazards.Count > 1)
                    {
                        VMService.DialogService.Confirm("Are you sure to de-activate the selected hazard ?", confirmed =>
                        {
                            if (confirmed.HasValue && confirmed.Value)
                            {
                                ChangeHazardStatus();
                            }
                        });
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "There should be at least one additional hazard or mapped RA with at least one active hazard");
                    }
                }
                else
                {
                    if (!IsActivated)
                    {
                        VMService.DialogService.Confirm("Are you sure to re-activate the selected hazard ?", confirmed =>
                        {
                            if (confirmed.HasValue && confirmed.Value)
                            {
                                ChangeHazardStatus();
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Flips the selected hazard inside its parent row, then rebuilds that row's active and
        /// deactivated lists, recomputes its average and worst risk, and refreshes count,
        /// visibility and the overall worst risk.
        /// </summary>
        void ChangeHazardStatus()
        {
            AddIsDirty();
            foreach (MaintainerHazardDetailViewModel RiskArea in WorkActivityList)
            {
                if (RiskArea.RagId == SelectedWorkActivity.RagId)
                {
                    foreach (MaintainerHazardDetailViewModel Haz in RiskArea.Hazards)
                    {
                        if (Haz.RghId == SelectedWorkActivity.RghId)
                        {
                            // The new state is the opposite of the view: the active view
                            // deactivates and the deactivated view reactivates. IsActivated itself
                            // is unchanged, so the hazard leaves the list currently shown.
                            Haz.IsActive = !IsActivated;
                            if (IsActivated)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Information, "Hazard deactivated successfully");
                            }
                            else if (!IsActivated)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Information, "Hazard activated successfully");
                            }
                            // Only the first hazard with the matching RghId is flipped and
                            // announced.
                            break;
                        }
                    }
                    if (RiskArea.Hazards != null && RiskArea.Hazards.Any())
                    {
                        // Both lists are rebuilt from Hazards and numbered separately. Example:
                        // with A, B and C where B is inactive, ActiveHazards holds A as 1 and C as
                        // 2, and DeActiveHazards holds B as 1.
                        RiskArea.ActiveHazards = new SpecialisedObservableCollection<MaintainerHazardDetailViewModel>(NavigationContext);
                        RiskArea.DeActiveHazards = new SpecialisedObservableCollection<MaintainerHazardDetailViewModel>(NavigationContext);
                        int ActiveCount = 0;
                        int Count = 0;
                        foreach (MaintainerHazardDetailViewModel Hazard in RiskArea.Hazards)
                        {
                            if (Hazard.IsActive)
                            {
                                ActiveCount++;
                                Hazard.HazardNumber = ActiveCount;
                                RiskArea.ActiveHazards.Add(Hazard);
                            }
                            else if (!Hazard.IsActive)
                            {
                                Count++;
                                Hazard.HazardNumber = Count;
                                RiskArea.DeActiveHazards.Add(Hazard);
                            }
                        }
                    }
                }
            }
            RefreshWorkActivity();
            SetActivityDetails();
        }

        /// <summary>
        /// Recomputes the worst risk and the average over ActiveHazards for each row that shares
        /// the selected hazard's RagId; it needs a selection, and each matching row needs
        /// ActiveHazards. Example: active hazards starting with 2 and 3 give "2.5" and Orange.
        /// </summary>
        void RefreshWorkActivity()
        {
            foreach (MaintainerHazardDetailViewModel RiskArea in WorkActivityList)
            {
                if (RiskArea.RagId == SelectedWorkActivity.RagId)
                {
                    int MaxCount = 0;
                    string MaxCountDescription = "";
                    double Sum = 0;
                    foreach (MaintainerHazardDetailViewModel Hazard in RiskArea.ActiveHazards)
                    {
                        Sum = Sum + Convert.ToInt32(Hazard.RiskFactorDescription.Substring(0, 1));
                        if (MaxCount < Convert.ToInt32(Hazard.RiskFactorDescription.Substring(0, 1)))
                        {
                            MaxCount = Convert.ToInt32(Hazard.RiskFactorDescription.Substring(0, 1));
                            MaxCountDescription = Hazard.RiskFactorDescription;
                            RiskArea.ParentRiskColor = GetRiskColor(MaxCount);
                        }
                    }
                    // An empty active list gives an average of 0 and an empty
                    // ParentRiskFactorDescription, while ParentRiskColor keeps its previous value.
                    RiskArea.AvgCount = (RiskArea.ActiveHazards.Count > 0 ? Sum / RiskArea.ActiveHazards.Count : 0).ToString();
                    if (RiskArea.AvgCount.Length > 4)
                    {
                        RiskArea.AvgCount = RiskArea.AvgCount.Substring(0, 3);
                    }
                    RiskArea.ParentRiskFactorDescription = MaxCountDescription;
                }
            }
        }

        /// <summary>
        /// Builds the request from the current rows and sends it. Cancellation is caught and
        /// returns null, while other exceptions propagate after the busy count is removed. The
        /// dirty state and the deletion list are left as they are.
        /// </summary>
        public async Task<UpdateResponse<bool>> SaveRiskAssessmentDetail()
        {
            UpdateResponse<bool> repsonse = null;
            AddIsBusy();
            try
            {
                // The previous token is released first, and the request uses whatever token
                // GetCurrentCancellationToken returns afterwards.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                repsonse = await VMService.DataService.SSMarineAPI.SaveMaintainerRiskAssessmentDetail(GetSaveRequest(), token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return repsonse;
        }

        /// <summary>
        /// Each mapped row becomes a risk-assessment entry that carries both its active and its
        /// deactivated hazards, while the group contributes only its ActiveHazards as additional
        /// hazards. The removed rows are then added to the same two lists, marked deleted.
        /// </summary>
        public SaveMaintainerRiskAssessmentDetailRequest GetSaveRequest()
        {
            SaveMaintainerRiskAssessmentDetailRequest request = new SaveMaintainerRiskAssessmentDetailRequest()
            {
                SourceId = _sourceId,
                VlkIdSource = _vlkSourceId,
                RiskAssessmentDetailList = new List<MaintainerRiskAssessmentDetail>(),
                AdditionalHazardDetailList = new List<MaintainerHazardDetail>()
            };

            if (WorkActivityList != null && WorkActivityList.Any())
            {
                foreach (MaintainerHazardDetailViewModel riskAssessment in WorkActivityList)
                {
                    // The two conditions exclude each other, so each top-level row goes into
                    // exactly one list.
                    if (riskAssessment != null && riskAssessment.RiskArea != "Additional Job Hazards")
                    {
                        request.RiskAssessmentDetailList.Add(SetRiskAssessment(riskAssessment));
                    }
                    if (riskAssessment != null && riskAssessment.RiskArea == "Additional Job Hazards")
                    {
                        if (riskAssessment.ActiveHazards != null && riskAssessment.ActiveHazards.Any())
                        {
                            request.AdditionalHazardDetailList.AddRange(SetAdditionalHazardDetail(riskAssessment.ActiveHazards));
                        }
                    }
                }
            }
            if (_workActivityListForDelete != null && _workActivityListForDelete.Any())
            {
                _workActivityListForDelete.ForEach(x =>
                {
                    // A removed assessment with an MraId is sent with itself and all its hazards
                    // marked deleted. Any other removed row is sent as a deleted additional hazard
                    // if it has an MrhId, and rows with neither id are left out.
                    if (!string.IsNullOrWhiteSpace(x.RiskArea) && x.RiskArea != "Additional Job Hazards" && !string.IsNullOrWhiteSpace(x.MraId))
                    {
                        MaintainerRiskAssessmentDetail detail = SetRiskAssessment(x);
                        if (detail != null)
                        {
                            detail.IsDeleted = true;
                            if (detail.HazardList != null && detail.HazardList.Any())
                            {
                                detail.HazardList.ForEach(h => h.IsDeleted = true);
                            }
                            request.RiskAssessmentDetailList.Add(detail);
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(x.MrhId))
                    {
                        // The single removed hazard is wrapped in a collection so that it goes
                        // through the same mapping as active additional hazards.
                        SpecialisedObservableCollection<MaintainerHazardDetailViewModel> hazard = new SpecialisedObservableCollection<MaintainerHazardDetailViewModel>();
                        hazard.Add(x);
                        List<MaintainerHazardDetail> deletedHaz = SetAdditionalHazardDetail(hazard);
                        if (deletedHaz != null && deletedHaz.Any())
                        {
                            deletedHaz.ForEach(a => a.IsDeleted = true);
                            request.AdditionalHazardDetailList.AddRange(deletedHaz);
                        }
                    }
                });
            }
            return request;
        }

        /// <summary>
        /// Maps hazard rows of a mapped assessment to entities. A hazard's own MrhId and RagId are
        /// used, falling back to the parent's, while MraId always comes from the parent. Returns
        /// null for a null or empty list, which callers check.
        /// </summary>
        List<MaintainerHazardDetail> SetHazardDetail(SpecialisedObservableCollection<MaintainerHazardDetailViewModel> hazards, string RagId, string mrhId, string mraId)
        {
            List<MaintainerHazardDetail> hazardDetails = null;
            if (hazards != null && hazards.Any())
            {
                if (hazardDetails == null)
                {
                    hazardDetails = new List<MaintainerHazardDetail>();
                }
                foreach (MaintainerHazardDetailViewModel hazard in hazards)
                {
                    // Unlike additional hazards, these entries keep separate initial values and
                    // the hazard's own IsActive, so deactivated hazards are saved as inactive.
                    hazardDetails.Add(new MaintainerHazardDetail()
                    {
                        VlkIdSource = _vlkSourceId,
                        Consequences = hazard.Consequences,
                        Controls = hazard.Controls,
                        Description = hazard.Description,
                        MrhId = hazard.MrhId ?? mrhId,
                        RagId = hazard.RagId ?? RagId,
                        RghId = hazard.RghId,
                        MraId = mraId,
                        HazardNumber = hazard.HazardNumber,
                        LikelihoodDescription = hazard.LikelihoodDescription,
                        InitialLikelihoodDescription = hazard.InitialLikelihoodDescription,
                        SeverityDescription = hazard.SeverityDescription,
                        InitialSeverityDescription = hazard.InitialSeverityDescription,
                        RiskFactorDescription = hazard.RiskFactorDescription,
                        InitialRiskFactorDescription = hazard.InitialRiskFactorDescription,
                        RiskCount = hazard.RiskCount,
                        InitialRiskCount = hazard.InitialRiskCount,
                        LikelihoodId = hazard.LikelihoodId,
                        InitialLikelihoodId = hazard.InitialLikelihoodId,
                        SeverityId = hazard.SeverityId,
                        InitialSeverityId = hazard.InitialSeverityId,
                        ReportedDate = hazard.ReportedDate,
                        IsActive = hazard.IsActive,
                        FurtherControlMeasure = SetFurtherControlMeasureDetails(hazard.Entity.FurtherControlMeasure)
                    });
                }
            }
            return hazardDetails;
        }

        /// <summary>
        /// Maps additional hazards to entities that are always active and flagged
        /// IsAdditionalHazard, with each initial value copied from the current one. Returns null
        /// for a null or empty list.
        /// </summary>
        List<MaintainerHazardDetail> SetAdditionalHazardDetail(SpecialisedObservableCollection<MaintainerHazardDetailViewModel> hazards)
        {
            List<MaintainerHazardDetail> hazardDetails = null;
            if (hazards != null && hazards.Any())
            {
                hazardDetails = new List<MaintainerHazardDetail>();
                foreach (MaintainerHazardDetailViewModel hazard in hazards)
                {
                    hazardDetails.Add(new MaintainerHazardDetail()
                    {
                        MrhId = hazard.MrhId,
                        SourceId = _sourceId,
                        VlkIdSource = _vlkSourceId,
                        IsAdditionalHazard = true,
                        IsActive = true,
                        Consequences = hazard.Consequences,
                        Controls = hazard.Controls,
                        Description = hazard.Description,
                        HazardNumber = hazard.HazardNumber,
                        LikelihoodDescription = hazard.LikelihoodDescription,
                        InitialLikelihoodDescription = hazard.LikelihoodDescription,
                        SeverityDescription = hazard.SeverityDescription,
                        InitialSeverityDescription = hazard.SeverityDescription,
                        RiskFactorDescription = hazard.RiskFactorDescription,
                        InitialRiskFactorDescription = hazard.RiskFactorDescription,
                        LikelihoodId = hazard.LikelihoodId,
                        InitialLikelihoodId = hazard.LikelihoodId,
                        SeverityId = hazard.SeverityId,
                        InitialSeverityId = hazard.SeverityId,
                        ReportedDate = hazard.ReportedDate,
                        IsDeleted = hazard.IsDeleted,
                        FurtherControlMeasure = SetFurtherControlMeasureDetails(hazard.Entity.FurtherControlMeasure)
                    });
                }
            }
            return hazardDetails;
        }

        MaintainerRiskAssessmentDetail SetRiskAssessment(MaintainerHazardDetailViewModel activity)
        {
            MaintainerRiskAssessmentDetail riskAssessmentDetail = new MaintainerRiskAssessmentDetail()
            {
                VlkIdSource = _vlkSourceId,
                AverageRiskCount = Convert.ToDouble(activity.AvgCount),
                AverageRiskFactorDescription = activity.AvgCount,
                MaxRiskCount = !string.IsNullOrWhiteSpace(activity.ParentRiskFactorDescription) ? Convert.ToInt32(activity.ParentRiskFactorDescription.Substring(0, 1)) : 0,
                MaxRiskFactorDescription = !string.IsNullOrWhiteSpace(activity.ParentRiskFactorDescription) ? activity.ParentRiskFactorDescription : null,
                Originator = !string.IsNullOrWhiteSpace(activity.RiskArea) ? activity.RiskArea.Substring(0, 1) : null,
                SystemAreaDescription = activity.SystemAreaDescription,
                RagId = activity.RagId,
                WorkActivityId = activity.WorkActivityId,
                WorkActivityDescription = activity.WorkActivityDescription,
                RefNumber = activity.RefNum,
                IsDeleted = activity.IsDeleted,
                MraId = activity.MraId,
                HazardList = new List<MaintainerHazardDetail>()
            };
            // Active hazards go into HazardList first and deactivated ones after them; both use
            // the same parent fallbacks.
            if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
            {
                var activeHazards = SetHazardDetail(activity.ActiveHazards, activity.RagId, activity.MrhId, riskAssessmentDetail.MraId);
                if (activeHazards != null && activeHazards.Any())
                {
                    riskAssessmentDetail.HazardList.AddRange(activeHazards);
                }
            }
            if (activity.DeActiveHazards != null && activity.DeActiveHazards.Any())
            {
                var deActiveHazards = SetHazardDetail(activity.DeActiveHazards, activity.RagId, activity.MrhId, riskAssessmentDetail.MraId);
                if (deActiveHazards != null && deActiveHazards.Any())
                {
                    riskAssessmentDetail.HazardList.AddRange(deActiveHazards);
                }
            }
            return riskAssessmentDetail;
        }

        /// <summary>
        /// Sends only new measures, which have a blank MfcId, and stored measures flagged
        /// IsFCMUpdated; unchanged stored measures are left out. Returns null for a null or empty
        /// input, and an empty list when every item is filtered out.
        /// </summary>
        List<MaintainerFurtherControlMeasureDetail> SetFurtherControlMeasureDetails(List<MaintainerFurtherControlMeasureDetail> fcm)
        {
            List<MaintainerFurtherControlMeasureDetail> details = null;
            if (fcm != null && fcm.Any())
            {
                details = new List<MaintainerFurtherControlMeasureDetail>();
                foreach (MaintainerFurtherControlMeasureDetail item in fcm)
                {
                    // Example: a measure added in the dialog has no MfcId and is sent, while a
                    // stored measure whose FurtherRisk was not changed in FCMAdded is skipped.
                    if (item != null && ((string.IsNullOrWhiteSpace(item.MfcId)) || (!string.IsNullOrWhiteSpace(item.MfcId) && item.IsFCMUpdated)))
                    {
                        details.Add(new MaintainerFurtherControlMeasureDetail
                        {
                            MrhId = item.MrhId,
                            ActionDate = item.ActionDate,
                            FurtherRisk = item.FurtherRisk,
                            ReviewDate = item.ReviewDate,
                            MfcId = item.MfcId,
                            MfcNumber = item.MfcNumber,
                            IsDeleted = item.IsDeleted
                        });
                    }
                }
            }
            return details;
        }
        /// <summary>
        /// Unregisters the four tokens used in the constructor, then cleans up and releases the
        /// owned collections, the selected row and the side panel. It also clears the deletion list
        /// and the matrix, drops the commands, clears the dirty state, and finally calls the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<RiskAssessmentFilterResponseViewModel>(this, ID + "MapGenericRiskAssessment", RiskAssessmentMapped);
            Messenger.Default.Unregister<HazardsDetailViewModel>(this, ID + "HazardAdded", HazardAdded);
            Messenger.Default.Unregister<HazardsDetailViewModel>(this, ID + "HazardEdited", HazardEdited);
            Messenger.Default.Unregister<HazardsDetail>(this, ID + "FurtherControlMeasureAdded", FCMAdded);
            if (_matrixValues != null)
            {
                _matrixValues.Clear();
                _matrixValues = null;
            }
            if (_masterContextMenu != null)
            {
                _masterContextMenu.Cleanup();
                _masterContextMenu = null;
            }

            if (_workActivityList != null)
            {
                _workActivityList.Cleanup();
                _workActivityList = null;
            }

            if (_selectedWorkActivity != null)
            {
                _selectedWorkActivity.Cleanup();
                _selectedWorkActivity = null;
            }

            if (_additionalHazardList != null)
            {
                _additionalHazardList.Cleanup();
                _additionalHazardList = null;
            }

            if (_detailsView != null)
            {
                _detailsView.Cleanup();
                _detailsView = null;
            }
            if (_workActivityListForDelete != null)
            {
                _workActivityListForDelete.Clear();
                _workActivityListForDelete = null;
            }
            // With the fields cleared, any later read of a command property creates a new command
            // instance.
            _mapRiskAssessmentCommand = null;
            _removeRiskAssessmentCommand = null;
            _addHazardCommand = null;
            _editHazardCommand = null;
            _removeHazardCommand = null;
            _addFCMCommand = null;
            _hazardTypeCommand = null;
            ClearIsDirty();
            base.Cleanup();
        }
    }
}
