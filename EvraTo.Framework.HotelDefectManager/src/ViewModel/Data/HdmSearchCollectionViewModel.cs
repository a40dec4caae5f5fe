/*
 * Pages hotel defect work basket entries for one vessel, filtered by suite id and passenger name,
 * and exposes edit, view and assign responsibility commands for the selected entry. GetItems
 * builds the request through GetSearchRequest and returns an empty page when there is no vessel id
 * or when the call is cancelled. Edit and assign rights are read once in the constructor, and the
 * edit and assign guards combine those rights with the selected entry's work order status.
 * Selection changes and a true "ResponsibilityChange" message re-evaluate the commands, and the
 * message also reloads the list. Cleanup unregisters that message and drops the commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using HotelDefectWorkBasketResponse = EvraTo.Framework.Common.Model.Marine.HDM.HotelDefectWorkBasketResponse;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class HdmSearchCollectionViewModel : BaseScrollCollection<HotelDefectWorkBasketResponseViewModel>
    {
        #region Field
        /// <summary>
        /// Permission flags filled once by SetRoleRights in the constructor; later permission
        /// changes are not picked up by this instance.
        /// </summary>
        private bool _hasEditRights;
        private string _vesselId;
       
        /// <summary>
        /// Parent id passed unchanged to the add/edit defect navigation by both Edit and
        /// ViewDefect.
        /// </summary>
        private string _parentId;
        private bool _hasAssignRights;
        #endregion

        #region Property

        /// <summary>
        /// Get or sets SuitId
        /// </summary>
        public string SuiteId
        {
            get { return _suiteId; }
            set { Set(() => SuiteId, ref _suiteId, value); }
        }
        string _suiteId;

        /// <summary>
        /// Get or sets PassengerName
        /// </summary>
        public string PassengerName
        {
            // GetSearchRequest reads the backing field directly; changing the name does not reload
            // on its own, and a Refresh is needed.
            get { return _passengetName; }
            set { Set(() => PassengerName, ref _passengetName, value); }
        }
        string _passengetName;

        #endregion

        #region Command

        /// <summary>
        /// Command parameter to initiate Edit Hotel Defect
        /// </summary>
        public RelayCommand EditCommand
        {
            // The commands are created lazily on first access together with their guard methods;
            // their CanExecute is re-queried through RaiseCommandChanges.
            get { return _editCommand ?? (_editCommand = new RelayCommand(Edit, CanEdit)); }
        }
        RelayCommand _editCommand;

        /// <summary>
        /// Command parameter to view Hotel Defect 
        /// </summary>
        public RelayCommand ViewCommand
        {
            get { return _viewCommand ?? (_viewCommand = new RelayCommand(ViewDefect, CanViewDefect)); }
        }
        RelayCommand _viewCommand;

        /// <summary>
        /// Command parameter to initiate Assign Responsibility
        /// </summary>
        public RelayCommand AssignResponsibilityCommand
        {
            get { return _assignResponsiblityCommand ?? (_assignResponsiblityCommand = new RelayCommand(AssignResponsibility, CanAssignResponsibility)); }
        }
        RelayCommand _assignResponsiblityCommand;
        #endregion
        #region Constructor

        public HdmSearchCollectionViewModel(INavigationContext context, string vesselId, string parentId)
              : base(context, false)
        {
            // Registered with a string token, so only bool messages sent with the
            // "ResponsibilityChange" token reach ResponsibilityRefreshed; Cleanup must unregister
            // the same token and handler.
            Messenger.Default.Register<bool>(this, "ResponsibilityChange", ResponsibilityRefreshed);

            AutoPage = true;
            _vesselId = vesselId;
            _parentId = parentId;
            // Rights are resolved before any command exists, so the first CanExecute queries
            // already see them.
            SetRoleRights();
        }

        #endregion
        #region Public

        /// <summary>
        /// GetSearchRequest returns null without a vessel id, in which case the service is never
        /// called, result stays null and an empty page is returned. A cancelled call ends the same
        /// way. The busy count is released in finally either way, and each row is tagged with this
        /// collection's vessel id.
        /// </summary>
        protected async override Task<ScrollResult<List<HotelDefectWorkBasketResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            AddIsBusy();
            PagedResponse<List<HotelDefectWorkBasketResponse>> result = null;
            var searchRequest = GetSearchRequest();
            try
            {
                if (searchRequest != null)
                {
                    result = await VMService.DataService.VesselHDMService.GetHDMWorkBasketSearchResponse(new CorePagedRequest<HDMSearchRequest>(request, searchRequest), token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Result != null)
            {
                var data = result.Result.Select(x => new HotelDefectWorkBasketResponseViewModel(x, NavigationContext, false) { VesId = _vesselId }).ToList();
                return new ScrollResult<List<HotelDefectWorkBasketResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<HotelDefectWorkBasketResponseViewModel>>.EmptyResult();
        }

        #endregion

        /// <summary>
        /// Any change of selection re-evaluates all three commands, because each guard depends on
        /// SelectedItem.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }
        #region Private

        /// <summary>
        /// A false message is ignored; a true one reloads the rows, whose statuses may now differ,
        /// and re-queries the command guards.
        /// </summary>
        private void ResponsibilityRefreshed(bool isAssigned)
        {
            if (isAssigned)
            {
                Refresh();
                RaiseCommandChanges();
            }
        }

        private bool CanAssignResponsibility()
        {
            // Assigning needs assign rights and a selected entry that is still in PendingEngineer
            // status.
            return _hasAssignRights && SelectedItem != null && SelectedItem.StatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.PendingEngineer);
        }

        private void AssignResponsibility()
        {
            // Only the single selected entry is sent, as a one-element list holding its HdwId and
            // DepartmentId; with no selection nothing is navigated.
            List<AssignHDMResponsibility> _selectedItems = new List<AssignHDMResponsibility>();
            if (SelectedItem != null)
            {
                _selectedItems.Add(new AssignHDMResponsibility { HdwId = SelectedItem.HdwId, DepartmentId = SelectedItem.DepartmentId });
            }
            if (_selectedItems != null && _selectedItems.Any())
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateAssignResponsibilityView(NavigationContext, _selectedItems, _vesselId, null);
            }
        }

        public void RaiseCommandChanges()
        {
            if (EditCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }
            if (ViewCommand != null)
            {
                ViewCommand.RaiseCanExecuteChanged();
            }
            if (AssignResponsibilityCommand != null)
            {
                AssignResponsibilityCommand.RaiseCanExecuteChanged();
            }
        }
        #region Permission
        private void SetRoleRights()
        {
            // Each right is looked up by module name and a fixed security key, and only its
            // Permission flag is kept.
            _hasEditRights = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "84ECECED-BF71-4276-832E-A6E571886FA1").Permission;
            _hasAssignRights = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "C3B33EBC-DC09-4ADD-A85A-D0423D8F6E57").Permission;
        }
        #endregion

        /// <summary>
        /// Build search request
        /// </summary>
        private HDMSearchRequest GetSearchRequest()
        {
            // A blank vessel id produces no request, which GetItems treats as nothing to load.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new HDMSearchRequest
                {
                    VesselId = _vesselId,
                    PassagerName = _passengetName,
                    SuitId = _suiteId,
                };
                return request;
            }
            return null;
        }
        #region Edit

        private bool CanViewDefect()
        {
            // Viewing needs no rights, only a selection whose status is neither WorkCompleted nor
            // Completed.
            return SelectedItem != null && SelectedItem.StatusId != EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.WorkCompleted)
                && SelectedItem.StatusId != EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Completed);
        }

        private void ViewDefect()
        {
            // Navigation happens only for entries with a blank HjbId, so other entries do nothing
            // even while the command is enabled. The trailing true is the only argument that
            // differs from the Edit navigation.
            if (SelectedItem != null && string.IsNullOrWhiteSpace(SelectedItem.HjbId))
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditHotelDefectNavigationView(NavigationContext, _vesselId, null, _parentId,
                    new Framework.Common.ModuleNavigation.HotelDefectManager.HotelDefectManagerStartParameter { HdwId = SelectedItem.HdwId, StatusId = SelectedItem.StatusId },
                    true);
            }
        }
        /// <summary>
        /// To check whether you can edit a Defect detail
        /// </summary>
        /// <returns>can edit defect details</returns>
        private bool CanEdit()
        {
            // Editing needs edit rights and PendingEngineer status, the same status rule used for
            // assigning responsibility.
            return _hasEditRights && SelectedItem != null && SelectedItem.StatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.PendingEngineer);
        }

        private void Edit()
        {
            // Reached through EditCommand, whose CanEdit guard requires a selected entry in
            // PendingEngineer status.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditHotelDefectNavigationView(NavigationContext, _vesselId, null, _parentId,
                     new Framework.Common.ModuleNavigation.HotelDefectManager.HotelDefectManagerStartParameter { HdwId = SelectedItem.HdwId, StatusId = SelectedItem.StatusId });
        }
        #endregion
        #endregion

        public override void Cleanup()
        {
            // Unregisters the exact token and handler used in the constructor, so a later
            // "ResponsibilityChange" message no longer refreshes this instance; the dropped
            // commands would be recreated if accessed again.
            Messenger.Default.Unregister<bool>(this, "ResponsibilityChange", ResponsibilityRefreshed);
            _editCommand = null;
            _viewCommand = null;
            _assignResponsiblityCommand = null;

            base.Cleanup();
        }
    }
}
