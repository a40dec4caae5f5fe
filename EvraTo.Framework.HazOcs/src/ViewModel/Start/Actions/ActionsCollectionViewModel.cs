/*
 * Lists the actions of one hazardous-occurrence report and drives the commands that act on them.
 * The constructor copies the report id, vessel and incident date from the preview parameter.
 * Refresh loads the actions through the hazocc service and wraps each one with the vessel id and
 * name. Add, edit, view and close open other screens with a HazOcsParameter; all but view pass
 * RefreshList as OnSaveAction so this list can reload after a save. Delete asks for confirmation
 * and then calls the service. Print fills a report definition with the vessel and report ids and
 * exports it as PDF while a progress indicator exists. Every selection change or reload
 * re-evaluates the availability of the commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using ResponsibilitySource = EvraTo.DataServices.Shared.Enumerations.Vessel.ResponsibilitySource;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Actions
{
    public class ActionsCollectionViewModel : BaseEntityCollection<HazoccActionListResponseViewModel>
    {
        /// <summary>
        /// Report id taken from the parameter. When it is null, adding is disabled and Refresh
        /// loads nothing.
        /// </summary>
        public string _reportId;
        private string _vesselId;
        private DateTime? _incidentDate;
        private bool _isVesselInManagement;
        /// <summary>
        /// Exists only while a print export runs; CreateProgess and CleanupProgess manage it.
        /// </summary>
        private ProgressIndicator _progress;

        /// <summary>
        /// Kept whole so it can be passed on as HazoccDetail to the add, edit and view screens.
        /// </summary>
        private HazOccPreviewResponseViewModel _parameter;
        private RelayCommand _closeCommand;
        private RelayCommand _viewActionCommand;
        private string _vesselName;
        private RelayCommand _printCommand;

        public ProgressIndicator Progress
        {
            get => _progress;
            set => Set(() => Progress, ref _progress, value);
        }

        #region Commands
        /// <summary>
        /// Command to be triggered from close action button click
        /// </summary>
        public RelayCommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand(ExecuteClose, CanClose));

        /// <summary>
        /// Command to be triggered from view action button click
        /// </summary>
        public RelayCommand ViewActionCommand => _viewActionCommand ?? (_viewActionCommand = new RelayCommand(ViewAction, CanViewAction));

        /// <summary>
        /// Command to be triggered from print button click
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));
        #endregion

        #region Constructors
        /// <summary>
        /// A null parameter leaves report, vessel and incident date unset, so Refresh makes no
        /// request and CanAdd returns false.
        /// </summary>
        public ActionsCollectionViewModel(INavigationContext context, HazOccPreviewResponseViewModel parameter, bool isVesselInManagement) : base(context)
        {
            _parameter = parameter;
            if (_parameter != null)
            {
                _reportId = _parameter.Identifier;
                _vesselId = _parameter.VesselId;
                _vesselName = _parameter.VesselName;
                _incidentDate = _parameter.IncidentDate;
            }
            _isVesselInManagement = isVesselInManagement;
        }

        /// <summary>
        /// Design-time constructor with no report or vessel, so Refresh never calls the service.
        /// </summary>
        public ActionsCollectionViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Refreshes the Hazocc Actions of the report.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        protected override async Task Refresh(System.Threading.CancellationToken token)
        {
            Reset();

            AddIsBusy();

            IList<HazoccActionListResponse> items = null;

            var request = new HazoccActionListRequest()
            {
                ImrId = _reportId,
                VesselId = _vesselId,
            };

            try
            {
                // Execute the request
                if (!string.IsNullOrWhiteSpace(_reportId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Reached only when both the report id and the vessel id are non-blank.
                    // Otherwise items stays null and no rows are added.
                    items = await VMService.DataService.VesselHazoccService.GetHazoccActions(request, token);
                }
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Check there are results
            if (items != null && items.Any())
            {
                // Transfer items to BaseViewModel
                // using IList<ItemViewModel> instead of IEnumerable so the same collection is used for binding
                // This is important because cached items are bound to the same collection
                AddRange(items.Select(x => new HazoccActionListResponseViewModel(x, NavigationContext)
                {
                    VesselId = _vesselId,
                    VesselName = _vesselName
                }));
            }

            // Re-evaluated after loading so that Print, which depends on Items, matches the new
            // rows.
            RaiseCommandChanges();
        }

        protected override void OnSelectedItemsChanged(IEnumerable items)
        {
            // Close, view and the base commands depend on SelectedItem, so their availability is
            // refreshed on every selection change.
            RaiseCommandChanges();
        }

        protected override void RaiseCommandChanges()
        {
            // Raise edit, delete etc
            if (_closeCommand != null)
            {
                // Commands are created lazily, so only those already built are notified.
                _closeCommand.RaiseCanExecuteChanged();
            }
            if (_viewActionCommand != null)
            {
                ViewActionCommand.RaiseCanExecuteChanged();
            }
            if (_printCommand != null)
            {
                _printCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion Overrides

        #region Command Methods
        /// <summary>
        /// Adding a new Hazocc action to the saved report
        /// </summary>
        protected override bool CanAdd()
        {
            // Adding needs a vessel in management and a report id. The id is checked only for
            // null, not for blank.
            return (_isVesselInManagement && _reportId != null);
        }

        protected override void ExecuteAdd()
        {
            // IaeId null marks a new action. OnSaveAction lets the editor reload this list after
            // saving.
            var parameter = new HazOcsParameter()
            {
                VesselId = _vesselId,
                VesselName = _vesselName,
                ReportId = _reportId,
                IaeId = null,
                IsInViewMode = false,
                OnSaveAction = RefreshList,
                HazoccDetail = _parameter
            };

            VMService.ModuleNavigationService.HazOcs.NavigateToAddEditHazoccActionView(this.NavigationContext, parameter);
        }

        /// <summary>
        /// Editing an existing Hazocc action to the saved report
        /// </summary>
        protected override bool CanEdit()
        {
            // An action that has a ClosureDate can no longer be edited.
            return (_isVesselInManagement && SelectedItem != null && SelectedItem.ClosureDate == null);
        }

        protected override void ExecuteEdit(HazoccActionListResponseViewModel item)
        {
            if (item != null)
            {
                // Same values as adding, but carrying the selected action's IaeId so the editor
                // opens that action.
                var parameter = new HazOcsParameter()
                {
                    VesselId = _vesselId,
                    VesselName = _vesselName,
                    ReportId = _reportId,
                    IaeId = SelectedItem.IaeId,
                    IsInViewMode = false,
                    OnSaveAction = RefreshList,
                    HazoccDetail = _parameter,
                    IsActionClosed = SelectedItem != null && SelectedItem.ClosureDate != null
                };
                VMService.ModuleNavigationService.HazOcs.NavigateToAddEditHazoccActionView(this.NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Deleting an existing Hazocc action from the saved report
        /// </summary>
        protected override bool CanDelete()
        {
            // Unlike editing, deleting is allowed for closed actions too.
            return (_isVesselInManagement && SelectedItem != null);
        }

        protected override Task ExecuteDelete(HazoccActionListResponseViewModel item)
        {
            // The delete waits for the user's answer. A null result (dialog dismissed) or false
            // does nothing.
            VMService.DialogService.Confirm("Are you sure you want to delete this Action?", (result) =>
            {
                if (result.HasValue && result.Value)
                {
                    // DeleteAsync is started without awaiting; it shows its own message and
                    // reloads the list itself.
                    var delete = DeleteAsync(item);
                }
            });

            // The returned task is already complete before the user answers the dialog.
            return Task.FromResult<IncidentActionViewModel>(null);
        }

        /// <summary>
        /// Viewing an existing Hazocc action from the saved report
        /// </summary>
        private bool CanViewAction()
        {
            // Viewing needs only a selection, so it stays available for closed actions and for
            // vessels not in management.
            return (SelectedItem != null);
        }

        private void ViewAction()
        {
            if (SelectedItem != null)
            {
                // View mode with no OnSaveAction, so nothing done on that screen reloads this
                // list.
                var parameter = new HazOcsParameter()
                {
                    VesselId = _vesselId,
                    VesselName = _vesselName,
                    ReportId = _reportId,
                    IaeId = SelectedItem.IaeId,
                    IsInViewMode = true,
                    HazoccDetail = _parameter,
                    IsActionClosed = SelectedItem != null && SelectedItem.ClosureDate != null
                };

                VMService.ModuleNavigationService.HazOcs.NavigateToAddEditHazoccActionView(this.NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Closing an existing Hazocc action from the saved report
        /// 
        /// Method to determine if an action can be closed based on the action's responsibility, vessel view, and user's status at dashboard.
        /// </summary>
        /// <returns>True if the action can be closed, False otherwise</returns>
        private bool CanClose()
        {
            // Who may close depends on the action's responsibility code. Vessel may close only
            // from the vessel view, Ashore only from the shore view, and VesselAndAshore or any
            // other code from either view. Every branch also needs the vessel in management and no
            // ClosureDate. Example: an open Ashore action selected while IsVesselView is true
            // returns false.
            if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.VlkIdResponsibility))
            {
                if (SelectedItem.VlkIdResponsibility == EnumsHelper.GetKeyValue(ResponsibilitySource.Vessel))
                {
                    return (IsVesselView && _isVesselInManagement && SelectedItem.ClosureDate == null);
                }
                else if (SelectedItem.VlkIdResponsibility == EnumsHelper.GetKeyValue(ResponsibilitySource.Ashore))
                {
                    return (!IsVesselView && _isVesselInManagement && SelectedItem.ClosureDate == null);
                }
                else if (SelectedItem.VlkIdResponsibility == EnumsHelper.GetKeyValue(ResponsibilitySource.VesselAndAshore))
                {
                    return (_isVesselInManagement && SelectedItem.ClosureDate == null);
                }
                else
                {
                    return (_isVesselInManagement && SelectedItem.ClosureDate == null);
                }
            }
            else
            {
                // Reached when nothing is selected or the responsibility is blank. A selected,
                // open action with the vessel in management is closable from either view.
                return (_isVesselInManagement && SelectedItem != null && SelectedItem.ClosureDate == null);
            }
        }

        private void ExecuteClose()
        {
            if (SelectedItem != null)
            {
                // No ReportId is passed; the close screen gets the action by IaeId. The incident
                // date is cut to its date part, or today's date when unknown. For example, an
                // incident at 14:30 passes that day at midnight.
                var parameter = new HazOcsParameter()
                {
                    VesselId = _vesselId,
                    VesselName = _vesselName,
                    IaeId = SelectedItem.IaeId,
                    OnSaveAction = RefreshList,
                    IncidentDate = (_incidentDate != null ? _incidentDate.Value.Date : DateTime.Now.Date)
                };

                VMService.ModuleNavigationService.HazOcs.NavigateCloseAction(this.NavigationContext, parameter);
            }
        }

        private async Task DeleteAsync(HazoccActionListResponseViewModel item)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // A fresh token is made for this delete request.
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;

            try
            {
                // Execute the request
                if (item != null && !string.IsNullOrWhiteSpace(item.IaeId))
                {
                    // Called only with a non-blank IaeId. Otherwise response stays null and
                    // nothing further happens.
                    response = await VMService.DataService.VesselHazoccService.DeleteHazoccAction(item.IaeId, token);
                }
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Success means at least one record was affected. Zero records, a cancellation or a
            // skipped call shows no message and does not reload.
            if (response != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Selected action deleted successfully.");
                // true makes RefreshList reload the list from the service.
                RefreshList(true);
            }
        }
        #endregion Command Methods

        #region Print
        private bool CanPrint()
        {
            // Printing is offered only when the list has rows.
            return (Items != null && this.Items.Any());
        }
        private void Print()
        {
            // Started without awaiting so the command returns at once; the busy state covers the
            // export.
            var exportTask = PrintActionsListAsync();
        }

        private async Task PrintActionsListAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // The report definition is looked up by the key of ReportMaster.HazOccs. A null
                // result shows a warning instead of exporting.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.HazOccs), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    // Parameters are matched by substring. A name containing @Ves_ID gets the
                    // vessel id and one containing @IMR_ID gets the report id, each as a
                    // one-element list. Other parameters keep their values.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@Ves_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@IMR_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _reportId };
                        }
                    }
                    // The indicator must exist before the export starts so it can be passed into
                    // it.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                // Runs after success, failure or cancellation. If the completion event already
                // cleaned up, this does nothing.
                CleanupProgess();
            }
        }
        private void CreateProgess()
        {
            // Created only when none exists. The subscribed handler removes it once the export
            // reports completion.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        private void CleanupProgess()
        {
            // The null check makes repeat calls harmless, since both the completion handler and
            // the finally block in PrintActionsListAsync call this.
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
        #endregion

        #region Support methods

        /// <summary>
        /// Passed as OnSaveAction to the add, edit and close screens, and called after a successful
        /// delete. A false argument skips the reload.
        /// </summary>
        private void RefreshList(bool refresh)
        {
            // Calls the inherited parameterless Refresh without awaiting it.
            if (refresh)
                Refresh();
        }

        #endregion Support methods

        public override void Cleanup()
        {
            // With the cached commands dropped, the next access to a command property builds a new
            // one.
            _closeCommand = null;
            _viewActionCommand = null;
            _printCommand = null;
            base.Cleanup();
        }
    }
}
