/*
 * Pages a vessel component's hotel defect maintenance history into a scrolling list and offers
 * commands that open the matching work order or report-work-done screen for the selected row.
 * SetParameters must supply a vessel and a component before GetItems will query anything; until
 * then every page comes back empty. Each loaded row and every change of selection call
 * RaiseCommandChanges, so the two navigation commands re-evaluate whether they can run. The
 * edit-rights flag is read once in the constructor and combined with the row's status and closed
 * date to decide whether editing is allowed. Cleanup detaches the callback, the context menu and
 * the commands before running the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class HDMMaintenanceHistoryScrollCollection : BaseScrollCollection<HotelDefectMaintenanceHistoryResponseViewModel>
    {
        /// <summary>
        /// Optional callback invoked from OnSelectedItemChanged before the command states are
        /// refreshed; Cleanup sets it back to null.
        /// </summary>
        public Action SelectedItemChanged;

        /// <summary>
        /// Passed as the parent id to the report-work-done and defect navigation calls; only the
        /// constructor sets it.
        /// </summary>
        private string _parentId;

        private bool _isMaintenanceHistory;

        /// <summary>
        /// CanNavigateToEditReportWorkDone requires this to be true even when the row otherwise
        /// qualifies.
        /// </summary>
        private bool _hasEditRwdRights;

        /// <summary>
        /// Query filter filled by SetParameters; it stays null until that method is called, and
        /// while it is null GetItems makes no service call.
        /// </summary>
        private HotelDefectMaintenanceHistoryRequest _request;

        private string _vesselId;

        private string _vesselName;

        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;

        private List<MenuItem> _contextMenu;

        private RelayCommand _navigateViewWODetailsCommand;

        private RelayCommand _navigateEditReportWorkDone;

        public string VesselId
        {
            get
            {
                return _vesselId;
            }

            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        public string VesselName
        {
            get
            {
                return _vesselName;
            }

            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }

            set
            {
                Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value);
            }
        }

        public List<MenuItem> ContextMenu
        {
            get
            {
                return _contextMenu;
            }

            set
            {
                Set(() => ContextMenu, ref _contextMenu, value);
            }
        }
        public RelayCommand NavigateViewWODetailsCommand
        {
            get
            {
                // Created on first access and reused afterwards, so the instance placed in the
                // context menu is the same one RaiseCommandChanges refreshes.
                return _navigateViewWODetailsCommand ?? (_navigateViewWODetailsCommand = new RelayCommand(NavigateToViewWODetails, CanNavigateToViewWODetails));
            }
        }

        public RelayCommand NavigateEditReportWorkDone
        {
            get
            {
                return _navigateEditReportWorkDone ?? (_navigateEditReportWorkDone = new RelayCommand(NavigateToEditReportWorkDone, CanNavigateToEditReportWorkDone));
            }
        }

        public HDMMaintenanceHistoryScrollCollection(EvraTo.Framework.Common.Services.INavigationContext context, string vesselId, string vesselName, string parentId, bool isMaintenanceHistory)
            : base(context, false)
        {
            AutoPage = true;

            _vesselId = vesselId;

            _parentId = parentId;

            _vesselName = vesselName;

            _isMaintenanceHistory = isMaintenanceHistory;

            // Building the menu reads NavigateViewWODetailsCommand, so that command exists from
            // construction on.
            ContextMenu = GetHistoryContextMenu();

            // The permission is read only once, so a rights change after construction is not seen
            // by this collection.
            _hasEditRwdRights = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "A91EF71E-D767-4E22-AD3F-F77CEE3F0A2F").Permission;
        }

        public HDMMaintenanceHistoryScrollCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            // Outside the designer this constructor adds nothing; the single sample row only gives
            // the design surface something to show.
            if (IsInDesignMode)
            {
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                Add(new HotelDefectMaintenanceHistoryResponseViewModel(
                    new HotelDefectMaintenanceHistoryResponse()
                    {
                        HotelDefectNumber = "CP/01/17",
                        DueDate = new DateTime(2018, 08, 04),
                        CabinName = "1001",
                        DepartmentShortCode = "ELEC",
                        DepartmentName = "Electrical",
                        EquipmentName = "Nespresso",
                        DefectDescription = "Coffee Machine Not Working",
                        StatusDescription = "Open",
                        CrewFirstName = "Jan B",
                        CrewLastName = "Doe"
                    }, context));
            }
        }

        protected override async Task<ScrollResult<List<HotelDefectMaintenanceHistoryResponseViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            AddIsBusy();

            EvraTo.DataServices.Shared.PagedResponse<List<HotelDefectMaintenanceHistoryResponse>> result = null;

            try
            {
                // VesselId and ComponentId must both be non-blank; otherwise result stays null and
                // the method falls through to an empty result instead of querying with a partial
                // filter.
                if(_request != null && !string.IsNullOrWhiteSpace(_request.VesselId) && !string.IsNullOrWhiteSpace(_request.ComponentId))
                    result = await VMService.DataService.VesselHDMService.GetHDMMaintenanceHistory(new CorePagedRequest<HotelDefectMaintenanceHistoryRequest>(request, _request), token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs in finally so the busy count added above is released on success, on
                // cancellation and on any other exception; a cancelled request leaves result null
                // and yields an empty page.
                RemoveIsBusy();
            }

            if (result != null && result.Result != null)
            {
                // Each row's OnSelected hook points at RaiseCommandChanges, so selecting inside a
                // row also updates whether the commands are enabled.
                var data = result.Result.Select(x => new HotelDefectMaintenanceHistoryResponseViewModel(x, NavigationContext) { OnSelected = RaiseCommandChanges }).ToList();

                // The paging figures are passed through from the service response unchanged.
                return new ScrollResult<List<HotelDefectMaintenanceHistoryResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<HotelDefectMaintenanceHistoryResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // The external callback fires first, then both commands are told to re-query
            // CanExecute for the new selection.
            if (SelectedItemChanged != null)
                SelectedItemChanged();

            RaiseCommandChanges();
        }

        private void NavigateToViewWODetails()
        {
            // The branches are checked in order, so a Rounds work order goes to the rounds report
            // view whatever its status, and only non-Rounds rows reach the status checks below. A
            // selected row whose status is neither ReportWorkDone nor Closed matches no branch and
            // nothing happens, even though CanNavigateToViewWODetails enabled the command.
            if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.IndicationTypeId) && SelectedItem.IndicationTypeId == EnumsHelper.GetKeyValue<WorkOrderIndicationType>(WorkOrderIndicationType.Rounds))
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateViewRoundsReportWorkOrder(NavigationContext, new UserMenuItem
                {
                    Identifier = _vesselId,
                    DisplayText = _vesselName,
                    UserMenuItemType = UserMenuItemType.Vessel
                }, SelectedItem.HdwId, SelectedItem.HrwId, SelectedItem.PtrId);
            }
            else if (SelectedItem != null && SelectedItem.StatusId == EnumsHelper.GetKeyValue<HotelDefectWorkOrderStatus>(HotelDefectWorkOrderStatus.ReportWorkDone))
            {
                // For a report-work-done row, a non-blank HjbId opens the history work order
                // detail, and a blank one opens the edit report-work-done screen limited to
                // close-out comments.
                if (!string.IsNullOrWhiteSpace(SelectedItem.HjbId))
                {
                    VMService.ModuleNavigationService.HotelDefectManager.NavigateHdmHistoryWODetail(NavigationContext, new UserMenuItem
                    {
                        Identifier = _vesselId,
                        DisplayText = _vesselName,
                        UserMenuItemType = UserMenuItemType.Vessel
                    }, SelectedItem.HdwId, SelectedItem.HrwId, null, SelectedItem.PtrId, null);
                }
                else
                {
                    VMService.ModuleNavigationService.HotelDefectManager.NavigateEditReportWorkDone(NavigationContext, _parentId, _vesselId, SelectedItem.PtrId, SelectedItem.HdwId, ShowCloseOutCommentsOnly: true);
                }
            }
            else if (SelectedItem != null && SelectedItem.StatusId == EnumsHelper.GetKeyValue<HotelDefectWorkOrderStatus>(HotelDefectWorkOrderStatus.Closed))
            {
                // A closed row opens the defect view with the row's HdwId and StatusId passed as
                // start parameters.
                VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditHotelDefectNavigationView(NavigationContext, _vesselId, null, _parentId, new HotelDefectManagerStartParameter
                {
                    HdwId = SelectedItem.HdwId,
                    StatusId = SelectedItem.StatusId
                }, true, true);
            }
        }

        private bool CanNavigateToViewWODetails()
        {
            return SelectedItem != null;
        }

        private void NavigateToEditReportWorkDone()
        {
            // Uses the same Rounds-first order as NavigateToViewWODetails; the other two branches
            // split only on whether HjbId is blank, with no status check here because
            // CanNavigateToEditReportWorkDone already limits the command to report-work-done rows.
            if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.IndicationTypeId) && SelectedItem.IndicationTypeId == EnumsHelper.GetKeyValue<WorkOrderIndicationType>(WorkOrderIndicationType.Rounds))
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateEditRoundReportWorkDone(NavigationContext, ID, new UserMenuItem
                {
                    Identifier = _vesselId,
                    DisplayText = _vesselName,
                    UserMenuItemType = UserMenuItemType.Vessel
                }, SelectedItem.PtrId, SelectedItem.HdwId, SelectedItem.HrwId);
            }
            else if (SelectedItem != null && string.IsNullOrWhiteSpace(SelectedItem.HjbId))
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateEditReportWorkDone(NavigationContext, _parentId, _vesselId, SelectedItem.PtrId, SelectedItem.HdwId);
            }
            else if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.HjbId))
            {
                // Built from the VesselName and VesselId properties, which hold the same values as
                // the fields used in the other branches.
                var vesselInfo = new UserMenuItem { DisplayText = VesselName, Identifier = VesselId };

                VMService.ModuleNavigationService.HotelDefectManager.NavigateReportWorkDone(ID, SelectedItem.HdwId, vesselInfo, SelectedItem.HrwId, true);
            }
        }

        private bool CanNavigateToEditReportWorkDone()
        {
            // The command can run only with edit rights, a selected row and status ReportWorkDone,
            // and, if the row has a closed date, fewer than 7 days since that date; a row with no
            // closed date has no age limit.
            var hasRights = _hasEditRwdRights;

            if (SelectedItem != null && SelectedItem.ClosedDate.HasValue && hasRights)
            {
                // Convert.ToInt32 rounds the fractional day count to the nearest integer; for
                // example a row closed 7 days before today at 18:00 gives 6.25, which becomes 6
                // and passes, while one closed exactly 7 days before today at midnight gives 7 and
                // fails.
                var days = Convert.ToInt32((DateTime.Today - SelectedItem.ClosedDate.Value).TotalDays);

                hasRights = days < 7;
            }

            return hasRights && SelectedItem != null && SelectedItem.StatusId == EnumsHelper.GetKeyValue<HotelDefectWorkOrderStatus>(HotelDefectWorkOrderStatus.ReportWorkDone);
        }

        public List<MenuItem> GetHistoryContextMenu()
        {
            // The menu holds only the view-details command; the edit command is exposed separately
            // through NavigateEditReportWorkDone.
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    Label = "View WO Details",
                    Command = NavigateViewWODetailsCommand,
                    Icon = new ResourceIcon("ViewWorkOrderGeometry")
                },
            };
        }

        private void RaiseCommandChanges()
        {
            // Called after a selection change and from each loaded row's OnSelected, so both
            // commands re-query CanExecute after either event.
            if (NavigateEditReportWorkDone != null)
                NavigateEditReportWorkDone.RaiseCanExecuteChanged();

            if (NavigateViewWODetailsCommand != null)
                NavigateViewWODetailsCommand.RaiseCanExecuteChanged();
        }

        public void SetParameters(HotelDefectMaintenanceHistoryRequest request)
        {
            // The request object is created once and then updated in place, and the filter values
            // are copied into it instead of keeping the caller's instance.
            if (_request == null)
                _request = new HotelDefectMaintenanceHistoryRequest();

            // A null argument only makes sure _request exists, so filter values from an earlier
            // call are kept.
            if (request != null)
            {
                _request.VesselId = request.VesselId;
                _request.ComponentId = request.ComponentId;
                _request.FromDate = request.FromDate;
                _request.ToDate = request.ToDate;

                // Assigns the field directly, so unlike the VesselId setter it raises no change
                // notification; later navigation calls use the new vessel id. This method does not
                // reload the list, and the new filter takes effect on the next GetItems call.
                _vesselId = request.VesselId;
            }
        }
        public override void Cleanup()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged = null;
            }
            
            // The selected component is cleaned up as well as released, so this collection treats
            // it as its own.
            if (_selectedCategoryComponent != null)
            {
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }    
            
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }
            
            // Dropping the cached commands means any later access builds new instances.
            _navigateViewWODetailsCommand = null;
            _navigateEditReportWorkDone = null;
            
            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
    }
}
