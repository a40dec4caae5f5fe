/*
 * Runs an add, edit or view dialog for one vessel performance trial. Refresh takes a
 * TrialReportParameter, loads the vessel header, and then either builds a blank trial or fetches
 * the stored one. It then builds three tabs (main details, engine details, comments and
 * attachments), and every tab receives the same HeaderDetails object as its parameter. On save,
 * the header and every tab are validated, and the tab view models are folded back into
 * HeaderDetails.Entity in a fixed order before the entity goes to the data service. After a
 * successful save, attachments are uploaded, ISO-corrected values are requested, messages are
 * broadcast and the dialog closes. Tabs report edits through callbacks that recompute the main
 * tab's validity and re-query the save command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance;
using EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial;
using VesselPerformanceTrialViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance.VesselPerformanceTrialViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    /// <summary>
    /// Class to handle performance dialog VM
    /// </summary>
    public class PerformanceDialogViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        /// <summary>
        /// Variable to hold vessel id.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Vessel parent id
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Variable to hold trial id.
        /// </summary>
        private string _trialId = null;

        /// <summary>
        /// Variable to hold attachments tab VM
        /// </summary>
        private MainEngineCommentsAndAttachmentsTabViewModel _attachmentsTab; 

        /// <summary>
        /// Variable to hold main details tab VM.
        /// </summary>
        private PerformanceMainDetailsTabViewModel _mainDetailTab;

        /// <summary>
        /// Variable to hold engine tab VM
        /// </summary>
        private PerformanceEngineDetailsTabViewModel _engineTab = null;

        #region Properties

        #region Header Details

        /// <summary>
        /// Variable to hold vessel header detail VM.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// Gets or sets the vessel header detail VM
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            // MvvmLight's Set raises PropertyChanged only when a different instance is assigned.
            // GetVesselHeaderDetail creates this object on the first refresh and reuses it
            // afterwards. Both the blank and the fetched header details are given a reference to
            // it.
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Variable to hold Header details
        /// </summary>
        private VesselPerformanceTrialViewModel _headerDetails;

        /// <summary>
        /// Property to hold Header details
        /// </summary>
        public VesselPerformanceTrialViewModel HeaderDetails
        {
            get { return _headerDetails; }
            // Replaced by CreateNewHeaderDetails or SetPerformanceTrialDetail on each refresh.
            // Each new instance gets OnPropertyChanged attached, and every tab is handed this same
            // object, so all tabs edit one shared entity.
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        #endregion

        #region Tabs

        /// <summary>
        /// Variable to hold items
        /// </summary>
        private TabCollectionViewModel _items;

        /// <summary>
        /// Property to hold items
        /// </summary>
        public TabCollectionViewModel Items
        {
            get { return _items; }
            // Null means the tabs have not been built yet. InitialiseTabs builds them only while
            // this is null, and Cleanup sets it back to null.
            set { Set(() => Items, ref _items, value); }
        }

        #endregion

        /// <summary>
        /// Variable to hold whether it is view mode.
        /// </summary>
        private bool _isViewMode;

        /// <summary>
        /// Gets or sets whether it is view mode.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            // Copied from the refresh parameter before the tabs exist. The tabs receive it through
            // their constructors, so changing it after the first InitialiseTabs call does not
            // reach tabs that already exist.
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// To hold save command
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Save command
        /// </summary>
        public RelayCommand SaveCommand
        {

            // Created lazily on first access and kept until Cleanup clears the field. Its
            // CanExecute is CanSaveTrialDetails, and RaiseCommandChanges re-queries it whenever a
            // tab reports an edit.
            get { return _saveCommand ??= new RelayCommand(SaveTrialDetails, CanSaveTrialDetails); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public PerformanceDialogViewModel()
            : base("Add/Edit Trial Details", "Add/Edit Trial Details", new Common.Model.Icons.ResourceIcon("ComparePerformanceGeometry"))
        {

        }

        #endregion

        #region Inherited Members

        /// <summary>
        /// Method to Refresh the VM
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override async void Refresh(object parameter)
        {
            // A null parameter, or one that is not a TrialReportParameter, leaves the dialog
            // unchanged.
            if (parameter != null)
            {
                if (parameter is TrialReportParameter Parameter)
                {

                    // The ids are kept in fields because the save path reads them later. _vesselId
                    // stamps VesId and the attachment upload, and _trialId chooses the success
                    // message and is broadcast after the save.
                    _vesselId = Parameter.VesselId;
                    _trialId = Parameter.TrialId;
                    _parentId = Parameter.ParentId;
                    // Must be set before InitialiseTabs, because the tabs read it only once, in
                    // their constructors.
                    IsViewMode = Parameter.IsViewMode;
                    // Get vessel header
                    await GetVesselHeaderDetail(_vesselId);


                    // A null, empty or whitespace trial id means add mode. For example, an id of "
                    // " gives the title "Add Trial" and a blank trial, and no fetch is made.
                    if (string.IsNullOrWhiteSpace(_trialId))
                    {
                        // Trial to create 
                        Title = "Add Trial";
                        // Builds a blank trial bound to the current vessel. The vessel header was
                        // loaded just above, so it can be attached to the new header details.
                        CreateNewHeaderDetails();

                    }
                    else
                    {
                        // Trial to update 
                        if (IsViewMode)
                        {
                            // An existing trial opened read-only. The same fetch below runs in
                            // both view and edit mode.
                            Title = "View Trial";

                        }
                        else
                        {
                            // An existing trial opened for changes. The save command stays
                            // disabled until the navigation context reports it is dirty.
                            Title = "Edit Trial";
                        }

                        // Fetches the stored trial. If nothing comes back, for example because the
                        // call was cancelled, it falls back to a blank trial, so HeaderDetails is
                        // never left null here.
                        await SetPerformanceTrialDetail(_trialId);
                    }

                    // Runs last, after HeaderDetails exists, so that RefreshTabsWithHeaderDetails
                    // has a header to hand to each tab.
                    InitialiseTabs();
                }


            }
        }


        /// <summary>
        /// Passed to the tabs as their change callback. It makes the save button's enabled state
        /// follow edits, then lets the base class raise its own command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The command is created only when SaveCommand is first read. Before that, and after
            // Cleanup, there is nothing to notify.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Initialising tabs
        /// </summary>
        private void InitialiseTabs()
        {
            // The tabs are built on the first refresh only. Later refreshes keep the same tab
            // instances and just give them the new header through RefreshTabsWithHeaderDetails.
            if (Items == null)
            {
                // Created before the array because the same instance is stored in _engineTab for
                // the save path and placed in the tab list. Its callback only re-queries the save
                // command.
                _engineTab = new PerformanceEngineDetailsTabViewModel(NavigationContext, _vesselId, IsViewMode, RaiseCommandChanges);
                // The tab order is main details, engine details, then attachments, and the first
                // one is selected after a refresh. The main tab's callbacks also recompute its
                // validity. The attachments tab is given the HeaderDetails instance that exists at
                // this moment.
                TabItemViewModel[] Tabs =
                {
                 _mainDetailTab = new PerformanceMainDetailsTabViewModel(NavigationContext, RaiseCommandChangesAndValidateMainDetails, IsViewMode)
                 {
                     ValidationCompletedForFirstTime = RaiseCommandChangesAndValidateMainDetails 
                 },
                 _engineTab,
                 _attachmentsTab = new MainEngineCommentsAndAttachmentsTabViewModel(NavigationContext,HeaderDetails,IsViewMode){RaiseCommandChanged= RaiseCommandChanges }
                };
                // This collection is what SaveTrialDetails iterates to validate each tab, and what
                // RefreshTabsWithHeaderDetails walks to pass the header.
                Items = new TabCollectionViewModel(NavigationContext, true, Tabs);
            }
            // Refresh tabs
            RefreshTabsWithHeaderDetails();
        }

        /// <summary>
        /// Method to get vessel header detail.
        /// </summary>
        /// <param name="vesselId">Vessel id.</param>
        /// <returns>Task for tracking.</returns>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // Created once with this dialog's navigation context and ID. Later refreshes only
            // change the vessel id and reload.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            // The vessel id has to be set before RefreshDetail, which loads the header for that
            // vessel.
            VesselHeaderDetail.VesselId = vesselId;
            // The busy indicator wraps the header load. Every AddIsBusy in this class is paired
            // with a RemoveIsBusy.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Callback given to the main details tab both for edits and for the first completed
        /// validation. It combines the tab's own validity with the header's validity.
        /// </summary>
        private void RaiseCommandChangesAndValidateMainDetails()
        {
            // The header counts as valid until it has been validated at least once. A header whose
            // IsValidated is false never marks the tab invalid.
            var _isHeaderValid = HeaderDetails != null && HeaderDetails.IsValidated ? HeaderDetails.IsValid : true;
            // Example: the tab is validated with IsValid true, and the header is validated with
            // IsValid false, so IsTabValid becomes false. A tab that is not yet validated is
            // always shown as valid.
            if (_mainDetailTab is not null)
                _mainDetailTab.IsTabValid = _mainDetailTab.IsValidated ? _mainDetailTab.IsValid && _isHeaderValid : true;
            // Recomputing validity does not change whether the command can run (that depends only
            // on dirtiness), but the button state is re-queried after each edit anyway.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Setting performance trial details
        /// </summary>
        private async Task SetPerformanceTrialDetail(string trailId)
        {
            // Marks the dialog busy before the fetch. The matching RemoveIsBusy is in the finally
            // block, so it runs on cancellation too.
            AddIsBusy();
            // The previous token is released and a new one is created for this call.
            // SavePerformanceDetails follows the same pattern, so each request has its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Stays null if the call is cancelled. Null is then treated the same as "no trial
            // found".
            VesselPerformanceTrial? response = null;
            try
            {
                // Loads the full trial, including its load point, sea condition, engine parameter
                // and cylinder rows, which the save methods merge into later.
                response = await VMService.DataService.SSMarineVesselPerformanceAPI.GetMainEngineTrialForEdit(trailId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs on success, on cancellation and on any other exception, so the busy count
                // is always decremented here.
                RemoveIsBusy();
            }

            // A null response, whether from cancellation or from the service, falls through to a
            // blank trial instead of leaving the header empty.
            if (response != null)
            {
                // Wraps the fetched entity. The steps below are the same three that
                // CreateNewHeaderDetails performs, so both paths validate and track changes the
                // same way.
                HeaderDetails = new VesselPerformanceTrialViewModel(response, NavigationContext);
                // Validation rules must be added before the handler is attached. OnPropertyChanged
                // looks up the changed property in ValidationRules.
                HeaderDetails.AddMainEngineTrialValidations();
                // Every header change re-evaluates the main tab's validity and re-queries the save
                // command.
                HeaderDetails.PropertyChanged += OnPropertyChanged;
                // Gives the header access to the vessel header loaded earlier in the refresh.
                HeaderDetails.VesselHeaderDetail = VesselHeaderDetail;
            }
            else
            {
                CreateNewHeaderDetails();
            }
        }

        /// <summary>
        /// Creating new header details.
        /// </summary>
        private void CreateNewHeaderDetails()
        {
            // The blank entity has only VesId set to the current vessel. Its child lists are null
            // until the save methods create them.
            HeaderDetails = new VesselPerformanceTrialViewModel(new VesselPerformanceTrial()
            {
                VesId = _vesselId
            },
            NavigationContext);

            // Same rule set as an edited trial, so an add and an edit are validated alike.
            HeaderDetails.AddMainEngineTrialValidations();
            // Attached so that edits to the new header update the main tab's validity and the save
            // button.
            HeaderDetails.PropertyChanged += OnPropertyChanged;
            // Shares the already-loaded vessel header with the new trial.
            HeaderDetails.VesselHeaderDetail = VesselHeaderDetail;
        }

        /// <summary>
        /// Method to refresh tabs with Header Details.
        /// </summary>
        private void RefreshTabsWithHeaderDetails()
        {
            // Skipped when there is no header or no tabs yet. Refresh always builds both before
            // this runs.
            if (HeaderDetails != null && Items != null && Items.Any())
            {
                foreach (var tab in Items)
                {
                    // Every tab receives the same HeaderDetails instance, so edits made in any tab
                    // end up in one entity.
                    tab.Parameter = HeaderDetails;
                    #region Refreshing the body selected BaseViewModel

                    // The region marks this as refreshing the selected body view model. Each tab
                    // passes through a selected state once so it takes up the new parameter.
                    tab.IsSelected = true;
                    // Every tab is deselected again, so only the first tab stays selected after
                    // the loop.
                    tab.IsSelected = false;

                    #endregion

                }
                // Leaves the main details tab, which is first in the list, as the visible tab.
                Items.First().IsSelected = true;

            }

        }

        /// <summary>
        /// Property changed
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyEventArgs)
        {
            // Checking whether the individual property has a validation or not
            var _isHeaderValid = HeaderDetails != null && HeaderDetails.IsValidated && HeaderDetails.ValidationRules != null && HeaderDetails.ValidationRules.Keys.Contains(propertyEventArgs.PropertyName)
                ? HeaderDetails.IsValid : true;

            // Unlike RaiseCommandChangesAndValidateMainDetails, the header's validity counts here
            // only when the changed property has a validation rule. For example, a change to a
            // property with no rule treats the header as valid, so the main tab's validity follows
            // only its own IsValid.
            if (_mainDetailTab is not null)
                _mainDetailTab.IsTabValid = _mainDetailTab.IsValidated ? _mainDetailTab.IsValid && _isHeaderValid : true;
            // Any header property change re-queries the save command, since the edit may have made
            // the context dirty.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Can save trial details
        /// </summary>
        /// <returns>to validate</returns>
        private bool CanSaveTrialDetails()
        {
            // Enabled only when there is a navigation context and it reports unsaved changes.
            // Validity is not part of this check; it is checked when the command runs.
            return NavigationContext != null && NavigationContext.IsDirty;

        }

        /// <summary>
        /// Method to save trial details
        /// </summary>
        private void SaveTrialDetails()
        {
            // The header is validated first, and its result seeds the combined flag.
            var IsValid = HeaderDetails.Validate();
            // Validates every tab in order: main details, engine, attachments.
            foreach (var tab in Items)
            {
                // `&=` on a bool does not short-circuit, so every tab's Validate runs even after
                // an earlier failure, and every tab shows its errors.
                IsValid &= tab.Validate();
            }
            // When any validation fails, nothing is saved and the dialog stays open with its
            // errors shown.
            if (IsValid)
            {
                // The save task is stored in a local and not awaited, so this command handler
                // returns at once. Errors are caught inside SavePerformanceDetails.
                var t = SavePerformanceDetails();
            }

        }

        /// <summary>
        /// Method to save performance details
        /// </summary>
        private async Task SavePerformanceDetails()
        {
            // Any exception from the merge steps or the service calls below ends the save here
            // without a message, and the dialog stays open.
            try
            {
                // Saving main engine trials
                if (HeaderDetails != null)
                {
                    // Stamps the vessel id on the entity, which is needed for a blank trial and
                    // repeated for an edited one.
                    HeaderDetails.VesId = _vesselId;
                    // Runs first. A row added by an earlier save attempt that did not complete has
                    // no LpdId yet, so removing such rows lets SetLoadPointDetails rebuild them
                    // from the tabs instead of adding them twice.
                    RemoveUnnecessaryTrialLoadPointDetails();

                    // Must run before SetEngineDetails. The load point rows it adds for new runs
                    // have no id, and SetEngineDetails finds them by LoadPercentage and RunNo to
                    // attach engine parameters and cylinders.
                    SetLoadPointDetails();

                    // Adds engine parameter and cylinder rows to the load point rows produced in
                    // the previous step.
                    SetEngineDetails();

                    // Merges the three per-trial engine values (LCV, specific gravity, fuel oil
                    // pressure), which are kept apart from the per-run rows.
                    SetEngineExtraParameters();


                    // A fresh token for the save call. SaveTrailISOCorrectedCorrected later reads
                    // the same current token.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // Stays null if the save is cancelled. Null skips everything that follows a
                    // successful save.
                    EvraTo.DataServices.Shared.Contracts.UpdateResponse<VesselPerformanceTrial>? vesselPerformanceTrialResponse = null;
                    AddIsBusy();
                    try
                    {
                        // Sends the whole merged entity, including rows flagged Deleted, in one
                        // call.
                        vesselPerformanceTrialResponse = await VMService.DataService.SSMarineVesselPerformanceAPI.SaveMainEngineTrial(HeaderDetails.Entity, token);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // Only a non-null response with OperationSuccess continues. Otherwise the
                    // dialog stays open without a message from this method.
                    if (vesselPerformanceTrialResponse != null && vesselPerformanceTrialResponse.OperationSuccess)
                    {
                        // Completed save operation:
                        await UploadAttachments(vesselPerformanceTrialResponse.Result.VptId);

                        // Uses the id returned by the save, so the same call works for a new trial
                        // (where _trialId is empty) and an edited one.
                        await SaveTrailISOCorrectedCorrected(vesselPerformanceTrialResponse.Result.VptId);

                        // The message depends on the id the dialog was opened with. An empty
                        // _trialId means a new trial was added, so the "saved" text is shown;
                        // otherwise the "updated" text is shown.
                        VMService.DialogService.AlertOnUI(MessageType.Information, string.IsNullOrWhiteSpace(_trialId) ? "Vessel performance trial details saved successfully." : "Vessel performance trial details updated successfully.");

                        // The trial id broadcast here is the one the dialog was opened with, which
                        // for a new trial is still empty. The vessel name comes from the header
                        // loaded during refresh.
                        TrialReportParameter trialReportParameter = new()
                        {
                            TrialId = _trialId,
                            VesselName = _vesselHeaderDetail.VesselDetail.Name,
                            VesselId = this._vesselId
                        };

                        // Sent through MvvmLight's default messenger to every recipient registered
                        // for TrialReportParameter.
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(trialReportParameter);

                        // Sent under the "RefreshTrialIdToken" token, so only recipients
                        // registered for a string with that token receive it.
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(_trialId, "RefreshTrialIdToken");

                        // The dialog closes only after a successful save, the attachment upload
                        // and the ISO-corrected request.
                        CloseAfterSave();

                    }

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Asks the service to store ISO-corrected values for the saved trial. An empty or
        /// whitespace id skips the call.
        /// </summary>
        private async Task SaveTrailISOCorrectedCorrected(string vptId)
        {
            if (!string.IsNullOrWhiteSpace(vptId))
            {
                EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool>? response = null;
                AddIsBusy();
                try
                {
                    // Uses the current token, which is the one created for the save call in
                    // SavePerformanceDetails.
                    response = await VMService.DataService.SSMarineVesselPerformanceAPI.SaveTrailISOCorrectedCorrected(vptId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    // The busy indicator is cleared even when the call is cancelled or throws.
                    RemoveIsBusy();
                }
                if (response != null && response.OperationSuccess)
                {
                    // A second information message, shown only when this call succeeds. A failure
                    // here does not stop the dialog from closing afterwards.
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Main Engine Trials ISO Corrected saved successfully.");
                }
            }
        }

        /// <summary>
        /// Method to upload attachments
        /// </summary>
        /// <param name="vptId">vpt id</param>
        private async Task UploadAttachments(string vptId)
        {
            // Uploads only when the attachments tab has items and at least one item is new (empty
            // EttId) or dirty. A tab whose items are all already stored and unchanged makes no
            // call.
            if (_attachmentsTab is not null && _attachmentsTab.Items is not null && _attachmentsTab.Items.Any()
                && _attachmentsTab.Items.Any(x => string.IsNullOrWhiteSpace(x.EttId) || x.IsDirty))
            {
                // The attachments are stored under the saved trial, so an empty trial id skips the
                // upload.
                if (!string.IsNullOrWhiteSpace(vptId))
                {
                    var response = false;
                    AddIsBusy();
                    try
                    {
                        // Uploads the items for this vessel and trial under the
                        // VesselComponentPerformance document category.
                        response = await _attachmentsTab.Items.UploadAttachments(_vesselId, vptId, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.VesselComponentPerformance);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        // Cleared whatever the upload outcome, so the dialog never stays marked
                        // busy because of this step.
                        RemoveIsBusy();
                    }
                }
            }
        }

        /// <summary>
        /// Method to remove unnecessary load list
        /// </summary>
        private void RemoveUnnecessaryTrialLoadPointDetails()
        {
            // Removing any load point detail that has no id
            if (HeaderDetails != null && HeaderDetails.Entity.VesselPerformanceTrialLoadPointDetails != null && HeaderDetails.Entity.VesselPerformanceTrialLoadPointDetails.Any())
            {
                // Removes every row with an empty or whitespace LpdId. For example, rows with ids
                // "A", "" and null leave only "A".
                HeaderDetails.Entity.VesselPerformanceTrialLoadPointDetails.RemoveAll(x => string.IsNullOrWhiteSpace(x.LpdId));
            }
        }

        /// <summary>
        /// Method to Set Load Point Details
        /// </summary>
        private void SetLoadPointDetails()
        {
            // Initialising list if it is null
            if (HeaderDetails != null && HeaderDetails.Entity.VesselPerformanceTrialLoadPointDetails == null) HeaderDetails.Entity.VesselPerformanceTrialLoadPointDetails = new List<VesselPerformanceTrialLoadPointDetail>();
            // Walks the main tab's load points. Applicable runs are updated or added, and runs
            // that are no longer applicable but already stored are flagged Deleted.
            if (HeaderDetails != null && HeaderDetails.Entity.VesselPerformanceTrialLoadPointDetails != null)
            {
                // The sea condition values and load percentages come from the main details tab.
                // The engine tab is merged separately in SetEngineDetails.
                foreach (var loadPoint in _mainDetailTab.LoadPoints)
                {
                    // Runs inside an applicable load point are each checked on their own
                    // applicability.
                    if (loadPoint.IsLoadPointApplicable)
                    {
                        foreach (var run in loadPoint.RunsList)
                        {
                            if (run.IsRunApplicable)
                            {
                                // Matches only a stored row whose LpdId equals the run's
                                // identifier. A run with no identifier never matches and gets a
                                // new row below.
                                var entity = HeaderDetails.Entity.VesselPerformanceTrialLoadPointDetails.Where(x => !string.IsNullOrWhiteSpace(run.RunIdentifier) && x.LpdId == run.RunIdentifier).FirstOrDefault();
                                // An existing row is updated in place. Its load percentage follows
                                // the load point, and its sea condition rows are merged.
                                if (entity != null)
                                {
                                    // Updating entity

                                    entity.LoadPercentage = loadPoint.LoadPointPercentage;

                                    // Initialising list if it is null
                                    if (entity.VesselPerformanceTrialSeaConditionDetails == null) entity.VesselPerformanceTrialSeaConditionDetails = new List<VesselPerformanceTrialSeaConditionDetail>();
                                    // The list was just created if it was missing, so this check
                                    // always passes at this point.
                                    if (entity.VesselPerformanceTrialSeaConditionDetails != null)
                                    {
                                        // Merges the run's sea condition values into the stored
                                        // row's list by detail id.
                                        SetSeaConditionParameters(run, entity.VesselPerformanceTrialSeaConditionDetails);
                                    }
                                }
                                else
                                {
                                    // Adding new entity
                                    entity = new VesselPerformanceTrialLoadPointDetail()
                                    {

                                        LoadNumber = loadPoint.LoadPointIndex,
                                        LoadPercentage = loadPoint.LoadPointPercentage,
                                        RunNo = run.RunIndex
                                    };

                                    // Initialising list if it is null
                                    if (entity.VesselPerformanceTrialSeaConditionDetails == null) entity.VesselPerformanceTrialSeaConditionDetails = new List<VesselPerformanceTrialSeaConditionDetail>();

                                    // The new row has no LpdId. SetEngineDetails later finds it by
                                    // LoadPercentage and RunNo, which are set from the load point
                                    // and run here.
                                    SetSeaConditionParameters(run, entity.VesselPerformanceTrialSeaConditionDetails);
                                    // Added to the entity so that both the save call and
                                    // SetEngineDetails can see it.
                                    HeaderDetails.Entity.VesselPerformanceTrialLoadPointDetails.Add(entity);
                                }
                            }
                            else if (!run.IsRunApplicable && !string.IsNullOrWhiteSpace(run.RunIdentifier))
                            {
                                // removing load points
                                var entity = HeaderDetails.Entity.VesselPerformanceTrialLoadPointDetails.Where(x => x.LpdId == run.RunIdentifier).FirstOrDefault();
                                // The stored row is flagged Deleted rather than removed from the
                                // list, so it is still sent with the save.
                                if (entity != null)
                                {
                                    // Only this row's own flag is set. Its engine parameters and
                                    // cylinders are flagged in SetEngineDetails.
                                    entity.Deleted = true;
                                    if (entity.VesselPerformanceTrialSeaConditionDetails != null && entity.VesselPerformanceTrialSeaConditionDetails.Any())
                                    {
                                        // Every sea condition row under the removed run is flagged
                                        // Deleted as well.
                                        entity.VesselPerformanceTrialSeaConditionDetails.ToList().ForEach(x => x.Deleted = true);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // When the whole load point is not applicable, only its runs that are
                        // themselves marked not applicable are flagged. Applicable runs under it
                        // are left untouched.
                        foreach (var run in loadPoint.RunsList.Where(x => !x.IsRunApplicable))
                        {
                            // removing load points
                            var entity = HeaderDetails.Entity.VesselPerformanceTrialLoadPointDetails.Where(x => !string.IsNullOrWhiteSpace(run.RunIdentifier) && x.LpdId == run.RunIdentifier).FirstOrDefault();
                            // Runs with no identifier never match above, so only stored rows can
                            // be flagged.
                            if (entity != null)
                            {
                                // Flagged instead of removed, as in the applicable branch.
                                entity.Deleted = true;
                                if (entity.VesselPerformanceTrialSeaConditionDetails != null && entity.VesselPerformanceTrialSeaConditionDetails.Any())
                                {
                                    // The run's sea condition rows are flagged together with the
                                    // load point row.
                                    entity.VesselPerformanceTrialSeaConditionDetails.ToList().ForEach(x => x.Deleted = true);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to set engine extra parameters
        /// </summary>
        private void SetEngineExtraParameters()
        {
            // Initialising list if it is null
            if (HeaderDetails != null && HeaderDetails.Entity.VesselPerformanceTrialEngineParameterExtraDetails == null) HeaderDetails.Entity.VesselPerformanceTrialEngineParameterExtraDetails = new List<VesselPerformanceTrialEngineParameterDetail>();
            // Stays null when there is no engine tab. In that case no extra parameters are merged.
            PerformanceEngineDetailsSubTabViewModel engineItem = null;
            // The engine tab's EngineDetail holds the three per-trial values merged below.
            if (_engineTab != null) engineItem = _engineTab.EngineDetail;

            // Runs only with a header, an initialised extra-details list and engine detail values.
            if (HeaderDetails != null && HeaderDetails.Entity.VesselPerformanceTrialEngineParameterExtraDetails != null && engineItem is not null)
            {
                // Each of the three calls merges one value keyed by its parameter id, so their
                // order does not affect the result.
                SetEngineParameterExtraDetails(engineItem.LCV);
                SetEngineParameterExtraDetails(engineItem.SpecificGravity);
                SetEngineParameterExtraDetails(engineItem.FuelOilPressure);
            }
        }

        /// <summary>
        /// Method to set engine extra details
        /// </summary>
        /// <param name="engineOtherDetailsParameter">trial engine details</param>
        private void SetEngineParameterExtraDetails(Data.TrialParameterViewModel<decimal> engineOtherDetailsParameter)
        {
            // Matches on the parameter type id (TalIdEngineParameter), not on a row id, so at most
            // one row per parameter type is updated: the first one found.
            if (HeaderDetails.Entity.VesselPerformanceTrialEngineParameterExtraDetails.Any(x => x.TalIdEngineParameter == engineOtherDetailsParameter.ParameterId))
            {
                var engineOtherDetails = HeaderDetails.Entity.VesselPerformanceTrialEngineParameterExtraDetails.Where(x => x.TalIdEngineParameter == engineOtherDetailsParameter.ParameterId).FirstOrDefault();
                // An existing row is always overwritten, even with zero.
                engineOtherDetails.ParameterValue = engineOtherDetailsParameter.ParameterValue;
            }
            else
            {
                // A new row is added only for a positive value. For example, an LCV of 0 leaves
                // the list without an LCV row.
                if (engineOtherDetailsParameter.ParameterValue > 0)
                {
                    var newEngineOtherDetails = new VesselPerformanceTrialEngineParameterDetail()
                    {
                        TalIdEngineParameter = engineOtherDetailsParameter.ParameterId,
                        EpdId = engineOtherDetailsParameter.TrialEngineParameterDetailId,

                        ParameterValue = engineOtherDetailsParameter.ParameterValue
                    };
                    HeaderDetails.Entity.VesselPerformanceTrialEngineParameterExtraDetails.Add(newEngineOtherDetails);
                }
            }
        }

        /// <summary>
        /// Method to set Engine Details
        /// </summary>
        private void SetEngineDetails()
        {
            // Initialising list if it is null
            if (HeaderDetails != null && HeaderDetails.Entity.VesselPerformanceTrialLoadPointDetails == null) HeaderDetails.Entity.VesselPerformanceTrialLoadPointDetails = new List<VesselPerformanceTrialLoadPointDetail>();
            // Stays null when there is no engine tab. The loop below reads EngineList from it.
            PerformanceEngineDetailsSubTabViewModel engineItem = null;
            // EngineDetail lists each engine, and each engine has its own load points and runs.
            if (_engineTab != null) engineItem = _engineTab.EngineDetail;

            // The list was created just above if it was missing, so this check only depends on
            // HeaderDetails.
            if (HeaderDetails != null && HeaderDetails.Entity.VesselPerformanceTrialLoadPointDetails != null)
            {
                // Engine values for every engine are written into the shared load point rows,
                // tagged with that engine's VesselParticularId.
                foreach (var engine in engineItem.EngineList)
                {
                    // Engines with no load point details contribute nothing.
                    if (engine.MainEngineDetails != null && engine.MainEngineDetails.Any())
                    {
                        foreach (var loadPoint in engine.MainEngineDetails)
                        {
                            // Applicable load points are merged run by run. For inapplicable ones,
                            // only the engine parameters of their inapplicable runs are flagged.
                            if (loadPoint.IsLoadPointApplicable)
                            {

                                // Each run of the load point is checked on its own.
                                foreach (var run in loadPoint.RunsList)
                                {
                                    // Applicable runs write their engine parameters and cylinders
                                    // into the matching load point row.
                                    if (run.IsRunApplicable)
                                    {
                                        // A run with an identifier matches by LpdId. A new run
                                        // matches the row SetLoadPointDetails added with the same
                                        // LoadPercentage and RunNo, for example 75 and run 2. Rows
                                        // flagged Deleted are skipped. If nothing matches, nothing
                                        // is written for this run.
                                        var entity = HeaderDetails.Entity.VesselPerformanceTrialLoadPointDetails.Where(x => ((!string.IsNullOrWhiteSpace(run.RunIdentifier) && x.LpdId == run.RunIdentifier)
                                        || (string.IsNullOrWhiteSpace(run.RunIdentifier) && x.LoadPercentage == loadPoint.LoadPointPercentage &&
                                         x.RunNo == run.RunIndex)) && x.Deleted != true)
                                            .FirstOrDefault();

                                        // Initialising list if it is null
                                        if (entity != null && entity.VesselPerformanceTrialEngineParameterDetails == null) entity.VesselPerformanceTrialEngineParameterDetails = new List<VesselPerformanceTrialEngineParameterDetail>();
                                        // The list was created just above when a row was found, so
                                        // this check reduces to the row being found.
                                        if (entity != null && entity.VesselPerformanceTrialEngineParameterDetails != null)
                                        {
                                            // Each parameter row is tagged with the engine's
                                            // VesselParticularId, so rows from different engines
                                            // can share one load point row.
                                            SetEngineDetailsParameters(run, entity.VesselPerformanceTrialEngineParameterDetails, engine.Entity.VesselParticularId);
                                        }

                                        // Initialising list if it is null
                                        if (entity != null && entity.VesPerformanceTrialCylinders == null) entity.VesPerformanceTrialCylinders = new List<VesPerformanceTrialCylinder>();
                                        // Cylinders are merged after the parameters and only into
                                        // a found row.
                                        if (entity != null && entity.VesPerformanceTrialCylinders != null)
                                        {
                                            // Adding cylinder parameters exclusively
                                            foreach (var cylinder in run.CylinderList)
                                            {

                                                // An existing cylinder is updated when its VcpId is
                                                // non-empty and matches. A cylinder with no VcpId is
                                                // always added as a new row, tagged with the
                                                // engine's VesselParticularId.
                                                if (entity.VesPerformanceTrialCylinders.Any(x => !string.IsNullOrWhiteSpace(x.VcpId) && x.VcpId == cylinder.VcpId))
                                                {
                                                    // Updating previous cylinder
                                                    var cylinderGroupEntity = entity.VesPerformanceTrialCylinders.Where(x => x.VcpId == cylinder.VcpId).FirstOrDefault();

                                                    // Every measured value and the cylinder number are
                                                    // copied over, replacing the stored values.
                                                    cylinderGroupEntity.MaxPressure = cylinder.MaxPressure;
                                                    cylinderGroupEntity.CompPressure = cylinder.CompPressure;
                                                    cylinderGroupEntity.ExhaustGasTemperature = cylinder.ExhaustGasTemperature;
                                                    cylinderGroupEntity.FuelRack = cylinder.FuelRack;
                                                    cylinderGroupEntity.VITIndex = cylinder.VITIndex;
                                                    cylinderGroupEntity.CylinderNumber = cylinder.CylinderNumber;
                                                    cylinderGroupEntity.MFIOffset = cylinder.MFIOffset;
                                                    cylinderGroupEntity.PFIOffset = cylinder.PFIOffset;
                                                }
                                                else
                                                {
                                                    // Adding new cylinder
                                                    entity.VesPerformanceTrialCylinders.Add(new VesPerformanceTrialCylinder()
                                                    {
                                                        PtrId = engine.Entity.VesselParticularId,
                                                        MaxPressure = cylinder.MaxPressure,
                                                        CompPressure = cylinder.CompPressure,
                                                        ExhaustGasTemperature = cylinder.ExhaustGasTemperature,
                                                        FuelRack = cylinder.FuelRack,
                                                        VITIndex = cylinder.VITIndex,
                                                        CylinderNumber = cylinder.CylinderNumber,
                                                        MFIOffset = cylinder.MFIOffset,
                                                        PFIOffset = cylinder.PFIOffset
                                                    });
                                                }


                                            }
                                        }
                                    }
                                    else if (!run.IsRunApplicable && !string.IsNullOrWhiteSpace(run.RunIdentifier))
                                    {
                                        // removing load points
                                        var entity = HeaderDetails.Entity.VesselPerformanceTrialLoadPointDetails.Where(x => x.LpdId == run.RunIdentifier).FirstOrDefault();
                                        // Matches the stored row for a run that is no longer
                                        // applicable. The identifier was checked as non-empty just
                                        // above.
                                        if (entity != null)
                                        {
                                            // Flags this run's engine parameter rows. The load
                                            // point row itself is left for SetLoadPointDetails to
                                            // flag.
                                            if (entity.VesselPerformanceTrialEngineParameterDetails != null && entity.VesselPerformanceTrialEngineParameterDetails.Any())
                                                entity.VesselPerformanceTrialEngineParameterDetails.ForEach(x => x.Deleted = true);


                                            // Cylinder rows for the run are flagged Deleted in the
                                            // same way.
                                            if (entity.VesPerformanceTrialCylinders != null && entity.VesPerformanceTrialCylinders.Any())
                                                entity.VesPerformanceTrialCylinders.ForEach(x => x.Deleted = true);
                                        }


                                    }
                                }

                                }
                                else
                                {
                                    // For an inapplicable load point, only its inapplicable runs
                                    // are visited, as in SetLoadPointDetails.
                                    foreach (var run in loadPoint.RunsList.Where(x => !x.IsRunApplicable))
                                    {
                                        // removing load points
                                        var entity = HeaderDetails.Entity.VesselPerformanceTrialLoadPointDetails.Where(x => !string.IsNullOrWhiteSpace(run.RunIdentifier) && x.LpdId == run.RunIdentifier).FirstOrDefault();
                                        // Only engine parameter rows are flagged here. Cylinder
                                        // rows of these runs keep their current state.
                                        if (entity != null && entity.VesselPerformanceTrialEngineParameterDetails != null && entity.VesselPerformanceTrialEngineParameterDetails.Any())
                                        {
                                            // Marks each parameter row of the stored run as
                                            // Deleted so it is sent with the save.
                                            entity.VesselPerformanceTrialEngineParameterDetails.ForEach(x => x.Deleted = true);
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
        }

        /// <summary>
        /// Method to set engine details parameter
        /// </summary>
        /// <param name="parameter">Parameter</param>
        /// <param name="currentRunParameters">current run parameters</param>
        /// <param name="vesselParticularId">vessel particular id</param>
        private void SetEngineDetailsParameter(Data.TrialParameterViewModel<decimal> parameter, List<VesselPerformanceTrialEngineParameterDetail> currentRunParameters, string vesselParticularId)
        {
            // A parameter with a detail id updates the row whose EpdId matches, and nothing
            // happens if no row matches. A parameter without one is added only when positive, so a
            // new value of 0 creates no row, while a stored value can still be set to 0.
            if (!string.IsNullOrWhiteSpace(parameter.TrialEngineParameterDetailId))
            {
                // To update
                var engineOtherDetails = currentRunParameters.Where(x => x.EpdId == parameter.TrialEngineParameterDetailId).FirstOrDefault();
                if (engineOtherDetails != null)
                {
                    engineOtherDetails.ParameterValue = parameter.ParameterValue;
                }
            }
            else if (parameter.ParameterValue > 0)
            {
                // To add 
                currentRunParameters.Add(new VesselPerformanceTrialEngineParameterDetail()
                {
                    PtrId = vesselParticularId,
                    TalIdEngineParameter = parameter.ParameterId,
                    ParameterValue = parameter.ParameterValue,
                });
            }

        }

        /// <summary>
        /// Method to set engine details parameter
        /// </summary>
        /// <param name="run">run</param>
        /// <param name="currentRunParameters">current run parameters</param>
        /// <param name="vesselParticularId">vessel particular id</param>
        private void SetEngineDetailsParameters(MainEngineDetailsRunViewModel run, List<VesselPerformanceTrialEngineParameterDetail> currentRunParameters, string vesselParticularId)
        {
            // Each call touches only the row for its own parameter. Any new rows are appended in
            // the order of these calls.
            SetEngineDetailsParameter(run.EngineRPM, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.MIP, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.MEP, currentRunParameters, vesselParticularId);

            SetEngineDetailsParameter(run.MaximumPressure, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.CompressionPressure, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.FuelRack, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.VIT, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.ScavAirPressure, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.ExhaustGasTempReceiver, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.ExhaustGasTempBeforeTurbines, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.ExhaustGasTempAfterTurbines, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.TotalAirExcessRatio, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.SpecificFuelOilConsumptionbhp, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.SpecificFuelOilConsumptionKWH, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.SpecificCylinderOilConsumption, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.SpecificCylinderOilConsumptionKWH, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.JacketWaterIn, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.JacketWaterOut, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.ScavengeAirTemp, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.MEPowerKW, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.AverageMEPowerKW, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.MEPowerbhp, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.AverageMEPowerbhp, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.AirCoolerPressureDrop, currentRunParameters, vesselParticularId);

            SetEngineDetailsParameter(run.ExhaustGasTemp, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.FuelPumpIndex, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.LubeOilPressure, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.LOInletTemp, currentRunParameters, vesselParticularId);

            SetEngineDetailsParameter(run.LOOutletTemp, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.HPSSwashPlatePosition1, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.HPSSwashPlatePosition2, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.HPSSwashPlatePosition3, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.HPSSwashPlatePosition4, currentRunParameters, vesselParticularId);

            SetEngineDetailsParameter(run.HPSSwashPlatePosition5, currentRunParameters, vesselParticularId);



            SetEngineDetailsParameter(run.HydraulicSystemPressure, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.GasSupplySetPoint, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.GasSupplySVTLFSS, currentRunParameters, vesselParticularId);

            SetEngineDetailsParameter(run.GasReturnRVT, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.GasSupplySVTEngine, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.GasSupplyDifferentialSCVT, currentRunParameters, vesselParticularId);

            SetEngineDetailsParameter(run.FuelIndexDiesel, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.FuelIndexGas, currentRunParameters, vesselParticularId);
            SetEngineDetailsParameter(run.MFIOffset, currentRunParameters, vesselParticularId);

            SetEngineDetailsParameter(run.PFIOffset, currentRunParameters, vesselParticularId);



            // Turbocharger values follow the same update-or-add rule. New rows also record the
            // unit's Index as ParameterCount, which the single-value parameters above do not set.
            foreach (var turboCharger in run.TurboCharger)
            {

                if (!string.IsNullOrWhiteSpace(turboCharger.TrialEngineParameterDetailId))
                {
                    var engineOtherDetails = currentRunParameters.Where(x => x.EpdId == turboCharger.TrialEngineParameterDetailId).FirstOrDefault();
                    if (engineOtherDetails != null)
                    {
                        engineOtherDetails.ParameterValue = turboCharger.ParameterValue;
                    }
                }
                else
                {
                    if (turboCharger.ParameterValue > 0)
                    {
                        currentRunParameters.Add(new VesselPerformanceTrialEngineParameterDetail()
                        {
                            PtrId = vesselParticularId,
                            TalIdEngineParameter = turboCharger.ParameterId,
                            ParameterValue = turboCharger.ParameterValue,
                            ParameterCount = turboCharger.Index
                        });
                    }
                }

            }


            // Air cooler inlet values use the same rule, also storing Index as ParameterCount on
            // new rows.
            foreach (var airCooler in run.AirCooler)
            {
                if (!string.IsNullOrWhiteSpace(airCooler.TrialEngineParameterDetailId))
                {
                    var engineOtherDetails = currentRunParameters.Where(x => x.EpdId == airCooler.TrialEngineParameterDetailId).FirstOrDefault();
                    if (engineOtherDetails != null)
                    {
                        engineOtherDetails.ParameterValue = airCooler.ParameterValue;
                    }
                }
                else
                {
                    if (airCooler.ParameterValue > 0)
                    {
                        currentRunParameters.Add(new VesselPerformanceTrialEngineParameterDetail()
                        {
                            PtrId = vesselParticularId,
                            TalIdEngineParameter = airCooler.ParameterId,
                            ParameterValue = airCooler.ParameterValue,
                            ParameterCount = airCooler.Index
                        });
                    }

                }
            }

            // Air cooler outlet values use the same rule as the inlet list above.
            foreach (var airCooler in run.AirCoolerOut)
            {

                if (!string.IsNullOrWhiteSpace(airCooler.TrialEngineParameterDetailId))
                {

                    var engineOtherDetails = currentRunParameters.Where(x => x.EpdId == airCooler.TrialEngineParameterDetailId).FirstOrDefault();
                    if (engineOtherDetails != null)
                    {
                        engineOtherDetails.ParameterValue = airCooler.ParameterValue;
                    }
                }
                else
                {
                    if (airCooler.ParameterValue > 0)
                    {
                        currentRunParameters.Add(new VesselPerformanceTrialEngineParameterDetail()
                        {
                            PtrId = vesselParticularId,
                            TalIdEngineParameter = airCooler.ParameterId,
                            ParameterValue = airCooler.ParameterValue,
                            ParameterCount = airCooler.Index
                        });
                    }

                }

            }
        }
        /// <summary>
        /// Method to set Sea Condition Parameters
        /// </summary>
        /// <param name="run">run</param>
        /// <param name="currentRunParameters">current run parameters</param>
        private void SetSeaConditionParameters(SeaConditionRunViewModel run, List<VesselPerformanceTrialSeaConditionDetail> currentRunParameters)
        {
            // Any exception ends the rest of the merge for this run without surfacing. Parameters
            // already handled keep their changes.
            try
            {
                // Numeric values such as the ship's course go into SeaConditionValue. A stored row
                // is matched by TscId; a new row is added only for a value above zero.
                if (!string.IsNullOrWhiteSpace(run.ShipCourse.TrialEngineParameterDetailId))
                {
                    var entity = currentRunParameters.Where(x => x.TscId == run.ShipCourse.TrialEngineParameterDetailId).FirstOrDefault();
                    if (entity != null)
                    {
                        entity.SeaConditionValue = run.ShipCourse.ParameterValue;
                    }
                }
                else if (run.ShipCourse.ParameterValue > 0)
                {
                    currentRunParameters.Add(new VesselPerformanceTrialSeaConditionDetail()
                    {
                        TalIdSeaConditionName = run.ShipCourse.ParameterId,
                        SeaConditionValue = run.ShipCourse.ParameterValue
                    });
                }

                // Lookup values such as the sea condition are strings kept in
                // TalIdSeaConditionLookup. A new row is added only when the value is not blank.
                if (!string.IsNullOrWhiteSpace(run.SeaConditions.TrialEngineParameterDetailId))
                {
                    var entity = currentRunParameters.Where(x => x.TscId == run.SeaConditions.TrialEngineParameterDetailId).FirstOrDefault();
                    if (entity != null)
                    {
                        entity.TalIdSeaConditionLookup = run.SeaConditions.ParameterValue;
                    }
                }
                else if (!string.IsNullOrWhiteSpace(run.SeaConditions.ParameterValue))
                {
                    currentRunParameters.Add(new VesselPerformanceTrialSeaConditionDetail()
                    {
                        TalIdSeaConditionName = run.SeaConditions.ParameterId,
                        TalIdSeaConditionLookup = run.SeaConditions.ParameterValue
                    });
                }

                // Tidal or swell is a lookup value, handled like the sea condition above.
                if (!string.IsNullOrWhiteSpace(run.TidalOrSwell.TrialEngineParameterDetailId))
                {
                    var entity = currentRunParameters.Where(x => x.TscId == run.TidalOrSwell.TrialEngineParameterDetailId).FirstOrDefault();
                    if (entity != null)
                    {
                        entity.TalIdSeaConditionLookup = run.TidalOrSwell.ParameterValue;
                    }
                }
                else if (!string.IsNullOrWhiteSpace(run.TidalOrSwell.ParameterValue))
                {
                    currentRunParameters.Add(new VesselPerformanceTrialSeaConditionDetail()
                    {
                        TalIdSeaConditionName = run.TidalOrSwell.ParameterId,
                        TalIdSeaConditionLookup = run.TidalOrSwell.ParameterValue
                    });
                }

                // Wave direction is a lookup value, stored as a string rather than a number.
                if (!string.IsNullOrWhiteSpace(run.WaveDirection.TrialEngineParameterDetailId))
                {
                    var entity = currentRunParameters.Where(x => x.TscId == run.WaveDirection.TrialEngineParameterDetailId).FirstOrDefault();
                    if (entity != null)
                    {
                        entity.TalIdSeaConditionLookup = run.WaveDirection.ParameterValue;
                    }
                }
                else if (!string.IsNullOrWhiteSpace(run.WaveDirection.ParameterValue))
                {
                    currentRunParameters.Add(new VesselPerformanceTrialSeaConditionDetail()
                    {
                        TalIdSeaConditionName = run.WaveDirection.ParameterId,
                        TalIdSeaConditionLookup = run.WaveDirection.ParameterValue
                    });
                }

                // Wave height is also a lookup value, added only when not blank.
                if (!string.IsNullOrWhiteSpace(run.WaveHeight.TrialEngineParameterDetailId))
                {
                    var entity = currentRunParameters.Where(x => x.TscId == run.WaveHeight.TrialEngineParameterDetailId).FirstOrDefault();
                    if (entity != null)
                    {
                        entity.TalIdSeaConditionLookup = run.WaveHeight.ParameterValue;
                    }
                }
                else if (!string.IsNullOrWhiteSpace(run.WaveHeight.ParameterValue))
                {
                    currentRunParameters.Add(new VesselPerformanceTrialSeaConditionDetail()
                    {
                        TalIdSeaConditionName = run.WaveHeight.ParameterId,
                        TalIdSeaConditionLookup = run.WaveHeight.ParameterValue
                    });
                }

                // Wind direction is numeric. A new value of 0 adds no row, while a stored row is
                // updated to whatever value is given.
                if (!string.IsNullOrWhiteSpace(run.WindDirection.TrialEngineParameterDetailId))
                {
                    var entity = currentRunParameters.Where(x => x.TscId == run.WindDirection.TrialEngineParameterDetailId).FirstOrDefault();
                    if (entity != null)
                    {
                        entity.SeaConditionValue = run.WindDirection.ParameterValue;
                    }
                }
                else if (run.WindDirection.ParameterValue > 0)
                {
                    currentRunParameters.Add(new VesselPerformanceTrialSeaConditionDetail()
                    {
                        TalIdSeaConditionName = run.WindDirection.ParameterId,
                        SeaConditionValue = run.WindDirection.ParameterValue
                    });
                }

                // Wind condition is a lookup value, handled like the sea condition.
                if (!string.IsNullOrWhiteSpace(run.WindCondition.TrialEngineParameterDetailId))
                {
                    var entity = currentRunParameters.Where(x => x.TscId == run.WindCondition.TrialEngineParameterDetailId).FirstOrDefault();
                    if (entity != null)
                    {
                        entity.TalIdSeaConditionLookup = run.WindCondition.ParameterValue;
                    }
                }
                else if (!string.IsNullOrWhiteSpace(run.WindCondition.ParameterValue))
                {
                    currentRunParameters.Add(new VesselPerformanceTrialSeaConditionDetail()
                    {
                        TalIdSeaConditionName = run.WindCondition.ParameterId,
                        TalIdSeaConditionLookup = run.WindCondition.ParameterValue
                    });
                }

                // Wind speed is numeric and is added only when above zero.
                if (!string.IsNullOrWhiteSpace(run.WindSpeed.TrialEngineParameterDetailId))
                {
                    var entity = currentRunParameters.Where(x => x.TscId == run.WindSpeed.TrialEngineParameterDetailId).FirstOrDefault();
                    if (entity != null)
                    {
                        entity.SeaConditionValue = run.WindSpeed.ParameterValue;
                    }
                }
                else if (run.WindSpeed.ParameterValue > 0)
                {
                    currentRunParameters.Add(new VesselPerformanceTrialSeaConditionDetail()
                    {
                        TalIdSeaConditionName = run.WindSpeed.ParameterId,
                        SeaConditionValue = run.WindSpeed.ParameterValue
                    });
                }

                // Relative wind speed is numeric, with the same rules as wind speed.
                if (!string.IsNullOrWhiteSpace(run.RelativeWindSpeed.TrialEngineParameterDetailId))
                {
                    var entity = currentRunParameters.Where(x => x.TscId == run.RelativeWindSpeed.TrialEngineParameterDetailId).FirstOrDefault();
                    if (entity != null)
                    {
                        entity.SeaConditionValue = run.RelativeWindSpeed.ParameterValue;
                    }
                }
                else if (run.RelativeWindSpeed.ParameterValue > 0)
                {
                    currentRunParameters.Add(new VesselPerformanceTrialSeaConditionDetail()
                    {
                        TalIdSeaConditionName = run.RelativeWindSpeed.ParameterId,
                        SeaConditionValue = run.RelativeWindSpeed.ParameterValue
                    });
                }

                // Relative wind direction is numeric, with the same rules as wind direction.
                if (!string.IsNullOrWhiteSpace(run.RelativeWindDirection.TrialEngineParameterDetailId))
                {
                    var entity = currentRunParameters.Where(x => x.TscId == run.RelativeWindDirection.TrialEngineParameterDetailId).FirstOrDefault();
                    if (entity != null)
                    {
                        entity.SeaConditionValue = run.RelativeWindDirection.ParameterValue;
                    }
                }
                else if (run.RelativeWindDirection.ParameterValue > 0)
                {
                    currentRunParameters.Add(new VesselPerformanceTrialSeaConditionDetail()
                    {
                        TalIdSeaConditionName = run.RelativeWindDirection.ParameterId,
                        SeaConditionValue = run.RelativeWindDirection.ParameterValue
                    });
                }

                // Trial run distance is numeric and is stored in SeaConditionValue.
                if (!string.IsNullOrWhiteSpace(run.TrialRunDistanceNM.TrialEngineParameterDetailId))
                {
                    var entity = currentRunParameters.Where(x => x.TscId == run.TrialRunDistanceNM.TrialEngineParameterDetailId).FirstOrDefault();
                    if (entity != null)
                    {
                        entity.SeaConditionValue = run.TrialRunDistanceNM.ParameterValue;
                    }
                }
                else if (run.TrialRunDistanceNM.ParameterValue > 0)
                {
                    currentRunParameters.Add(new VesselPerformanceTrialSeaConditionDetail()
                    {
                        TalIdSeaConditionName = run.TrialRunDistanceNM.ParameterId,
                        SeaConditionValue = run.TrialRunDistanceNM.ParameterValue
                    });
                }

                // Speed over ground for this run is numeric.
                if (!string.IsNullOrWhiteSpace(run.SpeedOverGround.TrialEngineParameterDetailId))
                {
                    var entity = currentRunParameters.Where(x => x.TscId == run.SpeedOverGround.TrialEngineParameterDetailId).FirstOrDefault();
                    if (entity != null)
                    {
                        entity.SeaConditionValue = run.SpeedOverGround.ParameterValue;
                    }
                }
                else if (run.SpeedOverGround.ParameterValue > 0)
                {
                    currentRunParameters.Add(new VesselPerformanceTrialSeaConditionDetail()
                    {
                        TalIdSeaConditionName = run.SpeedOverGround.ParameterId,
                        SeaConditionValue = run.SpeedOverGround.ParameterValue
                    });
                }

                // Average speed over ground is numeric, with the same update-or-add rules.
                if (!string.IsNullOrWhiteSpace(run.AvgSpeedOverGround.TrialEngineParameterDetailId))
                {
                    var entity = currentRunParameters.Where(x => x.TscId == run.AvgSpeedOverGround.TrialEngineParameterDetailId).FirstOrDefault();
                    if (entity != null)
                    {
                        entity.SeaConditionValue = run.AvgSpeedOverGround.ParameterValue;
                    }
                }
                else if (run.AvgSpeedOverGround.ParameterValue > 0)
                {
                    currentRunParameters.Add(new VesselPerformanceTrialSeaConditionDetail()
                    {
                        TalIdSeaConditionName = run.AvgSpeedOverGround.ParameterId,
                        SeaConditionValue = run.AvgSpeedOverGround.ParameterValue
                    });
                }

                // Speed over water for this run is numeric.
                if (!string.IsNullOrWhiteSpace(run.SpeedOverWater.TrialEngineParameterDetailId))
                {
                    var entity = currentRunParameters.Where(x => x.TscId == run.SpeedOverWater.TrialEngineParameterDetailId).FirstOrDefault();
                    if (entity != null)
                    {
                        entity.SeaConditionValue = run.SpeedOverWater.ParameterValue;
                    }
                }
                else if (run.SpeedOverWater.ParameterValue > 0)
                {
                    currentRunParameters.Add(new VesselPerformanceTrialSeaConditionDetail()
                    {
                        TalIdSeaConditionName = run.SpeedOverWater.ParameterId,
                        SeaConditionValue = run.SpeedOverWater.ParameterValue
                    });
                }

                // Average speed over water is the last sea condition value merged for the run.
                if (!string.IsNullOrWhiteSpace(run.AvgSpeedOverWater.TrialEngineParameterDetailId))
                {
                    var entity = currentRunParameters.Where(x => x.TscId == run.AvgSpeedOverWater.TrialEngineParameterDetailId).FirstOrDefault();
                    if (entity != null)
                    {
                        entity.SeaConditionValue = run.AvgSpeedOverWater.ParameterValue;
                    }
                }
                else if (run.AvgSpeedOverWater.ParameterValue > 0)
                {
                    currentRunParameters.Add(new VesselPerformanceTrialSeaConditionDetail()
                    {
                        TalIdSeaConditionName = run.AvgSpeedOverWater.ParameterId,
                        SeaConditionValue = run.AvgSpeedOverWater.ParameterValue
                    });
                }

            }
            catch
            {

            }
        }

        #endregion

        /// <summary>
        /// Method to cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Declaring no data while closing
            _saveCommand = null;
            // The tab collection is cleaned and cleared first. Because Items is null afterwards, a
            // later refresh would build the tabs again.
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            if (HeaderDetails != null)
            {
                // The handler is detached before the header is cleaned, so the header no longer
                // calls back into this dialog.
                HeaderDetails.PropertyChanged -= OnPropertyChanged;
                HeaderDetails.Cleanup();
                HeaderDetails = null;
            }

            // The main details tab is also held in its own field, which is cleaned and cleared
            // here.
            if (_mainDetailTab != null)
            {
                _mainDetailTab.Cleanup();
                _mainDetailTab = null;
            }

            // The engine tab field is cleaned and cleared, as is the main tab's.
            if (_engineTab != null)
            {
                _engineTab.Cleanup();
                _engineTab = null;
            }

            // The attachments tab field is cleaned and cleared last among the tabs.
            if (_attachmentsTab != null)
            {
                _attachmentsTab.Cleanup();
                _attachmentsTab = null;
            }

            // The base class is cleaned after this dialog's own state.
            base.Cleanup();
        }
    }
}
