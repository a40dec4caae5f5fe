/*
 * Shows one vessel's earnings, deductions, expenses and contributions for a pay period, plus a
 * vessel header, and can jump to that vessel. RefreshAsync takes the navigation parameter, keeps
 * the vessel id, currency and pay period, then runs two loads at once: one fetches the period's
 * transaction rows and sorts them into four bindable lists by pay attribute, the other fetches the
 * header. The vessel command only acts after a refresh has stored a vessel id. In the designer the
 * constructor fills every property with sample rows instead, and Cleanup tears down the header and
 * lists.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.GrossPayroll.Messages;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Vessel;
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    /// <summary>
    /// Bound to a view through the public properties; the constructor does no loading at run time,
    /// so the view stays empty until the navigation framework calls RefreshAsync with a suitable
    /// parameter.
    /// </summary>
    public class VesselEarnDeductSummaryNavigationViewModel_MV : BaseNavigationViewModel
    {
        #region  Private Variables

        /// <summary>
        /// Set only by a RefreshAsync call that passes validation and read only by NavigateVessel,
        /// so it keeps the last valid vessel even when a later refresh is rejected.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Each of the four lists is replaced as a whole, never edited in place, and stays null
        /// until design mode or a refresh supplies at least one matching row.
        /// </summary>
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _earningsDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _deductionsDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _expenseDetailsList;
        private SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> _contributionDetailsList;
        private VesselPreviewViewModel _vesselHeaderDetail;

        /// <summary>
        /// Both display strings are copied from the refresh parameter as given; no formatting or
        /// validation is applied here.
        /// </summary>
        private string _vesselCurrency;
        private string _payPeriod;

        #endregion

        #region Public Properties
        /// <summary>
        /// MVVM Light's Set stores the value and raises PropertyChanged only when it differs from
        /// the current one, so assigning the same collection again notifies nothing.
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> EarningDetailsList
        {
            get
            {
                return _earningsDetailsList;
            }
            set
            {
                Set(() => EarningDetailsList, ref _earningsDetailsList, value);
            }
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> DeductionsDetailsList
        {
            get
            {
                return _deductionsDetailsList;
            }
            set
            {
                Set(() => DeductionsDetailsList, ref _deductionsDetailsList, value);
            }
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ExpenseDetailsList
        {
            get
            {
                return _expenseDetailsList;
            }
            set
            {
                Set(() => ExpenseDetailsList, ref _expenseDetailsList, value);
            }
        }

        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> ContributionDetailsList
        {
            get
            {
                return _contributionDetailsList;
            }
            set
            {
                Set(() => ContributionDetailsList, ref _contributionDetailsList, value);
            }
        }

        public VesselPreviewViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public string VesselCurrency
        {
            get
            {
                return _vesselCurrency;
            }
            set
            {
                Set(() => VesselCurrency, ref _vesselCurrency, value);
            }
        }

        public string PayPeriod
        {
            get
            {
                return _payPeriod;
            }
            set
            {
                Set(() => PayPeriod, ref _payPeriod, value);
            }
        }
        #endregion

        #region Public RelayCommands
        private RelayCommand _navigateVesselCommand;
        /// <summary>
        /// Created lazily on first read and reused after that; no can-execute predicate is given,
        /// so the command is always enabled and the guard lives in NavigateVessel.
        /// </summary>
        public RelayCommand NavigateVesselCommand
        {
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Passes the same text as both base title arguments and no icon.
        /// </summary>
        public VesselEarnDeductSummaryNavigationViewModel_MV() : base("Earn/Deduct Summary", "Earn/Deduct Summary", (BaseIconViewModel)null)
        {
            // Only true inside the XAML designer; at run time every property is left null here.
            if (IsInDesignMode)
            {
                // Must run before the sample view models are built, because each one is handed
                // NavigationContext.
                HookContext(NavigationContext.DesignContext());

                VesselHeaderDetail = new VesselPreviewViewModel(new VesselPreview
                {
                    Name = "Champion Prince"
                }, NavigationContext);

                VesselCurrency = "GBP";
                PayPeriod = "01 May 2019 - 31 May 2019";

                EarningDetailsList = GetEarningDetailsList();
                DeductionsDetailsList = GetDeductionsDetailsList();
                ExpenseDetailsList = GetExpenseDetailsList();
                ContributionDetailsList = GetContributionsDetailsList();
            }
        }
        #endregion

        #region Public Override Methods

        /// <summary>
        /// A parameter of another type, or one missing either id, makes this return without
        /// touching the current state, so the previous vessel's data stays on screen.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            var refreshParameter = parameter as GrossPayrollNavParameter;
            // Only the two ids are checked; Currency and PayPeriod may still be null or blank and
            // are shown as they come.
            if (refreshParameter != null && !string.IsNullOrWhiteSpace(refreshParameter.PayPeriodId) && !string.IsNullOrWhiteSpace(refreshParameter.VesselId))
            {
                _vesselId = refreshParameter.VesselId;
                VesselCurrency = refreshParameter.Currency;
                PayPeriod = refreshParameter.PayPeriod;

                // One token is shared by both loads, so a single cancellation stops the summary
                // and the header fetch together.
                var token = CreateCurrentCancelationToken();
                // The two loads run at the same time and each keeps its own busy count; if either
                // throws something other than a cancellation, the exception comes out of this
                // await after both have finished.
                await Task.WhenAll(
                    GetEarningDeductionSummary(refreshParameter,token),
                    GetVesselHeaderDetail(refreshParameter.VesselId, token));
            }
        }
        #endregion

        #region Private Command Actions
        /// <summary>
        /// Does nothing until a valid refresh has set _vesselId.
        /// </summary>
        private void NavigateVessel()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }
        #endregion

        #region Update UI methods

        /// <summary>
        /// The service call receives only PayPeriodId, not the vessel id; the results are split
        /// into the four lists below.
        /// </summary>
        private async Task GetEarningDeductionSummary(GrossPayrollNavParameter refreshParameter, CancellationToken token)
        {
            List<PayrollCrewTransactionDetail> result = null;

            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy count drops again when
            // the call succeeds, is cancelled or throws.
            AddIsBusy();
            try
            {
                // A cancellation is swallowed and leaves result null, which skips all list updates
                // below.
                result = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetVesEarningDeductionSummary(refreshParameter.PayPeriodId, token);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result leaves all four lists as they were from any earlier refresh.
            if (result != null && result.Any())
            {
                // Earnings take rows whose attribute equals either the START_EXT or the
                // HOLD_CANCEL key. Each key is read and int.Parse'd again for every row checked,
                // and a key that is not numeric throws FormatException. Example: rows with
                // attributes START_EXT, DEDUCTION, DEDUCTION produce one earning and two
                // deductions, while the expense and contribution lists keep their old values.
                if (result.Any(x => 
                x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.START_EXT)) 
                || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.HOLD_CANCEL)))
                    )
                {
                    // A list is replaced only when at least one row matches; rows whose attribute
                    // matches none of the five keys used here are dropped from every list.
                    EarningDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(
                                              NavigationContext,
                                              result.Where(x => 
                                              x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.START_EXT)) 
                                              || x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.HOLD_CANCEL)))
                                                          .Select(y => new PayrollCrewTransactionDetailViewModel(y, NavigationContext)));
                }

                // Rows with the ADDITIONAL_BONUS attribute go to ExpenseDetailsList, not to the
                // earnings list.
                if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.ADDITIONAL_BONUS))))
                {
                    ExpenseDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(
                                              NavigationContext,
                                              result.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.ADDITIONAL_BONUS)))
                                                          .Select(y => new PayrollCrewTransactionDetailViewModel(y, NavigationContext)));
                }

                // DEDUCTION rows fill DeductionsDetailsList.
                if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.DEDUCTION))))
                {
                    DeductionsDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(
                                              NavigationContext,
                                              result.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.DEDUCTION)))
                                                          .Select(y => new PayrollCrewTransactionDetailViewModel(y, NavigationContext)));
                }

                // RETENTION rows fill ContributionDetailsList.
                if (result.Any(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.RETENTION))))
                {
                    ContributionDetailsList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>(
                                              NavigationContext,
                                              result.Where(x => x.PayScaleItemPayAttribute == int.Parse(EnumsHelper.GetKeyValue(CrewTransactionType.RETENTION)))
                                                          .Select(y => new PayrollCrewTransactionDetailViewModel(y, NavigationContext)));
                }
            }
        }

        /// <summary>
        /// Unlike the summary lists, the header is always replaced: with the fetched vessel, or
        /// with an empty view model when the fetch returns null or is cancelled, so bindings always
        /// get an object after a refresh.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId, CancellationToken token)
        {
            VesselPreview vesselDetail = null;

            AddIsBusy();
            try
            {
                vesselDetail = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(vesselId, token);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselDetail != null)
            {
                VesselHeaderDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
            }
            else
            {
                VesselHeaderDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }
        #endregion

        #region Sample data
        /// <summary>
        /// Used only by the design-mode constructor. Each row wraps a blank
        /// PayrollCrewTransactionDetail and sets TransactionName and Cost through the view model's
        /// setters, and the collection is built without NavigationContext, unlike the lists filled
        /// at run time.
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> GetEarningDetailsList()
        {
            var tempList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>();
            tempList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext)
            {
                TransactionName = "Basic Pay",
                Cost = 1300
            });
            tempList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext)
            {
                TransactionName = "Admin Laundry",
                Cost = 500
            });
            tempList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext)
            {
                TransactionName = "Hold Cleaning",
                Cost = 500
            });
            tempList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext)
            {
                TransactionName = "Trade Allowance",
                Cost = 1000
            });
            tempList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext)
            {
                TransactionName = "Travel Pay",
                Cost = 500
            });
            tempList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext)
            {
                TransactionName = "Hold Cancel",
                Cost = 500
            });
            tempList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext)
            {
                TransactionName = "Overtime Rate",
                Cost = 200
            });
            tempList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext)
            {
                TransactionName = "Additional Bonus",
                Cost = 1500
            });

            return tempList;
        }

        /// <summary>
        /// Design-time deduction rows, built the same way as the earning samples.
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> GetDeductionsDetailsList()
        {
            var tempList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>();
            tempList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext)
            {
                TransactionName = "SlopChest",
                Cost = 1200
            });
            tempList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext)
            {
                TransactionName = "Mail/Comms",
                Cost = 600
            });
            tempList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext)
            {
                TransactionName = "Cash Advance",
                Cost = 550
            });
            tempList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext)
            {
                TransactionName = "Canteen",
                Cost = 1000
            });
            tempList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext)
            {
                TransactionName = "Office Advance",
                Cost = 500
            });
            tempList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext)
            {
                TransactionName = "Bank Change",
                Cost = 500
            });

            return tempList;
        }

        /// <summary>
        /// A single design-time expense row.
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> GetExpenseDetailsList()
        {
            var tempList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>();
            tempList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext)
            {
                TransactionName = "Hotel Booking",
                Cost = 18000
            });

            return tempList;
        }

        /// <summary>
        /// A single design-time contribution row.
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel> GetContributionsDetailsList()
        {
            var tempList = new SpecialisedObservableCollection<PayrollCrewTransactionDetailViewModel>();
            tempList.Add(new PayrollCrewTransactionDetailViewModel(new PayrollCrewTransactionDetail(), NavigationContext)
            {
                TransactionName = "Provident Fund",
                Cost = 11100
            });

            return tempList;
        }

        #endregion

        /// <summary>
        /// Each non-null child is cleaned up and then set to null through its property, which
        /// raises a change notification so bound views let go of it; the base cleanup runs last,
        /// after all children.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (EarningDetailsList != null)
            {
                EarningDetailsList.Cleanup();
                EarningDetailsList = null;
            }
            if (DeductionsDetailsList != null)
            {
                DeductionsDetailsList.Cleanup();
                DeductionsDetailsList = null;
            }
            if (ExpenseDetailsList != null)
            {
                ExpenseDetailsList.Cleanup();
                ExpenseDetailsList = null;
            }
            if (ContributionDetailsList != null)
            {
                ContributionDetailsList.Cleanup();
                ContributionDetailsList = null;
            }            
            base.Cleanup();
        }
    }
}
