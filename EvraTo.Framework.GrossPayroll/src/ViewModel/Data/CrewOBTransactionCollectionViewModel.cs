/*
 * Loads onboard payroll transactions for a selected menu item, month and status, and turns them
 * into grid rows with a per-row set of amount columns. SetRefreshParameters stores the filter, and
 * Refresh only calls the service once a menu and a non-default month are set. A successful fetch
 * flows through SetTransactionsList, which splits each transaction by currency, and then
 * SetDynamicColumnsList, which builds the shared column layout. Refresh then wraps each record and
 * gives every row its own copy of the layout, with amounts filled in by GetAmount. Cleanup drops
 * the filter and cached data, so Refresh fetches nothing until SetRefreshParameters is called
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Each item wraps one per-currency transaction record and carries its own Columns collection,
    /// so amounts can differ per row while the headers stay the same.
    /// </summary>
    public class CrewOBTransactionCollectionViewModel : SpecialisedObservableCollection<OnboardTransactionDetailsViewModelWrapper>
    {
        #region Member Variables

        /// <summary>
        /// These three filter values are written only by SetRefreshParameters and read by Refresh
        /// when it calls the service.
        /// </summary>
        private PayrollMenuHierarchyItem _selectedMenu;

        private DateTime? _selectedMonth;

        private PayrollOBTransactionStatus? _selectedTransactionStatus;

        /// <summary>
        /// Holds the processed per-currency records that Refresh wraps into rows. It is created
        /// once and appended to, and only Cleanup clears it.
        /// </summary>
        private List<OnboardTransactionDetails> _transactionDetails;

        /// <summary>
        /// Raw column headers from the last fetch, kept so GetAmount can tell which detail columns
        /// belong to the Earnings or Deductions group.
        /// </summary>
        private List<OBColumnHeader> _columns;

        /// <summary>
        /// The column layout that each row's Columns is copied from. Per-row amounts live on the
        /// copies, not here.
        /// </summary>
        private SpecialisedObservableCollection<DeductionGenericColumn> _dynamicColumnList;

        /// <summary>
        /// Set to true after the first successful load. Nothing in this class sets it back to
        /// false.
        /// </summary>
        private bool _isColumnLoaded;

        #endregion Member Variables

        #region Properties

        #region DynamicColumnList
        public SpecialisedObservableCollection<DeductionGenericColumn> DynamicColumnList
        {
            get { return _dynamicColumnList; }
            set { Set(() => DynamicColumnList, ref _dynamicColumnList, value); }
        }
        #endregion DynamicColumnList

        #region IsColumnLoaded
        public bool IsColumnLoaded
        {
            get { return _isColumnLoaded; }
            set
            {
                Set(() => IsColumnLoaded, ref _isColumnLoaded, value);
            }
        }

        #endregion IsColumnLoaded

        #endregion Properties

        #region Constructor

        public CrewOBTransactionCollectionViewModel(INavigationContext navigationContext) :
                                    base(navigationContext)
        {
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// The fetch and the row building happen only when a menu and a real month are set.
        /// base.Refresh runs whether or not the fetch happened.
        /// </summary>
        public override async void Refresh()
        {
            // A month equal to default(DateTime) counts as unset, so no service call is made for
            // it.
            if (_selectedMenu != null &&
                _selectedMonth.HasValue && _selectedMonth.HasValue && !DateTime.Equals(_selectedMonth.Value, default(DateTime)))
            {
                CrewOnboardTransactionDetails transactionDetails = null;
                try
                {
                    // The busy marker is added before the await and removed in finally, so it is
                    // balanced even when the call is cancelled or throws.
                    AddIsBusy();

                    // A cancelled request is swallowed and leaves transactionDetails null, which
                    // skips all row building below.
                    transactionDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetOnboardTransactionsList(_selectedMenu, _selectedMonth.Value, _selectedTransactionStatus, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { /*do nothing*/ }
                finally
                {
                    RemoveIsBusy();
                }

                if(transactionDetails != null)
                {
                    // Records must be processed before the layout is built, because AddRange reads
                    // _transactionDetails and the column loop reads DynamicColumnList.
                    SetTransactionsList(transactionDetails.OnboardTransactionDetails);

                    SetDynamicColumnsList(transactionDetails.OBColumnHeaders);

                    // One wrapper is created for each processed record, so a crew member with two
                    // currencies gets two rows.
                    AddRange(_transactionDetails.Select(x => new OnboardTransactionDetailsViewModelWrapper(x, NavigationContext, false)));
                    // A new column set is built for every row, with Identifier set to the row's
                    // CrewId and Amount worked out from that row's own ColumnDetail. Only the
                    // group, header, template, footer style and amount are copied from the layout.
                    this.ToList().ForEach(x =>
                    {
                        x.Columns = new SpecialisedObservableCollection<DeductionGenericColumn>(DynamicColumnList.Select(z => new DeductionGenericColumn(NavigationContext)
                        {
                            Identifier = x.CrewId,
                            HeaderGroupName = z.HeaderGroupName,
                            HeaderGroupText = !String.IsNullOrWhiteSpace(z.HeaderGroupText) ? z.HeaderGroupText.ToUpper() : null,
                            Header = z.Header,
                            ContentTemplate = z.ContentTemplate,
                            FooterStyle = z.FooterStyle,
                            Amount = GetAmount(z, x)
                        }).ToList());
                    });

                    IsColumnLoaded = true;
                }
            }

            base.Refresh();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The result depends only on whether the collection holds any item. The status switch has
        /// no branch that changes it.
        /// </summary>
        private bool CheckForLocalFiltering(PayrollOBTransactionStatus? selectedTransactionStatus)
        {
            if (_transactionDetails != null && _transactionDetails.Any())
            {
                switch (selectedTransactionStatus)
                {
                    case PayrollOBTransactionStatus.ToBeSaved:
                        { break; }
                    case PayrollOBTransactionStatus.SavedToPayroll:
                        { break; }
                    default:
                        break;
                }
            }
            return this.Any();
        }

        /// <summary>
        /// Splits each incoming transaction into one record per distinct currency found in its
        /// column details. A transaction with no currency-bearing columns gives a single record
        /// with a null currency. A null or empty input adds nothing.
        /// </summary>
        private void SetTransactionsList(List<OnboardTransactionDetails> transactionDetails)
        {
            if (_transactionDetails == null)
            {
                _transactionDetails = new List<OnboardTransactionDetails>();
            }

            if (transactionDetails != null && transactionDetails.Any())
            {
                // Example: columns A (USD), B (EUR) and C (no currency) give two records. The USD
                // record holds A and C, and the EUR record holds B and C.
                transactionDetails.ForEach(transaction =>
                {
                    if (transaction.ColumnDetail != null && transaction.ColumnDetail.Any(column => !String.IsNullOrWhiteSpace(column.Currency)))
                    {
                        // Distinct uses ordinal string equality, so currency codes that differ
                        // only in letter case become separate records.
                        var currencyCodes = transaction.ColumnDetail.Where(column => !String.IsNullOrWhiteSpace(column.Currency)).Select(column => column.Currency).Distinct().ToList();

                        if (currencyCodes != null && currencyCodes.Any())
                        {
                           currencyCodes.ForEach(currency =>
                                _transactionDetails.Add(GetProcessedTransactionRecord(transaction, currency))
                           );
                        }
                    }
                    else
                    {
                        _transactionDetails.Add(GetProcessedTransactionRecord(transaction));
                    }
                });
            }
        }

        /// <summary>
        /// A column stays when it has no currency or when its currency equals the given one. With a
        /// null currency, only the currency-less columns remain. Crew, rank, vessel and pay fields
        /// are copied unchanged.
        /// </summary>
        private OnboardTransactionDetails GetProcessedTransactionRecord(OnboardTransactionDetails transaction, string currency = null)
        {
            var updatedColumnDetails = transaction.ColumnDetail
                                            .Where(column => (String.IsNullOrWhiteSpace(column.Currency) || (!String.IsNullOrWhiteSpace(currency) && String.Equals(column.Currency, currency))))
                                            .ToList();

            // ImportedToPayroll is true when every kept column is imported, and also when no
            // columns are kept, since All is true on an empty list. OnboardDays, TravelDays and
            // OverTimeHrs take StaticInputValue from the first column whose HeaderId matches the
            // pay-scale key, or 0 when none matches.
            var updatedTransaction = new OnboardTransactionDetails()
            {
                CrewId = transaction.CrewId,
                CrewPCN = transaction.CrewPCN,
                SetId = transaction.SetId,
                FirstName = transaction.FirstName,
                MiddleName = transaction.MiddleName,
                Surname = transaction.Surname,
                SignOffDate = transaction.SignOffDate,
                SignOnDate = transaction.SignOnDate,
                RnkId = transaction.RnkId,
                RankDescription = transaction.RankDescription,
                RankShortCode = transaction.RankShortCode,
                RankSequenceNumber = transaction.RankSequenceNumber,
                DepartmentName = transaction.DepartmentName,
                DepartmentShortCode = transaction.DepartmentShortCode,
                SasId = transaction.SasId,
                RollOverBalance = transaction.RollOverBalance,
                VesselName = transaction.VesselName,
                ColumnDetail = updatedColumnDetails,

                Currency = currency,
                PayId = transaction.PayId,
                VesselId = transaction.VesselId,
                ClientId = transaction.ClientId,
                ImportedToPayroll = updatedColumnDetails.All(column => column.ImportedToPayroll),

                OnboardDays = updatedColumnDetails.Any(column => String.Equals(column.HeaderId, EnumsHelper.GetKeyValue<PayScaleItems>(PayScaleItems.ONBOARDDAYS))) ?
                    updatedColumnDetails.FirstOrDefault(column => String.Equals(column.HeaderId, EnumsHelper.GetKeyValue<PayScaleItems>(PayScaleItems.ONBOARDDAYS))).StaticInputValue : 0,

                TravelDays = updatedColumnDetails.Any(column => String.Equals(column.HeaderId, EnumsHelper.GetKeyValue<PayScaleItems>(PayScaleItems.TRAVELDAYS))) ?
                    updatedColumnDetails.FirstOrDefault(column => String.Equals(column.HeaderId, EnumsHelper.GetKeyValue<PayScaleItems>(PayScaleItems.TRAVELDAYS))).StaticInputValue : 0,

                OverTimeHrs = updatedColumnDetails.Any(column => String.Equals(column.HeaderId, EnumsHelper.GetKeyValue<PayScaleItems>(PayScaleItems.OVERTIMEHOURS))) ?
                    updatedColumnDetails.FirstOrDefault(column => String.Equals(column.HeaderId, EnumsHelper.GetKeyValue<PayScaleItems>(PayScaleItems.OVERTIMEHOURS))).StaticInputValue : 0,
            };

            return updatedTransaction;
        }

        /// <summary>
        /// Builds the layout in a fixed order: Earnings columns, Total Earnings, Deductions
        /// columns, Total Deduction. The two total columns are added even when no group columns
        /// exist.
        /// </summary>
        private void SetDynamicColumnsList(List<OBColumnHeader> dynamicColumns)
        {
            // A null input is stored as an empty list, so GetAmount can query _columns without a
            // null check.
            _columns = dynamicColumns ?? new List<OBColumnHeader>();

            DynamicColumnList = new SpecialisedObservableCollection<DeductionGenericColumn>();
            // Group names are matched case-sensitively, so headers in any other group get no
            // column. HeaderName is uppercased here and must not be null.
            if (dynamicColumns != null && dynamicColumns.Any(x => String.Equals(x.GroupName, "Earnings")))
            {
                foreach (var item in dynamicColumns.Where(x => String.Equals(x.GroupName, "Earnings")))
                {
                    DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
                    {
                        HeaderId = item.HeaderId,
                        HeaderGroupName = !String.IsNullOrWhiteSpace(item.GroupName) ? item.GroupName.ToUpper() : null,
                        HeaderGroupText = !String.IsNullOrWhiteSpace(item.GroupName) ? item.GroupName.ToUpper() : null,
                        Header = item.HeaderName.ToUpper(),
                        ContentTemplate = "AmountCellTemplate",
                        HeaderStyle = "DynamicColumnHeaderStyle",
                        CellStyle = "GridViewCellZeroPaddingStylePayRoll",
                        MaxWidth = 100,
                        MinWidth = 90
                    });
                }
            }
            // The total column uses the read-only cell style, unlike the editable-style columns
            // above it. Its HeaderId is the literal that GetAmount checks for.
            DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
            {
                HeaderId = "Total Earnings",
                HeaderGroupName = "Earnings".ToUpper(),
                HeaderGroupText = "Earnings".ToUpper(),
                Header = "Total Earnings".ToUpper(),
                ContentTemplate = "AmountCellTemplate",
                HeaderStyle = "DynamicColumnHeaderStyle",
                CellStyle = "GridViewCellReadOnlyCustomStyle",
                MaxWidth = 100,
                MinWidth = 90
            });

            // Deductions columns come after the Total Earnings column, so the grid shows the
            // earnings block before the deductions block.
            if (dynamicColumns != null && dynamicColumns.Any(x => String.Equals(x.GroupName, "Deductions")))
            {
                foreach (var item in dynamicColumns.Where(x => String.Equals(x.GroupName, "Deductions")))
                {
                    DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
                    {
                        HeaderId = item.HeaderId,
                        HeaderGroupName = !String.IsNullOrWhiteSpace(item.GroupName) ? item.GroupName.ToUpper() : null,
                        HeaderGroupText = !String.IsNullOrWhiteSpace(item.GroupName) ? item.GroupName.ToUpper() : null,
                        Header = item.HeaderName.ToUpper(),
                        ContentTemplate = "AmountCellTemplate",
                        HeaderStyle = "DynamicColumnHeaderStyle",
                        CellStyle = "GridViewCellZeroPaddingStylePayRoll",
                        MaxWidth = 100,
                        MinWidth = 90
                    });
                }
            }
            DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
            {
                HeaderId = "Total Deduction",
                HeaderGroupName = "Deductions".ToUpper(),
                HeaderGroupText = "Deductions".ToUpper(),
                Header = "Total Deduction".ToUpper(),
                ContentTemplate = "AmountCellTemplate",
                HeaderStyle = "DynamicColumnHeaderStyle",
                CellStyle = "GridViewCellReadOnlyCustomStyle",
                MaxWidth = 100,
                MinWidth = 90
            });
        }

        /// <summary>
        /// Returns null when the header, the row, the row's entity or its ColumnDetail is missing,
        /// or when HeaderId is blank.
        /// </summary>
        private decimal? GetAmount(DeductionGenericColumn header, OnboardTransactionDetailsViewModelWrapper item)
        {
            if (header != null && !string.IsNullOrWhiteSpace(header.HeaderId) && item != null && item.Entity != null && item.Entity.ColumnDetail != null && DynamicColumnList != null)
            {
                // Total Earnings sums the row's detail amounts whose HeaderId belongs to an
                // Earnings header in _columns, and treats a null amount as 0. Example: BASIC 1000
                // plus an overtime amount of null gives 1000.
                if (string.Equals(header.HeaderId, "Total Earnings"))
                {
                    return item.Entity.ColumnDetail.Where(x => _columns.Where(y => string.Equals(y.GroupName, "Earnings") && !string.Equals(y.HeaderId, header.HeaderId)).Any(y => string.Equals(y.HeaderId, x.HeaderId))).Sum(z => z.Amount ?? 0);
                }
                else if (string.Equals(header.HeaderId, "Total Deduction"))
                {
                    return item.Entity.ColumnDetail.Where(x => _columns.Where(y => string.Equals(y.GroupName, "Deductions") && !string.Equals(y.HeaderId, header.HeaderId)).Any(y => string.Equals(y.HeaderId, x.HeaderId))).Sum(z => z.Amount ?? 0);
                }
                else if (string.Equals(header.HeaderId, "Total Balance"))
                {
                    // Total Balance adds the Earnings sum and the Deductions sum together. No sign
                    // is flipped here.
                    return item.Entity.ColumnDetail.Where(x => _columns.Where(y => string.Equals(y.GroupName, "Earnings") && !string.Equals(y.HeaderId, header.HeaderId)).Any(y => string.Equals(y.HeaderId, x.HeaderId))).Sum(z => z.Amount ?? 0) +
                           item.Entity.ColumnDetail.Where(x => _columns.Where(y => string.Equals(y.GroupName, "Deductions") && !string.Equals(y.HeaderId, header.HeaderId)).Any(y => string.Equals(y.HeaderId, x.HeaderId))).Sum(z => z.Amount ?? 0);
                }
                else
                {
                    // A column the row has no detail for returns null, which is different from 0.
                    // Matching details are summed, and null amounts are skipped.
                    return item.Entity.ColumnDetail.Any(y => string.Equals(y.HeaderId, header.HeaderId)) ? item.Entity.ColumnDetail.Where(y => string.Equals(y.HeaderId, header.HeaderId)).Sum(z => z.Amount) : null;
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Refresh reads these values. The menu and the month must be set for it to fetch.
        /// </summary>
        public void SetRefreshParameters(PayrollMenuHierarchyItem selectedMenu,
                                    DateTime? selectedMonth,
                                    PayrollOBTransactionStatus? selectedTransactionStatus)
        {
            _selectedMenu = selectedMenu;
            _selectedMonth = selectedMonth;
            _selectedTransactionStatus = selectedTransactionStatus;
        }


        /// <summary>
        /// Resets the filter, so a later Refresh makes no service call. It clears the cached
        /// records and headers, and cleans up the layout collection before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedMenu != null)
            {
                _selectedMenu = null;
            }

            if (_selectedMonth != null)
            {
                _selectedMonth = null;
            }

            if (_selectedTransactionStatus != null)
            {
                _selectedTransactionStatus = null;
            }

            if (_transactionDetails != null)
            {
                _transactionDetails.Clear();
                _transactionDetails = null;
            }
            if (_columns != null)
            {
                _columns.Clear();
                _columns = null;
            }
            if (DynamicColumnList != null)
            {
                DynamicColumnList.Cleanup();
                DynamicColumnList = null;
            }

            base.Cleanup();
        }
    }
}
