/*
 * Drives a dialog where the user filters risk assessments by system area and activity, views one
 * with its active hazards, and picks it to map to a parent record. Refresh reads the parent ID and
 * the already mapped IDs from the navigation parameter. It then starts loading the system areas
 * and the risk assessment list under one cancellation token and resets the filters. Search reloads
 * the list the same way, while selecting an item loads its hazards under a separate token. Save
 * refuses an item that is already mapped; otherwise it closes the dialog and sends the item on a
 * messenger token built from the parent ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.JSALibrary;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.MaintainerRA
{
    public partial class MapMaintainerRiskAssessmentsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// IDs of risk assessments already mapped to the parent, taken from the refresh parameter;
        /// Save refuses any item whose RagId is in this list.
        /// </summary>
        List<string> alreadymappedRAIds;
        /// <summary>
        /// Parent ID from the refresh parameter, used as the prefix of the messenger token that
        /// Save sends on.
        /// </summary>
        string _parentId;
        /// <summary>
        /// Cancellation source for the hazard load only. It is replaced on every selection and
        /// cancelled in Cleanup.
        /// </summary>
        System.Threading.CancellationTokenSource _hazardCancel;
        #region [Public Properties]
        private RiskAssessmentFilterResponseViewModel _selectedItem;
        public RiskAssessmentFilterResponseViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                Set(() => SelectedItem, ref _selectedItem, value);
                // Called even when Set reports no change, so assigning the same item again reloads
                // its hazards.
                OnSelectedItemChanged();
            }
        }

        private RiskAssessmentDetailsViewModel _detailsView;
        public RiskAssessmentDetailsViewModel DetailsView
        {
            get => _detailsView;
            set
            {
                Set(() => DetailsView, ref _detailsView, value);
            }
        }

        private SpecialisedObservableCollection<Lookup> _systemAreaList;
        public SpecialisedObservableCollection<Lookup> SystemAreaList
        {
            get => _systemAreaList;
            set
            {
                Set(() => SystemAreaList, ref _systemAreaList, value);
            }
        }

        private SpecialisedObservableCollection<RiskAssessmentFilterResponseViewModel> _riskAssessmentList;
        public SpecialisedObservableCollection<RiskAssessmentFilterResponseViewModel> RiskAssessmentList
        {
            get => _riskAssessmentList;
            set
            {
                Set(() => RiskAssessmentList, ref _riskAssessmentList, value);
            }
        }

        private Lookup _selectedSystemArea;
        public Lookup SelectedSystemArea
        {
            get => _selectedSystemArea;
            set
            { 
                // Command states are checked again only when the value actually changes.
                if (Set(() => SelectedSystemArea, ref _selectedSystemArea, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private string _activityDescription;
        public string ActivityDescription
        {
            get => _activityDescription;
            set
            {
                if (Set(() => ActivityDescription, ref _activityDescription, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        #endregion
        #region [RelayCommands]
        private RelayCommand _saveCommand;
        /// <summary>
        /// Save can run only when CanSave allows it, so RaiseCommandChanges must be called after
        /// busy or selection changes to update the binding.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(() => Save(), () => CanSave()));

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(() => Search()));

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(() => ClearDetails()));

        #endregion
        #region [Constructors]
        public MapMaintainerRiskAssessmentsDialogViewModel() : base("Map Risk Assessment", "Map Risk Assessment", null)
        {
            if (IsInDesignMode)
            {
                RiskAssessmentList = new SpecialisedObservableCollection<RiskAssessmentFilterResponseViewModel>();
            }
        }

        protected override void Refresh(object parameter)
        {
            // A parameter of any other type keeps the previous mapped IDs and parent ID.
            MarineMaintenanceParameter vslVMTestParams = parameter as MarineMaintenanceParameter;
            if (vslVMTestParams != null)
            {
                alreadymappedRAIds = vslVMTestParams.ExistingIds;
                _parentId = vslVMTestParams.ParentId;
            }

            // Cancels any load still running from an earlier refresh or search before the new
            // token is made.
            ReleaseCurrentCancelationToken();
            var cancel = CreateCurrentCancelationToken();
            // Both calls start at once and run up to their first await before InitialiseData, so
            // the list request reads SelectedSystemArea before it is reset. The combined task is
            // not awaited, so Refresh returns while the loads are still running.
            var refreshTask = Task.WhenAll(GetSystemAreaDetails(cancel), GetRiskAssessmentList(null, cancel));
            InitialiseData();
            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            SearchCommand?.RaiseCanExecuteChanged();
            SaveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        #endregion

        #region [Methods]

        /// <summary>
        /// GetSystemAreaDetails
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetSystemAreaDetails(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            // System areas for the two vessel types are requested in one call.
            List<string> vesselTypes = new List<string> { EnumsHelper.GetKeyValue(VesselType.MARINEVESSEL), EnumsHelper.GetKeyValue(VesselType.GTGVESSEL) };
            List<Lookup> filterResponse = null;
            try
            {
                filterResponse = await VMService.DataService.VesselJSAService.GetJSALibrarySystemAreaDetails(vesselTypes, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Sits in finally so the busy count is released on success, cancellation or
                // exception.
                RemoveIsBusy();
            }
            // A cancelled call leaves filterResponse null, so a cancelled, null or empty result
            // keeps the current SystemAreaList.
            if (filterResponse != null && filterResponse.Any())
            {
                SystemAreaList = new SpecialisedObservableCollection<Lookup>(filterResponse);
            }
        }

        /// <summary>
        /// GetRiskAssessmentList
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetRiskAssessmentList(string activity, System.Threading.CancellationToken cancelToken)
        {
            AddIsBusy();
            var request = new RiskAssessmentFilterRequest();
            // The request always carries a list, which stays empty when no area is selected.
            request.SystemAreaIds = new List<string>();
            if (SelectedSystemArea != null)
            {
                request.SystemAreaIds.Add(SelectedSystemArea.Identifier);
            }
            // Null when called from Refresh; the typed ActivityDescription when called from
            // Search.
            request.WorkActivityName = activity;

            // This empty default survives only when the call is cancelled, so cancellation ends
            // with an empty list.
            List<RiskAssessmentFilterResponse> filterResponse = new List<RiskAssessmentFilterResponse>();
            try
            {
                filterResponse = await VMService.DataService.VesselJSAService.GetRiskAssessmentFilterList(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            //Cleanup existing list
            if(RiskAssessmentList != null)
            {
                // The old rows are cleared whatever the result, even after cancellation; a list
                // that is already empty is left alone.
                if (RiskAssessmentList.Any())
                {
                    RiskAssessmentList.CleanupItems();
                    RiskAssessmentList.Clear();
                    RiskAssessmentList.Cleanup();
                }
            }
            if(DetailsView != null)
            {
                // The details view is hidden and cleaned up only when it holds hazards. The empty
                // one made by InitialiseData stays as it is.
                if(DetailsView.HazardList != null && DetailsView.HazardList.Any())
                {
                    DetailsView.HazardList.CleanupItems();
                    DetailsView.HazardList.Clear();
                    DetailsView.HazardList.Cleanup();
                    DetailsView.IsVisible = false;
                    DetailsView.Cleanup();
                }
            }
            // A new collection replaces the old one only when rows came back; otherwise the
            // cleared old collection stays bound.
            if (filterResponse != null && filterResponse.Any())
            {
                RiskAssessmentList = new SpecialisedObservableCollection<RiskAssessmentFilterResponseViewModel>(filterResponse.Select(x =>
                                  new RiskAssessmentFilterResponseViewModel(x, NavigationContext, false)));
            }
        }

        /// <summary>
        /// OnSelectedItemChanged
        /// </summary>
        private async void OnSelectedItemChanged()
        {
            // A null selection skips loading and only refreshes command states, which disables
            // Save.
            if (RiskAssessmentList != null && SelectedItem != null)
            {
                //create a new instance of the details view for the selected type
                DetailsView = new RiskAssessmentDetailsViewModel(NavigationContext, true);
                if (DetailsView != null)
                {
                    // The busy state is raised on the details view, not on this dialog.
                    DetailsView.AddIsBusy();
                    List<GenericHazardsDetail> hazardList = new List<GenericHazardsDetail>();
                    try
                    {
                        // Uses its own token, so choosing an item cancels only an earlier hazard
                        // load and leaves a running search or refresh alone.
                        _hazardCancel?.Cancel();
                        _hazardCancel = new System.Threading.CancellationTokenSource();
                        hazardList = await VMService.DataService.VesselServiceCoreAPI.GetVesselHazardDetailList(SelectedItem.RagId, _hazardCancel.Token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        DetailsView.RemoveIsBusy();
                    }
                    // A cancelled, null or empty result leaves SelectedItem.HazardList as it was.
                    if (hazardList != null && hazardList.Any())
                    {
                        // Keeps only active hazards: if 5 come back and 2 are inactive, the list
                        // gets 3 rows.
                        SelectedItem.HazardList = new SpecialisedObservableCollection<GenericHazardsDetailViewModel>(hazardList.Where(x=>x.RghActive).Select(x => new GenericHazardsDetailViewModel(x, NavigationContext, false)));                      
                    }
                    DetailsView.IsVisible = true;
                    // Sent after the hazards are attached to SelectedItem, so a receiver reading
                    // its HazardList sees the loaded rows.
                    Messenger.Default.Send<SelectionMessage<RiskAssessmentFilterResponseViewModel>>(new SelectionMessage<RiskAssessmentFilterResponseViewModel>(SelectedItem, NavigationContext?.ID));
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Starts the dialog with empty filters and a hidden details view, which the first
        /// selection fills and shows.
        /// </summary>
        private void InitialiseData()
        {
            // Each reset goes through the setter, so command states are checked again.
            ActivityDescription = null;
            SelectedSystemArea = null;
            DetailsView = new RiskAssessmentDetailsViewModel(NavigationContext, true) { IsVisible = false };
            RaiseCommandChanges();
        }

        /// <summary>
        /// Search
        /// </summary>
        private void Search()
        {
            // Also cancels a system area load still running from Refresh. The new list load is not
            // awaited.
            ReleaseCurrentCancelationToken();
            var cancel = CreateCurrentCancelationToken();
            var refreshTask = GetRiskAssessmentList(ActivityDescription, cancel);            
        }

        /// <summary>
        /// ClearDetails
        /// </summary>
        private void ClearDetails()
        {
            // Clears only the filters. The list and the selection stay as they are and nothing is
            // reloaded.
            ActivityDescription = null;
            SelectedSystemArea = null;
            RaiseCommandChanges();
        }
        private bool CanSave()
        {
            // Blocks saving while any load counted on this dialog is running.
            if (IsBusy)
            {
                return false;
            }
            if (SelectedItem == null)
            {
                return false;
            }

            return true;
        }

        private void Save()
        {
            // The duplicate check is skipped when no mapped IDs were passed or the list is empty.
            // Contains compares RagId by exact string equality.
            if (SelectedItem != null && alreadymappedRAIds != null && alreadymappedRAIds.Any())
            {
                if (alreadymappedRAIds.Contains(SelectedItem.RagId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Selected RA is already mapped.");
                    return;
                }

            }

            // The dialog closes before the message is sent. With parent ID "P1" the token is
            // "P1MapGenericRiskAssessment"; with a null parent ID it is just
            // "MapGenericRiskAssessment".
            CloseAfterSave();
            Messenger.Default.Send(SelectedItem, _parentId + "MapGenericRiskAssessment");
        }
        #endregion

        #region [Cleanup]
        public override void Cleanup()
        {
            // Works on the fields directly, so teardown raises no property change notifications.
            if (this._selectedItem != null)
            {
                _selectedItem.Cleanup();
                this._selectedItem = null;
            }
            if (this._detailsView != null)
            {
                this._detailsView.Cleanup();
                this._detailsView = null;
            }
            if (this._systemAreaList != null)
            {
                this._systemAreaList.Cleanup();
                this._systemAreaList = null;
            }
                       
            if (this._selectedSystemArea != null)
            {
                this._selectedSystemArea = null;
            }
            if (this._riskAssessmentList != null)
            {
                this._riskAssessmentList.Cleanup();
                this._riskAssessmentList = null;
            }
            this._saveCommand = null;
            this._selectedItem = null;
            this._clearCommand = null;
            // Stops a hazard load that is still running.
            _hazardCancel?.Cancel();
            _hazardCancel = null;
            base.Cleanup();
        }
        #endregion
    }
}
