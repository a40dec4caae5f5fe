/*
 * Drives a pop-up that searches a vessel's risk assessments by system/area and activity text,
 * shows the active hazards of the chosen one, and hands the chosen item back to the window that
 * opened it. RefreshAsync receives RiskAssessmentParameters, stores the vessel, parent and
 * already-mapped list, loads the system areas, then InitialiseData registers validation and an
 * empty details view. Search replaces RiskAssessmentList. Selecting an item loads its hazards into
 * that item and shows the details view. Save refuses a RagId that is already mapped; otherwise it
 * sends the item through Messenger using the parent id as token and closes. The refresh, search
 * and hazard-load calls all use the base class's current cancellation token, and each releases it
 * and creates a new one before calling the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class MapRiskAssessmentViewModel : BaseNavigationViewModel
    {
        #region " fields "

        /// <summary>
        /// Set by RefreshAsync or the VesselId setter, and sent with both the system-area lookup
        /// and the risk assessment search.
        /// </summary>
        private string _vesselId;
        private string _popUpOrigin;
        private string _sourceId;
        /// <summary>
        /// When not null, GetSystemAreaDetails preselects the area whose Identifier equals this
        /// value.
        /// </summary>
        private string _typeId;
        /// <summary>
        /// Hazards the caller has already mapped, received through SharedObject. The "as" cast
        /// leaves this null when SharedObject is not this collection type, and then Save skips the
        /// duplicate check.
        /// </summary>
        private SpecialisedObservableCollection<HazardDetailViewModel> _activityList;
        /// <summary>
        /// Used as the Messenger token in Save, so only receivers registered with this token get
        /// the chosen item.
        /// </summary>
        private string _parentId;

        #endregion

        #region " properties "

        /// <summary>
        /// Set returns true only when the value actually changes, so picking the same row again
        /// does not reload hazards. OnSelectedItemChanged is async void, so the setter returns
        /// before the hazards have loaded.
        /// </summary>
        public RiskAssessmentDetailViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (Set(() => SelectedItem, ref _selectedItem, value))
                {
                    OnSelectedItemChanged();
                }
            }
        }

        public string SaveButtonLabel
        {
            get { return _saveButtonLabel; }
            set { Set(() => SaveButtonLabel, ref _saveButtonLabel, value); }
        }

        public MapRiskAssessmentDetailViewModel DetailsView
        {
            get { return _detailsView; }
            set { Set(() => DetailsView, ref _detailsView, value); }
        }

        public SpecialisedObservableCollection<Lookup> SystemAreaList
        {
            get { return _systemAreaList; }
            set { Set(() => SystemAreaList, ref _systemAreaList, value); }
        }

        public SpecialisedObservableCollection<RiskAssessmentDetailViewModel> RiskAssessmentList
        {
            get { return _riskAssessmentList; }
            set { Set(() => RiskAssessmentList, ref _riskAssessmentList, value); }
        }

        /// <summary>
        /// A change re-evaluates Search and Save, because CanSearch depends on this value.
        /// </summary>
        public Lookup SelectedSystemArea
        {
            get { return _selectedSystemArea; }
            set
            {
                if (Set(() => SelectedSystemArea, ref _selectedSystemArea, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string ActivityDescription
        {
            get { return _activityDescription; }
            set
            {
                if (Set(() => ActivityDescription, ref _activityDescription, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Created lazily on first read. Cleanup nulls the backing field, so a later read builds a
        /// new command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearDetails, CanClearDetails)); }
        }
        #endregion

        #region " fields "

        private RiskAssessmentDetailViewModel _selectedItem;
        private string _saveButtonLabel;
        private MapRiskAssessmentDetailViewModel _detailsView;
        private SpecialisedObservableCollection<Lookup> _systemAreaList;
        private SpecialisedObservableCollection<RiskAssessmentDetailViewModel> _riskAssessmentList;
        private Lookup _selectedSystemArea;
        private string _activityDescription;
        private RelayCommand _saveCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;

        #endregion

        #region " constructors "

        /// <summary>
        /// Outside the designer, nothing is loaded here; RefreshAsync does the setup. In design
        /// mode, the details view and an empty list are created so the view has something to bind
        /// to.
        /// </summary>
        public MapRiskAssessmentViewModel() : base("Map Risk Assessment", "Map Risk Assessment", (BaseIconViewModel)null)
        {
            if (IsInDesignMode)
            {
                InitialiseData();
                RiskAssessmentList = new SpecialisedObservableCollection<RiskAssessmentDetailViewModel>();
            }
        }
        #endregion

        #region " methods "

        /// <summary>
        /// Stored state is replaced only when the parameter is RiskAssessmentParameters. With any
        /// other parameter, the earlier vessel, type and parent values are reused and only the
        /// areas and details view are rebuilt.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter is RiskAssessmentParameters refreshParameter)
            {
                _vesselId = refreshParameter.VesselId;
                _sourceId = refreshParameter.SourceId;
                _activityList = refreshParameter.SharedObject as SpecialisedObservableCollection<HazardDetailViewModel>;
                _popUpOrigin = refreshParameter.PopupOrigin;
                _parentId = refreshParameter.ParentId;
                _typeId = refreshParameter.TypeId;
                SaveButtonLabel = "Add";
            }

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            await GetSystemAreaDetails(cancelToken, _vesselId);
            // Runs after the area load, so each refresh builds a new details view and registers
            // the validation rule again.
            InitialiseData();
        }

        /// <summary>
        /// Reading SearchCommand and SaveCommand creates them if they don't exist yet, so the null
        /// checks never skip a command.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SearchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion

        #region " private "

        /// <summary>
        /// The busy count goes up before the call and comes down in finally, so the indicator
        /// clears on cancellation and on failure. A cancellation is swallowed and leaves
        /// systemAreas null. Other exceptions reach RefreshAsync after the busy state has been
        /// removed.
        /// </summary>
        private async Task GetSystemAreaDetails(CancellationToken token, string vesselId)
        {
            AddIsBusy();
            List<Lookup> systemAreas = null;
            try
            {
                systemAreas = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaDetail(vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result leaves the previous SystemAreaList and selection unchanged.
            if (systemAreas != null && systemAreas.Any())
            {
                SystemAreaList = new SpecialisedObservableCollection<Lookup>(NavigationContext, systemAreas);
                if (_typeId != null)
                {
                    // When no area matches _typeId, FirstOrDefault yields null and the selection
                    // is cleared.
                    SelectedSystemArea = SystemAreaList
                        .Where(x => x.Identifier == _typeId)
                        .FirstOrDefault();
                }
            }
        }

        private void CreateValidations()
        {
            // The rule returns the error text when no area is selected and an empty string
            // otherwise; Search checks it through Validate.
            AddPropertyValidation(() => SelectedSystemArea, () => SelectedSystemArea == null ? "System / Area cannot be blank." : string.Empty);
        }

        private bool CanSearch()
        {
            // The command is enabled once either an area or a non-blank description is present.
            return SelectedSystemArea != null || !string.IsNullOrWhiteSpace(ActivityDescription);
        }

        /// <summary>
        /// The task from GetRiskAssessmentList is discarded, so Search returns at once and the list
        /// updates when the service call completes. The only difference between the two branches is
        /// whether an area id is passed.
        /// </summary>
        private void Search()
        {
            if (Validate())
            {
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                if (SelectedSystemArea != null)
                {
                    var _ = GetRiskAssessmentList(SelectedSystemArea.Identifier, ActivityDescription, cancelToken);
                }
                else
                {
                    var _ = GetRiskAssessmentList(null, ActivityDescription, cancelToken);
                }
            }
        }

        private async Task GetRiskAssessmentList(string systemAreaId, string activity, CancellationToken cancelToken)
        {
            AddIsBusy();
            // Only active assessments are requested. SystemAreaIds starts empty and gets at most
            // one id, so a search without an area sends an empty list.
            var request = new GenericRiskAssessmentRequestParameter()
            {
                VesselId = _vesselId,
                WorkActivityName = activity,
                ActiveStatus = true,
                SystemAreaIds = new List<string>()
            };
            if (systemAreaId != null)
            {
                request.SystemAreaIds.Add(systemAreaId);
            }
            // The result starts as an empty list, so a cancelled call still clears the previous
            // results below and adds nothing new.
            List<GenericRiskAssessmentDetail> result = new List<GenericRiskAssessmentDetail>();
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetVesselGenericRiskAssessment(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            #region " Clear Previous Search "

            // Old rows and any hazards shown in the details view are cleaned up before new results
            // arrive. The details view is hidden only when it was showing hazards. If the new
            // result is empty, RiskAssessmentList stays the old collection, now cleared.
            if (RiskAssessmentList != null)
            {
                if (RiskAssessmentList.Any())
                {
                    RiskAssessmentList.CleanupItems();
                    RiskAssessmentList.Clear();
                    RiskAssessmentList.Cleanup();
                }
                if (DetailsView != null && DetailsView.HazardList != null && DetailsView.HazardList.Any())
                {
                    DetailsView.HazardList.CleanupItems();
                    DetailsView.HazardList.Clear();
                    DetailsView.HazardList.Cleanup();

                    DetailsView.IsVisible = false;
                    DetailsView.Cleanup();
                }
            }
            #endregion

            // Each service record is mapped to a RiskAssessmentDetail and wrapped in a view model.
            // For example, three records returned produce a new RiskAssessmentList of three rows,
            // replacing the old collection.
            if (result != null && result.Any())
            {
                var riskList = new List<RiskAssessmentDetail>();
                foreach (var risk in result)
                {
                    var jsaRisk = new RiskAssessmentDetail()
                    {
                        Interval = risk.RagInterval,
                        MaxRiskCount = risk.RiskCount,
                        MaxRiskFactorDescription = risk.RagResidualRisk,
                        Originator = risk.RagUpdatedSite,
                        RagId = risk.RagId,
                        SystemAreaDescription = risk.SystemAreaDescription,
                        SystemAreaId = risk.SystemAreaId,
                        WorkActivityDescription = risk.RagActivity,
                        RefNumber = risk.RagRef
                    };
                    riskList.Add(jsaRisk);
                }

                if (riskList != null && riskList.Any())
                {
                    RiskAssessmentList = new SpecialisedObservableCollection<RiskAssessmentDetailViewModel>(NavigationContext, riskList.Select(x => new RiskAssessmentDetailViewModel(x, NavigationContext, false)));
                }
            }
        }

        /// <summary>
        /// async void because it is called from the SelectedItem setter; a failed hazard load is
        /// reported to the user and not rethrown.
        /// </summary>
        private async void OnSelectedItemChanged()
        {
            // Runs only when a list exists and an item is selected. The final RaiseCommandChanges
            // runs on every path.
            if (RiskAssessmentList != null)
            {
                if (SelectedItem != null)
                {
                    #region " Load Details View "

                    // Each selection gets a fresh details view. Marking it busy and raising
                    // command changes keeps CanSave false until the hazard load finishes.
                    DetailsView = new MapRiskAssessmentDetailViewModel(NavigationContext, true);

                    if (DetailsView != null)
                    {
                        DetailsView.AddIsBusy();
                        RaiseCommandChanges();

                        var hazardList = new List<GenericHazardsDetail>();

                        try
                        {
                            // Uses the same current token as Search and RefreshAsync, so one of
                            // these calls can replace the token another is using.
                            ReleaseCurrentCancelationToken();
                            hazardList = await VMService.DataService.VesselServiceCoreAPI.GetVesselHazardDetailList(SelectedItem.RagId, CreateCurrentCancelationToken());
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        catch (Exception)
                        {
                            // On any other failure, the item's hazards are left untouched and an
                            // alert is shown. The details view is still made visible and the
                            // selection message is still sent.
                            hazardList = null;
                            base.VMService.DialogService.AlertOnUI(MessageType.Information, "Hazards could not be loaded.");
                        }
                        finally
                        {
                            DetailsView.RemoveIsBusy();
                        }

                        if (hazardList != null)
                        {
                            var jsaHazardList = new List<HazardDetail>();

                            // Only active hazards are kept. The initial and current likelihood,
                            // severity and risk fields are filled from the same source values.
                            foreach (var hazard in hazardList.Where(x => x.RghActive))
                            {
                                var jsaHazard = new HazardDetail()
                                {
                                    Consequences = hazard.RghConsequences,
                                    Controls = hazard.RghControls,
                                    Description = hazard.RghDescription,
                                    IsActive = hazard.RghActive,
                                    InitialLikelihoodDescription = hazard.RghLikelihoodDescription,
                                    InitialLikelihoodId = hazard.RghLikelihood,
                                    InitialRiskCount = hazard.RghRiskCount,
                                    InitialRiskFactorDescription = hazard.RghRiskFactor,
                                    InitialSeverityDescription = hazard.RghSeverityDescription,
                                    InitialSeverityId = hazard.RghSeverity,
                                    LikelihoodDescription = hazard.RghLikelihoodDescription,
                                    LikelihoodId = hazard.RghLikelihood,
                                    RagId = hazard.RagId,
                                    ReportedDate = hazard.RghUpdatedOn,
                                    RghId = hazard.RghId,
                                    RiskCount = hazard.RghRiskCount,
                                    RiskFactorDescription = hazard.RghRiskFactor,
                                    SeverityDescription = hazard.RghSeverityDescription,
                                    SeverityId = hazard.RghSeverity
                                };
                                jsaHazardList.Add(jsaHazard);
                            }
                            // The hazards are stored both on the entity and as view models on the
                            // item, so the item carries them when Save sends it.
                            SelectedItem.Entity.HazardList = jsaHazardList;
                            SelectedItem.HazardList = new SpecialisedObservableCollection<HazardDetailViewModel>(NavigationContext, jsaHazardList.Select(x => new HazardDetailViewModel(x, NavigationContext, false)));
                        }
                        DetailsView.IsVisible = true;
                        // The selection is broadcast with the navigation context's ID; a null
                        // context gives a null ID.
                        Messenger.Default.Send(new SelectionMessage<RiskAssessmentDetailViewModel>(SelectedItem, NavigationContext?.ID, null));
                    }
                    #endregion
                }
            }
            RaiseCommandChanges();
        }

        private void InitialiseData()
        {
            CreateValidations();
            // The details view starts visible and empty until a row is selected.
            DetailsView = new MapRiskAssessmentDetailViewModel(NavigationContext, true) { IsVisible = true };
        }

        private bool CanSave()
        {
            // Save is allowed only when neither this view model nor the details view is busy and
            // an item is selected, so it stays off during a hazard load.
            return !base.IsBusy && (DetailsView == null || !DetailsView.IsBusy) && SelectedItem != null;
        }

        private void Save()
        {
            // The duplicate check compares RagIds. For example, if _activityList already holds a
            // hazard with RagId "A" and the selected assessment's RagId is "A", an alert appears
            // and the pop-up stays open.
            if (_activityList != null && _activityList.Any(x => x.RagId == SelectedItem.RagId))
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Information, "Selected RA is already mapped.");
                return;
            }
            // Only receivers registered for the SelectedItem type with the _parentId token get the
            // item. The pop-up then closes.
            Messenger.Default.Send(SelectedItem, _parentId);
            CloseAfterSave();
        }

        /// <summary>
        /// There is something to clear once a description or a system area is entered.
        /// </summary>
        private bool CanClearDetails()
        {
            return !string.IsNullOrWhiteSpace(ActivityDescription) || SelectedSystemArea != null;
        }

        private void ClearDetails()
        {
            // Each setter raises command changes itself. The current search results and selection
            // are left in place.
            ActivityDescription = null;
            SelectedSystemArea = null;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Disposes the details view and both collections and drops the cached commands.
        /// base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (DetailsView != null)
            {
                DetailsView.Cleanup();
                DetailsView = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if (SystemAreaList != null)
            {
                SystemAreaList.Cleanup();
                SystemAreaList = null;
            }
            if (RiskAssessmentList != null)
            {
                RiskAssessmentList.Cleanup();
                RiskAssessmentList = null;
            }
            if (SelectedSystemArea != null)
            {
                SelectedSystemArea = null;
            }
            if (_clearCommand != null)
            {
                _clearCommand = null;
            }
            base.Cleanup();
        }
        #endregion

        public string VesselId
        {
            get { return _vesselId; }
            // Unlike the other properties, this setter writes the field and raises a change on
            // every assignment, even when the value is the same. RefreshAsync overwrites the same
            // field.
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
