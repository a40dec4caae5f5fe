/*
 * Builds and queues an Excel report of outstanding or overdue deliveries for either one vessel or
 * one fleet node from the navigation tree. Initialise creates the vessel lookup, defaults to
 * vessel mode with overdue on, and loads the top-level tree. Selecting the first tree entry then
 * loads its children. Validation rules are registered only after that load. The vessel lookup and
 * the child tree write private fields that PrintAsync copies into matching report parameters. The
 * request id that comes back lets ReportCreated pick this screen's result out of the shared
 * notification service, and Cleanup unsubscribes and drops lookup and tree state.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselSharedService;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    public class AllOutstandingDeliveriesReportViewModel : BaseNavigationViewModel
    {
        // Typed Variables
        private string _vesselId = null;
        /// <summary>
        /// Id returned by InitiateReportRequest. PrintAsync resets it to null at the start of each
        /// print, and ReportCreated compares it with each incoming queue response id.
        /// </summary>
        private string _reportRequestId = null;
        private string _fleetId = null;
        private string _fleetName;
        private string _menuType = null;

        /// <summary>
        /// Switches between vessel mode and fleet mode. OnIsVesselChanged runs only when Set
        /// reports a real change, and it clears the selections of both modes.
        /// </summary>
        public bool IsVessel
        {
            get => _isVessel;
            set
            {
                if (Set(() => IsVessel, ref _isVessel, value))
                {
                    OnIsVesselChanged();
                }
            }
        }

        public string AccountingCompanyId
        {
            get => _accountingCompanyId;
            set => Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
        }

        public VesselLookupControlViewModel VesselLookupControl
        {
            get => _vesselLookupControl;
            set => Set(() => VesselLookupControl, ref _vesselLookupControl, value);
        }

        public bool IsOutstanding
        {
            get => _isOutstanding;
            set => Set(() => IsOutstanding, ref _isOutstanding, value);
        }

        public bool IsOverdue
        {
            get => _isOverdue;
            set => Set(() => IsOverdue, ref _isOverdue, value);
        }

        public List<UserMenuItem> TopLevelTree
        {
            get => _topLevelTree;
            set => Set(() => TopLevelTree, ref _topLevelTree, value);
        }

        public UserMenuItem SelectedTopLevelTree
        {
            get => _selectedTopLevelTree;
            set
            {
                // On a new top-level selection, the child list is emptied in place and the child
                // selection reset before new children are requested. GetChildLevelTree is async
                // void, so the RaisePropertyChanged below fires before the children arrive. It
                // tells bindings to re-read the list that was cleared without notification.
                if (Set(() => SelectedTopLevelTree, ref _selectedTopLevelTree, value))
                {
                    if (ChildLevelTree != null)
                    {
                        ChildLevelTree.Clear();

                        // Going through the property setter also nulls the fleet id, name and menu
                        // type fields.
                        SelectedChildLevelTree = null;
                    }

                    if (_selectedTopLevelTree != null)
                    {
                        GetChildLevelTree();
                    }

                    RaisePropertyChanged(() => ChildLevelTree);
                }
            }
        }

        public List<UserMenuItem> ChildLevelTree
        {
            get => _childLevelTree;
            set => Set(() => ChildLevelTree, ref _childLevelTree, value);
        }

        public UserMenuItem SelectedChildLevelTree
        {
            get => _selectedChildLevelTree;
            set
            {
                // Copies the chosen node's identifier, display text and menu-item type name for
                // PrintAsync. A null selection clears all three.
                if (Set(() => SelectedChildLevelTree, ref _selectedChildLevelTree, value))
                {
                    if (value != null)
                    {
                        _fleetId = value.Identifier;
                        _fleetName = value.DisplayText;
                        _menuType = value.UserMenuItemType.ToString();
                    }
                    else
                    {
                        _fleetId = null;
                        _fleetName = null;
                        _menuType = null;
                    }
                }
            }
        }

        // Typed Variables with Getter
        private bool _isVessel;
        private string _accountingCompanyId;
        private VesselLookupControlViewModel _vesselLookupControl;
        private bool _isOutstanding;
        private bool _isOverdue;
        private List<UserMenuItem> _topLevelTree;
        private UserMenuItem _selectedTopLevelTree;
        private List<UserMenuItem> _childLevelTree;
        private UserMenuItem _selectedChildLevelTree;

        // Commands
        private RelayCommand _printCommand;
        /// <summary>
        /// Created on first access. Cleanup nulls the field, so a later access would build a new
        /// command.
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print));

        // Constructor
        public AllOutstandingDeliveriesReportViewModel() : base("All Outstanding Deliveries Report", "All Outstanding Deliveries Report")
        {
            // The subscription lives from construction until Cleanup. Until then the notification
            // service holds a reference to this view model.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        // Override Initialise
        protected override async void Initialise()
        {
            // Passes VesselLookupControl_SelectedItemChanged as the callback, so every lookup
            // selection updates _vesselId and AccountingCompanyId.
            VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, VesselLookupControl_SelectedItemChanged, false, false, false, true);

            // The backing field starts false, so this assignment is a change and runs
            // OnIsVesselChanged. With nothing selected yet, that call clears nothing.
            IsVessel = true;
            IsOverdue = true;

            // Awaiting here means CreateValidationRules runs only after the tree load has finished
            // or been cancelled.
            await GetTopLevelTree();

            CreateValidationRules();
        }

        // Lookups Changed
        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (selectedItem != null)
            {
                _vesselId = selectedItem.Entity.VesselId;
                AccountingCompanyId = selectedItem.Entity.AccountingCompanyId;
            }
            else
            {
                _vesselId = null;
                AccountingCompanyId = null;
            }
        }

        // Validation Rules
        private void CreateValidationRules()
        {
            // Each rule reads IsVessel when validation runs, not when it is registered. In vessel
            // mode an empty AccountingCompanyId fails. In fleet mode a null child selection fails.
            // The inactive mode always passes.
            AddPropertyValidation(() => AccountingCompanyId, () =>
            {
                if (IsVessel)
                {
                    return string.IsNullOrWhiteSpace(AccountingCompanyId) ? "Vessel name is missing." : null;
                }

                return null;
            });

            AddPropertyValidation(() => SelectedChildLevelTree, () =>
            {
                if (!IsVessel)
                {
                    return SelectedChildLevelTree == null ? "Fleet is missing." : null;
                }

                return null;
            });
        }
        #region TreeLevel

        private async Task GetTopLevelTree()
        {
            UserMenuItemType[] _topLevelExclusions = new UserMenuItemType[] { UserMenuItemType.GlobalMenu, UserMenuItemType.UserGroup };

            // The tree loads and the print all release the current cancellation token and then
            // obtain one before calling the service.
            ReleaseCurrentCancelationToken();

           var token =  GetCurrentCancellationToken();

            AddIsBusy();

            try
            {
                IVesselServiceCoreAPI service = VMService.DataService.VesselServiceCoreAPI;

                GetNavigationTreeTopLevelRequest request = new GetNavigationTreeTopLevelRequest();
            
                // The top-level request asks for vessels and no preloaded user fleet. The child
                // request below sets ShowVessels to false.
                request.PreloadUserFleet = false;
                request.ShowVessels = true;
                request.Exclusions = _topLevelExclusions.ToList();
            
                // A cancellation is swallowed, and TopLevelTree then keeps its previous value.
                TopLevelTree = await service.GetNavigationTreeTopLevel(request,token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (TopLevelTree != null)
            {
                // Setting the selection runs its setter, which loads that entry's children. An
                // empty list gives null. While the selection is still null, Set reports no change
                // and nothing loads.
                SelectedTopLevelTree = TopLevelTree.FirstOrDefault();
            }
        }

        /// <summary>
        /// Async void wrapper, so a property setter can start the load without awaiting it.
        /// </summary>
        private async void GetChildLevelTree()
        {
            await GetChildLevelTreeAsync();
        }

        private async Task GetChildLevelTreeAsync()
        {
            UserMenuItem _treeLevelItem = null;

            ReleaseCurrentCancelationToken();

            var token = GetCurrentCancellationToken();

            AddIsBusy();

            try
            {
                _treeLevelItem = await VMService.DataService.VesselServiceCoreAPI.GetNavigationTreeLevel(new GetNavigationTreeLevelRequest { Item = SelectedTopLevelTree, ShowVessels = false }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // If the call was cancelled or returned no children, ChildLevelTree stays as the
            // setter left it: cleared or still null.
            if (_treeLevelItem != null && _treeLevelItem.Children != null)
            {
                ChildLevelTree = _treeLevelItem.Children;
            }
        }

        #endregion
        private void Print()
        {
            // Printing starts only when every validation rule passes. PrintAsync is started and
            // not awaited, and its task is kept only in a local variable.
            if (Validate())
            {
                var _printTest = PrintAsync();
            }
        }   

      
        public async Task PrintAsync()
        {
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            // Cleared before the request so that the finally block and ReportCreated reflect only
            // this run.
            _reportRequestId = null;
            AddIsBusy();

            UserLoginLogDetail currentUser = VMService.SecurityService.UserLoginLogDetail;

            try
            {
                // The report definition is looked up by the file name key of FN_OverdueOrdersExl.
                // A null result means no definition was found.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.FN_OverdueOrdersExl.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Excelx;

                    // Parameters are matched by substring of their names, and each match gets a
                    // one-item value list. For example, a parameter named "@sVesId" gets
                    // [_vesselId]. That value is null in fleet mode, just as _fleetId is null in
                    // vessel mode. A null fleet name is sent as "", and @sUserId is set only when
                    // a logged-in user detail exists.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sCoyId")) { reportParameter.ValueToSet = new List<object>() { AccountingCompanyId }; }
                        if (reportParameter.ParameterName.Contains("@sVesId")) { reportParameter.ValueToSet = new List<object>() { _vesselId }; }
                        if (reportParameter.ParameterName.Contains("@sIdentifier")) { reportParameter.ValueToSet = new List<object>() { _fleetId }; }
                        if (reportParameter.ParameterName.Contains("@bIsOutstanding")) { reportParameter.ValueToSet = new List<object>() { IsOutstanding }; }
                        if (reportParameter.ParameterName.Contains("@bIsOverdue")) { reportParameter.ValueToSet = new List<object>() { IsOverdue }; }
                        if (reportParameter.ParameterName.Contains("FleetName")) { reportParameter.ValueToSet = new List<object>() { _fleetName ?? "" }; }
                        if (reportParameter.ParameterName.Contains("@sMenuType")) { reportParameter.ValueToSet = new List<object>() { _menuType }; }
                        if (reportParameter.ParameterName.Contains("@sUserId") && currentUser != null) { reportParameter.ValueToSet = new List<object>() { currentUser.UserId }; }
                    }

                    // A non-empty id here is what the finally block treats as a successfully
                    // queued request.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    // _reportRequestId stays null on this path, so the finally block also shows
                    // the error message after this alert.
                    VMService.DialogService.AlertOnUI(MessageType.Information, "No details found");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();

                // The finally block runs after a cancellation too. A cancelled print therefore
                // shows the error alert, because no id was stored.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                }
            }
        }
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // The notification service is shared by every subscriber, so only the response whose
            // id matches this screen's last queued request is handled here; PrintAsync has
            // already released its busy mark.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "The all outstanding deliveries report has been downloaded successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "The all outstanding deliveries report has failed.");
                }
            }
        }



        /// <summary>
        /// Clears both modes' selections, whichever mode is being entered. The vessel fields are
        /// reset directly as well as through the lookup. The fleet fields are reset again here
        /// after the SelectedChildLevelTree setter has already cleared them.
        /// </summary>
        private void OnIsVesselChanged()
        {
            if (VesselLookupControl != null)
            {
                if (VesselLookupControl.SelectedItem != null)
                {
                    VesselLookupControl.SelectedItem = null;

                    _vesselId = null;

                    AccountingCompanyId = null;
                }
            }

            if (SelectedChildLevelTree != null)
            {
                SelectedChildLevelTree = null;

                _fleetId = null;

                _fleetName = null;

                _menuType = null;
            }
        }

        public override void Cleanup()
        {
            // Unsubscribes first, so queue responses stop reaching this view model before its
            // state is torn down.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;

            if (_vesselLookupControl != null)
            {
                _vesselLookupControl.Cleanup();

                _vesselLookupControl = null;
            }

            // Lists are cleared and the fields nulled directly, bypassing the setters. No change
            // notifications are raised and no child reload starts.
            if (_topLevelTree != null)
            {
                _topLevelTree.Clear();

                _topLevelTree = null;
            }

            if (_childLevelTree != null)
            {
                _childLevelTree.Clear();

                _childLevelTree = null;
            }

            // Nulling the selection fields directly skips the setter side effects: the child-list
            // reset, the child load and the fleet-field reset.
            if (_selectedTopLevelTree != null)
            {
                _selectedTopLevelTree = null;
            }

            if (_selectedChildLevelTree != null)
            {
                _selectedChildLevelTree = null;
            }

            // Drops the cached command so the next PrintCommand access builds a new one.
            // base.Cleanup then runs last.
            _printCommand = null;

            base.Cleanup();
        }
    }
}
