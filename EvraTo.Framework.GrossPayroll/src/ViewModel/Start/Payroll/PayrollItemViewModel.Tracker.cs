/*
 * Builds the reports drop-down for the selected pay period and loads the payroll process tracker
 * for that period. CreateReportsAction adds five report entries only when a pay period with a
 * non-blank PayId is selected, and each entry's command opens a report summary filtered by that
 * PayId. GetTrackerDetails fetches tracker rows, keeps one wrapper per status, marks each Complete
 * or NotStarted, colours it through SetPayrollTrackerKPIColorCode and sorts the list. It then
 * passes the resulting status to SetStatus and SetVisibility. SetStatus turns a status into a
 * description, colour and short code and copies them onto the selected pay period item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Contracts.Custom.GrossPayroll;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Menu items
        private MenuItem CreateReportsAction()
        {
            // Root container handed back to the caller; it keeps no children when no report is
            // available, so the caller always gets an item and never null.
            var root_reportsAction = new MenuItem();

            var reports = new MenuItemDropDownButton("Reports", "ManifestGeometry")
            {
                DisplaySize = DisplaySize.Both
            };

            // Every report needs a pay period identifier, so with no selection or a blank PayId
            // the drop-down stays empty.
            if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId))
            {
                reports.Items.Add(new MenuItem("Duplicate Contract", "Duplicate Contract", "ReportGeometry", new RelayCommand(ShowDuplicateContract)));
                
                reports.Items.Add(new MenuItem("Duplicate Pay Items", "Duplicate Pay Items", "ReportGeometry", new RelayCommand(ShowDuplicatePayItems)));
                
                reports.Items.Add(new MenuItem("Rollover Balance Mismatch", "Rollover Balance Mismatch", "ReportGeometry", new RelayCommand(ShowRollOverBalanceMismatch)));
                
                reports.Items.Add(new MenuItem("Duplicate Seniority Bonus", "Duplicate Seniority Bonus", "ReportGeometry", new RelayCommand(ShowDuplicateSeniorityBonus)));
                
                reports.Items.Add(new MenuItem("Missing Travel Pay", "Missing Travel Pay", "ReportGeometry", new RelayCommand(ShowMissingTravelPay)));
            }

            // The Reports button is attached only when it has entries, so an empty drop-down never
            // appears.
            if (reports.Items != null && reports.Items.Any())
                root_reportsAction.Items.Add(reports);

            return root_reportsAction;
        }

        private void ShowDuplicateContract()
        {
            var parent = new Dictionary<string, object>
            {
                {"@sClientId", "" },
                {"@sVesselId", "" },
                {"@sFromDate", "" },
                {"@sToDate", "" },
                {"@sPayId", PayPeriodListSelectedItem.PayId }
            };

            VMService.ModuleNavigationService.Reports.NavigateToModuleSummary("PYAA00000005", parent, this.NavigationContext);
        }

        private void ShowDuplicatePayItems()
        {
            var parent = new Dictionary<string, object>
            {
                {"@sClientId", "" },
                {"@sVesselId", "" },
                {"@sFromDate", "" },
                {"@sToDate", "" },
                {"@sPayId", PayPeriodListSelectedItem.PayId }
            };

            // Same parameter set as ShowDuplicateContract, with a different report code.
            VMService.ModuleNavigationService.Reports.NavigateToModuleSummary("PYAA00000006", parent, this.NavigationContext);
        }

        private void ShowRollOverBalanceMismatch()
        {
            var parent = new Dictionary<string, object>
            {
                {"@sClientId", "" },
                {"@sVesselId", "" },
                {"@sFromDate", "" },
                {"@sToDate", "" },
                {"@sPayId", PayPeriodListSelectedItem.PayId }
            };

            VMService.ModuleNavigationService.Reports.NavigateToModuleSummary("PYAA00000007", parent, this.NavigationContext);
        }

        private void ShowDuplicateSeniorityBonus()
        {
            var parent = new Dictionary<string, object>
            {
                {"@sClientId", "" },
                {"@sVesselId", "" },
                {"@sFromDate", "" },
                {"@sToDate", "" },
                {"@sPayId", PayPeriodListSelectedItem.PayId }
            };

            VMService.ModuleNavigationService.Reports.NavigateToModuleSummary("PYAA00000008", parent, this.NavigationContext);
        }


        private void ShowMissingTravelPay()
        {
            var parent = new Dictionary<string, object>
            {
                {"@sClientId", "" },
                {"@sVesselId", "" },
                {"@sFromDate", "" },
                {"@sToDate", "" },
                {"@sPayId", PayPeriodListSelectedItem.PayId }
            };

            VMService.ModuleNavigationService.Reports.NavigateToModuleSummary("PYAA00000009", parent, this.NavigationContext);
        }

        #endregion

        /// <summary>
        /// Get payroll tracker details
        /// </summary>
        private async Task GetTrackerDetails(CancellationToken token)
        {
            // The seven statuses the tracker can show; CrewListUploaded is not among them. Their
            // key values in keyList are used only when the tracker is built without server rows.
            var payrollStatuses = EnumsHelper.GetEnumDataSource<PayrollStatus>().Where(x => x.Key == PayrollStatus.Operational || x.Key == PayrollStatus.SMBT || x.Key == PayrollStatus.Pre_Finalise ||
                                                            x.Key == PayrollStatus.Verified || x.Key == PayrollStatus.Post ||
                                                            x.Key == PayrollStatus.Closed || x.Key == PayrollStatus.SparesProvision);

            var keyList = payrollStatuses.Select(x => EnumsHelper.GetKeyValue(x.Key)).ToList();

            // Stays null when the request is cancelled, which sends control to the
            // InitiliseTrackerList branch below.
            List<PayrollTrackerDetail> payrollTrackerData = null;

            if (PayPeriodListSelectedItem != null)
            {
                // AddIsBusy is paired with RemoveIsBusy in finally, so the busy indicator is
                // released on success, cancellation or any other exception. Exceptions other than
                // cancellation still propagate after the indicator is released.
                AddIsBusy();

                try
                {
                    payrollTrackerData = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollTracker(PayPeriodListSelectedItem.PayId, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // Null covers both a cancelled request and a service that returned nothing; an
                // empty list is treated the same way.
                if (payrollTrackerData != null && payrollTrackerData.Any())
                {
                    var trackerList = new List<PayrollTrackerDetailWrapperViewModel>();

                    // Rows are grouped by PalIdStatus, and x.Last() below keeps the last row
                    // returned for each status. For example, three rows for one status produce one
                    // wrapper built from the third row.
                    var distinctList = payrollTrackerData.GroupBy(x => x.PalIdStatus).Distinct();

                    trackerList.AddRange(new SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel>(distinctList.Select(x => new PayrollTrackerDetailWrapperViewModel(x.Last(), NavigationContext))).ToList());

                    // IsCompleted alone decides between Complete and NotStarted; both branches set
                    // the same display name derived from the status key.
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


                    foreach (var item in trackerList)
                    {
                        // The key is turned back into the enum by name. Enum.Parse throws if the
                        // name returned by GetEnumItemFromKeyValue is not a PayrollStatus member.
                        var payrollStatus = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), item.PalIdStatus));
                        // Keys are unique after grouping, so the FirstOrDefault lookup inside the
                        // method finds this same item.
                        SetPayrollTrackerKPIColorCode(item.PalIdStatus, payrollStatus, ref trackerList);
                    }

                    // Set on the last wrapper in grouping order, before the SortOrderNumber sort
                    // below. The list cannot be empty here because payrollTrackerData had at least
                    // one row.
                    trackerList.Last().IsLastElement = true;

                    // A new collection replaces the old one on every load, so wrappers from a
                    // previously selected pay period are not kept.
                    PayrollProcessTrackerList = new SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel>();
                    PayrollProcessTrackerList.AddRange(trackerList.OrderBy(x => x.SortOrderNumber));

                    // The current status is the last completed stage in display order. With no
                    // stage complete there is none, and the status is left as it is.
                    var statusId = PayrollProcessTrackerList.ToList().Where(x => x.TrackerStatus == CustomTrackerStatus.Complete).LastOrDefault()?.PalIdStatus;

                    if (statusId != null)
                    {
                        // Stored in _status and then applied to both the header display and the
                        // visibility of controls that depend on status.
                        _status = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), statusId));

                        if (_status.HasValue)
                        {
                            SetStatus(_status);
                            SetVisibility(_status.Value);
                        }
                    }
                }
                else
                {
                    // With no rows from the service, the tracker is built from the seven status
                    // keys instead.
                    InitiliseTrackerList(keyList, payrollTrackerData);
                }
            }
            else
            {
                // With no pay period selected, the tracker is built from the keys with an empty
                // list and ResetList is called.
                InitiliseTrackerList(keyList, new List<PayrollTrackerDetail>());
                ResetList();
            }
        }

        /// <summary>
        /// Set Payroll Tracker Colour Code
        /// </summary>
        private void SetPayrollTrackerKPIColorCode(string key, PayrollStatus payrollStatus, ref List<PayrollTrackerDetailWrapperViewModel> trackerList)
        {
            // Verified shares the CrewListUploaded colour. Any status without a case here leaves
            // KPIStatus unchanged. The lookup assumes the key is present in trackerList; a missing
            // key would throw on the null result.
            switch (payrollStatus)
            {
                case PayrollStatus.Operational:
                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.Outstanding;
                    break;
                case PayrollStatus.SMBT:
                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.Pending;
                    break;
                case PayrollStatus.CrewListUploaded:
                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.CrewListUploaded;
                    break;
                case PayrollStatus.Verified:
                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.CrewListUploaded;
                    break;
                case PayrollStatus.Post:
                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.PostPayroll;
                    break;
                case PayrollStatus.Closed:
                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.Closed;
                    break;
                case PayrollStatus.Pre_Finalise:
                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.save;
                    break;
                case PayrollStatus.SparesProvision:
                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.SparesProvision;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A null status does nothing. For example, Verified and CrewListUploaded both give colour
        /// KPI.CrewListUploaded and short code "PP". A status outside the seven branches still
        /// updates StatusDescription but keeps the previous colour and short code.
        /// </summary>
        public void SetStatus(PayrollStatus? payrollStatus)
        {
            if (payrollStatus != null)
            {
                StatusDescription = EnumsHelper.GetDescription(payrollStatus.Value);

                if (payrollStatus.Value == PayrollStatus.Operational)
                {
                    StatusColour = KPI.Outstanding;
                    StatusShortCode = "OP";
                }
                else if (payrollStatus.Value == PayrollStatus.SMBT)
                {
                    StatusColour = KPI.Pending;
                    StatusShortCode = "SM";
                }
                else if (payrollStatus.Value == PayrollStatus.CrewListUploaded || payrollStatus.Value == PayrollStatus.Verified)
                {
                    StatusColour = KPI.CrewListUploaded;
                    StatusShortCode = "PP";
                }
                else if (payrollStatus.Value == PayrollStatus.Post)
                {
                    StatusColour = KPI.PostPayroll;
                    StatusShortCode = "PS";
                }
                else if (payrollStatus.Value == PayrollStatus.Closed)
                {
                    StatusColour = KPI.Closed;
                    StatusShortCode = "PC";
                }
                else if (payrollStatus.Value == PayrollStatus.Pre_Finalise)
                {
                    StatusColour = KPI.save;
                    StatusShortCode = "PG";
                }
                else if (payrollStatus.Value == PayrollStatus.SparesProvision)
                {
                    StatusColour = KPI.SparesProvision;
                    StatusShortCode = "PA";
                }

                // Copies the key, description, short code and colour onto the selected pay period,
                // so its list row shows the same status as the header.
                if (PayPeriodListSelectedItem != null)
                {
                    PayPeriodListSelectedItem.PalIdStatus = EnumsHelper.GetKeyValue(payrollStatus.Value);
                    PayPeriodListSelectedItem.StatusDescription = StatusDescription;
                    PayPeriodListSelectedItem.StatusShortCode = StatusShortCode; 
                    PayPeriodListSelectedItem.StatusColour = StatusColour;
                }
            }
        }
    }
}
