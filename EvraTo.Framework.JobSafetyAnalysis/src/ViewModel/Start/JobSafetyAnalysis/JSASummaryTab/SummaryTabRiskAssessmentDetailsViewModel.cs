/*
 * Drives the risk-assessment part of a job safety analysis summary tab. It turns the job details
 * passed in into one list of rows: mapped risk assessments that have hazards, plus one built
 * "Additional Job Hazards" group row. The list can show either the active or the de-activated
 * hazards, and the hazard count and row visibility follow that choice. When the selected row
 * changes, the view model rebuilds the row's context menu and asks the service for hazard detail.
 * The menu's commands are gated by CanEdit, which combines job status, the control rights returned
 * by the service and the user's role. They unmap assessments, remove additional hazards or toggle
 * a hazard's status, and after each successful change the view model clears dirty flags and sends
 * a JobCreationChangeMessage for the job. Cleanup unregisters the three messenger handlers that
 * the constructor registers and cleans up the child view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselJSA;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSASummaryTab
{
    public class SummaryTabRiskAssessmentDetailsViewModel : BaseViewModel
    {
        #region Members

        /// <summary>
        /// Vessel identifier read from the parameter's SelectedVessel; stays null when there is no
        /// vessel or its identifier is blank. It is passed on to the FCM dialog, the edit-hazard
        /// dialog and the map-assessment view.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Job identifier copied from the parameter. It keys the control-rights lookup and every
        /// JobCreationChangeMessage sent after a successful change.
        /// </summary>
        private string _jobId;
        /// <summary>
        /// True only while RefreshRiskAssessmentDetails builds the list. GetRiskAssessmentDetails
        /// picks an initial selection only while this is still true.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// Control-right keys returned by the service for this job. CanEdit looks for the
        /// Submitted, Reviewed and AuthenticatedLocked key values in it.
        /// </summary>
        private List<string> _availableActionRights;
        /// <summary>
        /// Current user, filled in asynchronously by GetCurrentUser. Until it arrives, the
        /// creator-role branch of CanEdit cannot be met.
        /// </summary>
        private User _loginUserDetail;
        /// <summary>
        /// Constructor argument that supplies status, job id, vessel, creator role and job type.
        /// When it is null, nothing is loaded and CanEdit returns false.
        /// </summary>
        private JsaJobDetailResponseViewModel _parameter;
        /// <summary>
        /// Created on the first selection change, if it was not created before, and shown only for
        /// rows that carry a JahId.
        /// </summary>
        private HazardDetailsViewModel _detailsView;
        private bool _isShowDetails;
        private bool isExpanded;
        /// <summary>
        /// Chooses between the active and the de-activated hazard view. It drives HazardCount, row
        /// visibility, the De-/Re-Activate menu label and the direction of the status change sent
        /// by ChangeHazardStatus.
        /// </summary>
        private bool _isActivated;
        private SpecialisedObservableCollection<JSAHazardDetailViewModel> _workActivityList;
        private JSAHazardDetailViewModel _selectedWorkActivity;
        private JSAHazardDetailViewModel _selectedHazard;
        private int _hazardCount;
        /// <summary>
        /// Context menu for the selected row; it is cleared and refilled on every selection change.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _masterContextMenu;
        /// <summary>
        /// Only cleared and cleaned up in this class; the loops that build rows use local variables
        /// of the same name.
        /// </summary>
        private JSARiskAssessmentDetailViewModel _riskAssessment;
        private SpecialisedObservableCollection<HazardIdentificationImageViewModel> _hazardIdentificationList;
        private JSAJobDetailViewModel _selectedJSADetails;

        /// <summary>
        /// Command fields are created on demand by their property getters; Cleanup sets them back
        /// to null.
        /// </summary>
        private RelayCommand _hazardTypeCommand;
        private RelayCommand _mapRiskAssessmentCommand;
        private RelayCommand _removeRiskAssessmentCommand;
        private RelayCommand _addFCMCommand;
        private RelayCommand _addHazardCommand;
        private RelayCommand _editHazardCommand;
        private RelayCommand _removeHazardCommand;
        private RelayCommand<string> _setSelectedRowCommand;
        private RelayCommand _hazardsIdentificationCommand;
        #endregion Members

        #region Public Properties

        /// <summary>
        /// Gets or sets the DetailsView.
        /// </summary>
        /// <value>The DetailsView.</value>
        public HazardDetailsViewModel DetailsView
        {
            get { return _detailsView; }
            set
            {
                Set(() => DetailsView, ref _detailsView, value);
            }
        }

        /// <summary>
        /// Gets or sets the IsShowDetails.
        /// </summary>
        /// <value>The IsShowDetails.</value>
        public bool IsShowDetails
        {
            get { return _isShowDetails; }
            set
            {
                Set(() => IsShowDetails, ref _isShowDetails, value);
            }
        }
       
        /// <summary>
        /// Gets or sets the IsExpanded.
        /// </summary>
        /// <value>The IsExpanded.</value>
        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                Set(() => IsExpanded, ref isExpanded, value);
            }
        }

        /// <summary>
        /// Gets or sets the IsActivated.
        /// </summary>
        /// <value>The IsActivated.</value>
        public bool IsActivated
        {
            get
            {
                return _isActivated;
            }
            set
            {
                // Set returns true only when the value actually changes, so the count and
                // visibility are recomputed only when the view switches between active and
                // de-activated hazards.
                if (Set(() => IsActivated, ref _isActivated, value))
                {
                    setHazardCount();
                    setHazardsVisibility();
                }
            }
        }

        /// <summary>
        /// Gets or sets the WorkActivityList.
        /// </summary>
        /// <value>The WorkActivityList.</value>
        public SpecialisedObservableCollection<JSAHazardDetailViewModel> WorkActivityList
        {
            get { return _workActivityList; }
            set
            {
                Set(() => WorkActivityList, ref _workActivityList, value);
            }
        }

        /// <summary>
        /// Gets or sets the SelectedWorkActivity.
        /// </summary>
        /// <value>The SelectedWorkActivity.</value>
        public JSAHazardDetailViewModel SelectedWorkActivity
        {
            get { return _selectedWorkActivity; }
            set
            {
                // Everything below runs only when the selection really changes; selecting the same
                // row again rebuilds nothing.
                if (Set(() => SelectedWorkActivity, ref _selectedWorkActivity, value))
                {
                    // Re-evaluates CanExecute of the menu commands, because most of their
                    // conditions read the selected row.
                    RaiseCommandChange();
                    IsExpanded = true;

                    if (DetailsView == null)
                    {
                        DetailsView = new HazardDetailsViewModel(NavigationContext,false);
                    }                   

                    if (SelectedWorkActivity != null)
                    {
                        // A row with a JahId is a single hazard, so its extra detail is fetched.
                        // Rows without one are group rows and hide the details panel instead.
                        if (!string.IsNullOrWhiteSpace(SelectedWorkActivity.JahId))
                        {
                            IsShowDetails = true;
                            DetailsView.IsVisible = true;

                            // Any earlier cancellation token is released before a new one is
                            // taken, so this detail request runs under the newest token.
                            ReleaseCurrentCancelationToken();
                            var cancelToken = GetCurrentCancellationToken();
                            // Started but not awaited: the setter returns at once, and
                            // GetHazardAdditionalDetail sets SelectedHazard and broadcasts it when
                            // the call finishes.
                            var task = GetHazardAdditionalDetail(SelectedWorkActivity.JahId,cancelToken);


                        }
                        else
                        {
                            IsShowDetails = false;
                            DetailsView.IsVisible = false;
                            // Sends a null selection tagged with this navigation context's id, so
                            // receivers of the selection message get no hazard for a group row.
                            Messenger.Default.Send(new SelectionMessage<JSAHazardDetailViewModel>(null, NavigationContext?.ID, null));
                        }
                        if (MasterContextMenu == null)
                        {
                            MasterContextMenu = new SpecialisedObservableCollection<MenuItem>();
                        }
                        // The menu instance is kept and only its items are replaced, so bindings
                        // to MasterContextMenu see the change without a new collection.
                        MasterContextMenu.Clear();
                        // Top-level mapped assessment row (no ParentId, a RiskArea other than the
                        // additional group): the only entry is Unmap RA. The additional group row
                        // itself matches none of the three branches and gets an empty menu.
                        if (string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId) && !string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) &&(!SelectedWorkActivity.RiskArea.Equals("Additional Job Hazards")))
                        {
                            MasterContextMenu.Add(new MenuItem() { Label = " Unmap RA", Command = RemoveRiskAssessmentCommand, Icon = new ResourceIcon("RemoveGeometry") });
                        }
                        else if (!string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId) && string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) &&  (!SelectedWorkActivity.ParentId.Equals("Additional Job Hazards")))
                        {
                            
                            // Hazard row under a mapped assessment (ParentId set, no RiskArea,
                            // parent not the additional group). The entries are Add Further
                            // Control Measures, a status toggle whose label and icon follow
                            // IsActivated, and any entries from DetailsView.ShowDetailsMenu.
                            MasterContextMenu.Add(new MenuItem() { Label = "Add Further Control Measures", Command = AddFCMCommand, Icon = new ResourceIcon("PlusGeometry") });
                            MasterContextMenu.Add(new MenuItem() { Label = IsActivated ? "De-Activate" : "Re-Activate", Command = HazardTypeCommand, Icon = IsActivated ? new ResourceIcon("DeactivateRiskAssessmentGeometry") : new ResourceIcon("ActivateRiskAssessmentGeometry") });

                            if (DetailsView != null && DetailsView.ShowDetailsMenu != null)
                            {
                                MasterContextMenu.AddRange(DetailsView.ShowDetailsMenu.ToList());
                            }
                        }
                        else if (!string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId) && string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && (SelectedWorkActivity.ParentId.Equals("Additional Job Hazards")) && SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.DeActiveHazards == null)
                        {

                            // Reached for a child of the additional group that has no nested
                            // hazard lists of its own. Such rows get edit and delete entries, then
                            // the DetailsView menu entries.
                            MasterContextMenu.Add(new MenuItem() { Label = " Edit Additional Hazard", Command = EditHazardCommand, Icon = new ResourceIcon("EditGeometry") });
                            MasterContextMenu.Add(new MenuItem() { Label = " Delete Additional Hazard", Command = RemoveHazardCommand, Icon = new ResourceIcon("RemoveGeometry") });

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
        /// Gets or sets the SelectedHazard.
        /// </summary>
        /// <value>The SelectedHazard.</value>
        public JSAHazardDetailViewModel SelectedHazard
        {
            get { return _selectedHazard; }
            set { Set(() => SelectedHazard, ref _selectedHazard, value); }
        }

        /// <summary>
        /// Gets or sets the HazardCount.
        /// </summary>
        /// <value>The HazardCount.</value>
        public int HazardCount
        {
            get { return _hazardCount; }
            set { Set(() => HazardCount, ref _hazardCount, value); }
        }

        /// <summary>
        /// Gets or sets the MasterContextMenu.
        /// </summary>
        /// <value>The MasterContextMenu.</value>
        public SpecialisedObservableCollection<MenuItem> MasterContextMenu
        {
            get { return _masterContextMenu; }
            set { Set(() => MasterContextMenu, ref _masterContextMenu, value); }
        }

        /// <summary>
        /// Gets or sets the RiskAssessment.
        /// </summary>
        /// <value>The RiskAssessment.</value>
        public JSARiskAssessmentDetailViewModel RiskAssessment
        {
            get { return _riskAssessment; }
            set { Set(() => RiskAssessment, ref _riskAssessment, value); }
        }

        /// <summary>
        /// Gets or sets the HazardIdentificationList.
        /// </summary>
        /// <value>The HazardIdentificationList.</value>
        public SpecialisedObservableCollection<HazardIdentificationImageViewModel> HazardIdentificationList
        {
            get { return _hazardIdentificationList; }
            set { Set(() => HazardIdentificationList, ref _hazardIdentificationList, value); }
        }

        /// <summary>
        /// Gets or sets the SelectedJSADetails.
        /// </summary>
        /// <value>The SelectedJSADetails.</value>
        public JSAJobDetailViewModel SelectedJSADetails
        {
            get { return _selectedJSADetails; }
            set { Set(() => SelectedJSADetails, ref _selectedJSADetails, value); }
        }
        #endregion Public Properties 

        #region Command Properties
        public RelayCommand HazardTypeCommand
        {
            get
            {
                // Each command is created once on first access and reused; its CanExecute delegate
                // is re-checked through RaiseCommandChange.
                return _hazardTypeCommand ??
                       (_hazardTypeCommand = new RelayCommand(HazardTypeChanged, CanHazardTypeChanged));
            }
        }
        public RelayCommand MapRiskAssessmentCommand
        {
            get
            {
                return _mapRiskAssessmentCommand ??
                       (_mapRiskAssessmentCommand = new RelayCommand(MapRiskAssessment, CanMapRiskAssessment));
            }
        }
        public RelayCommand RemoveRiskAssessmentCommand
        {
            get
            {
                return _removeRiskAssessmentCommand ??
                       (_removeRiskAssessmentCommand = new RelayCommand(RemoveRiskAssessment, CanRemoveRiskAssessment));
            }
        }
        public RelayCommand AddFCMCommand
        {
            get
            {
                return _addFCMCommand ??
                       (_addFCMCommand = new RelayCommand(AddFCM, CanAddFCM));
            }
        }
        public RelayCommand AddHazardCommand
        {
            get
            {
                return _addHazardCommand ??
                       (_addHazardCommand = new RelayCommand(AddHazard, CanAddHazard));
            }
        }
        public RelayCommand EditHazardCommand
        {
            get
            {
                return _editHazardCommand ??
                       (_editHazardCommand = new RelayCommand(EditHazard, CanEditHazard));
            }
        }
        public RelayCommand RemoveHazardCommand
        {
            get
            {
                return _removeHazardCommand ??
                       (_removeHazardCommand = new RelayCommand(RemoveHazard, CanRemovehazard));
            }
        }
        public RelayCommand<string> SetSelectedRowCommand
        {
            get
            {
                return _setSelectedRowCommand ??
                       (_setSelectedRowCommand = new RelayCommand<string>(ShowDetails));
            }
        }
        public RelayCommand HazardsIdentificationCommand
        {
            get
            {
                // Built without a CanExecute delegate; it only opens the hazard identification
                // navigation.
                return _hazardsIdentificationCommand ??
                       (_hazardsIdentificationCommand = new RelayCommand(HazardsIdentification));
            }
        }
        #endregion Command Properties

        #region Constructor
        public SummaryTabRiskAssessmentDetailsViewModel(INavigationContext navigationContext, JSAJobDetailViewModel selectedJSADetails, JsaJobDetailResponseViewModel parameter) : base(navigationContext)
        {   
            _parameter = parameter;
            SelectedJSADetails = selectedJSADetails;
            // String tokens tie these handlers to messages sent under the same token by other view
            // models; CleanupDetails unregisters the same three pairs.
            Messenger.Default.Register<bool>(this, "RiskAssessmentMapped", RiskAssessmentMapped);
            Messenger.Default.Register<bool>(this, "HazardAdded", HazardAdded);
            Messenger.Default.Register<JSAHazardDetailViewModel>(this, "FCMAdded", FCMAdded);

            // Starts in the active-hazard view. WorkActivityList is still null here, so the count
            // and visibility updates triggered by the setter do nothing yet.
            IsActivated = true;

            // Started without awaiting; the user arrives later. CanEdit's role check stays false
            // until then, and it is re-evaluated only when RaiseCommandChange runs.
            var t = GetCurrentUser();
           
            // Async void, so the constructor returns before the rights and the list are loaded.
            RefreshRiskAssessmentDetails();
            LoadHazardsIdentificationList();
        }
        #endregion Constructor

        #region Private Methods
        /// <summary>
        /// Loads the control rights first and builds the list only afterwards. The
        /// RaiseCommandChange at the end of SetWorkActivityListDetails then evaluates every command
        /// with the rights in place.
        /// </summary>
        private async void RefreshRiskAssessmentDetails()
        {
            if (_parameter != null)
            {
                _vesselId = (_parameter.SelectedVessel != null) && !string.IsNullOrWhiteSpace(_parameter.SelectedVessel.Identifier) ? _parameter.SelectedVessel.Identifier : null;
                _jobId = _parameter.JobId;
                // Marks the first load, so a later GetRiskAssessmentDetails call made while this
                // is still true chooses the first row.
                _isInitialLoad = true;
                // Forces the active-hazard view before the list is built, so the first count and
                // visibility pass use active hazards.
                IsActivated = true;
                ReleaseCurrentCancelationToken();
                var cancelToken = GetCurrentCancellationToken();
                await GetAvailableActionRights(cancelToken);
                 SetWorkActivityListDetails();
            }
        }

        private void SetWorkActivityListDetails()
        {
            // The list is rebuilt from SelectedJSADetails on every load. Only mapped assessments
            // that have at least one active or de-activated hazard are added.
            WorkActivityList = new SpecialisedObservableCollection<JSAHazardDetailViewModel>();

            // Every level is checked for null, so a missing entity or an empty RiskAssessments
            // list leaves the list with at most the additional group row.
            if (_selectedJSADetails != null && _selectedJSADetails.Entity != null && _selectedJSADetails.Entity.RiskAssessments != null && _selectedJSADetails.Entity.RiskAssessments.Any())
            {
                foreach (var x in SelectedJSADetails.Entity.RiskAssessments)
                {
                    // Each entity is wrapped, and only the wrapper's WorkActivity row enters the
                    // list; the wrapper itself is not kept.
                    var RiskAssessment = new JSARiskAssessmentDetailViewModel(x, NavigationContext, false);
                    if (RiskAssessment.WorkActivity != null && ((RiskAssessment.WorkActivity.ActiveHazards != null && RiskAssessment.WorkActivity.ActiveHazards.Any()) || (RiskAssessment.WorkActivity.DeActiveHazards != null && RiskAssessment.WorkActivity.DeActiveHazards.Any()))){
                        WorkActivityList.Add(RiskAssessment.WorkActivity);
                        // Collapses the list whenever a mapped row is added. The later selection
                        // of the first row sets IsExpanded back to true if that changes the
                        // selection.
                        this.IsExpanded = false;
                    }
                }

            }

                // All additional hazards are gathered under one built group row. Its RiskArea is
                // "Additional Job Hazards" and each child's ParentId holds the same text, which is
                // what the menu and CanExecute checks test for.
                if ((_selectedJSADetails != null && _selectedJSADetails.Entity != null && _selectedJSADetails.Entity.AdditionalHazardList != null && _selectedJSADetails.Entity.AdditionalHazardList.Any()))
            {
                var AdditionalHazard = new JSAHazardDetailViewModel();
                var AdditionalHazardList = new SpecialisedObservableCollection<JSAHazardDetailViewModel>();


                foreach (var x in _selectedJSADetails.Entity.AdditionalHazardList)
                {
                    // Tags each child with the group text as ParentId, which is how the menu and
                    // the Can* methods tell additional hazards from hazards under a mapped
                    // assessment.
                    AdditionalHazardList.Add(new JSAHazardDetailViewModel(x, NavigationContext, false){ParentId= "Additional Job Hazards" }) ;
                }
                AdditionalHazard.ActiveHazards = AdditionalHazardList;

                // The group's score comes from the first character of each child's
                // RiskFactorDescription, read as an integer. A description that is empty, null or
                // starts with a non-digit makes Substring or Convert.ToInt32 throw.
                int MaxCount = 0;
                string MaxCountDescription = "";
                double Sum = 0;
                int HazardNum = 0;
                foreach (var item in AdditionalHazardList)
                {
                    // Numbers the children 1, 2, 3 … in list order, writing the number onto each
                    // child view model.
                    HazardNum++;
                    item.HazardNumber = HazardNum;
                    Sum = Sum + Convert.ToInt32(item.RiskFactorDescription.Substring(0, 1));
                    // Colour and description change only when a strictly higher score appears, so
                    // among equal scores the first child's description is kept. Worked case:
                    // descriptions starting "2", "5", "3" give a maximum of 5, which is KPI.Bad,
                    // and keep the "5…" description.
                    if (MaxCount < Convert.ToInt32(item.RiskFactorDescription.Substring(0, 1)))
                    {
                        MaxCount = (Convert.ToInt32(item.RiskFactorDescription.Substring(0, 1)));
                        MaxCountDescription = item.RiskFactorDescription;

                        AdditionalHazard.ParentRiskColor = GetRiskColor(MaxCount);
                        AdditionalHazard.ParentriskFactorDescription = MaxCountDescription;
                    }
                }
                // Same worked case: the sum is 10 over 3 children, so the average is
                // 3.3333333333333335. The list is known to be non-empty here because Any() was
                // checked above.
                AdditionalHazard.AvgCount = (Sum / AdditionalHazardList.ItemsCount).ToString();
                // A string longer than four characters is cut to its first three, so
                // "3.3333333333333335" becomes "3.3". A four-character string such as "2.25" is
                // kept whole.
                if (AdditionalHazard.AvgCount.Length > 4)
                {
                    AdditionalHazard.AvgCount = AdditionalHazard.AvgCount.Substring(0, 3);
                }
                AdditionalHazard.RiskArea = "Additional Job Hazards";
                WorkActivityList.Add(AdditionalHazard);
            }

            //Set Hazard Count
            setHazardCount();
            // Visibility is computed after the count and before a row is selected, so the
            // selection's menu is built over a list whose rows already show or hide for the
            // current view.
            setHazardsVisibility();
            if (WorkActivityList != null && WorkActivityList.Any())
            {
                // Selecting the first row runs the setter: it builds that row's menu and, when the
                // row has a JahId, fetches its detail.
                SelectedWorkActivity = WorkActivityList.FirstOrDefault();
            }
            // Cleared after the first build, so the initial-selection branch in
            // GetRiskAssessmentDetails runs only while a first load is still in progress.
            _isInitialLoad = false;
            // Runs after both the rights and the list are set, so command availability reflects
            // the loaded state.
            RaiseCommandChange();

        }
        private void LoadHazardsIdentificationList()
        {
            HazardIdentificationList = new SpecialisedObservableCollection<HazardIdentificationImageViewModel>();

            // One entry per HazardImages value: the title comes from the enum description and the
            // image from a pack URI into the resource assembly, built from the enum key value.
            foreach (var hazard in Enum.GetValues(typeof(HazardImages)))
            {
                string hazardImageSource = @"pack://application:,,,/EvraTo.Framework.Resource;component/Images/Hazard/" + EnumsHelper.GetKeyValue<HazardImages>((HazardImages)hazard);
                // An exception while building one entry, such as an image that cannot be loaded,
                // drops only that entry; the loop carries on with the next value.
                try
                {
                    HazardIdentificationList.Add(new HazardIdentificationImageViewModel() { Title = EnumsHelper.GetDescription<HazardImages>((HazardImages)hazard), HazardImageSource = new BitmapImage(new Uri(hazardImageSource)) });
                }
                catch (Exception)
                {
                }
            }
        }

        private async Task GetAvailableActionRights(CancellationToken cancelToken)
        {
            // Reset to an empty list before the request. While the call is pending, when the job
            // id is blank, or after a cancellation, CanEdit sees no rights.
            _availableActionRights = new List<string>();
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_jobId))
                {
                    // Cancellation is swallowed and leaves the empty list in place. Any other
                    // exception passes to the caller after the busy counter is released.
                    this._availableActionRights = await VMService.DataService.VesselJSAService.GetJSAControlRights(_jobId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Busy is added before the try and removed in finally, so the busy indicator is
                // released on success, cancellation or error.
                RemoveIsBusy();
            }
        }

        private async Task GetCurrentUser()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            // Cleared first, so a failed or cancelled lookup leaves no earlier user in place.
            _loginUserDetail = null;

            AddIsBusy();
            try
            {
                _loginUserDetail = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanMapRiskAssessment()
        {
            return CanEdit();
        }

        /// <summary>
        /// A row is shown only when it has hazards of the kind currently in view. A row with two
        /// active and no de-activated hazards is visible in the active view and hidden in the
        /// other. The additional group row has only ActiveHazards, so it is hidden in the
        /// de-activated view.
        /// </summary>
        private void setHazardsVisibility()
        {
            if (WorkActivityList != null && WorkActivityList.Any())
            {
                foreach (JSAHazardDetailViewModel item in WorkActivityList)
                {
                    if (item.ActiveHazards != null && item.ActiveHazards.Any() && IsActivated)
                    {
                        item.IsRiskVisible = true;
                    }
                    else if (item.DeActiveHazards != null && item.DeActiveHazards.Any() && !IsActivated)
                    {
                        item.IsRiskVisible = true;
                    }
                    else
                    {
                        item.IsRiskVisible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Only hazard rows under a mapped assessment qualify: the row needs a ParentId other than
        /// the additional group, no nested hazard lists, and CanEdit must allow it. Top-level rows
        /// and additional hazards return false.
        /// </summary>
        private bool CanHazardTypeChanged()
        {
            if (SelectedWorkActivity != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId))
                {
                    return false;
                }
                else if (!(SelectedWorkActivity.ParentId.Equals("Additional Job Hazards")) && SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.DeActiveHazards==null && CanEdit())
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Two separate grants. First: status is Create or Draft, and either the rights contain the
        /// Submitted or Reviewed key or the user's primary role equals the creator role. Second:
        /// status is Submitted or Reviewed and the rights contain the AuthenticatedLocked key.
        /// Worked case: a Draft job with no rights, opened by a user whose role matches the creator
        /// role, is editable; a Submitted job whose rights hold only Submitted is not.
        /// </summary>
        private bool CanEdit()
        {
            bool BtnEnable = false;
            if (_parameter != null)
            {
                // Status is compared with the enum descriptions, while rights are compared with
                // the enum key values.
                if (
                       (_parameter.Status == EnumsHelper.GetDescription(JSAStatus.Create) ||
                        _parameter.Status == EnumsHelper.GetDescription(JSAStatus.Draft)) &&
                       ((_availableActionRights != null &&
                         (_availableActionRights.Any(
                             x => x == EnumsHelper.GetKeyValue(JSAStatus.Submitted)) ||
                          _availableActionRights.Any(
                             x => x == EnumsHelper.GetKeyValue(JSAStatus.Reviewed)))) ||
                        (_loginUserDetail != null && _loginUserDetail.PrimaryRole != null &&
                         _parameter.CreatorRoleIdentifier == _loginUserDetail.PrimaryRole.RoleId))
                )
                {
                    BtnEnable = true;
                }

                if ((_parameter.Status == EnumsHelper.GetDescription(JSAStatus.Submitted) ||
                _parameter.Status == EnumsHelper.GetDescription(JSAStatus.Reviewed)) &&
                _availableActionRights != null &&
                (_availableActionRights.Any(
                    x => x == EnumsHelper.GetKeyValue(JSAStatus.AuthenticatedLocked))))
                {
                    BtnEnable = true;
                }
            }

            return BtnEnable;

        }

        private void HazardTypeChanged()
        {
            if(SelectedWorkActivity !=null)
            {
                if(IsActivated)   //De activate the RA first selected menu option - De-Activate
                {
                   // De-activation needs at least one of three things: an additional group exists,
                   // some non-deleted mapped row has more than one active hazard, or the row
                   // sharing the selected hazard's RagId has more than one. The || checks stop at
                   // the first true one. Worked case: one mapped assessment with one active hazard
                   // and no additional group reaches the warning.
                   if((WorkActivityList.Any(x=>x.RiskArea== "Additional Job Hazards")) || WorkActivityList.Where(x=>x.RiskArea!= "Additional Job Hazards" && !x.IsDeleted && x.ActiveHazards.Count>1).Count()>0 || WorkActivityList.Where(x => x.RagId == SelectedWorkActivity.RagId && !x.IsDeleted).FirstOrDefault().ActiveHazards.Count > 1)
                    {
                        // All risk activiites visible
                        VMService.DialogService.Confirm("Are you sure to de-activate the selected hazard ?", (confirmed) =>
                        {
                            if (confirmed.HasValue && confirmed.Value)
                            {
                                // Runs only after the user confirms, and is not awaited; the
                                // dialog callback returns at once.
                                var task = ChangeHazardStatus();
                            }
                        });
                    }
                    else
                    {
                        // atleast one risk activity should be visible
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "There should be at least one additional hazard or mapped RA with at least one active hazard");
                    }
                }
                else
                {
                    // In this branch IsActivated is already false, so re-activation needs only the
                    // confirmation, with none of the de-activation count checks.
                    if (!IsActivated)  // Activate the RA first selected menu option - activate
                    {
                        VMService.DialogService.Confirm("Are you sure to re-activate the selected hazard ?", (confirmed) =>
                        {
                            if (confirmed.HasValue && confirmed.Value)
                            {
                                var task = ChangeHazardStatus();
                            }
                        });
                    }
                }
            }
        }

        private async Task ChangeHazardStatus()
        {
            ReleaseCurrentCancelationToken();
            AddIsBusy();
            // If the service is not called (no selection or blank JahId) or the call is cancelled,
            // this locally created response is the one tested below.
            UpdateResponse<bool> response=new UpdateResponse<bool>();
            try
            {
               if(_selectedWorkActivity !=null && !string.IsNullOrWhiteSpace(_selectedWorkActivity.JahId))
                {
                    // IsActive is sent as the opposite of the current view: false from the active
                    // view, which de-activates, and true from the de-activated view.
                    response = await VMService.DataService.VesselJSAService.UpdateJSAHazardStatus(
                    new UpdateJSAHazardStatusRequest()
                    {
                        JahId = _selectedWorkActivity.JahId,
                        IsActive = !IsActivated
                    },GetCurrentCancellationToken());
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // On success, the view model clears its own and its children's dirty flags, then tells
            // listeners the job changed. The list here is not reloaded.
            if (response != null && response.OperationSuccess)
            {
                ClearDirty();
                base.ClearIsDirty();
                Messenger.Default.Send(new JobCreationChangeMessage(_jobId, ChangeTypes.Update));
                // The service call does not change IsActivated, so the view still in use decides
                // which success message appears.
                if (IsActivated)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Hazard deactivated successfully");
                }
                else if (!IsActivated)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Hazard activated successfully");
                }
            }
        }

        private void FCMAdded(JSAHazardDetailViewModel selectedActivity)
        {
            base.ClearIsDirty();
            // Starts a summary reload without awaiting it, and sends true under "RefreshDetails"
            // straight away, before that reload finishes.
            var task = GetRiskAssessmentDetails();
            Messenger.Default.Send(true, "RefreshDetails");
        }
        private void HazardsIdentification()
        {
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigationHazardsIdentification(NavigationContext);
        }

        private void ShowDetails(string workActivityID)
        {
            if (!string.IsNullOrWhiteSpace(workActivityID))
            {
                // The argument is matched against RiskArea, so only top-level rows (mapped
                // assessments or the additional group) can be selected this way. A name with no
                // match selects null, and the setter then leaves the menu items unchanged.
                SelectedWorkActivity = WorkActivityList.FirstOrDefault(x => x.RiskArea == workActivityID);
            }
        }

        private async Task GetHazardAdditionalDetail(string hazardId,CancellationToken token)
        {
            AddIsBusy();
            // Starts as an empty detail, so a blank id or a cancelled request still produces a
            // non-null result. That empty detail is then wrapped and broadcast like a real one.
            JSAHazardDetail result = new JSAHazardDetail();
            try
            {
                if (!string.IsNullOrWhiteSpace(hazardId))
                {
                    result = await VMService.DataService.VesselJSAService.GetJSAHazardAdditionalDetail(hazardId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Only a null result from the service skips the update. Otherwise SelectedHazard is
            // replaced and sent with this navigation context's id, which the details side
            // receives.
            if (result != null)
            {
                SelectedHazard = new JSAHazardDetailViewModel(result, NavigationContext, false);
                Messenger.Default.Send(new SelectionMessage<JSAHazardDetailViewModel>(SelectedHazard, NavigationContext?.ID, null));
            }
        }
        #endregion Private Methods

        #region Messenger
        private void RiskAssessmentMapped(bool riskMapped)
        {
            // A false flag is ignored. A true flag only clears dirty state and forwards a
            // job-change message; this view model does not rebuild its list here.
            if (riskMapped)
            {
                ClearDirty();
                base.ClearIsDirty();
                Messenger.Default.Send(new JobCreationChangeMessage(_jobId, ChangeTypes.Update));
            }
        }

        private void HazardAdded(bool hazardAdded)
        {
            // Same handling as RiskAssessmentMapped: it clears flags and forwards a change
            // message, leaving reloading to whoever receives it.
            if (hazardAdded)
            {
                ClearDirty();
                base.ClearIsDirty();
                Messenger.Default.Send(new JobCreationChangeMessage(_jobId, ChangeTypes.Update));
            }
        }
        #endregion Messenger

        #region Add Hazard
        private bool CanAddHazard()
        {
            return CanEdit();
        }
        #endregion Add Hazard

        #region ClearDirty
        /// <summary>
        /// Clears dirty flags on the details view, every row, the selection, the hazard detail, the
        /// assessment, each menu item and the navigation context. It does not clear this view
        /// model's own flag, so callers follow it with base.ClearIsDirty().
        /// </summary>
        public void ClearDirty()
        {
            if (DetailsView != null)
            {
                DetailsView.ClearIsDirty();
            }
            if(WorkActivityList != null)
            {
                WorkActivityList.ToList().ForEach(x => x.ClearIsDirty());
            }
            if (SelectedWorkActivity != null)
            {
                SelectedWorkActivity.ClearIsDirty();
            }
            if (SelectedHazard != null)
            {
                SelectedHazard.ClearIsDirty();
            }
            if (RiskAssessment != null)
            {
                RiskAssessment.ClearIsDirty();
            }
            if (MasterContextMenu != null)
            {
                MasterContextMenu.ToList().ForEach(x => x.ClearIsDirty());
            }
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

        }
        #endregion ClearDirty

        #region AddFCM
        private void AddFCM()
        {
            // Relies on SelectedWorkActivity being non-null. Through AddFCMCommand that holds,
            // because CanAddFCM returns false without a selection.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigationAddFCMDialog(NavigationContext, this._vesselId, SelectedWorkActivity.RagId, SelectedWorkActivity.Entity, 2, "BrowseMapRiskAssessmentView");

            
        }
        /// <summary>
        /// Any child row (ParentId set) without nested hazard lists qualifies when CanEdit allows
        /// it. Unlike CanHazardTypeChanged, this check does not exclude children of the additional
        /// group.
        /// </summary>
        private bool CanAddFCM()
        {
            if(SelectedWorkActivity != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId))
                {
                    return false;
                }
                else if (SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.DeActiveHazards == null && CanEdit())
                {
                    return true;
                }
            }

            return false;
        }
        #endregion AddFCM

        #region RemoveRiskAssessment
        private bool CanRemoveRiskAssessment()
        {
            // True only for top-level mapped assessment rows, meaning rows whose RiskArea is set
            // and differs from the additional group text.
            return SelectedWorkActivity != null && !string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && (!SelectedWorkActivity.RiskArea.Equals("Additional Job Hazards")) && CanEdit();
        }

        private void RemoveRiskAssessment()
        {
            // Unmapping is allowed when an additional group exists or when more than one mapped
            // row has active hazards; the count includes the selected row. Worked case: two mapped
            // assessments with active hazards and no group gives a count of 2, so the request goes
            // ahead; a single one gives the warning.
            if (WorkActivityList.Any(x => x.RiskArea == "Additional Job Hazards") || WorkActivityList.Where(x => x.RiskArea != "Additional Job Hazards" && x.ActiveHazards!=null && x.ActiveHazards.Count>0).Count()>1)
            {
                    VMService.DialogService.Confirm("Are you sure to unmap the selected risk assessment ?", (confirmed) =>
                    {
                        if (confirmed.HasValue && confirmed.Value)
                        {
                            var task = RemoveSelectedRA();
                        }
                    });
            }
            else
            {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "There should be at least one additional hazard or mapped RA");
            }
        }

        private async Task RemoveSelectedRA()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            UpdateResponse<bool> result = new UpdateResponse<bool>();
            AddIsBusy();
            try
            {
                // Mapped assessments are removed by JRaId, not by JahId.
                if (_selectedWorkActivity !=null && !string.IsNullOrWhiteSpace(_selectedWorkActivity.JRaId))
                {
                    result = await VMService.DataService.VesselJSAService.JSARemoveRiskAssessment(SelectedWorkActivity.JRaId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // On success, flags are cleared and the job-change message goes out; the row stays in
            // WorkActivityList until some receiver reloads.
            if (result.OperationSuccess)
            {
                ClearDirty();
                base.ClearIsDirty();
                VMService.DialogService.AlertOnUI(MessageType.Success, "Risk assessment unmapped successfully");
                Messenger.Default.Send(new JobCreationChangeMessage(_jobId, ChangeTypes.Update));
            }
        }

        /// <summary>
        /// Used after an FCM is added. The fetched rows are appended to the current
        /// WorkActivityList; the list is not cleared first.
        /// </summary>
        private async Task GetRiskAssessmentDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            List<JSARiskAssessmentDetail> result = new List<JSARiskAssessmentDetail>();
            try
            {
                if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.JobId))
                {
                    result = await VMService.DataService.VesselJSAService.GetJSARiskAssessmentSummary(_parameter.JobId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // Deleted entries are skipped. An entry with a RagId becomes a mapped row; an
                // entry without one becomes an additional hazards group built from its HazardList.
                foreach (var risk in result.Where(x => !x.IsDeleted))
                {
                    if(risk.RagId != null)
                    {
                        var RiskAssessment = new JSARiskAssessmentDetailViewModel(risk, NavigationContext, false);
                        WorkActivityList.Add(RiskAssessment.WorkActivity);
                    }
                    else
                    {
                        var AdditionalHazard = new JSAHazardDetailViewModel(NavigationContext, false);
                        int MaxCount = 0;
                        string MaxCountDescription = "";
                        double Sum = 0;
                        AdditionalHazard.ActiveHazards = new SpecialisedObservableCollection<JSAHazardDetailViewModel>(NavigationContext);
                        int HazardNum = 0;
                        // Same scoring as SetWorkActivityListDetails, except the numbers are
                        // written onto the source detail objects before wrapping. Worked case:
                        // scores 1 and 4 give a maximum of 4 (KPI.Unknown) and an average of
                        // "2.5".
                        foreach (var x in risk.HazardList)
                        {
                            HazardNum++;
                            x.HazardNumber = HazardNum;
                            Sum = Sum + Convert.ToInt32(x.RiskFactorDescription.Substring(0, 1));
                            if(MaxCount < Convert.ToInt32(x.RiskFactorDescription.Substring(0, 1)))
                            {
                                MaxCount = (Convert.ToInt32(x.RiskFactorDescription.Substring(0, 1)));
                                MaxCountDescription = x.RiskFactorDescription;

                                AdditionalHazard.ParentRiskColor = GetRiskColor(MaxCount);
                                AdditionalHazard.ParentriskFactorDescription = MaxCountDescription;
                            }
                            AdditionalHazard.ActiveHazards.Add(new JSAHazardDetailViewModel(x, NavigationContext, false) { ParentId= "Additional Job Hazards" });
                        }
                        // With an empty HazardList this divides 0 by 0 as doubles, which gives
                        // NaN; its three-character string is kept as it is.
                        AdditionalHazard.AvgCount = (Sum/ risk.HazardList.Count).ToString();
                        if (AdditionalHazard.AvgCount.Length >4)
                        {
                            AdditionalHazard.AvgCount = AdditionalHazard.AvgCount.Substring(0,3);
                        }
                        AdditionalHazard.RiskArea = "Additional Job Hazards";
                        WorkActivityList.Add(AdditionalHazard);
                    }
                }

                setHazardCount();
                setHazardsVisibility();
                // Only during a first load: the first row is chosen if any mapped row exists;
                // otherwise the first child of the additional group is chosen. Outside a first
                // load, the current selection is kept.
                if (WorkActivityList.Any(x => x.RiskArea != "Additional Job Hazards") && _isInitialLoad)
                {
                    SelectedWorkActivity = WorkActivityList.FirstOrDefault();
                }
                else if (_isInitialLoad)
                {
                    SelectedWorkActivity = WorkActivityList.FirstOrDefault(x=>x.RiskArea== "Additional Job Hazards").ActiveHazards.FirstOrDefault();
                }
                _isInitialLoad = false;
              
            }
        }

        /// <summary>
        /// Resets to zero, then adds each row's hazards for the current view. Worked case: rows
        /// with 3 and 2 active hazards plus 1 de-activated, and a group with 4 active, give 9 in
        /// the active view and 1 in the de-activated view.
        /// </summary>
        public void setHazardCount()
        {
            if (WorkActivityList != null)
            {
                HazardCount = 0;
                foreach (JSAHazardDetailViewModel item in WorkActivityList)
                {
                    if (IsActivated)
                    {
                        HazardCount = HazardCount + (item.ActiveHazards != null ? item.ActiveHazards.Count() : 0);
                    }
                    else
                    {
                        HazardCount = HazardCount + ((item.DeActiveHazards != null ) ? item.DeActiveHazards.Count() : 0) ;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the highest hazard score to a colour: 1–2 Good, 3–4 Unknown, 5–6 Bad. Any other
        /// value, including 0 and 7 or more, falls back to Good.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            KPI color = KPI.Good;
            switch (riskCount)
            {
                case 1:
                case 2:
                    color=KPI.Good;
                    break;
                case 3:
                case 4:
                    color = KPI.Unknown;
                    break;
                case 5:
                case 6:
                    color = KPI.Bad;
                    break;
                default:
                    color = KPI.Good;
                    break;
            }
            return color;
        }

        #endregion RemoveRiskAssessment

        #region Hazard

        private bool CanEditHazard()
        {
            // Requires a row with a JahId whose IsAdditionalHazard flag is set, plus CanEdit.
            return CanEdit() && SelectedWorkActivity != null && SelectedWorkActivity.JahId != null && SelectedWorkActivity.IsAdditionalHazard;
        }

        private void EditHazard()
        {
            if (WorkActivityList != null && WorkActivityList.Any() && SelectedWorkActivity != null)
            {
                // Passes SelectedHazard, the detail fetched by GetHazardAdditionalDetail, rather
                // than the list row.
                VMService.ModuleNavigationService.JobSafetyAnalysis.NavigationAddEditHazard(NavigationContext, _vesselId, _jobId, SelectedHazard, "JobSafetyAnalysisBrowsePopup");

            }
        }

        private void AddHazard()
        {
            // Opens the same dialog as editing, with an empty vessel id and no hazard, so the
            // dialog starts blank.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigationAddEditHazard(NavigationContext, string.Empty, _jobId, null, "JobSafetyAnalysisBrowsePopup");

        }

        private bool CanRemovehazard()
        {
            // Only additional-hazard children qualify: no RiskArea, no nested lists, and ParentId
            // equal to the group text.
            return CanEdit() && SelectedWorkActivity != null && string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && SelectedWorkActivity.DeActiveHazards == null && SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.ParentId == "Additional Job Hazards";
        }

        private void RemoveHazard()
        {
            // Removal is allowed if any mapped row exists or HazardCount is above 1. HazardCount
            // follows the current view, so a job with only one additional hazard and no mapped
            // assessment reaches the warning.
            if (WorkActivityList.Any(x => x.RiskArea != "Additional Job Hazards") || HazardCount >1)
            {
                VMService.DialogService.Confirm("Are you sure to remove the selected additional hazard ?", (confirmed) =>
                {
                    if (confirmed.HasValue && confirmed.Value)
                    {
                        var task = RemoveSelectedHazard();
                    }
                });
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "There should be at least one additional hazard or mapped RA");
            }
        }

        private async Task RemoveSelectedHazard()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            UpdateResponse<bool> result = new UpdateResponse<bool>();
            AddIsBusy();
            try
            {
                if (_selectedWorkActivity != null && !string.IsNullOrWhiteSpace(_selectedWorkActivity.JahId))
                {
                    // Additional hazards are removed by their JahId.
                    result = await VMService.DataService.VesselJSAService.RemoveAdditionalHazard(SelectedWorkActivity.JahId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result.OperationSuccess)
            {
                ClearDirty();
                base.ClearIsDirty();
                VMService.DialogService.AlertOnUI(MessageType.Success, "Additional hazard removed successfully.");
                Messenger.Default.Send(new JobCreationChangeMessage(_jobId, ChangeTypes.Update));
            }
        }
        #endregion Hazard

        #region Command Change
        /// <summary>
        /// Check if command need fresh validation and re initialize
        /// </summary>
        private void RaiseCommandChange()
        {
            // Each getter creates its command on demand, so these checks always pass and also
            // instantiate any command not yet built. SetSelectedRowCommand and
            // HazardsIdentificationCommand have no CanExecute and are not refreshed.
            if (RemoveRiskAssessmentCommand != null)
            {
                RemoveRiskAssessmentCommand.RaiseCanExecuteChanged();
            }

            if (MapRiskAssessmentCommand != null)
            {
                MapRiskAssessmentCommand.RaiseCanExecuteChanged();
            }

            if (AddHazardCommand != null)
            {
                AddHazardCommand.RaiseCanExecuteChanged();
            }

            if (AddFCMCommand != null)
            {
                AddFCMCommand.RaiseCanExecuteChanged();
            }

            if (RemoveHazardCommand != null)
            {
                RemoveHazardCommand.RaiseCanExecuteChanged();
            }
            if (HazardTypeCommand != null)
            {
                HazardTypeCommand.RaiseCanExecuteChanged();
            }

            if (EditHazardCommand != null)
            {
                EditHazardCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion Command Change

        #region MapRiskAssessment
        private void MapRiskAssessment()
        {
            var navPara = new JSANavigationParameter();
            navPara.vesselId = _vesselId;
            navPara.JobId = _jobId;
            // Passes the live WorkActivityList instance as the shared object, not a copy.
            navPara.sharedObject = WorkActivityList;
            navPara.popupOrigin = "BrowseMapRiskAssessmentView";
            // Reads _parameter without a null check, unlike CanEdit.
            navPara.TypeId = _parameter.JobTypeId;

            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateMapRiskAssessmentView(this.NavigationContext, navPara);
        }
        #endregion MapRiskAssessment

        #region Cleanup
        /// <summary>
        /// Perform cleanup actions
        /// </summary>
        public override void Cleanup()
        {
            // Handlers are unregistered and child view models cleaned first; the command fields
            // are then set to null, and base.Cleanup runs last.
            CleanupDetails();

            _hazardTypeCommand = null;
            _mapRiskAssessmentCommand = null;
            _removeRiskAssessmentCommand = null;
            _addFCMCommand = null;
            _addHazardCommand = null;
            _editHazardCommand = null;
            _removeHazardCommand = null;
            _setSelectedRowCommand = null;
            _hazardsIdentificationCommand = null;

            base.Cleanup();
        }

        private void CleanupDetails()
        {
            // Unregisters the same token and handler pairs that the constructor registered, so no
            // message reaches this instance after cleanup.
            Messenger.Default.Unregister<bool>(this, "RiskAssessmentMapped", RiskAssessmentMapped);
            Messenger.Default.Unregister<bool>(this, "HazardAdded", HazardAdded);
            Messenger.Default.Unregister<JSAHazardDetailViewModel>(this, "FCMAdded", FCMAdded);

            if (DetailsView != null)
            {
                DetailsView.Cleanup();
                DetailsView = null;
            }
            if(WorkActivityList != null)
            {
                // The row items are cleaned up before the collection is cleared, because the items
                // are no longer reachable through the list after Clear.
                WorkActivityList.CleanupItems();
                WorkActivityList.Clear();
                WorkActivityList.Cleanup();
                WorkActivityList = null;
            }
            if (SelectedWorkActivity != null)
            {
                SelectedWorkActivity.Cleanup();
                SelectedWorkActivity = null;
            }
            if (SelectedHazard != null)
            {
                SelectedHazard.Cleanup();
                SelectedHazard = null;
            }
            
            if(MasterContextMenu != null)
            {
                MasterContextMenu.Cleanup();
                MasterContextMenu = null;
            }
            if(RiskAssessment != null)
            {
                RiskAssessment.Cleanup();
                RiskAssessment = null;
            }
            if(HazardIdentificationList != null)
            {
                // Only emptied; the image entries have no cleanup called on them.
                HazardIdentificationList.Clear();
                HazardIdentificationList = null;
            }
            if(SelectedJSADetails != null)
            {
                SelectedJSADetails.Cleanup();
                SelectedJSADetails = null;
            }
            // Dropping the user makes CanEdit's role check false from here on.
            _loginUserDetail = null;

        }
        #endregion Cleanup
    }
}
