/*
 * Drives a vessel's discharge side list. BeginNavigation clears the previous vessel's state and
 * copies the incoming parameter. It then loads the logbook date, followed by the attribute, event
 * and user lookups together, rebuilds the action, report and filter sections, and sets the date
 * filter before reloading the list. The approve and delete post actions call the vessel service
 * behind a busy indicator, stay silent on cancellation, alert the outcome and reload the list on
 * success. RemoveRow either drops the selected row locally or reloads everything.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class BrowsePageStartItemsViewModel : SideListViewModel<VesselDischargeDetailsResponseViewModel>
    {
        /// <summary>
        /// Being async void, callers cannot await it; the final SideListView call runs only after
        /// all awaited loads in the branch have finished.
        /// </summary>
        public async override void BeginNavigation(object parameter)
        {
            // Cleared first so a parameter without a menu item leaves no discharge id or type from
            // an earlier navigation.
            _dischargeId = null;
            _dischargeType = null;
            DateTime? fromdate = null;
            DateTime? todate = null;
            // Each section is cleaned up and nulled before being rebuilt; if the parameter is
            // invalid they stay null.
            if (ProcessActions != null) { ProcessActions.Cleanup(); ProcessActions = null; }
            if (BrowseReports != null) { BrowseReports.Cleanup(); BrowseReports = null; }
            if (OtherActions != null) { OtherActions.Cleanup(); OtherActions = null; }
            if (OtherFilters != null) { OtherFilters.Cleanup(); OtherFilters = null; }
            if (HeaderTypeEventTypeTree != null) { HeaderTypeEventTypeTree.Cleanup(); HeaderTypeEventTypeTree = null; }
            LogbookName = null;
            // A parameter of another type or with no MenuItem skips all setup, but the list is
            // still refreshed at the end.
            var _command = parameter as EnvironmentalManagementParameter;
            if (_command != null && _command.MenuItem != null)
            {
                // Only the listed fields are copied into a new object; IsOutstandingAttachmentFlag
                // is read from _command directly further down.
                _startParameter = new EnvironmentalManagementParameter();
                _startParameter.MenuItem = _command.MenuItem;
                _startParameter.FromDate = _command.FromDate;
                _startParameter.ToDate = _command.ToDate;
                _startParameter.ActivityId = _command.ActivityId;
                _startParameter.BunkringId = _command.BunkringId;
                _startParameter.DischargedType = _command.DischargedType;
                _startParameter.SelectedEventIds = _command.SelectedEventIds;
                _startParameter.SelectedStatusIds = _command.SelectedStatusIds;
                _startParameter.LogbookTypeId = _command.LogbookTypeId;
                _startParameter.LogbookTypeName = _command.LogbookTypeName;

                VesselName = _startParameter.MenuItem.DisplayText;

                _vesselId = _startParameter.MenuItem.Identifier;

                fromdate = _startParameter.FromDate;
                todate = _startParameter.ToDate;

                // Awaited on its own, so the logbook date is in place before the parallel lookups
                // start.
                await GetElectronicLogBookDate(_startParameter);

                // The three lookups run concurrently, and all must complete before the sections
                // below are built.
                await Task.WhenAll(GetEnvironmentalManagerAttributeListing(), GetEventsListing(), GetLoginUser());

                _dischargeId = _startParameter?.BunkringId;

                // With exactly one selected event id matching the GarbageOutsideSECA key, that
                // type is used. A single id matching the cargo-residue key gives that type. One
                // other id, two ids or none fall back to the command's DischargedType.
                _dischargeType = _startParameter?.SelectedEventIds != null && _startParameter.SelectedEventIds.Count() == 1 ?
                    _startParameter.SelectedEventIds.FirstOrDefault() == EnumsHelper.GetKeyValue(DischargeType.GarbageOutsideSECA) ? DischargeType.GarbageOutsideSECA :
                    _startParameter.SelectedEventIds.FirstOrDefault() == EnumsHelper.GetKeyValue(DischargeType.GarbageDisposedAsCargoResidueOutsideSeca) ?
                        DischargeType.GarbageDisposedAsCargoResidueOutsideSeca : _command.DischargedType
                    : _command.DischargedType;

                // A false flag yields null rather than false, so the attachment filter is only
                // ever switched on here, never off.
                _isAttachmentRequired = _command.IsOutstandingAttachmentFlag ? true : null;

                ProcessActions = GetProcessActions();

                BrowseReports = GetBrowseReports();

                OtherActions = GetOtherActions();

                OtherFilters = GetOtherFilters();

                // When null, the existing _attachmentRequired value is left untouched and no
                // change is raised.
                if (_isAttachmentRequired != null)
                {
                    _attachmentRequired = _isAttachmentRequired.Value;
                    RaisePropertyChanged(() => AttachmentRequired);
                }

                // Uses the dates taken from the parameter, which may themselves be null.
                InitialiseFilter(fromdate, todate);
            }

            SideListView();
        }

        #region Post actions

        /// <summary>
        /// The busy count is added before the try and removed in finally, so it stays balanced on
        /// success, cancellation or a thrown error.
        /// </summary>
        public async Task ApproveWasteDischargeDetails(string wasteId, DischargeType wasteType, CancellationToken token)
        {
            UpdateResponse<bool> approveResponse = null;
            this.AddIsBusy();
            try
            {
                var request = new ApproveWasteDischargeRequest() { WasteId = wasteId, WasteType = wasteType };

                // On cancellation the response stays null; any other exception propagates after
                // the finally block.
                approveResponse = await VMService.DataService.VesselServiceCoreAPI.ApproveWasteDischarge(request, token);
            }
            catch (OperationCanceledException)
            {
                // Request was cancelled. Not an exception.
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A null response, as after cancellation, shows no message at all; a false Result
            // shows an error and does not reload the list.
            if (approveResponse != null)
            {
                if (approveResponse.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Discharge details approved successfully");
                    SideListView();
                }
                else
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Discharge details approve failed");
            }
        }

        public async Task DeleteWasteDischargeDetails(DeleteWasteDischargeRecordRequest deleteRequest, CancellationToken token)
        {
            UpdateResponse<bool> deleteResponse = null;
            this.AddIsBusy();
            try
            {
                // Same cancellation and busy handling as the approve call above.
                deleteResponse = await VMService.DataService.VesselServiceCoreAPI.DeleteWasteDischargeRecord(deleteRequest, token);
            }
            catch (OperationCanceledException)
            {
                // Request was cancelled. Not an exception.
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (deleteResponse != null)
            {
                if (deleteResponse.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Discharge details deleted successfully");
                    SideListView();

                    // Broadcasts the vessel id through the MvvmLight messenger under this token,
                    // so recipients registered for a string with that token are notified after a
                    // successful delete.
                    Messenger.Default.Send(_vesselId, "EnvironmentalManagementLandingPage");
                }
                else
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Discharge details deletion failed");
            }
        }
        #endregion

        /// <summary>
        /// Loads the side list again from page 1 for the current start parameter.
        /// </summary>
        private void SideListView()
        {
            Refresh();
        }

        /// <summary>
        /// Takes the selected row out of the list once its record was deleted; with
        /// <paramref name="reload"/> set the whole list is loaded again instead. Nothing changes
        /// when the request was cancelled.
        /// </summary>
        private void RemoveRow(CancellationToken token, bool reload)
        {
            // Checked first, so a cancelled request neither reloads nor removes anything.
            if (token.IsCancellationRequested)
            {
                return;
            }

            // Reloading replaces the local removal, so the row is not also removed by hand.
            if (reload)
            {
                SideListView();
                return;
            }

            // With no selected item nothing is removed.
            var row = SelectedItem;
            if (row != null)
            {
                Remove(row);
            }
        }

    }
}
