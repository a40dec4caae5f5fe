/*
 * Drives a dialog for picking a vessel's generic risk assessment and attaching it to a job safety
 * analysis. Refresh reads the navigation parameter, then starts loading system areas and a first
 * risk assessment list side by side without awaiting them. Search reloads the list from the chosen
 * area and activity text. Selecting an item loads its active hazards into a fresh details view and
 * broadcasts the selection. Save blocks assessments already in the shared activity list, then
 * either maps through the service or returns the selection by message, depending on the opening
 * view.
 */
#region DLL Import Directives

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Telerik.Windows.Controls.GridView;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System.Windows;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Net.Http;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using System.Diagnostics.Contracts;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;

#endregion

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
   /// <summary>
   /// The filter (SelectedSystemArea, ActivityDescription) and the selection (SelectedItem) decide
   /// whether the commands can run, so their setters trigger command re-evaluation.
   /// </summary>
   public class MapRiskAssessmentDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        string _vesselId;
        /// <summary>
        /// Name of the view that opened the dialog. Refresh uses it to pick the button label, and
        /// Save uses it to choose between mapping through the service and sending the selection
        /// back.
        /// </summary>
        string _popUpOrigin;
        private string _jobId;
        /// <summary>
        /// System area identifier from the navigation parameter. It filters the first list load and
        /// also preselects the matching area.
        /// </summary>
        private string _typeId;
        /// <summary>
        /// Hazard view models passed in as the parameter's shared object. Save compares their RagId
        /// values with the selected assessment's to block duplicates.
        /// </summary>
        SpecialisedObservableCollection<JSAHazardDetailViewModel> activityList;
        private JSARiskAssessmentDetailViewModel _selecteditem;
        private string _saveButtonLabel;
        private MapRiskAssessmentDetailsViewModel _detailsView;
        private SpecialisedObservableCollection<Lookup> _systemAreaList;
        private SpecialisedObservableCollection <JSARiskAssessmentDetailViewModel> _riskAssessmentList;
        private Lookup _selectedSystemArea;
        private string _activityDescription;
        #endregion

        #region Command Properties
        private RelayCommand _saveCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        #endregion
        /// <summary>
        /// The setter calls OnSelectedItemChanged after every assignment, even one that leaves the
        /// value unchanged, which starts a hazard load for a non-null item.
        /// </summary>
        public JSARiskAssessmentDetailViewModel SelectedItem
        {
            get { return _selecteditem; }
            set { Set(() => SelectedItem, ref _selecteditem, value);
                OnSelectedItemChanged();
            }
        }
        public string SaveButtonLabel
        {
            get { return _saveButtonLabel; }
            set { Set(() => SaveButtonLabel, ref _saveButtonLabel, value); }
        }

        public MapRiskAssessmentDetailsViewModel DetailsView
        {
            get { return _detailsView; }
            set { Set(() => DetailsView, ref _detailsView, value); }
        }

        public SpecialisedObservableCollection<Lookup> SystemAreaList
        {
            get { return _systemAreaList; }
            set { Set(() => SystemAreaList, ref _systemAreaList, value); }
        }

        public SpecialisedObservableCollection<JSARiskAssessmentDetailViewModel> RiskAssessmentList
        {
            get { return _riskAssessmentList; }
            set { Set(() => RiskAssessmentList, ref _riskAssessmentList, value); }
        }
        #region Properties
        /// <summary>
        /// Set returns true only when the value changed, so the commands are re-evaluated only in
        /// that case.
        /// </summary>
        public Lookup SelectedSystemArea
        {
            get { return _selectedSystemArea; }
            set
            {
                if (Set(() => SelectedSystemArea, ref _selectedSystemArea, value))
                    RaiseCommandChanges();
            }
        }
        public string ActivityDescription
        {
            get { return _activityDescription; }
            set
            {
                if (Set(() => ActivityDescription, ref _activityDescription, value))
                    RaiseCommandChanges();
            }
        }
        #endregion

        #region command
        public RelayCommand SaveCommand
        {
            // The commands are created lazily on first read. CleanupDetails nulls the fields, so a
            // later read builds a new command.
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

        #region Constructors
        /// <summary>
        /// At design time it fills the details pane and an empty list so the view has something to
        /// bind to.
        /// </summary>
        public MapRiskAssessmentDialogViewModel() : base("Map Risk Assessment", "Map Risk Assessment", null)
        {
            if (IsInDesignMode)
            {
                InitialiseData();
                RiskAssessmentList = new SpecialisedObservableCollection<JSARiskAssessmentDetailViewModel>();
            }
        }
        #endregion

        #region Region - Overriden Functions

        protected override void Refresh(object parameter)
        {
            
            var param = parameter as JSANavigationParameter;
            if (param != null)
            {
                // A parameter of any other type leaves the fields from the previous Refresh in
                // place, and the loads below still run with them.
                _vesselId = param.vesselId;
                _jobId = param.JobId;
                activityList = param.sharedObject as SpecialisedObservableCollection<JSAHazardDetailViewModel>;
                _popUpOrigin = param.popupOrigin;
                _typeId = param.TypeId;
                // Only these two origin names set a label; any other origin keeps the earlier
                // label.
                if (_popUpOrigin.Equals("BrowseMapRiskAssessmentView"))
                {
                    SaveButtonLabel = "Save";
                }
                else if (_popUpOrigin.Equals("CreateJobView"))
                {
                    SaveButtonLabel = "Add";
                }
            }
            // Each request in this dialog releases the current token and creates a new one, so
            // they all go through one current-token slot.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Not awaited, so InitialiseData and base.Refresh run while both loads are still
            // pending. The first list is filtered by _typeId and has no activity text.
            var runner = Task.WhenAll(GetSystemAreaDetails(token, _vesselId), GetRiskAssessmentList(_typeId, null, token));
            // Replaces DetailsView with a new, visible, empty details view on every refresh.
            InitialiseData();
            base.Refresh(parameter);
        }

        /// <summary>
        /// ClearCommand is not refreshed here because its CanExecute always returns true.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Retrieve the list of system areas
        /// </summary>
        /// <param name="token">To check whether there has been a call to cancel this task</param>
        private async Task GetSystemAreaDetails(CancellationToken token, string vesselId)
        {
            // AddIsBusy here is matched by RemoveIsBusy in finally, so the busy count drops even
            // after a cancelled call.
            AddIsBusy();
            try
            {
                SystemAreaList = new SpecialisedObservableCollection<Lookup>(await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaDetail(vesselId, token));
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
                // The preselection runs in finally, so it also happens after a cancelled load,
                // against whatever SystemAreaList holds. For example, a _typeId of 7 picks the
                // first area whose Identifier is 7, or null when none matches. The assignment also
                // re-evaluates the commands.
                if (_typeId != null)
                {
                    SelectedSystemArea = SystemAreaList.Where(x => x.Identifier == _typeId).FirstOrDefault();
                }
            }
        }
        private void CreateValidations()
        {
            // Registers a rule on SelectedSystemArea that returns the message when no area is
            // chosen and an empty string otherwise.
            AddPropertyValidation(() => SelectedSystemArea, () => ((SelectedSystemArea == null) ? "System / Area cannot be blank." : string.Empty));
        }

        /// <summary>
        /// Enable or disable the search button depending on conditions in the view
        /// </summary>
        /// <returns>True or false, depending on if the button should be enabled and able to be clicked</returns>
        private bool CanSearch()
        {
            return true;
        }

        /// <summary>
        /// Execute events after the search button has been clicked
        /// </summary>
        private void Search()
        {
            // Nothing is loaded when Validate fails. A chosen area narrows the request to its
            // identifier. Without one, the request carries no area identifiers and is filtered by
            // activity text alone.
            if (Validate())
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                if (SelectedSystemArea != null)
                {
                    var runner1 = GetRiskAssessmentList(SelectedSystemArea.Identifier, ActivityDescription,token);
                }
                else
                {
                    var runner2 = GetRiskAssessmentList(null, ActivityDescription, token);
                }
            }
        }

        /// <summary>
        /// Retrieve the list of risk assessments
        /// </summary>
        /// <param name="cancelToken">To check whether there has been a call to cancel this task</param>
        private async Task GetRiskAssessmentList(string systemAreaId, string activity, CancellationToken cancelToken)
        {
            AddIsBusy();
            var request = new GenericRiskAssessmentRequestParameter();
            request.VesselId = _vesselId;
            request.WorkActivityName = activity;
            // Only active assessments are requested. SystemAreaIds is always a list: it is empty
            // when no area is given and holds one identifier otherwise.
            request.ActiveStatus = true;
            request.SystemAreaIds = new List<string>();
            if (systemAreaId != null)
            {
                request.SystemAreaIds.Add(systemAreaId);
            }

            // Because this starts as an empty list, a cancelled call still reaches the clearing
            // below, with nothing to add afterwards.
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
            // The old list and the details pane are torn down before the new results are shown.
            // The details view is hidden and cleaned up only when its hazard list had items.
            if (RiskAssessmentList != null)
            {
                if (RiskAssessmentList.Any())
                {
                    RiskAssessmentList.CleanupItems();
                    RiskAssessmentList.Clear();
                    RiskAssessmentList.Cleanup();
                }

                if (DetailsView != null)
                {
                    if (DetailsView.HazardList != null)
                    {
                        if (DetailsView.HazardList.Any())
                        {
                            DetailsView.HazardList.CleanupItems();
                            DetailsView.HazardList.Clear();
                            DetailsView.HazardList.Cleanup();
                            DetailsView.IsVisible = false;
                            DetailsView.Cleanup();
                        }
                    }
                }
            }

            // When the service returns nothing, RiskAssessmentList keeps its existing collection
            // object, emptied above if it had items.
            if (result != null && result.Any())
            {
                List<JSARiskAssessmentDetail> riskList = new List<JSARiskAssessmentDetail>();
                foreach (var risk in result)
                {
                    var jsaRisk = new JSARiskAssessmentDetail();
                    // Copies the service fields onto the JSA contract. For example, RiskCount
                    // becomes MaxRiskCount, RagResidualRisk becomes MaxRiskFactorDescription and
                    // RagUpdatedSite becomes Originator.
                    jsaRisk.Interval = risk.RagInterval;
                    jsaRisk.LastAssessment = risk.RagLastUpdatedOn;
                    jsaRisk.MaxRiskCount = risk.RiskCount;
                    jsaRisk.MaxRiskFactorDescription = risk.RagResidualRisk;
                    jsaRisk.Originator = risk.RagUpdatedSite;
                    jsaRisk.RagId = risk.RagId;
                    jsaRisk.SystemAreaDescription = risk.SystemAreaDescription;
                    jsaRisk.SystemAreaId = risk.SystemAreaId;
                    jsaRisk.WorkActivityDescription = risk.RagActivity;
                    jsaRisk.RefNumber = risk.RagRef;
                    riskList.Add(jsaRisk);
                }
                if (riskList != null && riskList.Any())
                {
                    // Wraps each record in a new view model and replaces the whole collection,
                    // which raises a property change for the list.
                    RiskAssessmentList = new SpecialisedObservableCollection<JSARiskAssessmentDetailViewModel>(riskList.Select(x => new JSARiskAssessmentDetailViewModel(x, NavigationContext, false)));
                }
            }

        }

        /// <summary>
        /// Runs as async void from the SelectedItem setter, so the setter returns before the
        /// hazards arrive.
        /// </summary>
        private async void OnSelectedItemChanged()
        {
            // Needs both a loaded list and a non-null selection. Otherwise only the command
            // refresh at the end runs, which leaves Save disabled when nothing is selected.
            if (RiskAssessmentList != null && SelectedItem != null)
            {
                // A new details view is created for each selection, replacing the one from
                // InitialiseData or from an earlier selection.
                DetailsView = new MapRiskAssessmentDetailsViewModel(NavigationContext, true);
                if (DetailsView != null)
                {
                    DetailsView.AddIsBusy();
                    List<GenericHazardsDetail> hazardList = new List<GenericHazardsDetail>();
                    try
                    {
                        // The hazard request takes the shared token slot and runs under a newly
                        // created token.
                        ReleaseCurrentCancelationToken();
                        hazardList = await VMService.DataService.VesselServiceCoreAPI.GetVesselHazardDetailList(SelectedItem.RagId, CreateCurrentCancelationToken());
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        DetailsView.RemoveIsBusy();
                    }
                    if (hazardList != null)
                    {
                        List<JSAHazardDetail> jsaHazardList = new List<JSAHazardDetail>();
                        // Inactive hazards are dropped. Each kept hazard fills both the Initial*
                        // fields and the current likelihood, severity and risk fields from the
                        // same source values, so both sets start equal.
                        foreach (var hazard in hazardList.Where(x => x.RghActive))
                        {
                            var jsaHazard = new JSAHazardDetail();
                            jsaHazard.Consequences = hazard.RghConsequences;
                            jsaHazard.ControlMeasures = hazard.RghControls;
                            jsaHazard.Description = hazard.RghDescription;
                            jsaHazard.HazardActive = hazard.RghActive;
                            jsaHazard.InitialLikelihoodDescription = hazard.RghLikelihoodDescription;
                            jsaHazard.InitialLikelihoodId = hazard.RghLikelihood;
                            jsaHazard.InitialRiskCount = hazard.RghRiskCount;
                            jsaHazard.InitialRiskFactorDescription = hazard.RghRiskFactor;
                            jsaHazard.InitialSeverityDescription = hazard.RghSeverityDescription;
                            jsaHazard.InitialSeverityId = hazard.RghSeverity;
                            jsaHazard.LikelihoodDescription = hazard.RghLikelihoodDescription;
                            jsaHazard.LikelihoodId = hazard.RghLikelihood;
                            jsaHazard.RagId = hazard.RagId;
                            jsaHazard.ReportedDate = hazard.RghUpdatedOn;
                            jsaHazard.RghId = hazard.RghId;
                            jsaHazard.RiskCount = hazard.RghRiskCount;
                            jsaHazard.RiskFactorDescription = hazard.RghRiskFactor;
                            jsaHazard.SeverityDescription = hazard.RghSeverityDescription;
                            jsaHazard.SeverityId = hazard.RghSeverity;
                            jsaHazardList.Add(jsaHazard);
                        }
                        // Sets both the contract's hazard list and the view model list, so the
                        // entity that MapRiskAssessment sends and the HazardList it iterates come
                        // from the same records.
                        SelectedItem.Entity.HazardList = jsaHazardList;
                        SelectedItem.HazardList = new SpecialisedObservableCollection<JSAHazardDetailViewModel>(jsaHazardList.Select(x => new JSAHazardDetailViewModel(x, NavigationContext, false)));
                    }
                    // The details view is shown after the load even when the hazard request was
                    // cancelled. The selection message carries the navigation context ID, or null
                    // when there is no context.
                    DetailsView.IsVisible = true;
                    Messenger.Default.Send<SelectionMessage<JSARiskAssessmentDetailViewModel>>(new SelectionMessage<JSARiskAssessmentDetailViewModel>(SelectedItem, this.NavigationContext?.ID));
                }
            }
            RaiseCommandChanges();
        }
        private void InitialiseData()
        {
            DetailsView = new MapRiskAssessmentDetailsViewModel(NavigationContext, true);
            DetailsView.IsVisible = true;
        }
        /// <summary>
        /// Enable or disable the save button depending on conditions in the view
        /// </summary>
        /// <returns>True or false, depending on if the button should be enabled and able to be clicked</returns>
        private bool CanSave()
        {
            // Save stays disabled while busy work is counted and until an item is selected.
            return !IsBusy && SelectedItem != null;
        }

        /// <summary>
        /// Execute events after the save button has been clicked
        /// </summary>
        private void Save()
        {
            // Both origins reject an assessment whose RagId already appears in activityList and
            // show an info alert instead. For example, a hazard with RagId X in that list blocks
            // picking assessment X.
            if (_popUpOrigin.Equals("BrowseMapRiskAssessmentView"))
            {
                if (activityList != null && activityList.Any(x => x.RagId == SelectedItem.RagId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Selected RA is already mapped.");
                    return;
                }
                // The browse origin maps through the service. The task is not awaited, so Save
                // returns at once.
                var runner =  MapRiskAssessment();
            }
            else if (_popUpOrigin.Equals("CreateJobView"))
            {
                if (activityList != null && activityList.Any(x => x.RagId == SelectedItem.RagId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Selected RA is already mapped.");
                    return;
                }
                // The create-job origin closes the dialog and sends the selected view model under
                // the RiskAssessmentMapped token. The browse path sends a bool under the same
                // token, so receivers tell the two apart by message type. Any other origin does
                // nothing.
                CloseAfterSave();
                Messenger.Default.Send<JSARiskAssessmentDetailViewModel>(SelectedItem, "RiskAssessmentMapped");
            }

        }

        /// <summary>
        /// Nothing is sent, and the dialog stays open, when the selected assessment has no hazards.
        /// </summary>
        private async Task MapRiskAssessment()
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            var riskResponse = new UpdateResponse<JSARiskAssessmentDetail>();
            // Attaches the job from the navigation parameter to the entity being mapped.
            SelectedItem.Entity.JobId = _jobId;
            if (SelectedItem.HazardList != null && SelectedItem.HazardList.Any())
            {
                foreach (var hazard in SelectedItem.HazardList)
                {
                    // Each hazard is marked active, and its current likelihood, severity, risk
                    // colour, count and factor are copied into the matching Initial* fields before
                    // sending.
                    hazard.HazardActive = true;
                    hazard.InitialLikelihoodDescription = hazard.LikelihoodDescription;
                    hazard.InitialLikelihoodId = hazard.LikelihoodId;
                    hazard.InitialRiskColor = hazard.RiskColor;
                    hazard.InitialRiskCount = hazard.RiskCount;
                    hazard.InitialRiskFactorDescription = hazard.RiskFactorDescription;
                    hazard.InitialSeverityDescription = hazard.SeverityDescription;
                    hazard.InitialSeverityId = hazard.SeverityId;
                }
                AddIsBusy();
                try
                {
                    riskResponse =
                        await VMService.DataService.VesselJSAService.JSAMapRiskAssessment(SelectedItem.Entity, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }

                // The dialog closes and the dirty state clears whatever the outcome; after a
                // cancellation, riskResponse is still the object created above. Only a successful
                // response sends the true flag to listeners.
                RemoveIsBusy();
                ClearIsDirty();
                CloseAfterSave();
                if (riskResponse.OperationSuccess)
                {
                    Messenger.Default.Send<bool>(true, "RiskAssessmentMapped");
                }
            }
        }
        private bool CanClearDetails()
        {
            return true;
        }

        /// <summary>
        /// The setters re-evaluate the commands only when a value changes, so the explicit call
        /// still refreshes them when both were already null.
        /// </summary>
        private void ClearDetails()
        {
            ActivityDescription = null;
            SelectedSystemArea = null;
            RaiseCommandChanges();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases the dialog's own objects before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            CleanupDetails();
            base.Cleanup();
        }
        /// <summary>
        /// Releases the details view, commands and lists held by the dialog.
        /// </summary>
        private void CleanupDetails()
        {
            if (DetailsView!=null)
            {
                DetailsView.Cleanup();
                DetailsView = null;
            }
            // Nulling the command fields means a later read of a command property builds a new
            // command.
            if(_saveCommand!=null)
            {
                _saveCommand= null;
            }
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if (SystemAreaList!=null)
            {
                SystemAreaList.Cleanup();
                SystemAreaList = null;
            }
            // Items are cleaned first, then the collection is cleared and cleaned, the same
            // teardown GetRiskAssessmentList uses, before the reference is dropped.
            if (RiskAssessmentList != null)
            {
                RiskAssessmentList.CleanupItems();
                RiskAssessmentList.Clear();
                RiskAssessmentList.Cleanup();
                RiskAssessmentList = null;
            }
            if(SelectedSystemArea!=null)
            {
                SelectedSystemArea = null;
            }
            if(_clearCommand!=null)
            {
                _clearCommand = null;
            }
        }
        #endregion
    }
}
