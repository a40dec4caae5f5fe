/*
 * Holds the vessel rows of HOB reports for one request. It loads every page through the CrewHOB
 * data service and appends the rows, sorted newest-updated first when IsOrderByUpdatedOn is set.
 * Selection changes are forwarded to OnSelectedReportChanged and make the remove command re-check
 * whether it can run; the context menu offers that command only to users with the right
 * permission. Removing a vessel either deletes it at once or, when other qualifying reports exist
 * for the same vessel, opens a confirmation view whose answer comes back through
 * OnRemoveVesselUserSaveAction. A successful delete clears and reloads the list, and the add
 * dialog reports saves back through SingleRefresh.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewHOB.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBReportManager
{
    public class HobReportsVesselDetailsCollectionViewModel : SpecialisedObservableCollection<HobReportsVesselDetailsResponseViewModel>
    {

        /// <summary>
        /// Points at SingleRefresh and is handed to the add/edit dialog, so a save there can reload
        /// this collection.
        /// </summary>
        private Action<string,string> _refreshAction;
        /// <summary>
        /// Filter for the paged load in RefreshItems; AddHOBReport also reads its HobGroupId to
        /// preset the group.
        /// </summary>
        private HobReportsVesselDetailsRequest _request;
        /// <summary>
        /// When true, RefreshItems sorts the loaded rows by UpdatedOn descending instead of keeping
        /// the order the service returns.
        /// </summary>
        private bool _isOrderByUpdatedOn;
        private List<MenuItem> _contextMenu;

        /// <summary>
        /// Invoked with the new selection by OnHobReportSelectedItemChanged; when it is null, no
        /// one is notified.
        /// </summary>
        public Action<HobReportsVesselDetailsResponseViewModel> OnSelectedReportChanged;

        public HobReportsVesselDetailsRequest Request
        {
            get { return _request; }
            set
            {
                Set(() => Request, ref _request, value);
            }
        }

        public bool IsOrderByUpdatedOn
        {
            get { return _isOrderByUpdatedOn; }
            set
            {
                Set(() => IsOrderByUpdatedOn, ref _isOrderByUpdatedOn, value);
            }
        }

        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set
            {
                Set(() => ContextMenu, ref _contextMenu, value);
            }
        }

        private RelayCommand _addCommand = null;
        public RelayCommand AddCommand { get { return _addCommand ?? (_addCommand = new RelayCommand(AddHOBReport)); } }

        private RelayCommand _removeVesselCommand = null;
        /// <summary>
        /// CanRemoveVesselFromHobReport gates execution, and its result is re-queried when
        /// OnHobReportSelectedItemChanged raises CanExecuteChanged.
        /// </summary>
        public RelayCommand RemoveVesselCommand => _removeVesselCommand ?? (_removeVesselCommand = new RelayCommand(RemoveVesselFromHobReport, CanRemoveVesselFromHobReport));


        public HobReportsVesselDetailsCollectionViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
            // Request is set first because RefreshItems and AddHOBReport read it; ContextMenu is
            // built last, and building it creates RemoveVesselCommand through the lazy getter.
            this.Request = new HobReportsVesselDetailsRequest();
            _refreshAction = SingleRefresh;
            OnSelectedItemChanged = OnHobReportSelectedItemChanged;
            ContextMenu = InitialiseContextMenu();
        }


        #region ContextMenu

        /// <summary>
        /// Returns an empty list when the CrewHOB security key denies permission, so users without
        /// it get no Remove Vessel entry.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> contextMenu = new List<MenuItem>();
            var key1 = this.VMService.ModuleService.GetSecurityKey("CrewHOB", "E0ACCAFC-DC94-40A4-B01A-D6C42CE40A9D");
            if (key1.Permission)
            {
                contextMenu.Add(new MenuItem()
                {
                    Label = "Remove Vessel",
                    Command = RemoveVesselCommand,
                    Icon = new Common.Model.Icons.ResourceIcon("RemoveGeometry"),
                    EllipseSize = 15
                });
            }
            return contextMenu;
        }

        /// <summary>
        /// True only when a row is selected, it has an entity, and its report status is not
        /// GLAS00000006, or is GLAS00000006 with invoice status GLAS00000001.
        /// RemoveVesselFromHobReport repeats this status test twice, so all three copies must
        /// change together.
        /// </summary>
        private bool CanRemoveVesselFromHobReport()
        {
            return this.SelectedItem != null && this.SelectedItem.Entity != null
                && (this.SelectedItem.VesselReportStatusId != "GLAS00000006" || (this.SelectedItem.VesselReportStatusId == "GLAS00000006" && this.SelectedItem.VesselInvoiceStatusId == "GLAS00000001"));
        }


        private async void RemoveVesselFromHobReport()
        {
            if (CanRemoveVesselFromHobReport())
            {
                // Looks for other rows of the same vessel whose HrpId and HvsId both differ from
                // the selection and that pass the same status test. A row that shares either id
                // with the selection is not counted.
                if (this.Any(x => x.HrpId != SelectedItem.HrpId && x.HvsId != SelectedItem.HvsId && x.VesselId == SelectedItem.VesselId
                    && (x.VesselReportStatusId != "GLAS00000006" || (x.VesselReportStatusId == "GLAS00000006" && x.VesselInvoiceStatusId == "GLAS00000001"))))
                {
                    // Collects those rows' entities for the confirmation view, which reports the
                    // user's choice back through OnRemoveVesselUserSaveAction.
                    List<HobReportsVesselDetailsResponse> hobReports =
                        this.Where(x => x.HrpId != SelectedItem.HrpId && x.HvsId != SelectedItem.HvsId
                        && x.VesselId == SelectedItem.VesselId && (x.VesselReportStatusId != "GLAS00000006" || (x.VesselReportStatusId == "GLAS00000006" && x.VesselInvoiceStatusId == "GLAS00000001")))
                        .Select(y => y.Entity).ToList();
                    this.VMService.ModuleNavigationService.CrewHOBNavigation.NavigateRemoveVesselFromActiveHobReportConfirmationView(this.NavigationContext, SelectedItem.Entity, hobReports, SelectedItem.VesselName, OnRemoveVesselUserSaveAction);
                }
                else
                {
                    // With no other qualifying report, the vessel is deleted at once, and
                    // RemoveVesselFromActiveReport is false.
                    await RemoveVesselFromHobReportAsync(new DeleteHobGroupVesselRequest()
                    {
                        HobGroupId = SelectedItem.HobGroupId,
                        HobReportId = SelectedItem.HrpId,
                        VesselId = SelectedItem.VesselId,
                        RemoveVesselFromActiveReport = false,
                    }
                    );
                }
            }
        }

        /// <summary>
        /// The flag chosen in the confirmation view becomes RemoveVesselFromActiveReport on the
        /// delete request, and the ids come from the row passed back, not from the current
        /// selection.
        /// </summary>
        private async void OnRemoveVesselUserSaveAction(HobReportsVesselDetailsResponse hobReportsVesselDetails, bool markActiveReportsAsInactive)
        {
            await RemoveVesselFromHobReportAsync(new DeleteHobGroupVesselRequest()
            {
                HobGroupId = hobReportsVesselDetails.HobGroupId,
                HobReportId = hobReportsVesselDetails.HrpId,
                VesselId = hobReportsVesselDetails.VesselId,
                RemoveVesselFromActiveReport = markActiveReportsAsInactive,
            }
            );
        }
     
        /// <summary>
        /// Does nothing unless the request is non-null and VesselId, HobReportId and HobGroupId are
        /// all non-blank. A cancelled call leaves response false, so the error alert is shown. On
        /// success the whole list is cleared and reloaded rather than only the one row removed.
        /// </summary>
        private async Task RemoveVesselFromHobReportAsync(DeleteHobGroupVesselRequest request)
        {
            if (request != null && !string.IsNullOrWhiteSpace(request.VesselId) 
                && !string.IsNullOrWhiteSpace(request.HobReportId) && !string.IsNullOrWhiteSpace(request.HobGroupId))
            {
                AddIsBusy();
                bool response = false;
                try
                {
                    response = await VMService.DataService.CrewHOBService.DeleteHobGroupVesselDetails(request,GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (response)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Vessel removed from HOB Report");
                    // Clear must run first because RefreshItems only appends and would otherwise
                    // duplicate every row.
                    Clear();
                    await RefreshItems();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to remove Vessel from HOB Report");
                }
            }
        }
        #endregion ContextMenu

        #region Data Load

        /// <summary>
        /// Fetches all pages for _request and appends them without clearing, so callers clear
        /// first. A cancelled, null or empty result adds nothing.
        /// </summary>
        public async Task RefreshItems()
        {
            List<HobReportsVesselDetailsResponse> response = null;
            AddIsBusy();
            try
            {
                response = await SharedFunctions.GetTotalItemsFromPagedAPIAsync<HobReportsVesselDetailsRequest, HobReportsVesselDetailsResponse>(_request,
                    (HobReportsVesselDetailsRequest req) => this.VMService.DataService.CrewHOBService.GetAllHobReportsVesselDetails(req,GetCurrentCancellationToken()));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                if (IsOrderByUpdatedOn)
                {
                    // GetValueOrDefault lets rows without UpdatedOn sort as the type's default
                    // value instead of failing.
                    AddRange(
                        response.Select(x => new HobReportsVesselDetailsResponseViewModel(x, NavigationContext))
                        .OrderByDescending(x => x.UpdatedOn.GetValueOrDefault()));
                }
                else
                {
                    AddRange(response.Select(x => new HobReportsVesselDetailsResponseViewModel(x, NavigationContext)));
                }
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Raising CanExecuteChanged makes the remove command re-check CanRemoveVesselFromHobReport
        /// against the new SelectedItem.
        /// </summary>
        public void OnHobReportSelectedItemChanged(HobReportsVesselDetailsResponseViewModel selectedItem)
        {
            if (OnSelectedReportChanged != null)
            {
                OnSelectedReportChanged(selectedItem);
            }

            if (RemoveVesselCommand != null)
            {
                RemoveVesselCommand.RaiseCanExecuteChanged();
            }
            
        }

        #endregion

        #region HOB Report Form
        protected void AddHOBReport()
        {
            // A null Request or blank HobGroupId is passed as null; _refreshAction lets the dialog
            // call SingleRefresh after a save.
            this.VMService.ModuleNavigationService.CrewHOBNavigation.NavigateAddEditHOBReportDialogView(this.NavigationContext,
                (Request != null && !string.IsNullOrWhiteSpace(Request.HobGroupId)) ? Request.HobGroupId : null,
                null, _refreshAction);
        }

        //Called from AddEditHobReportViewModel when user has saved the HOB Report
        private async void SingleRefresh(string reportId, string hobGroupId)
        {
            // Reloads only when the saved group equals the group this collection shows, using an
            // ordinal, case-sensitive comparison. Saves for other groups, or a blank group on
            // either side, are ignored.
            if (!string.IsNullOrWhiteSpace(hobGroupId) && Request != null && !string.IsNullOrWhiteSpace(Request.HobGroupId) 
                && string.Equals(hobGroupId, Request.HobGroupId))
            {
                if (Items != null && Items.Any())
                {
                    // Old row view models are cleaned up on the UI before Clear, because
                    // RefreshItems builds new ones for every row.
                    CleanupItemsOnUI();
                    Clear();
                }
                await RefreshItems();
            }
        }

        #endregion

        #region IRefreshable

        /// <summary>
        /// Reloads only the selected row, with a request narrowed to its HrpId, HobGroupId and
        /// HvsId. If the reload has no row with the same HrpId and HvsId, nothing changes.
        /// </summary>
        public async void RefreshSelectedItem()
        {
            if (SelectedItem != null && SelectedItem.HrpId != null)
            {
                List<HobReportsVesselDetailsResponse> data = null;
                HobReportsVesselDetailsRequest request = new HobReportsVesselDetailsRequest();
                request.HobReportId = SelectedItem.HrpId;
                request.HobGroupId = SelectedItem.HobGroupId;
                request.HvsId = SelectedItem.HvsId;
                AddIsBusy();
                try
                {
                    data = await SharedFunctions.GetTotalItemsFromPagedAPIAsync<HobReportsVesselDetailsRequest, HobReportsVesselDetailsResponse>(request,
                        (HobReportsVesselDetailsRequest req) => this.VMService.DataService.CrewHOBService.GetAllHobReportsVesselDetails(req, GetCurrentCancellationToken()));
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Matches on HrpId and HvsId, so only the selected vessel's row is replaced.
                var existingItem = this.FirstOrDefault(x => x.HrpId == SelectedItem.HrpId && x.HvsId == SelectedItem.HvsId);
                if (data != null && data.Any(x => x.HrpId == SelectedItem.HrpId && x.HvsId == SelectedItem.HvsId))
                {
                    HobReportsVesselDetailsResponseViewModel newItem = new HobReportsVesselDetailsResponseViewModel(
                        data.First(x => x.HrpId == SelectedItem.HrpId && x.HvsId == SelectedItem.HvsId), NavigationContext);
                    int index = -1;
                    if (existingItem != null)
                    {
                        index = this.IndexOf(existingItem);
                    }
                    // When a matching row is found, the new view model replaces it at the same
                    // index and the old one is cleaned up. If no matching row is found, the new
                    // view model still becomes SelectedItem without being added to the collection.
                    if (index >= 0)
                    {
                        existingItem.Cleanup();
                        this[index] = newItem;
                    }
                    SelectedItem = newItem;
                }
            }
        }
        #endregion

        /// <summary>
        /// With the command fields nulled, a later read of AddCommand or RemoveVesselCommand builds
        /// a fresh command through its lazy getter.
        /// </summary>
        public override void Cleanup()
        {
            _request = null;
            _addCommand = null;
            _removeVesselCommand = null;
            if(ContextMenu != null)
            {
                ContextMenu.Clear();
                ContextMenu = null;
            }
        }
    }
}
