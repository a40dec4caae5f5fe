/*
 * Builds the payroll progress tracker for the selected pay period and keeps the view model's
 * status fields in step with it. GetTrackerDetails fetches tracker rows for the period and
 * collapses them to one entry per status. It marks each entry complete or not started, colours it
 * through SetPayrollTrackerKPIColorCode and publishes the entries ordered by SortOrderNumber; the
 * furthest completed stage then feeds SetStatus and SetVisibility. When the fetch returns no rows,
 * InitiliseTrackerList fills the tracker with placeholder stages instead. Two further methods
 * build action menus whose items depend on flags in ActionsVisibility.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.GrossPayroll;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region methods
        private async Task GetTrackerDetails(System.Threading.CancellationToken token)
        {
            // These seven stages are the placeholders used when no tracker rows exist; their key
            // values become keyList, which is only passed to InitiliseTrackerList.
            var payrollStatuses = EnumsHelper.GetEnumDataSource<PayrollStatus>().Where(x => x.Key == PayrollStatus.Created || x.Key == PayrollStatus.Submitted || x.Key == PayrollStatus.DeductionsGenerated || x.Key == PayrollStatus.ExchangeRateApplied || x.Key == PayrollStatus.PostedToAccount || x.Key == PayrollStatus.Confirmed || x.Key == PayrollStatus.Authorized);

            var keyList = payrollStatuses.Select(x => EnumsHelper.GetKeyValue(x.Key)).ToList();

            List<PayrollTrackerDetail> trackerDetails = null;

            // With no pay period selected there is nothing to query, so the tracker gets
            // placeholders only and ResetList is called.
            if (PayPeriodListSelectedItem != null)
            {
                // The busy count is raised before the call and lowered in finally, so a failed or
                // cancelled request still clears the busy state; a cancellation is swallowed and
                // leaves trackerDetails null.
                this.AddIsBusy();
                try
                {
                    trackerDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollTracker_MV(PayPeriodListSelectedItem.PayId
                        ,token);
                }
                catch (System.OperationCanceledException)
                {
                    // ignore
                }
                finally
                {
                    this.RemoveIsBusy();
                }
                // A cancelled call leaves trackerDetails null, which goes to InitiliseTrackerList
                // and does nothing there, so the previous tracker stays as it was; an empty list
                // instead gets placeholder stages.
                if (trackerDetails != null && trackerDetails.Any())
                {
                    // Each flag is set when any returned row carries that status key: Submitted,
                    // ExchangeRateApplied and Authorized respectively.
                    _isOnboardTxnApplicablrForPayroll = trackerDetails.Any(attr => attr.PalIdStatus.Equals(EnumsHelper.GetKeyValue(PayrollStatus.Submitted)));

                    _isPortageApplicableForPayroll = trackerDetails.Any(attr => attr.PalIdStatus.Equals(EnumsHelper.GetKeyValue(PayrollStatus.ExchangeRateApplied)));

                    _isPostToAccountApplicableForPayroll = trackerDetails.Any(attr => attr.PalIdStatus.Equals(EnumsHelper.GetKeyValue(PayrollStatus.Authorized)));

                    List<PayrollTrackerDetailWrapperViewModel> trackerList = new List<PayrollTrackerDetailWrapperViewModel>();

                    // Grouping by PalIdStatus gives one group per status key in order of first
                    // appearance, and each wrapper is built from the group's last row. For example
                    // rows A(Created), B(Submitted), C(Created) give two entries, built from C and
                    // then B.
                    var distinctList = trackerDetails.GroupBy(x => x.PalIdStatus).Distinct();

                    trackerList.AddRange(new SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel>(distinctList.Select(x => new PayrollTrackerDetailWrapperViewModel(x.Last(), NavigationContext))).ToList());

                    //Completed
                    trackerList.Where(x => x.IsCompleted).ToList().ForEach(x =>
                    {
                        // Both passes set the same display name from the status key; only
                        // TrackerStatus depends on IsCompleted.
                        x.DisplayStatus = EnumsHelper.GetEnumNameFromKeyValue(typeof(PayrollStatus), x.PalIdStatus);
                        x.TrackerStatus = CustomTrackerStatus.Complete;
                    });
                    //NotStarted
                    trackerList.Where(x => !x.IsCompleted).ToList().ForEach(x =>
                    {
                        x.DisplayStatus = EnumsHelper.GetEnumNameFromKeyValue(typeof(PayrollStatus), x.PalIdStatus);
                        x.TrackerStatus = CustomTrackerStatus.NotStarted;
                    });

                    foreach (var item in trackerList)
                    {
                        // The status key is turned back into a PayrollStatus member name and
                        // parsed, so each entry is coloured by its own status; a name that isn't a
                        // PayrollStatus member makes Enum.Parse throw.
                        PayrollStatus payrollStatus = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), item.PalIdStatus));
                        SetPayrollTrackerKPIColorCode(item.PalIdStatus, payrollStatus, ref trackerList);
                    }


                    // This flags the last entry in grouping order, before the SortOrderNumber
                    // ordering below is applied.
                    trackerList.Last().IsLastElement = true;

                    // A new collection is assigned rather than the old one being cleared, so
                    // entries from a previously viewed period do not carry over.
                    PayrollProcessTrackerList = new SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel>();

                    PayrollProcessTrackerList.AddRange(trackerList.OrderBy(x => x.SortOrderNumber));


                    // Each complete stage was ordered by SortOrderNumber just above, so taking the
                    // last one gives the furthest stage reached. With no stage complete there is
                    // none, and the status is left as it is.
                    var statusId = PayrollProcessTrackerList.ToList().Where(x => x.TrackerStatus == CustomTrackerStatus.Complete).LastOrDefault()?.PalIdStatus;

                    if (statusId != null)
                    {
                        // _status ends up as the furthest completed stage; SetStatus refreshes
                        // description, colour and short code from it and SetVisibility receives
                        // the same value.
                        _status = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), statusId));
                        if (_status.HasValue)
                        {
                            if (_status.HasValue)
                            {
                                SetStatus(_status);
                                SetVisibility(_status.Value);
                            }
                        }
                    }
                }
                else
                {
                    InitiliseTrackerList(keyList, trackerDetails);
                }
            }
            else
            {
                InitiliseTrackerList(keyList, new List<PayrollTrackerDetail>());
                ResetList();
            }
        }
        /// <summary>
        /// Finds the entry whose PalIdStatus equals key and sets its KPIStatus from the status.
        /// GrossEarningGenerated and DeductionsGenerated share the Processing colour, and any other
        /// status leaves KPIStatus untouched. GetTrackerDetails passes keys taken from the same
        /// list, so the lookup finds an entry there.
        /// </summary>
        private void SetPayrollTrackerKPIColorCode(string key, PayrollStatus payrollStatus, ref List<PayrollTrackerDetailWrapperViewModel> trackerList)
        {
            switch (payrollStatus)
            {
                case PayrollStatus.Created:
                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.Created;
                    break;
                case PayrollStatus.Submitted:
                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.Submitted;
                    break;
                case PayrollStatus.GrossEarningGenerated:
                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.Processing;
                    break;
                case PayrollStatus.DeductionsGenerated:
                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.Processing;
                    break;
                case PayrollStatus.ExchangeRateApplied:
                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.Currency_Exchange_rate;
                    break;
                case PayrollStatus.PostedToAccount:
                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.Posted_To_Account;
                    break;
                case PayrollStatus.Confirmed:
                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.Completed;
                    break;
                case PayrollStatus.Authorized:
                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.Authorised;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Maps a status to its description, KPI colour and short code. A null status changes
        /// nothing. A status with no branch below still gets a new description but keeps the
        /// previous colour and short code. For example Confirmed yields colour Completed and code
        /// PC.
        /// </summary>
        public void SetStatus(PayrollStatus? payrollStatus)
        {
            if (payrollStatus.HasValue)
            {
                this.StatusDescription = EnumsHelper.GetDescription(payrollStatus.Value);
                if (PayrollStatus.Created == payrollStatus.Value)
                {
                    this.StatusColour = KPI.Created;
                    this.StatusShortCode = "OP";
                }
                else if (PayrollStatus.Submitted == payrollStatus.Value)
                {
                    this.StatusColour = KPI.Submitted;
                    this.StatusShortCode = "SM";
                }


                else if (PayrollStatus.GrossEarningGenerated == payrollStatus.Value || PayrollStatus.DeductionsGenerated == payrollStatus.Value)
                {
                    this.StatusColour = KPI.Processing;
                    this.StatusShortCode = "PP";
                }

                else if (PayrollStatus.ExchangeRateApplied == payrollStatus.Value)
                {
                    this.StatusColour = KPI.Currency_Exchange_rate;
                    this.StatusShortCode = "PS";
                }

                else if (PayrollStatus.Confirmed == payrollStatus.Value)
                {
                    this.StatusColour = KPI.Completed;
                    this.StatusShortCode = "PC";
                }

                else if (PayrollStatus.PostedToAccount == payrollStatus.Value)
                {
                    this.StatusColour = KPI.Posted_To_Account;
                    this.StatusShortCode = "PG";
                }


                else if (PayrollStatus.Authorized == payrollStatus.Value)
                {
                    this.StatusColour = KPI.Authorised;
                    this.StatusShortCode = "PA";
                }

                // Copying all four values onto the selected pay period keeps that list row
                // consistent with the detail header.
                if (this.PayPeriodListSelectedItem != null)
                {
                    this.PayPeriodListSelectedItem.PalIdStatus = EnumsHelper.GetKeyValue(payrollStatus.Value);
                    this.PayPeriodListSelectedItem.StatusDescription = this.StatusDescription;
                    this.PayPeriodListSelectedItem.StatusShortCode = this.StatusShortCode;
                    this.PayPeriodListSelectedItem.StatusColour = this.StatusColour;
                }

            }
        }
        /// <summary>
        /// A null trackerDetails leaves PayrollProcessTrackerList untouched. Otherwise the list is
        /// rebuilt from the given rows followed by one NotStarted placeholder per key, each named
        /// after its PayrollStatus member, and the final entry is flagged as last. Unlike
        /// GetTrackerDetails, no ordering or KPI colours are applied here.
        /// </summary>
        private void InitiliseTrackerList(List<string> keyList, List<PayrollTrackerDetail> trackerDetails)
        {
            if (trackerDetails != null)
            {
                PayrollProcessTrackerList = new SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel>();
                List<PayrollTrackerDetailWrapperViewModel> trackerList = new SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel>(trackerDetails.Select(x => new PayrollTrackerDetailWrapperViewModel(x, NavigationContext))).ToList();

                foreach (var item in keyList)
                {
                    // Placeholders wrap an empty PayrollTrackerDetail, so only DisplayStatus and
                    // TrackerStatus carry meaning for them.
                    trackerList.Add(new PayrollTrackerDetailWrapperViewModel(new PayrollTrackerDetail(), NavigationContext)
                    {
                        DisplayStatus = EnumsHelper.GetEnumNameFromKeyValue(typeof(PayrollStatus), item),
                        TrackerStatus = CustomTrackerStatus.NotStarted
                    });
                }
                trackerList.Last().IsLastElement = true;
                PayrollProcessTrackerList.AddRange(trackerList);
            }
        }
        /// <summary>
        /// Returns the Open Payroll item only while ActionsVisibility allows it; otherwise the menu
        /// is an empty list rather than null.
        /// </summary>
        private List<MenuItem> GetPayrollActions()
        {
            var menu = new List<MenuItem>();
            if (ActionsVisibility.IsOpenPayrollVisible)
            {
                menu.Add(new MenuItem
                {
                    Command = this.NavigateOpenPayrollCommand,
                    DisplaySize = DisplaySize.Both,
                    Label = "Open Payroll",
                    Icon = "PlusGeometry"
                });
            }

            return menu;
        }
        /// <summary>
        /// Same pattern as GetPayrollActions: the Bulk Adjustment item is added only when its
        /// visibility flag is set, else an empty list is returned.
        /// </summary>
        private List<MenuItem> GetAddActions()
        {
            var menu = new List<MenuItem>();
            if (ActionsVisibility.IsBulkAddAdjustmentVisible)
            {
                menu.Add(new MenuItem
                {
                    Command = AddBulkAdjustmentCommand,
                    DisplaySize = DisplaySize.Both,
                    Label = "Bulk Adjustment",
                    Icon = "PlusGeometry"
                });
            }
            return menu;
        }
        #endregion
    }

}
