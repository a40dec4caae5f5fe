/*
 * Manages the risk assessments mapped to one source record on a vessel, together with their
 * hazards and a separate group of additional job hazards, and turns them into a save request.
 * Refresh loads the risk matrix and the hazard rows at the same time. Commands open other views,
 * and their results come back through Messenger handlers registered in the constructor under
 * tokens derived from ID. Each handler changes WorkActivityList, then recomputes hazard counts,
 * row visibility and the highest risk, and fires ExternalChanges. Rows the user removes are held
 * in a delete list so that GetSaveRequest can send them flagged as deleted next to the current
 * rows. Risk levels are always read from the leading digit of a risk-factor description and
 * bucketed by GetRiskColor.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.VesselJSA;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance.MapRA;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using RiskAssessment = EvraTo.DataServices.Shared.Enumerations.Vessel.RiskAssessment;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    /// <summary>
    /// Properties use the MvvmLight Set pattern, which returns true only when the value actually
    /// changed; several setters rely on that to run side effects once per real change.
    /// </summary>
    public class RiskAssessmentViewModel : BaseViewModel
    {
        #region Private Properties
        /// <summary>
        /// Copied into every service request and into every detail object built for saving.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// When no preloaded entity is present and this is non-blank, GetHazards loads the mapped
        /// risk assessments for this source; it is also sent with every save request.
        /// </summary>
        private string _sourceId;
        /// <summary>
        /// Sent with the mapped lookup and copied onto every saved risk assessment, hazard and
        /// request.
        /// </summary>
        private string _mlaSourceId;
        /// <summary>
        /// Rows awaiting deletion on save, created lazily; GetSaveRequest sends each one flagged
        /// IsDeleted, and Cleanup empties it.
        /// </summary>
        private List<HazardDetailViewModel> _workActivityListForDelete;
        /// <summary>
        /// Set by the chained constructor after the main constructor has run; read only by
        /// GetHazards to decide whether the vessel defaults are fetched.
        /// </summary>
        private bool _skipDefault;
        #endregion

        #region Public Properties
        /// <summary>
        /// Public delegate fired through RaiseExternalChanges after Refresh and after every handler
        /// that changes the rows; a null value means nobody is notified.
        /// </summary>
        public Action ExternalChanges;
        private bool _getCriticalRA;
        /// <summary>
        /// Sent as IsCritical when the vessel's default risk assessments are requested.
        /// </summary>
        public bool GetCriticalRA
        {
            get { return _getCriticalRA; }
            set
            {
                Set(() => GetCriticalRA, ref _getCriticalRA, value);
            }
        }

        private List<RiskTypeDetail> _matrixValues;
        /// <summary>
        /// Risk-type rows from GetRiskTypeDetail; null until loaded or when the load is cancelled.
        /// The selection setter reads definitions from it, and GetSaveRequest reads the maximum
        /// risk-factor ID from it.
        /// </summary>
        public List<RiskTypeDetail> MatrixValues
        {
            get { return _matrixValues; }
            set
            {
                Set(() => MatrixValues, ref _matrixValues, value);
            }
        }

        private bool _isShowDetails;
        public bool IsShowDetails
        {
            get { return _isShowDetails; }
            set
            {
                Set(() => IsShowDetails, ref _isShowDetails, value);
            }
        }

        private bool isExpanded;
        /// <summary>
        /// Set to true on every selection change and back to false when GetHazards finishes.
        /// </summary>
        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                Set(() => IsExpanded, ref isExpanded, value);
            }
        }

        private bool _isActivated;
        /// <summary>
        /// Chooses between the active and the de-activated view: it selects which hazard collection
        /// is counted and shown, the label of the status menu item, and the status
        /// ChangeHazardStatus applies.
        /// </summary>
        public bool IsActivated
        {
            get { return _isActivated; }
            set
            {
                // Because Set returns true only on a real toggle, the count and visibility are
                // recomputed only when the mode changes; callers that set true while it is already
                // true recompute these themselves.
                if (Set(() => IsActivated, ref _isActivated, value))
                {
                    SetHazardCount();
                    SetHazardsVisibility();
                }
            }
        }

        private SpecialisedObservableCollection<HazardDetailViewModel> _workActivityList;
        /// <summary>
        /// Top-level rows: mapped risk assessments, whose RiskArea is set and ParentId blank, and a
        /// group row whose RiskArea is "Additional Job Hazards". Hazard rows inside them have a
        /// blank RiskArea and a non-blank ParentId.
        /// </summary>
        public SpecialisedObservableCollection<HazardDetailViewModel> WorkActivityList
        {
            get { return _workActivityList; }
            set
            {
                Set(() => WorkActivityList, ref _workActivityList, value);
            }
        }

        private HazardDetailViewModel _selectedWorkActivity;
        /// <summary>
        /// The selection may be either a top-level row or one hazard inside a row; the setter tells
        /// them apart and shows details and a context menu to match.
        /// </summary>
        public HazardDetailViewModel SelectedWorkActivity
        {
            get { return _selectedWorkActivity; }
            set
            {
                if (Set(() => SelectedWorkActivity, ref _selectedWorkActivity, value))
                {
                    // The CanExecute checks of the selection-dependent commands read
                    // SelectedWorkActivity, so bound buttons must be told to re-check before
                    // anything else changes.
                    RaiseCommandChange();
                    IsExpanded = true;
                    // DetailsView is normally created by the constructor; this only recreates it
                    // if it has been cleared.
                    if (DetailsView == null)
                    {
                        DetailsView = new HazardSideDetailViewModel(NavigationContext, false);
                    }

                    // A null selection leaves the details panel and the context menu as they were.
                    if (SelectedWorkActivity != null)
                    {
                        // A row counts as a single hazard when its RiskArea is blank, or when it
                        // has a RiskArea but neither hazard collection. A mapped-RA row or the
                        // additional group has ActiveHazards set, so it takes the else branch and
                        // hides the details.
                        if(string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) || ((!string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.DeActiveHazards == null)))
                        {
                            IsShowDetails = true;
                            DetailsView.IsVisible = true;
                            // Severity and likelihood definitions are matched on RAT_ID and the
                            // risk-factor definition on RAT_Description; FirstOrDefault leaves a
                            // definition null when nothing matches. With the matrix not yet loaded
                            // the definitions are left untouched.
                            if (_matrixValues != null)
                            {
                                SelectedWorkActivity.SeverityDefinition = _matrixValues.Where(x => x.RAT_ID == SelectedWorkActivity.SeverityId).Select(x => x.RAT_Definition).FirstOrDefault();
                                SelectedWorkActivity.LikelihoodDefinition = _matrixValues.Where(x => x.RAT_ID == SelectedWorkActivity.LikelihoodId).Select(x => x.RAT_Definition).FirstOrDefault();
                                SelectedWorkActivity.RiskFactorDefinition = _matrixValues.Where(x => x.RAT_Description == SelectedWorkActivity.RiskFactorDescription).Select(x => x.RAT_Definition).FirstOrDefault();
                            }
                            // The navigation context's ID, or null, is the Messenger token, so
                            // only listeners in the same context receive the selected hazard; the
                            // else branch sends a null hazard to clear them.
                            Messenger.Default.Send(new SelectionMessage<HazardDetailViewModel>(SelectedWorkActivity, NavigationContext != null ? NavigationContext.ID : null));
                        }
                        else
                        {
                            IsShowDetails = false;
                            DetailsView.IsVisible = false;
                            Messenger.Default.Send(new SelectionMessage<HazardDetailViewModel>(null, NavigationContext != null ? NavigationContext.ID : null));
                        }

                        // The menu is created lazily and then cleared on every selection, so each
                        // branch below builds it from scratch.
                        if (MasterContextMenu == null)
                        {
                            MasterContextMenu = new SpecialisedObservableCollection<MenuItem>(NavigationContext);
                        }

                        MasterContextMenu.Clear();

                        // A top-level mapped-RA row, with no parent and not the additional group,
                        // gets only the unmap item. The additional group row itself matches no
                        // branch and gets an empty menu.
                        if (string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId) 
                            && !"Additional Job Hazards".Equals(SelectedWorkActivity.RiskArea))
                        {
                            MasterContextMenu.Add(new MenuItem { Label = " Unmap RA", Command = RemoveRiskAssessmentCommand, Icon = new ResourceIcon( "RemoveGeometry") });
                        }
                        else if (!string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId) && string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && !SelectedWorkActivity.ParentId.Equals("Additional Job Hazards"))
                        {
                            MasterContextMenu.Add(new MenuItem { Label = "Add Further Control Measures", Command = AddFCMCommand, Icon = new ResourceIcon("PlusGeometry") });
                            MasterContextMenu.Add(new MenuItem { Label = IsActivated ? "De-Activate" : "Re-Activate", Command = HazardTypeCommand, Icon = IsActivated ? new ResourceIcon("DeactivateRiskAssessmentGeometry") : new ResourceIcon("ActivateRiskAssessmentGeometry") });
                            if (DetailsView != null && DetailsView.ShowDetailsMenu != null)
                            {
                                // The details panel's own menu items are appended after the items
                                // built here.
                                MasterContextMenu.AddRange(DetailsView.ShowDetailsMenu.ToList());
                            }
                        }
                        else if(string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && SelectedWorkActivity.ParentId.Equals("Additional Job Hazards") && SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.DeActiveHazards == null)
                        {
                            MasterContextMenu.Add(new MenuItem { Label = " Edit Additional Hazard", Command = EditHazardCommand, Icon = new ResourceIcon("EditGeometry") });
                            MasterContextMenu.Add(new MenuItem { Label = " Delete Additional Hazard", Command = RemoveHazardCommand, Icon = new ResourceIcon("RemoveGeometry") });
                            if (DetailsView != null && DetailsView.ShowDetailsMenu != null)
                            {
                                MasterContextMenu.AddRange(DetailsView.ShowDetailsMenu.ToList());
                            }
                        }
                    }

                }
            }
        }

        private int _hazardCount;
        /// <summary>
        /// Recomputed by SetHazardCount as the number of hazards in whichever collection the
        /// current mode selects.
        /// </summary>
        public int HazardCount
        {
            get { return _hazardCount; }
            set
            {
                Set(() => HazardCount, ref _hazardCount, value);
            }
        }

        private SpecialisedObservableCollection<MenuItem> _masterContextMenu;
        public SpecialisedObservableCollection<MenuItem> MasterContextMenu
        {
            get { return _masterContextMenu; }
            set
            {
                Set(() => MasterContextMenu, ref _masterContextMenu, value);
            }
        }

        private KPI _riskColor;
        /// <summary>
        /// Set by GetMaxRiskDescription only when some active hazard has a positive leading digit;
        /// otherwise it keeps its previous value.
        /// </summary>
        public KPI RiskColor
        {
            get { return _riskColor; }
            set
            {
                Set(() => RiskColor, ref _riskColor, value);
            }
        }

        private string _riskDescription;
        /// <summary>
        /// The description of the highest active risk factor across all rows, or empty when none is
        /// found; GetSaveRequest matches it against the matrix to find MaxRiskFactorRatId.
        /// </summary>
        public string RiskDesription
        {
            get { return _riskDescription; }
            set
            {
                Set(() => RiskDesription, ref _riskDescription, value);
            }
        }

        private HazardDetailViewModel _additionalHazard;
        /// <summary>
        /// Group row created by HazardAdded only when WorkActivityList has no additional group yet.
        /// </summary>
        public HazardDetailViewModel AdditionalHazard
        {
            get { return _additionalHazard; }
            set
            {
                Set(() => AdditionalHazard, ref _additionalHazard, value);
            }
        }

        private HazardDetailViewModel _childAdditionalHazard;
        /// <summary>
        /// The hazard built by the most recent HazardAdded call.
        /// </summary>
        public HazardDetailViewModel ChildAdditionalHazard
        {
            get { return _childAdditionalHazard; }
            set
            {
                Set(() => ChildAdditionalHazard, ref _childAdditionalHazard, value);
            }
        }

        private SpecialisedObservableCollection<HazardDetailViewModel> _additionalHazardList;
        /// <summary>
        /// Shared as both Hazards and ActiveHazards of a group created by HazardAdded, so adding to
        /// one adds to the other.
        /// </summary>
        public SpecialisedObservableCollection<HazardDetailViewModel> AdditionalHazardList
        {
            get { return _additionalHazardList; }
            set
            {
                Set(() => AdditionalHazardList, ref _additionalHazardList, value);
            }
        }

        private bool _isViewMode;
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }
        private HazardSideDetailViewModel _detailsView;
        /// <summary>
        /// Side panel for the selected hazard; its ShowDetailsMenu items are appended to hazard
        /// context menus.
        /// </summary>
        public HazardSideDetailViewModel DetailsView
        {
            get { return _detailsView; }
            set
            {
                Set(() => DetailsView, ref _detailsView, value);
            }
        }

        private string _importantNote;
        public string ImportantNote
        {
            get { return _importantNote; }
            set
            {
                Set(() => ImportantNote, ref _importantNote, value);
            }
        }

        private bool _showSummaryOnly;
        public bool ShowSummaryOnly
        {
            get { return _showSummaryOnly; }
            set
            {
                Set(() => ShowSummaryOnly, ref _showSummaryOnly, value);
            }
        }

        private MappedRiskAssessmentDetail _mappedRiskAssessmentDetailEntity;
        /// <summary>
        /// When set before Refresh, GetHazards builds the rows from this entity instead of calling
        /// any service, and its deleted rows are queued for deletion.
        /// </summary>
        public MappedRiskAssessmentDetail MappedRiskAssessmentDetailEntity
        {
            get { return _mappedRiskAssessmentDetailEntity; }
            set
            {
                Set(() => MappedRiskAssessmentDetailEntity, ref _mappedRiskAssessmentDetailEntity, value);
            }
        }

        private bool _isFromBreakInPassage;
        public bool IsFromBreakInPassage
        {
            get
            {
                return _isFromBreakInPassage;
            }
            set
            {
                Set(() => IsFromBreakInPassage, ref _isFromBreakInPassage, value);
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Each command is created on first access and then reused; RaiseCommandChange re-runs the
        /// CanExecute checks that depend on the selection.
        /// </summary>
        private RelayCommand _mapRiskAssessmentCommand;
        public RelayCommand MapRiskAssessmentCommand
        {
            get
            {
                return _mapRiskAssessmentCommand ?? (_mapRiskAssessmentCommand =
                    new RelayCommand(MapRiskAssessment, CanMapRiskAssessment));
            }
        }

        private RelayCommand _removeRiskAssessmentCommand;
        public RelayCommand RemoveRiskAssessmentCommand
        {
            get
            {
                return _removeRiskAssessmentCommand ?? (_removeRiskAssessmentCommand =
                    new RelayCommand(RemoveRiskAssessment, CanRemoveRiskAssessment));
            }
        }

        private RelayCommand _addHazardCommand;
        /// <summary>
        /// Not refreshed by RaiseCommandChange, because its CanExecute reads only a permission.
        /// </summary>
        public RelayCommand AddHazardCommand
        {
            get
            {
                return _addHazardCommand ?? (_addHazardCommand =
                    new RelayCommand(AddHazard, CanAddHazard));
            }
        }

        private RelayCommand _editHazardCommand;
        public RelayCommand EditHazardCommand
        {
            get
            {
                return _editHazardCommand ?? (_editHazardCommand =
                    new RelayCommand(EditHazard, CanEditHazard));
            }
        }

        private RelayCommand _removeHazardCommand;
        public RelayCommand RemoveHazardCommand
        {
            get
            {
                return _removeHazardCommand ?? (_removeHazardCommand =
                    new RelayCommand(RemoveHazard, CanRemoveHazard));
            }
        }

        private RelayCommand _addFCMCommand;
        public RelayCommand AddFCMCommand
        {
            get
            {
                return _addFCMCommand ?? (_addFCMCommand =
                    new RelayCommand(AddFCM, CanAddFCM));
            }
        }

        private RelayCommand _hazardTypeCommand;
        /// <summary>
        /// Toggles the selected hazard between active and de-activated; the direction follows
        /// IsActivated.
        /// </summary>
        public RelayCommand HazardTypeCommand
        {
            get
            {
                return _hazardTypeCommand ?? (_hazardTypeCommand =
                    new RelayCommand(HazardTypeChanged, CanHazardTypeChanged));
            }
        }

        #endregion

        #region Contructors
        /// <summary>
        /// Registers four result handlers. Mapped risk assessments and further control measures
        /// both use the token ID and are told apart by message type; added and edited hazards use
        /// ID with a suffix. The same ID is passed as ParentId to the views these commands open.
        /// </summary>
        public RiskAssessmentViewModel(INavigationContext navigationContext, string vesselId, string sourceId, string mlaSourceId, bool getCriticalRA = false) : base(navigationContext)
        {
            Messenger.Default.Register<RiskAssessmentDetailViewModel>(this, ID, RiskAssessmentMapped);
            Messenger.Default.Register<HazardsDetailViewModel>(this, ID + "HazardAdded", HazardAdded);
            Messenger.Default.Register<HazardsDetailViewModel>(this, ID + "HazardEdited", HazardEdited);
            Messenger.Default.Register<HazardsDetail>(this, ID, FCMAdded);
            GetCriticalRA = getCriticalRA;
            _vesselId = vesselId;
            _sourceId = sourceId;
            _mlaSourceId = mlaSourceId;
            // The list is created before IsActivated is set, so the count and visibility
            // recomputed by that setter run over an empty list instead of a null one.
            WorkActivityList = new SpecialisedObservableCollection<HazardDetailViewModel>(NavigationContext);
            DetailsView = new HazardSideDetailViewModel(NavigationContext, false);
            HazardCount = 0;
            // The field starts false, so this assignment changes the value and runs the count and
            // visibility recalculation once, leaving the view in active mode with HazardCount 0.
            IsActivated = true;
        }

        //Used to skip the default risk assessment lookup
        public RiskAssessmentViewModel(INavigationContext navigationContext, string vesselId, string sourceId, string mlaSourceId, bool getCriticalRA, bool skipDefault):this(navigationContext,vesselId,sourceId,mlaSourceId,getCriticalRA)
        {
            _skipDefault = skipDefault;
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and loads nothing.
        /// </summary>
        public RiskAssessmentViewModel() : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Marks the view busy, cancels any earlier load, and runs the matrix and hazard loads at
        /// the same time under a fresh token. Because the two run in parallel, the first selection
        /// made by GetHazards may happen before MatrixValues is set, and then the setter skips the
        /// definition lookup. GetHazards appends to WorkActivityList rather than replacing it.
        /// </summary>
        public async Task Refresh()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                await Task.WhenAll(GetMatrixValues(token),
                GetHazards(token));
            }
            finally
            {
                // Runs even when a load throws, so the busy count always goes back down.
                RemoveIsBusy();
            }
            // Reached only when both loads finish without an exception; a cancellation is caught
            // inside each load, so it still reaches this line.
            RaiseExternalChanges();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The getters create the commands on demand, so each check finds a command. Map and
        /// add-hazard are left out because their CanExecute ignores the selection.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (RemoveRiskAssessmentCommand != null) { RemoveRiskAssessmentCommand.RaiseCanExecuteChanged(); }
            if (RemoveHazardCommand != null) { RemoveHazardCommand.RaiseCanExecuteChanged(); }
            if (AddFCMCommand != null) { AddFCMCommand.RaiseCanExecuteChanged(); }
            if (EditHazardCommand != null) { EditHazardCommand.RaiseCanExecuteChanged(); }
            if (HazardTypeCommand != null) { HazardTypeCommand.RaiseCanExecuteChanged(); }
        }

        private void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }
        #endregion

        #region User Methods

        /// <summary>
        /// A cancelled load leaves MatrixValues unchanged; any other exception propagates to
        /// Refresh.
        /// </summary>
        public async Task GetMatrixValues(CancellationToken token)
        {
            try
            {
                MatrixValues = await VMService.DataService.VesselServiceCoreAPI.GetRiskTypeDetail(token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Takes rows from one of three sources in order of precedence: the preloaded entity, the
        /// mapped lookup by source, then the vessel's defaults unless _skipDefault is set.
        /// Whichever source is used, the view then goes to active mode and the first row is
        /// selected.
        /// </summary>
        private async Task GetHazards(CancellationToken cancellationToken)
        {
            if (MappedRiskAssessmentDetailEntity != null)
            {
                if (WorkActivityList == null) WorkActivityList = new SpecialisedObservableCollection<HazardDetailViewModel>();
                // Builds the current rows, then calls InitialisehazardList again with isDeleted
                // true so rows already flagged deleted in the entity are queued and re-sent as
                // deleted on the next save.
                WorkActivityList.AddRange(InitialisehazardList(MappedRiskAssessmentDetailEntity));
                if(_workActivityListForDelete == null) _workActivityListForDelete = new List<HazardDetailViewModel>();
               _workActivityListForDelete.AddRange(InitialisehazardList(MappedRiskAssessmentDetailEntity, true));
            }
            else if (!string.IsNullOrWhiteSpace(_sourceId))
            {
                MappedRiskAssessmentDetail riskAssessmentDetail = null;
                try
                {
                    // If the call is cancelled, riskAssessmentDetail stays null and the rows are
                    // built from null.
                    riskAssessmentDetail = await VMService.DataService.VesselJSAService.GetMappedRiskAssessmentDetail(new GetMappedRiskAssessmentDetailRequest
                    {
                        MlaIdSource = _mlaSourceId,
                        SourceId = _sourceId,
                        VesselId = _vesselId
                    }, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                }
                if (WorkActivityList != null)
                {
                    WorkActivityList.AddRange(InitialisehazardList(riskAssessmentDetail));
                }
            }
            else if(!_skipDefault)
            {
                List<RiskAssessmentDetail> riskAssessmentDefaultDetail = null;
                try
                {
                    riskAssessmentDefaultDetail = await VMService.DataService.VesselServiceCoreAPI.GetDefaultRiskAssesmentDetail(new GetDefaultRiskAssesmentDetailRequest { VesselId = _vesselId, IsCritical = GetCriticalRA }, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                }
                if (WorkActivityList != null && riskAssessmentDefaultDetail != null && riskAssessmentDefaultDetail.Any())
                {
                    // Default risk assessments flagged deleted are skipped; each remaining one is
                    // wrapped in a detail view model whose WorkActivity row is added.
                    foreach (var risk in riskAssessmentDefaultDetail.Where(x => !x.IsDeleted))
                    {
                        var RiskAssessment = new RiskAssessmentDetailViewModel(risk, NavigationContext, false);
                        RiskAssessment.WorkActivity.IsDefaultRiskAssessment = risk.IsDefaultRA;
                        WorkActivityList.Add(RiskAssessment.WorkActivity);
                        IsExpanded = false;
                    }
                }
            }
            // These steps run for every branch, including when nothing was loaded, so the
            // selection, counts, visibility and maximum risk always match the final list.
            IsExpanded = false;
            IsActivated = true;
            // Selecting the first row runs the selection setter, which builds the context menu and
            // updates the details panel; an empty list gives a null selection.
            SelectedWorkActivity = WorkActivityList?.FirstOrDefault();
            SetHazardCount();
            SetHazardsVisibility();
            GetMaxRiskDescription(WorkActivityList);
        }

        /// <summary>
        /// Returns null for a null entity; otherwise a list of rows whose IsDeleted equals
        /// isDeleted. For current rows, the matching additional hazards become one group row. For
        /// deleted rows they are added one by one, so each can be sent separately.
        /// </summary>
        private List<HazardDetailViewModel> InitialisehazardList(MappedRiskAssessmentDetail riskAssessmentDetail, bool isDeleted = false)
        {
            List<HazardDetailViewModel> assessmentDetailViewModel = null;
            if (riskAssessmentDetail != null)
            {
                assessmentDetailViewModel = new List<HazardDetailViewModel>();
                if (assessmentDetailViewModel != null && riskAssessmentDetail.RiskAssessments != null && riskAssessmentDetail.RiskAssessments.Any(x=> x.IsDeleted == isDeleted))
                {
                    foreach (var risk in riskAssessmentDetail.RiskAssessments.Where(x => x.IsDeleted == isDeleted))
                    {
                        var RiskAssessment = new RiskAssessmentDetailViewModel(risk, NavigationContext, false);
                        RiskAssessment.WorkActivity.IsDefaultRiskAssessment = risk.IsDefaultRA;
                        assessmentDetailViewModel.Add(RiskAssessment.WorkActivity);
                        IsExpanded = false;
                    }
                }
                if (riskAssessmentDetail.AdditionalHazardList != null && riskAssessmentDetail.AdditionalHazardList.Any(x=> x.IsDeleted == isDeleted))
                {
                    // The group row has no ParentId, which is how RemoveHazard and the selection
                    // setter recognise it.
                    var additionalHazard = new HazardDetailViewModel(NavigationContext);

                    var additionalHazardList = new SpecialisedObservableCollection<HazardDetailViewModel>(NavigationContext);
                    foreach (var hazards in riskAssessmentDetail.AdditionalHazardList.Where(x=> x.IsDeleted == isDeleted))
                    {
                       additionalHazardList.Add(new HazardDetailViewModel(hazards, NavigationContext, false) { ParentId = "Additional Job Hazards" });
                    }
                    // Deleted additional hazards need no totals or numbering, since they are only
                    // sent back flagged deleted.
                    if (isDeleted)
                    {
                        assessmentDetailViewModel.AddRange(additionalHazardList);
                    }
                    else
                    {
                        // Both properties refer to one collection instance, so later additions
                        // through ActiveHazards also appear in Hazards.
                        additionalHazard.ActiveHazards = additionalHazardList;
                        additionalHazard.Hazards = additionalHazardList;

                        int maxRiskCount = 0;
                        var maxRiskFactorDesc = "";
                        double totalRiskCount = 0;
                        int count = 0;
                        foreach (var hazard in additionalHazardList)
                        {
                            // Hazards are numbered from 1 in list order. With leading digits 4, 2
                            // and 5, the numbers are 1, 2 and 3, the total is 11, and the maximum
                            // is 5 (High), taken from the third hazard.
                            count++;
                            hazard.HazardNumber = count;
                            // Each RiskFactorDescription must start with a digit; Convert.ToInt32
                            // throws a FormatException for any other first character.
                            totalRiskCount = totalRiskCount + Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                            // The strict comparison keeps the first hazard that reaches the
                            // highest digit when several share it.
                            if (maxRiskCount < Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1)))
                            {
                                maxRiskCount = Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                                maxRiskFactorDesc = hazard.RiskFactorDescription;
                                additionalHazard.ParentRiskColor = GetRiskColor(maxRiskCount);
                                additionalHazard.ParentRiskFactorDescription = maxRiskFactorDesc;

                            }
                        }
                        // With the example total of 11 over 3 hazards the average is
                        // 3.6666666666666665, which is longer than four characters and is cut to
                        // "3.6". The value is truncated, not rounded; "2.25" has four characters
                        // and is kept.
                        additionalHazard.AvgCount = (totalRiskCount / additionalHazardList.ItemsCount).ToString();
                        if (additionalHazard.AvgCount.Length > 4)
                        {
                            additionalHazard.AvgCount = additionalHazard.AvgCount.Substring(0, 3);
                        }

                        // This label marks the group throughout the class; the menu, the command
                        // checks and GetSaveRequest all compare RiskArea against it.
                        additionalHazard.RiskArea = "Additional Job Hazards";
                        assessmentDetailViewModel.Add(additionalHazard);
                    }
                }
                
            }
            return assessmentDetailViewModel;
        }

        /// <summary>
        /// Reads the permission for a fixed key from the module service; the same key also gates
        /// unmapping and adding further control measures.
        /// </summary>
        private bool CanMapRiskAssessment()
        {
            return VMService.ModuleService.GetSecurityKey(null, "355AD20F-376F-42A5-9552-97FB99213C55").Permission;
        }

        /// <summary>
        /// Hands the live WorkActivityList to the mapping view as SharedObject, and ID as ParentId;
        /// the chosen risk assessment comes back to RiskAssessmentMapped.
        /// </summary>
        private void MapRiskAssessment()
        {
            var riskAssessmentParameters = new Common.ModuleNavigation.Common.RiskAssessmentParameters
            {
                VesselId = _vesselId,
                SourceId = _sourceId,
                SharedObject = WorkActivityList,
                TypeId = null,
                ParentId = ID
            };
            VMService.ModuleNavigationService.Common.NavigateMapRiskAssessmentView(NavigationContext, riskAssessmentParameters);
        }

        /// <summary>
        /// A null message is ignored. The new row is built from the message's entity, but the first
        /// row is selected rather than the new one, and the view goes back to active mode before
        /// the totals are recomputed.
        /// </summary>
        private void RiskAssessmentMapped(RiskAssessmentDetailViewModel risk)
        {
            if (risk != null)
            {
                WorkActivityList.Add(SetWorkActivity(new RiskAssessmentDetailViewModel(risk.Entity, NavigationContext, false)));
                SelectedWorkActivity = WorkActivityList.FirstOrDefault();

                IsActivated = true;
                SetHazardCount();
                SetHazardsVisibility();
                GetMaxRiskDescription(WorkActivityList);
                RaiseExternalChanges();
            }
        }

        /// <summary>
        /// Builds a top-level row from a risk assessment view model. When the entity has no
        /// hazards, the returned row has no RiskArea or hazards, and the selection setter would
        /// treat it as a single hazard.
        /// </summary>
        private HazardDetailViewModel SetWorkActivity(RiskAssessmentDetailViewModel risk)
        {
            if (WorkActivityList == null)
            {
                WorkActivityList = new SpecialisedObservableCollection<HazardDetailViewModel>(NavigationContext);
            }

            var activity = new HazardDetailViewModel(NavigationContext);

            if (risk.Entity.HazardList != null && risk.Entity.HazardList.Any())
            {
                // RiskArea joins the risk number and the work activity with a space;
                // SetRiskAssessment later sends its first character as Originator.
                activity.RiskArea = risk.RiskNumber + " " + risk.WorkActivityDescription;
                activity.ParentRiskFactorDescription = risk.MaxRiskFactorDescription;
                // The highest risk factor's leading digit sets the row colour; for example, a
                // description starting with 3 gives Medium.
                activity.ParentRiskColor = GetRiskColor(Convert.ToInt32(risk.MaxRiskFactorDescription.Substring(0, 1)));
                activity.SystemAreaDescription = risk.SystemAreaDescription;
                // Each hazard's ParentId is set to its own description, so a non-blank description
                // marks it as a hazard under a mapped risk assessment for the menu and the status
                // command.
                activity.Hazards = new SpecialisedObservableCollection<HazardDetailViewModel>(NavigationContext, risk.Entity.HazardList.Select(x => new HazardDetailViewModel(x, NavigationContext) { ParentId = x.Description }));

                if (activity.Hazards != null && activity.Hazards.Any())
                {
                    foreach (var hazard in activity.Hazards)
                    {
                        // A newly mapped hazard starts active, with its initial values equal to
                        // its current ones, so it has no further-control-measure change yet.
                        hazard.IsActive = true;
                        hazard.InitialLikelihoodDescription = hazard.LikelihoodDescription;
                        hazard.InitialLikelihoodId = hazard.LikelihoodId;
                        hazard.InitialRiskColor = hazard.RiskColor;
                        hazard.InitialRiskCount = hazard.RiskCount;
                        hazard.InitialRiskFactorDescription = hazard.RiskFactorDescription;
                        hazard.InitialSeverityDescription = hazard.SeverityDescription;
                        hazard.InitialSeverityId = hazard.SeverityId;
                    }
                    // ActiveHazards shares the Hazards instance until ChangeHazardStatus splits
                    // them into separate active and de-activated collections.
                    activity.ActiveHazards = activity.Hazards;
                }


                // The average is shortened the same way as for the additional group; for example,
                // 2.3333333333333335 becomes "2.3".
                activity.AvgCount = risk.AverageRiskCount.ToString();
                if (activity.AvgCount.Length > 4)
                {
                    activity.AvgCount = activity.AvgCount.Substring(0, 3);
                }
                activity.RagId = risk.RagId;
                activity.RefNum = risk.RefNumber;
                activity.WorkActivityDescription = risk.WorkActivityDescription;
                activity.WorkActivityId = risk.WorkActivityId;
                activity.SystemAreaId = risk.SystemAreaId;
            }
            return activity;
        }

        /// <summary>
        /// Resets the total, then adds the size of each row's active or de-activated collection
        /// according to IsActivated. Two risk assessments with 3 and 2 active hazards plus a group
        /// with 1 give 6. A null list leaves HazardCount unchanged.
        /// </summary>
        public void SetHazardCount()
        {
            if (WorkActivityList != null)
            {
                HazardCount = 0;
                foreach (var workActivity in WorkActivityList)
                {
                    if (IsActivated)
                    {
                        HazardCount += workActivity.ActiveHazards != null ? workActivity.ActiveHazards.Count() : 0;
                    }
                    else
                    {
                        HazardCount += workActivity.DeActiveHazards != null ? workActivity.DeActiveHazards.Count() : 0;
                    }
                }
            }
        }

        /// <summary>
        /// A row is visible only when the collection for the current mode is non-empty. In the
        /// de-activated view, a risk assessment with only active hazards is hidden.
        /// </summary>
        private void SetHazardsVisibility()
        {
            if (WorkActivityList != null && WorkActivityList.Any())
            {
                foreach (var workActivity in WorkActivityList)
                {
                    if (workActivity.ActiveHazards != null && workActivity.ActiveHazards.Any() && IsActivated)
                    {
                        workActivity.IsRiskVisible = true;
                    }
                    else if (workActivity.DeActiveHazards != null && workActivity.DeActiveHazards.Any() && !IsActivated)
                    {
                        workActivity.IsRiskVisible = true;
                    }
                    else
                    {
                        workActivity.IsRiskVisible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Resets RiskDesription and then scans the Hazards of every row. The first active hazard
        /// with the highest leading digit wins: for active hazards starting with 3, 5 and 5, the
        /// first 5 sets the description and the High colour.
        /// </summary>
        public void GetMaxRiskDescription(SpecialisedObservableCollection<HazardDetailViewModel> ActivityList)
        {
            int maxRiskCount = 0;
            RiskDesription = "";
            if (ActivityList != null && ActivityList.Any())
            {
                foreach (var Activity in ActivityList)
                {
                    if (Activity.Hazards != null && Activity.Hazards.Any())
                    {
                        foreach (var hazard in Activity.Hazards)
                        {

                            // IsActive is checked before the digit is parsed, so an inactive
                            // hazard is skipped without reading its description.
                            if (hazard.IsActive && maxRiskCount < Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1)))
                            {
                                maxRiskCount = Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                                RiskDesription = hazard.RiskFactorDescription;
                                RiskColor = GetRiskColor(maxRiskCount);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leading digits 1-2 give Low, 3-4 Medium and 5-6 High; any other value, including 0,
        /// falls through to Low.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Low;
                case 3:
                case 4:
                    return KPI.Medium;
                case 5:
                case 6:
                    return KPI.High;
                default:
                    return KPI.Low;
            }
        }

        /// <summary>
        /// True only with permission and a selected top-level mapped risk assessment that is
        /// neither the additional group nor a default risk assessment; hazard rows fail because
        /// their RiskArea is blank.
        /// </summary>
        private bool CanRemoveRiskAssessment()
        {
           return VMService.ModuleService.GetSecurityKey(null, "355AD20F-376F-42A5-9552-97FB99213C55").Permission && SelectedWorkActivity != null && !string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && !SelectedWorkActivity.RiskArea.Equals("Additional Job Hazards") && !SelectedWorkActivity.IsDefaultRiskAssessment;
        }

        /// <summary>
        /// The callback runs only on an explicit yes; a null or false answer leaves everything as
        /// it was. The row is queued for deletion before it leaves the list, so the save request
        /// can still send it.
        /// </summary>
        private void RemoveRiskAssessment()
        {
            VMService.DialogService.Confirm("Are you sure to unmap the selected risk assessment ?", (confirmed) =>
            {
                if (confirmed.HasValue && confirmed.Value)
                {
                    AddIsDirty();
                    if (_workActivityListForDelete == null)
                    {
                        _workActivityListForDelete = new List<HazardDetailViewModel>();
                    }

                    _workActivityListForDelete.Add(SelectedWorkActivity);

                    WorkActivityList.Remove(SelectedWorkActivity);
                    SetHazardCount();
                    SetHazardsVisibility();
                    GetMaxRiskDescription(WorkActivityList);
                    RaiseExternalChanges();
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Risk assessment unmapped successfully");
                }
            });
        }

        /// <summary>
        /// Reads the permission for a second fixed key, which also gates editing and removing
        /// additional hazards.
        /// </summary>
        private bool CanAddHazard()
        {
            return VMService.ModuleService.GetSecurityKey(null, "67087392-6D26-44DD-A170-7C579B354CFB").Permission;
        }
        /// <summary>
        /// Only vessel and ID are passed, so the view opens empty; its result comes back to
        /// HazardAdded under ID plus "HazardAdded".
        /// </summary>
        private void AddHazard()
        {
            var hazardParameters = new Common.ModuleNavigation.Common.RiskAssessmentParameters
            {
                VesselId = _vesselId,
                ParentId = ID
            };
            VMService.ModuleNavigationService.Common.NavigationAddEditHazard(NavigationContext, hazardParameters);
        }

        /// <summary>
        /// Creates the group on the first additional hazard, otherwise appends to the existing
        /// group. It then switches to active mode so the new hazard can be seen, and recomputes the
        /// group totals and the view-wide figures.
        /// </summary>
        private void HazardAdded(HazardsDetailViewModel hazardAdded)
        {
            if (WorkActivityList == null)
            {
                WorkActivityList = new SpecialisedObservableCollection<HazardDetailViewModel>(NavigationContext);
            }
            if (!WorkActivityList.Any(x=> x.RiskArea == "Additional Job Hazards"))
            {
                AdditionalHazard = new HazardDetailViewModel(NavigationContext);
                AdditionalHazardList = new SpecialisedObservableCollection<HazardDetailViewModel>(NavigationContext);
            }

            // Current and initial values are set equal, and both colours come from the selected
            // risk factor's leading digit, so the returned risk factor must start with a digit.
            ChildAdditionalHazard = new HazardDetailViewModel(NavigationContext)
            {
                ReportedDate = hazardAdded.ReportedDate,
                Description = hazardAdded.HazardDescription,
                Consequences = hazardAdded.HazardConsequences,
                Controls = hazardAdded.HazardControls,
                IsActive = true,
                LikelihoodDescription = hazardAdded.SelectedLikelihood.LikelihoodDescription,
                InitialLikelihoodDescription = hazardAdded.SelectedLikelihood.LikelihoodDescription,
                SeverityDescription = hazardAdded.SelectedSeverity.SeverityDescription,
                InitialSeverityDescription = hazardAdded.SelectedSeverity.SeverityDescription,
                LikelihoodId = hazardAdded.SelectedLikelihood.LikelihoodId,
                InitialLikelihoodId = hazardAdded.SelectedLikelihood.LikelihoodId,
                SeverityId = hazardAdded.SelectedSeverity.SeverityId,
                InitialSeverityId = hazardAdded.SelectedSeverity.SeverityId,
                RiskFactorDescription = hazardAdded.SelectedRiskFactor.RiskFactorDescription,
                InitialRiskFactorDescription = hazardAdded.SelectedRiskFactor.RiskFactorDescription,
                IsAdditionalHazard = true,
                RiskColor = GetRiskColor(Convert.ToInt32(hazardAdded.SelectedRiskFactor.RiskFactorDescription.Substring(0, 1))),
                InitialRiskColor = GetRiskColor(Convert.ToInt32(hazardAdded.SelectedRiskFactor.RiskFactorDescription.Substring(0, 1))),
                RiskCount = hazardAdded.RiskCount,
                InitialRiskCount = hazardAdded.InitialRiskCount,
                ParentId = "Additional Job Hazards"

            };
            if (!WorkActivityList.Where(x=> x.RiskArea == "Additional Job Hazards").Any())
            {
                AdditionalHazardList.Add(ChildAdditionalHazard);
                AdditionalHazard.ActiveHazards = AdditionalHazardList;
                AdditionalHazard.Hazards = AdditionalHazardList;
                AdditionalHazard.RiskArea = "Additional Job Hazards";
                WorkActivityList.Add(AdditionalHazard);
            }
            else
            {
                foreach (var hazard in WorkActivityList.Where(x=>x.RiskArea == "Additional Job Hazards"))
                {
                    // The number given here is provisional; SetAdditionalHazardData renumbers
                    // every hazard in the group just below.
                    ChildAdditionalHazard.HazardNumber = hazard.ActiveHazards.Count + 1;
                    // ActiveHazards and Hazards of the group are the same instance, so the child
                    // also joins the collection that SetAdditionalHazardData walks.
                    hazard.ActiveHazards.Add(ChildAdditionalHazard);
                }
                
            }

            // If the view is already in active mode this does nothing, which is why the count and
            // visibility are recomputed explicitly below.
            IsActivated = true;
            SetAdditionalHazardData();
            SetHazardCount();
            SetHazardsVisibility();
            GetMaxRiskDescription(WorkActivityList);
            RaiseExternalChanges();
        }

        /// <summary>
        /// True only with permission and a selected additional hazard child: a blank RiskArea, no
        /// hazard collections, and ParentId equal to the group label.
        /// </summary>
        private bool CanEditHazard()
        {
            if(VMService.ModuleService.GetSecurityKey(null, "67087392-6D26-44DD-A170-7C579B354CFB").Permission && SelectedWorkActivity != null)
            {
                if(string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.DeActiveHazards == null && SelectedWorkActivity.ParentId == "Additional Job Hazards")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Passes the selected hazard as SharedObject; the edited values arrive later in
        /// HazardEdited. The maximum risk recomputed here uses the data as it is when the editor
        /// opens.
        /// </summary>
        private void EditHazard()
        {
            var hazardParameters = new Common.ModuleNavigation.Common.RiskAssessmentParameters
            {
                VesselId = _vesselId,
                ParentId = ID,
                SourceId = _sourceId,
                SharedObject = SelectedWorkActivity
            };
            VMService.ModuleNavigationService.Common.NavigationAddEditHazard(NavigationContext, hazardParameters);
            GetMaxRiskDescription(WorkActivityList);
        }

        /// <summary>
        /// Applies the result to whatever is selected when the message arrives, so it relies on the
        /// selection still being the hazard that was opened for editing. Current and initial values
        /// are set equal, and the selection message is sent again so the details panel shows the
        /// new values.
        /// </summary>
        private void HazardEdited(HazardsDetailViewModel hazardEdited)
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
                SelectedWorkActivity.RiskColor = GetRiskColor(Convert.ToInt32(hazardEdited.SelectedRiskFactor.RiskFactorDescription.Substring(0, 1)));
                SelectedWorkActivity.InitialRiskColor = GetRiskColor(Convert.ToInt32(hazardEdited.SelectedRiskFactor.RiskFactorDescription.Substring(0, 1)));
                // Keeps the row recognised as an additional hazard child by the menu and the edit
                // and remove checks.
                SelectedWorkActivity.ParentId = "Additional Job Hazards";
                SetAdditionalHazardData();
                IsActivated = true;
                SetHazardCount();
                SetHazardsVisibility();
                GetMaxRiskDescription(WorkActivityList);
                RaiseExternalChanges();
                Messenger.Default.Send(new SelectionMessage<HazardDetailViewModel>(SelectedWorkActivity, NavigationContext != null ? NavigationContext.ID : null));
            }
        }

        /// <summary>
        /// Uses the same rule as CanEditHazard, so edit and delete are offered for exactly the same
        /// rows.
        /// </summary>
        private bool CanRemoveHazard()
        {
            if (VMService.ModuleService.GetSecurityKey(null, "67087392-6D26-44DD-A170-7C579B354CFB").Permission && SelectedWorkActivity != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.DeActiveHazards == null && SelectedWorkActivity.ParentId == "Additional Job Hazards")
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Queues the child for deletion, removes it from its group, and selects the group. If the
        /// group is now empty it is removed; otherwise its numbering and totals are rebuilt. In
        /// GetSaveRequest the child is sent as deleted only if it carries a PrzId or an RraId, and
        /// a hazard that was never saved has neither, so it is simply dropped.
        /// </summary>
        private void RemoveHazard()
        {
            VMService.DialogService.Confirm("Are you sure to remove the selected additional hazard ?", (confirmed) =>
            {
                if (confirmed.HasValue && confirmed.Value)
                {
                    AddIsDirty();

                    if (_workActivityListForDelete == null)
                    {
                        _workActivityListForDelete = new List<HazardDetailViewModel>();
                    }

                    _workActivityListForDelete.Add(SelectedWorkActivity);

                    // The group is found as the top-level row with a null ParentId and the group
                    // label; removing from its ActiveHazards also removes from Hazards, since both
                    // share one instance.
                    WorkActivityList.Where(x => x.ParentId == null && x.RiskArea == "Additional Job Hazards").FirstOrDefault().ActiveHazards.Remove(SelectedWorkActivity);
                    // Selecting the group runs the selection setter again, which hides the details
                    // panel and rebuilds the menu for a group row.
                    SelectedWorkActivity = WorkActivityList.Where(x => x.ParentId == null && x.RiskArea == "Additional Job Hazards").FirstOrDefault();
                    if (!SelectedWorkActivity.ActiveHazards.Any())
                    {
                        WorkActivityList.Remove(SelectedWorkActivity);
                    }
                    else
                    {
                        SetAdditionalHazardData();
                    }
                    SetHazardCount();
                    SetHazardsVisibility();
                    GetMaxRiskDescription(WorkActivityList);
                    RaiseExternalChanges();
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Additional hazard removed successfully.");
                    
                }
            });
        }

        /// <summary>
        /// Renumbers the hazards of every additional group from 1, and sets each group's average,
        /// colour and highest description. The count, total and maximum are declared once before
        /// the row loop. Each group must have at least one hazard, because the average divides by
        /// the number of hazards.
        /// </summary>
        private void SetAdditionalHazardData()
        {
            int maxRiskCount = 0;
            var maxRiskFactorDesc = "";
            double totalRiskCount = 0;
            int count = 0;
            foreach (var Activities in WorkActivityList)
            {
                if (Activities.RiskArea == "Additional Job Hazards")
                {
                    foreach (var hazard in Activities.Hazards)
                    {
                        count++;
                        hazard.HazardNumber = count;
                        totalRiskCount = totalRiskCount + Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                        if (maxRiskCount < Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1)))
                        {
                            maxRiskCount = Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                            maxRiskFactorDesc = hazard.RiskFactorDescription;
                            Activities.ParentRiskColor = GetRiskColor(maxRiskCount);
                        }
                    }
                    // Same truncation as elsewhere: 3 hazards totalling 10 give
                    // 3.3333333333333335, stored as "3.3".
                    Activities.AvgCount = (totalRiskCount / Activities.Hazards.Count).ToString();
                    if (Activities.AvgCount.Length > 4)
                    {
                        Activities.AvgCount = Activities.AvgCount.Substring(0, 3);
                    }
                    Activities.ParentRiskFactorDescription = maxRiskFactorDesc;

                }
            }
        }

        /// <summary>
        /// True with permission for any single-hazard row; this check does not look at ParentId,
        /// while the context menu offers the command only for hazards under a mapped risk
        /// assessment.
        /// </summary>
        private bool CanAddFCM()
        {
            if(VMService.ModuleService.GetSecurityKey(null, "355AD20F-376F-42A5-9552-97FB99213C55").Permission && SelectedWorkActivity != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && SelectedWorkActivity.DeActiveHazards == null && SelectedWorkActivity.ActiveHazards == null)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Passes the selected hazard as SharedObject; the result comes back as a HazardsDetail
        /// under token ID and is handled by FCMAdded.
        /// </summary>
        private void AddFCM()
        {
            var hazardParameters = new Common.ModuleNavigation.Common.RiskAssessmentParameters
            {
                VesselId = _vesselId,
                ParentId = ID,
                MaxHazardNumber = 2,
                SharedObject = SelectedWorkActivity
            };
            VMService.ModuleNavigationService.Common.NavigateToAddFurterControlMeasureView(NavigationContext, hazardParameters);
        }

        /// <summary>
        /// Replaces the selected hazard's further control measures with the returned set. Existing
        /// measures are first matched to the returned ones by number, so matched entries keep their
        /// existing RfcId. The hazard's risk values are then taken from the result and the parent
        /// risk assessment's totals are recomputed.
        /// </summary>
        private void FCMAdded(HazardsDetail fcmAddedHazard)
        {
            if (fcmAddedHazard != null)
            {
                AddIsDirty();
                if (SelectedWorkActivity != null && SelectedWorkActivity.Entity.FurtherControlMeasure == null)
                {
                    SelectedWorkActivity.Entity.FurtherControlMeasure = new List<FurtherControlMeasures>();
                }

                if (SelectedWorkActivity != null && SelectedWorkActivity.Entity.FurtherControlMeasure != null && SelectedWorkActivity.Entity.FurtherControlMeasure.Any())
                {
                    foreach (var e in SelectedWorkActivity.Entity.FurtherControlMeasure)
                    {
                        foreach (var ad in fcmAddedHazard.AdditionalControlMeasureDetails)
                        {
                            // For example, an existing measure numbered 1 with a known RfcId gives
                            // that RfcId to the returned measure numbered 1; a returned measure
                            // with a new number keeps whatever ID it arrived with.
                            if (e != null && ad != null && e.RfcNumber.Equals(ad.AdditionalControlRARNumber))
                            {
                                ad.AdditionalControlMeasureId = e.RfcId;
                            }
                        }
                    }

                    // The IDs have been carried over, so the old list can be emptied and rebuilt
                    // from the returned details below.
                    SelectedWorkActivity.Entity.FurtherControlMeasure.Clear();
                }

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
                // The colour follows the risk factor after control measures, whose description
                // must start with a digit.
                SelectedWorkActivity.RiskColor = GetRiskColor(Convert.ToInt32(fcmAddedHazard.HazardRiskFactor.Substring(0, 1)));

                if(fcmAddedHazard != null && fcmAddedHazard != null && fcmAddedHazard.AdditionalControlMeasureDetails != null)
                {
                    if (fcmAddedHazard.AdditionalControlMeasureDetails != null && fcmAddedHazard.AdditionalControlMeasureDetails.Any())
                    {
                        foreach (var fcm in fcmAddedHazard.AdditionalControlMeasureDetails)
                        {
                            FurtherControlMeasures fcmEntity = new FurtherControlMeasures
                            {
                                ActionDate = fcm.ActionDate,
                                RfcNumber = Convert.ToInt32(fcm.AdditionalControlRARNumber),
                                RfcId = fcm.AdditionalControlMeasureId,
                                FurtherRisk = fcm.FurtherRisk,
                                PrzId = SelectedWorkActivity.PrzId,
                                ReviewDate = fcm.ReviewDate,
                                UpdatedBy = fcm.UpdatedBy,
                                UpdatedSite = fcm.UpdatedSite
                            };
                            SelectedWorkActivity.Entity.FurtherControlMeasure.Add(fcmEntity);
                        };
                    }
                }

                // The initial risk is shown only when the hazard has at least one further control
                // measure.
                SelectedWorkActivity.IsInitialRiskVisible = SelectedWorkActivity.Entity != null && SelectedWorkActivity.Entity.FurtherControlMeasure != null && SelectedWorkActivity.Entity.FurtherControlMeasure.Count > 0;

                // RefreshWorkActivity locates the parent through the selected hazard's RagId and
                // recomputes its average and maximum from its active hazards.
                RefreshWorkActivity();
                GetMaxRiskDescription(WorkActivityList);
                RaiseExternalChanges();
                Messenger.Default.Send(new SelectionMessage<HazardDetailViewModel>(SelectedWorkActivity, NavigationContext != null ? NavigationContext.ID : null));
                
            }
        }

        /// <summary>
        /// Reads a third fixed key. Returns true only for a hazard inside a mapped risk assessment:
        /// ParentId set and not the group label, and no hazard collections of its own.
        /// </summary>
        private bool CanHazardTypeChanged()
        {
            if (VMService.ModuleService.GetSecurityKey(null, "9518F8CA-0CAC-4447-8EEB-8A367B1A2774").Permission && SelectedWorkActivity != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId))
                {
                    return false;
                }
                else if (!SelectedWorkActivity.ParentId.Equals("Additional Job Hazards") && SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.DeActiveHazards == null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// In active mode this de-activates after a check and a confirmation; in the de-activated
        /// view it re-activates after a confirmation only. For example, a single mapped risk
        /// assessment with one active hazard and no additional group gets the warning instead of
        /// the confirmation.
        /// </summary>
        private void HazardTypeChanged()
        {
            if (SelectedWorkActivity != null)
            {
                if (IsActivated)
                {
                    // Deactivation is allowed when additional hazards exist or more than one mapped
                    // RA has an active hazard, or when the selected hazard's own RA
                    // still has more than one active hazard. The ActiveHazards.Count and
                    // FirstOrDefault calls throw on null.
                    if ((WorkActivityList.Any(x => x.RiskArea == "Additional Job Hazards") || WorkActivityList.Count(x => x.RiskArea != "Additional Job Hazards" && !x.IsDeleted && x.ActiveHazards.Count > 0) > 1) || (WorkActivityList.FirstOrDefault(x => x.RagId == SelectedWorkActivity.RagId && !x.IsDeleted).ActiveHazards.Count > 1))
                    {
                        VMService.DialogService.Confirm("Are you sure to de-activate the selected hazard ?", (confirmed) =>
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
                        VMService.DialogService.Confirm("Are you sure to re-activate the selected hazard ?", (confirmed) =>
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
        /// Flips the selected hazard to the opposite of the current mode, then rebuilds the active
        /// and de-activated collections of every row that shares its RagId. It relies on the hazard
        /// carrying the same RagId as its risk assessment row.
        /// </summary>
        private void ChangeHazardStatus()
        {
            AddIsDirty();
            foreach (var Activities in WorkActivityList)
            {
                if (Activities.RagId == SelectedWorkActivity.RagId)
                {
                    // Hazards are matched on RghId, and the break stops at the first match inside
                    // each row.
                    foreach (var hazard in Activities.Hazards)
                    {
                        if (hazard.RghId == SelectedWorkActivity.RghId)
                        {
                            hazard.IsActive = !IsActivated;

                            if (IsActivated)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Success, "Hazard deactivated successfully");
                            }
                            else if (!IsActivated)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Success, "Hazard activated successfully");
                            }
                            break;
                        }
                    }
                    if (Activities.Hazards != null && Activities.Hazards.Any())
                    {
                        // New collections replace the old ones, which ends the sharing between
                        // ActiveHazards and Hazards. Each collection is numbered from 1: for
                        // hazards A, B and C with B de-activated, the active list is A=1, C=2 and
                        // the de-activated list is B=1.
                        Activities.ActiveHazards = new SpecialisedObservableCollection<HazardDetailViewModel>(NavigationContext);
                        Activities.DeActiveHazards = new SpecialisedObservableCollection<HazardDetailViewModel>(NavigationContext);
                        int activeHazardCount = 0;
                        int deActiveHazardCount = 0;
                        foreach (var hazards in Activities.Hazards)
                        {
                            if (hazards.IsActive)
                            {
                                activeHazardCount++;
                                hazards.HazardNumber = activeHazardCount;
                                Activities.ActiveHazards.Add(hazards);
                            }
                            else if (!hazards.IsActive)
                            {
                                deActiveHazardCount++;
                                hazards.HazardNumber = deActiveHazardCount;
                                Activities.DeActiveHazards.Add(hazards);
                            }

                        }
                    }
                }
            }
            // The parent totals are rebuilt from the new active collection before visibility,
            // count and maximum risk are recomputed from them.
            RefreshWorkActivity();
            SetHazardsVisibility();
            SetHazardCount();
            GetMaxRiskDescription(WorkActivityList);
            RaiseExternalChanges();
        }

        /// <summary>
        /// Recomputes the average and maximum of active hazards for the RA that owns the selected
        /// hazard. An RA with no active hazards gets 0 as its average.
        /// </summary>
        private void RefreshWorkActivity()
        {
            foreach (var Activities in WorkActivityList)
            {
                // Only rows with the selected hazard's RagId are recomputed.
                if (Activities.RagId == SelectedWorkActivity.RagId)
                {
                    int maxRiskCount = 0;
                    var maxRiskFactorDesc = "";
                    double totalRiskCount = 0;
                    foreach (var hazard in Activities.ActiveHazards)
                    {
                        totalRiskCount = totalRiskCount + Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));

                        // When no active hazard is left, ParentRiskColor keeps its previous value
                        // and ParentRiskFactorDescription becomes empty.
                        if (maxRiskCount < Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1)))
                        {
                            maxRiskCount = Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                            maxRiskFactorDesc = hazard.RiskFactorDescription;
                            Activities.ParentRiskColor = GetRiskColor(maxRiskCount);
                        }

                    }
                    Activities.AvgCount = (Activities.ActiveHazards.Count > 0 ? totalRiskCount / Activities.ActiveHazards.Count : 0).ToString();
                    if (Activities.AvgCount.Length > 4)
                    {
                        Activities.AvgCount = Activities.AvgCount.Substring(0, 3);
                    }
                    Activities.ParentRiskFactorDescription = maxRiskFactorDesc;
                }
            }
        }

        /// <summary>
        /// Cancels any earlier operation, builds the request and sends it. Returns null when there
        /// is nothing to save or the call is cancelled; other exceptions propagate after the busy
        /// flag has been cleared.
        /// </summary>
        public async Task<UpdateResponse<bool>> SaveRiskAssessmentDetail()
        {
            UpdateResponse<bool> repsonse = null;
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                SaveRiskAssessmentDetailRequest request= GetSaveRequest();
                if (request != null)
                {
                    repsonse = await VMService.DataService.VesselServiceCoreAPI.SaveRiskAssessmentDetail(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return repsonse;
        }

        /// <summary>
        /// True as soon as either list has an entry, whether or not anything was edited; any loaded
        /// rows are therefore enough to produce a save request.
        /// </summary>
        public bool IsRiskAsessmentUpdated()
        {
            return (_workActivityListForDelete != null && _workActivityListForDelete.Any()) || (WorkActivityList !=null && WorkActivityList.Any());
        }
        /// <summary>
        /// Returns null when both lists are empty. Otherwise every current row and every queued
        /// deletion goes into one request, and the vessel, source and source-type IDs are taken
        /// from the fields at the time of the call.
        /// </summary>
        public SaveRiskAssessmentDetailRequest GetSaveRequest()
        {
            if (IsRiskAsessmentUpdated())
            {
                var request = new SaveRiskAssessmentDetailRequest()
                {
                    VesId = _vesselId,
                    SourceId = _sourceId,
                    MlaIdSource = _mlaSourceId,
                    RiskAssessmentDetailList = new List<RiskAssessmentDetail>(),
                    AdditionalHazardDetailList = new List<HazardDetail>()
                };

                if (!string.IsNullOrWhiteSpace(RiskDesription) && MatrixValues!=null && MatrixValues.Any())
                {
                    // Takes the RAT_ID of the matrix row whose description equals the highest risk
                    // description and whose RAT_Type is 5; FirstOrDefault gives the type's default
                    // value when no row matches.
                    request.MaxRiskFactorRatId = _matrixValues.Where(x => x.RAT_Description == RiskDesription && x.RAT_Type == Convert.ToInt16("5")).Select(x => x.RAT_ID).FirstOrDefault();
                }

                if (WorkActivityList != null && WorkActivityList.Any())
                {
                    foreach (var activity in WorkActivityList)
                    {
                        // The two checks are exclusive, so each non-null row is sent either as a
                        // risk assessment or as additional hazards, never as both.
                        if (activity != null && activity.RiskArea != "Additional Job Hazards")
                        {
                            request.RiskAssessmentDetailList.Add(SetRiskAssessment(activity));
                        }
                        if (activity != null && activity.RiskArea == "Additional Job Hazards")
                        {
                            // Only the group's active hazards are sent; the group row itself is
                            // not saved.
                            if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
                            {
                                request.AdditionalHazardDetailList.AddRange(SetAdditionalHazardDetail(activity.ActiveHazards));
                            }
                        }
                    }
                }
                if(_workActivityListForDelete != null && _workActivityListForDelete.Any())
                {
                    _workActivityListForDelete.ForEach(x => 
                    {
                        // Rows without an RraId were never stored, so they are not sent. A stored
                        // risk assessment is sent whole, with it and every hazard flagged deleted.
                        if (x.RiskArea != "Additional Job Hazards" && !string.IsNullOrWhiteSpace(x.RraId))
                        {
                            RiskAssessmentDetail entity = SetRiskAssessment(x);
                            if (entity != null)
                            {
                                entity.IsDeleted = true;
                                if(entity.HazardList != null && entity.HazardList.Any())
                                {
                                    entity.HazardList.ForEach(h => h.IsDeleted = true);
                                }
                                request.RiskAssessmentDetailList.Add(entity);
                            }
                        }

                        else if(!string.IsNullOrWhiteSpace(x.PrzId))
                        {
                            var hazards = new SpecialisedObservableCollection<HazardDetailViewModel>();
                            hazards.Add(x);
                            var data = SetAdditionalHazardDetail(hazards);

                            if(data != null && data.Any())
                            {
                                data.ForEach(a => a.IsDeleted = true);
                                request.AdditionalHazardDetailList.AddRange(data);
                            }
                        }
                    });
                }

                return request;
            }
            return null;
        }

        /// <summary>
        /// Maps hazard view models to save objects. A hazard's own PrzId and RagId take precedence
        /// over those of its risk assessment, while RraId always comes from the risk assessment.
        /// Empty or null input gives null, and each hazard must have a non-null Entity, because its
        /// control measures are read from it.
        /// </summary>
        private List<HazardDetail> SetHazardDetail(SpecialisedObservableCollection<HazardDetailViewModel> hazards, string RagId, string PrzId, string rraId)
        {
            List<HazardDetail> hazardsDetail = null;
            if (hazards != null && hazards.Any())
            {
                if (hazardsDetail == null)
                {
                    hazardsDetail = new List<HazardDetail>();
                }
                foreach (var hazard in hazards)
                {
                    hazardsDetail.Add(new HazardDetail()
                    {
                        VesId = _vesselId,
                        MlaIdSource = _mlaSourceId,
                        Consequences = hazard.Consequences,
                        Controls = hazard.Controls,
                        Description = hazard.Description,
                        PrzId = hazard.PrzId ?? PrzId,
                        RagId = hazard.RagId ?? RagId,
                        RghId = hazard.RghId,
                        RraId = rraId,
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
            return hazardsDetail;
        }

        /// <summary>
        /// Maps additional hazards. IsActive is always true, and each initial value is copied from
        /// the current one rather than from the hazard's initial properties. Returns null for empty
        /// input.
        /// </summary>
        private List<HazardDetail> SetAdditionalHazardDetail(SpecialisedObservableCollection<HazardDetailViewModel> hazards)
        {
            List<HazardDetail> hazardsDetail = null;
            if (hazards != null && hazards.Any())
            {
                hazardsDetail = new List<HazardDetail>();
                foreach (var hazard in hazards)
                {
                    hazardsDetail.Add(new HazardDetail()
                    {
                        PrzId = hazard.PrzId,
                        VesId = _vesselId,
                        SourceId = _sourceId,
                        MlaIdSource = _mlaSourceId,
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
            return hazardsDetail;
        }

        /// <summary>
        /// Builds one risk assessment with both its active and de-activated hazards, active ones
        /// first. AvgCount is parsed back to a number, so "3.6" is saved as 3.6. MaxRiskCount is
        /// the leading digit of the highest description, or 0 when there is none, and Originator is
        /// the first character of RiskArea.
        /// </summary>
        private RiskAssessmentDetail SetRiskAssessment(HazardDetailViewModel activity)
        {
            var riskAssessmentDetail = new RiskAssessmentDetail()
            {
                VesId = _vesselId,
                MlaIdSource = _mlaSourceId,
                AverageRiskCount = Convert.ToDouble(activity.AvgCount),
                AverageRiskFactorDescription = activity.AvgCount,
                MaxRiskCount = !string.IsNullOrWhiteSpace(activity.ParentRiskFactorDescription) ? Convert.ToInt32(activity.ParentRiskFactorDescription.Substring(0, 1)) :0,
                MaxRiskFactorDescription = !string.IsNullOrWhiteSpace(activity.ParentRiskFactorDescription) ? activity.ParentRiskFactorDescription : null,
                Originator = !string.IsNullOrWhiteSpace(activity.RiskArea) ? activity.RiskArea.Substring(0, 1) : null,
                SystemAreaDescription = activity.SystemAreaDescription,
                RagId = activity.RagId,
                WorkActivityId = activity.WorkActivityId,
                WorkActivityDescription = activity.WorkActivityDescription,
                RefNumber = activity.RefNum,
                IsDeleted = activity.IsDeleted,
                RraId = activity.RraId,
                HazardList = new List<HazardDetail>(),
            };

            if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
            {
                // The risk assessment's RraId is passed down so every hazard is tied to it.
                var activeHazards = SetHazardDetail(activity.ActiveHazards, activity.RagId, activity.PrzId, riskAssessmentDetail.RraId);
                if(activeHazards != null && activeHazards.Any())
                {
                    riskAssessmentDetail.HazardList.AddRange(activeHazards);
                }
            }
            if (activity.DeActiveHazards != null && activity.DeActiveHazards.Any())
            {
                var deActiveHazards = SetHazardDetail(activity.DeActiveHazards, activity.RagId, activity.PrzId, riskAssessmentDetail.RraId);
                if (deActiveHazards != null && deActiveHazards.Any())
                {
                    riskAssessmentDetail.HazardList.AddRange(deActiveHazards);
                }
            }
            return riskAssessmentDetail;
        }

        /// <summary>
        /// Copies the further control measures with this view model's vessel ID; returns null for a
        /// null or empty list.
        /// </summary>
        private List<FurtherControlMeasures> SetFurtherControlMeasureDetails(List<FurtherControlMeasures> fcm)
        {
            List<FurtherControlMeasures> furtherControlMeasures = null;
            if (fcm != null && fcm.Any())
            {
                furtherControlMeasures = new List<FurtherControlMeasures>();
                foreach (var fcms in fcm)
                {
                    furtherControlMeasures.Add(new FurtherControlMeasures
                    {
                        PrzId = fcms.PrzId,
                        VesId = _vesselId,
                        ActionDate = fcms.ActionDate,
                        FurtherRisk = fcms.FurtherRisk,
                        ReviewDate = fcms.ReviewDate,
                        RfcId = fcms.RfcId,
                        RfcNumber = fcms.RfcNumber,
                        UpdatedSite = fcms.UpdatedSite,
                        IsDeleted = fcms.IsDeleted
                    });
                }
            }
            return furtherControlMeasures;
        }

        /// <summary>
        /// Unregistration must use the same types, tokens and handlers as the constructor;
        /// otherwise the handlers stay registered. SelectedWorkActivity is cleared while the
        /// command fields still exist, so the command refresh in its setter does not create new
        /// ones. Dirty state is cleared before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<RiskAssessmentDetailViewModel>(this, ID, RiskAssessmentMapped);
            Messenger.Default.Unregister<HazardsDetailViewModel>(this, ID + "HazardAdded", HazardAdded);
            Messenger.Default.Unregister<HazardsDetailViewModel>(this, ID + "HazardEdited", HazardEdited);
            Messenger.Default.Unregister<HazardsDetail>(this, ID, FCMAdded);
            if (_masterContextMenu != null)
            {
                _masterContextMenu.Cleanup();
                _masterContextMenu = null;
            }
            if (WorkActivityList != null)
            {
                WorkActivityList.Cleanup();
                WorkActivityList = null;
            }
            if (MatrixValues != null)
            {
                MatrixValues.Clear();
                MatrixValues = null;
            }
            if (SelectedWorkActivity != null)
            {
                SelectedWorkActivity.Cleanup();
                SelectedWorkActivity = null;
            }
            if (_mapRiskAssessmentCommand != null)
            {
                _mapRiskAssessmentCommand = null;
            }
            if (_removeRiskAssessmentCommand != null)
            {
                _removeRiskAssessmentCommand = null;
            }
            if (_addHazardCommand != null)
            {
                _addHazardCommand = null;
            }
            if (_editHazardCommand != null)
            {
                _editHazardCommand = null;
            }
            if (_addFCMCommand != null)
            {
                _addFCMCommand = null;
            }
            if (_removeHazardCommand != null)
            {
                _removeHazardCommand = null;
            }
            if (_hazardTypeCommand != null)
            {
                _hazardTypeCommand = null;
            }
            if (_workActivityListForDelete != null)
            {
                // Queued rows are cleaned up too, since they are no longer held by
                // WorkActivityList.
                _workActivityListForDelete.ForEach(x => x.Cleanup());
                _workActivityListForDelete.Clear();
                _workActivityListForDelete = null;
            }
            ClearIsDirty();
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Raises a change notification on every assignment, changed or not; a new value affects
        /// later requests only and does not reload anything.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Changing this does not reload the rows; it only changes which source later loads and
        /// saves use.
        /// </summary>
        public string SourceId
        {
            get { return _sourceId; }
            set
            {
                _sourceId = value;
                RaisePropertyChanged(() => SourceId);
            }
        }

        /// <summary>
        /// Points the view model at another source record, as when its rows are copied to a new one.
        /// </summary>
        public void SetSourceAndSourceTypeId(string sourceId, string mlaSourceId)
        {
            // Changes neither notification nor the rows; only the next load or save request sees
            // the new IDs.
            _sourceId = sourceId;
            _mlaSourceId = mlaSourceId;
        }
    }

}
