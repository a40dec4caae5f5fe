/*
 * Loads the pay periods for a chosen payroll year and tracks the selected period and its status in
 * shared fields (`_payPeriodListSelectedItem`, `_status`). It then refreshes the detail data for
 * that period: the process tracker, the crew include/exclude summary, the service validation count
 * and the earnings/deductions list. `OnPayRollYearSelectionChanged` builds `PayPeriodList` and
 * wires its selection event to `SetSelectedPayPeriod`, which applies the period's status and calls
 * `SearchData`. `SearchData` runs the three fetches together and then loads the earnings list.
 * `GetTrackerDetails` can write a newer status back to the selected period and calls `SearchData`
 * with `isInvokedFromTracker` set, which skips the fetches so the two do not call each other
 * endlessly. Each service call is wrapped in `AddIsBusy`/`RemoveIsBusy`, and a cancelled call
 * leaves its result null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Unity;
using Telerik.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_NS : DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// Clears the status and year values and releases the selected period from both the field
        /// and `PayPeriodList.SelectedItem`. The tracker list is cleaned up, but its reference is
        /// kept.
        /// </summary>
        void Reset()
        {
            StatusDescription = null;
            StatusShortCode = null;
            PayPeriodStartYear = null;
            PayPeriodEndYear = null;
            PayrollYear = null;
            if (_payPeriodListSelectedItem != null)
            {
                _payPeriodListSelectedItem.Cleanup();
                _payPeriodListSelectedItem = null;
            }
            if (_payrollProcessTrackerList != null)
            {
                _payrollProcessTrackerList.Cleanup();
            }
            if (PayPeriodList != null && PayPeriodList.SelectedItem != null)
            {
                PayPeriodList.SelectedItem.Cleanup();
                PayPeriodList.SelectedItem = null;
            }
        }

        private async Task OnPayRollYearSelectionChanged(DateTime? payrollYear)
        {
            // Periods are only queried when there is both a year and a client id. Otherwise the
            // period list is emptied and `SearchData` refreshes the panes with whatever period is
            // still held.
            if (payrollYear.HasValue && !string.IsNullOrEmpty(_clientId))
            {
                // If the call is cancelled, the exception is swallowed and `result` stays null.
                // That takes the "no periods" branch below, which clears the list and calls
                // `SearchData`.
                CancellationToken token = GetCurrentCancellationToken();
                List<PayrollPeriodHeader> result = null;
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollPeriodHeader(_clientId, payrollYear.Value.Year, token);
                }
                catch (System.OperationCanceledException ex)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Any())
                {
                    if (PayPeriodList != null && PayPeriodList.Any())
                    {
                        PayPeriodList.Clear();
                    }
                    // A fresh collection replaces the cleared one, so the selection handler must
                    // be attached to this new instance before any selection is set on it.
                    PayPeriodList = new SpecialisedObservableCollection<PayrollPeriodHeaderViewModel>(result.Select(x => new PayrollPeriodHeaderViewModel(x, NavigationContext, false)));
                    PayPeriodList.OnSelectedItemChanged += SetSelectedPayPeriod;

                    // A period id carried in by navigation picks the matching period, or null if
                    // none matches, and is then forgotten. Later year changes therefore fall back
                    // to selecting the first period.
                    if (!string.IsNullOrWhiteSpace(_navigatedPayId))
                    {
                        PayPeriodList.SelectedItem = PayPeriodList.Where(x => x.PayId == _navigatedPayId).FirstOrDefault();
                        _navigatedPayId = null;
                        _navigatedPeriodYear = null;
                    }
                    else
                    {
                        PayPeriodList.SelectedItem = PayPeriodList.FirstOrDefault();
                    }
                }
                else
                {
                    if (PayPeriodList != null)
                    {
                        PayPeriodList.Clear();
                    }
                    SearchData();
                }
            }
            else
            {
                if (PayPeriodList != null)
                {
                    PayPeriodList.Clear();
                }
                SearchData();
            }
        }

        /// <summary>
        /// Stores the chosen period. Its `PalIdStatus` is a key value that `EnumsHelper` maps to an
        /// enum item name, and `Enum.Parse` turns that name into a `PayrollStatus`; `Enum.Parse`
        /// throws if the name is not a member. Only a period with a status triggers `SetStatus`,
        /// `SetVisibility` and `SearchData`. Commands are re-evaluated in every case, including a
        /// null selection.
        /// </summary>
        private void SetSelectedPayPeriod(PayrollPeriodHeaderViewModel selectedPayPeriod)
        {
            _payPeriodListSelectedItem = selectedPayPeriod;
            if (_payPeriodListSelectedItem != null && _payPeriodListSelectedItem.PalIdStatus != null)
            {
                _status = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), _payPeriodListSelectedItem.PalIdStatus));
                if (_status.HasValue && _status.HasValue)
                {
                    SetStatus(_status.Value);
                    SetVisibility(_status.Value);
                    SearchData();
                }
            }
            RaiseCommandChanges();
        }
        private void OnSelectedCrewChanged(PayrollCrewSummaryResponseViewModel selectedCrew)
        {
            RaiseCommandChanges();
        }
        private void OnSelectedCrewsChanged()
        {

            RaiseCommandChanges();
        }
        /// <summary>
        /// The parameter is not used: searching needs only a payroll year and a selected period.
        /// `CanRefresh` applies the same test.
        /// </summary>
        private bool CanSearch(bool isInvokedFromTracker = false)
        {
            return PayrollYear.HasValue && _payPeriodListSelectedItem != null;
        }
        /// <summary>
        /// `async void`, so callers continue before the fetches finish, and everything after the
        /// await runs later. The open-payroll action's visibility comes from a security permission
        /// check on every call.
        /// </summary>
        public async void SearchData(bool isInvokedFromTracker = false)
        {
            ActionsVisibility.IsOpenPayrollVisible = CommonFunctions.GetSecurityAccessPermission("3021F74D-8C35-4F2C-9E7A-FF427E46997F");
            var token = GetCurrentCancellationToken();
            // Skipping the fetches when called from the tracker stops `GetTrackerDetails` from
            // calling itself again through this method. The earnings/deductions list is loaded
            // only after all three fetches have completed.
            if (!isInvokedFromTracker)
            {
                await Task.WhenAll(GetTrackerDetails(token), GetCrewIncludeExcludeSummary(token), GetServiceValidationCount());
                GetEarningDeductionList();
            }
            // True only when the stored status is `OPEN`. `IsMissingCrewNoteVisible` is raised
            // explicitly so bindings re-read it after the status change.
            IsOpenPayrollStatus = _status.HasValue && _status == PayrollStatus.OPEN;
            this.RaisePropertyChanged(() => IsMissingCrewNoteVisible);
            SetUpActions();
            RaiseCommandChanges();
        }

        private async Task CheckCrewListAccess(CancellationToken token)
        {
            // The menu is fetched at most once, since `_menus` is non-null afterwards. If the call
            // is cancelled, `_menus` keeps the empty list assigned beforehand, so no access is
            // granted and no retry happens.
            if (_menus == null)
            {
                _menus = new List<MenuDetail>();
                AddIsBusy();
                try
                {
                    _menus = await VMService.DataService.SSSharedAPI.GetUserMenu(token);
                }
                catch (System.OperationCanceledException ex)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Access is only ever switched on here, never back off.
                if (_menus.Any(x => x.MenuName == "Crew List"))
                {
                    HasCrewListAccess = true;
                }
            }
        }
        private bool CanRefresh()
        {
            return PayrollYear.HasValue && _payPeriodListSelectedItem != null;
        }
        public void Refresh()
        {
            SearchData();
        }
        /// <summary>
        /// The summary is requested only with a selected period and `_tempobj` vessel details. The
        /// request is built from the period's `PayId` and its start and end dates.
        /// </summary>
        private async Task GetCrewIncludeExcludeSummary(CancellationToken token)
        {
            IncludeExcludeCrewSummaryDetail result = null;
            if (_payPeriodListSelectedItem != null && _tempobj != null && _tempobj.VesselDetails != null)
            {
                PayrollCrewCountRequest countRequest = new PayrollCrewCountRequest { PayId = _payPeriodListSelectedItem.PayId, PeriodStartDate = _payPeriodListSelectedItem.PayPeriodStartDate, PeriodEndDate = _payPeriodListSelectedItem.PayPeriodEndDate };
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludeCrewSummary_NS(countRequest, token);
                }
                catch (System.OperationCanceledException ex)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // The previous summary is cleaned up only inside this branch. On every path the
                // property is then replaced: with the fetched data, or with an empty summary when
                // `result` is null (no period, no vessel details or a cancelled call).
                if (IncludeExcludeCrewSummary != null)
                {
                    IncludeExcludeCrewSummary.Cleanup();
                    IncludeExcludeCrewSummary = null;
                }
            }
            IncludeExcludeCrewSummary = result != null ? new IncludeExcludeCrewSummaryDetailViewModel(result, NavigationContext, false) : new IncludeExcludeCrewSummaryDetailViewModel(NavigationContext);
        }
        /// <summary>
        /// Uses its own `GetCurrentCancellationToken` call rather than the token `SearchData`
        /// holds. If there is no result, `ServiceValidationCount` keeps its previous value.
        /// </summary>
        private async Task GetServiceValidationCount()
        {
            if (_payPeriodListSelectedItem != null && _tempobj != null && _tempobj.VesselDetails != null)
            {
                ServiceValidationCountResponse result = null;
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetServiceValidationErrorCount(new ServiceValidationRequest { PayId = _payPeriodListSelectedItem.PayId }, GetCurrentCancellationToken());
                }
                catch (System.OperationCanceledException ex)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (result != null)
                {
                    ServiceValidationCount = result.CrewValidationCount;
                }
            }
        }
        /// <summary>
        /// Rebuilds the add, main and log action sets after notifying that `ContextMenuActions`
        /// changed, so they reflect the status and visibility set just before.
        /// </summary>
        private void SetUpActions()
        {
            RaisePropertyChanged(() => ContextMenuActions);
            AddActions = GetAddActions();
            Actions = GetActions();
            LogActions = GetLogActions();
        }
        /// <summary>
        /// Returns an empty `MenuItem`, not null, when there is no earnings/deductions list.
        /// Otherwise it holds one small-icon "Export To Excel" entry bound to that list's export
        /// command.
        /// </summary>
        private MenuItem CreateExportToExcelAction()
        {
            MenuItem ExportActions = new MenuItem();
            var actions = new List<MenuItem>();
            if (EarningDeductionList != null)
            {
                actions.Add(new MenuItem("Export To Excel", "Export To Excel", "ExcelExportGeometry", EarningDeductionList.ExportToExcelCommand) { DisplaySize = DisplaySize.SmallIconMenu });
            }
            if (actions.Any())
            {
                ExportActions.Items.AddRange(actions);
            }
            return ExportActions;
        }
        private MenuItem CreateExportToExcelPayRollProcessedAction()
        {
            MenuItem ExportActions = new MenuItem();
            var actions = new List<MenuItem>();
            if (EarningDeductionList != null)
            {
                actions.Add(new MenuItem("Export To Excel", "Export To Excel", "ExcelExportGeometry", EarningDeductionList.ExportToExcelCommand) { DisplaySize = DisplaySize.SmallIconMenu });
            }
            if (actions.Any())
            {
                ExportActions.Items.AddRange(actions);
            }
            return ExportActions;
        }
        private async Task GetTrackerDetails(CancellationToken token)
        {

            // The key values of `OPEN`, `NAVIGATIONAWAY` and `CLOSED` are used only to seed a
            // placeholder tracker when no tracker rows come back.
            IEnumerable<KeyValuePair<PayrollStatus, string>> payrollStatuses = EnumsHelper.GetEnumDataSource<PayrollStatus>()
                .Where(x => x.Key == PayrollStatus.OPEN || x.Key == PayrollStatus.NAVIGATIONAWAY || x.Key == PayrollStatus.CLOSED);

            List<string> keyList = payrollStatuses.Select(x => EnumsHelper.GetKeyValue(x.Key)).ToList();
            List<PayrollTrackerDetail> result = null;
            if (_payPeriodListSelectedItem != null)
            {
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollTracker_MV(_payPeriodListSelectedItem.PayId, token);
                }
                catch (System.OperationCanceledException ex)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (result != null && result.Any())
                {
                    List<PayrollTrackerDetailWrapperViewModel> trackerList = new List<PayrollTrackerDetailWrapperViewModel>();
                    // Rows are grouped by `PalIdStatus`, and one wrapper is built from the last
                    // row of each group. For example, two rows with the same status collapse into
                    // one wrapper holding the later row.
                    var distinctList = result.GroupBy(x => x.PalIdStatus).Distinct();
                    trackerList.AddRange(new SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel>(distinctList.Select(x => new PayrollTrackerDetailWrapperViewModel(x.Last(), NavigationContext))).ToList());
                    // Completed steps show as `Complete` and the rest as `NotStarted`. Both take
                    // their display name from the status key.
                    trackerList.Where(x => x.IsCompleted).ToList().ForEach(x =>
                    {
                        x.DisplayStatus = EnumsHelper.GetEnumNameFromKeyValue(typeof(PayrollStatus), x.PalIdStatus);
                        x.TrackerStatus = CustomTrackerStatus.Complete;
                    });
                    trackerList.Where(x => !x.IsCompleted).ToList().ForEach(x =>
                    {
                        x.DisplayStatus = EnumsHelper.GetEnumNameFromKeyValue(typeof(PayrollStatus), x.PalIdStatus);
                        x.TrackerStatus = CustomTrackerStatus.NotStarted;
                    });
                    // Each item's KPI colour is set against the whole list, which is passed by
                    // reference.
                    foreach (var item in trackerList)
                    {
                        PayrollStatus payrollStatus = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), item.PalIdStatus));
                        SetPayrollTrackerKPIColorCode(item.PalIdStatus, payrollStatus, ref trackerList);
                    }
                    // The flag goes on the last wrapper in grouping order, before the sort by
                    // `SortOrderNumber` below.
                    trackerList.Last().IsLastElement = true;
                    //Sort
                    PayrollProcessTrackerList = new SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel>();
                    PayrollProcessTrackerList.AddRange(trackerList.OrderBy(x => x.SortOrderNumber));
                    // The newest completed step in display order becomes the period's status. With
                    // no row Complete there is none, and the period keeps its status.
                    string statusId = PayrollProcessTrackerList.ToList().Where(x => x.TrackerStatus == CustomTrackerStatus.Complete).LastOrDefault()?.PalIdStatus;
                    // If the tracker's latest completed status matches the period's, only the
                    // flags and actions are refreshed, with no refetch. Otherwise the new key is
                    // written onto the period, which is reselected and gets its status and
                    // visibility applied. Example: a period holding the `OPEN` key whose tracker
                    // shows `CLOSED` as the latest completed step is switched to the `CLOSED` key.
                    if (statusId != null && _payPeriodListSelectedItem != null)
                    {
                        if (string.Equals(statusId, _payPeriodListSelectedItem.PalIdStatus))
                        {
                            SearchData(isInvokedFromTracker: true);
                        }
                        else
                        {
                            _payPeriodListSelectedItem.PalIdStatus = statusId;
                            if (PayPeriodList != null)
                            {
                                PayPeriodList.SelectedItem = _payPeriodListSelectedItem;
                                PayrollStatus payrollStatus = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), statusId));
                                SetStatus(payrollStatus);
                                SetVisibility(payrollStatus);
                            }
                        }
                    }
                }
                else
                {
                    // No rows, including after a cancelled call where `result` is null, leaves a
                    // placeholder tracker built from the three seed statuses.
                    InitiliseTrackerList(keyList, result);
                }
            }
            else
            {
                // Without a selected period, the tracker is seeded from an empty row list and the
                // other lists are reset.
                InitiliseTrackerList(keyList, new List<PayrollTrackerDetail>());
                ResetList();
            }
        }
    }
}
