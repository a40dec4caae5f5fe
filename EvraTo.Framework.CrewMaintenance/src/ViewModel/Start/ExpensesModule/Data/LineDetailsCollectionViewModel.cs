/*
 * Drives a scrolling grid of crew expense line items for a set of expense header ids. The
 * constructor starts the currency, category and activity, reason colour and user loads without
 * awaiting them, and GetItems reads those lists as it builds each row. GetItems also adds each
 * row's payout-limit flag, header fields, reason colour and crew name. Category and activity
 * filters rebuild the grid from the rows already loaded. Row checkbox callbacks maintain
 * _selectedLineItems and re-evaluate the seven relay commands, whose CanExecute rules combine the
 * checked rows' status ids with two permission flags. Validate, approve, and the reject or
 * correction dialog callback broadcast the distinct header ids through Messenger, keyed by the
 * navigation context id.
 */
#region Pre-compiler Directives

#region Using Directives
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Model.CrewNotifications;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Common.Module.ViewModel.Data;
#endregion

#endregion

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data
{
    /// <summary>
    /// Specifies the <see cref="LineDetailsCollectionViewModel" />
    /// </summary>
    public class LineDetailsCollectionViewModel : BaseScrollCollection<ExpenseDetailsViewModel>
    {
        #region Fields
        /// <summary>
        /// Backing field for the USD payout limit. While it is null, GetItems flags no row as
        /// exceeding the limit, whatever its amount.
        /// </summary>
        private int? _crewExpenseMaximumUSDPayout;
        /// <summary>
        /// USD conversions of the non-USD lines from the last unfiltered load. GetItems matches
        /// entries back to lines by currency and amount, not by line id, so two lines with the same
        /// currency and amount resolve to the same entry.
        /// </summary>
        private List<AmountConversionDetail> _convertedValues;
        #region Validation Commands
        /// <summary>
        /// The status lists below are used only when the admin modification permission is off. With
        /// it on, the CanExecute methods use per-command exclusion lists instead. Correction
        /// required is allowed only from AwaitingOfficialApproval.
        /// </summary>
        private static readonly List<int> _validStatusForCorrectionRequired = new List<int>() { (int)EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseStatusEnum.AwaitingOfficialApproval };
        /// <summary>
        /// Reject without the admin permission requires every checked row to be
        /// AwaitingOfficialApproval, VesselRejected or AccountantPendingForReview.
        /// </summary>
        private static readonly List<int> _validStatusForReject = new List<int>() { (int)EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseStatusEnum.AwaitingOfficialApproval, (int)EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseStatusEnum.VesselRejected, (int)EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseStatusEnum.AccountantPendingForReview };
        /// <summary>
        /// Approve uses the same three statuses as reject. CanApproveLineItems also requires
        /// IsPaymentMethod.
        /// </summary>
        private static readonly List<int> _validStatusForApprove = new List<int>() { (int)EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseStatusEnum.AwaitingOfficialApproval, (int)EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseStatusEnum.VesselRejected, (int)EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseStatusEnum.AccountantPendingForReview };
        /// <summary>
        /// Validate without the admin permission accepts only AwaitingOfficialApproval and
        /// VesselRejected. A row already pending accountant review cannot be validated again.
        /// </summary>
        private static readonly List<int> _validStatusForValidate = new List<int>() { (int)EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseStatusEnum.AwaitingOfficialApproval, (int)EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseStatusEnum.VesselRejected };
        /// <summary>
        /// Row editability when the after-validate permission is off. GetItems picks between this
        /// list and the override list below.
        /// </summary>
        private static readonly List<int> _validStatusForEditExpenseLineDetails = new List<int>() { (int)EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseStatusEnum.AwaitingOfficialApproval, (int)EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseStatusEnum.VesselRejected };
        /// <summary>
        /// Row editability when the after-validate permission is on. It adds
        /// AccountantPendingForReview and ApprovedForPayment to the two base statuses, so rows stay
        /// editable after validation and approval.
        /// </summary>
        private static readonly List<int> _validOverrideEditStatus = new List<int>() { (int)EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseStatusEnum.AwaitingOfficialApproval, (int)EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseStatusEnum.VesselRejected, (int)EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseStatusEnum.AccountantPendingForReview, (int)EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseStatusEnum.ApprovedForPayment };
        #endregion
        /// <summary>
        /// Preferred currency attributes, matched to currency lookups by AttributeName against
        /// Identifier. They are placed first in ExpenseCurList.
        /// </summary>
        private List<TableAttribute> _preferredList;
        /// <summary>
        /// Every row that GetItems has built, accumulated across pages. The category and activity
        /// filters select from this list. Only ClearItemsOnHeaderChange empties it.
        /// </summary>
        private List<ExpenseDetailsViewModel> _tempDetailList;

        #region Entity Properties
        /// <summary>
        /// Colour code category keys sent to the colour code service. The same strings split the
        /// combined response into the reject and correction lists.
        /// </summary>
        private const string ColorCodeCategoryForExpenseRejectReason = "ExpenseRejectReason";
        private const string ColorCodeCategoryForExpenseCorrectionReason = "ExpenseCorrReason";
        /// <summary>
        /// Both reason colour lists stay null until GetExpensesReasonColorCodeDetailsAsync assigns
        /// them. GetItems reads them only for VesselRejected rows with a correction id and
        /// AccountantRejected rows with a rejection id.
        /// </summary>
        private List<CrewStatusColorDetail> _rejectReasonColorCodeDetails;
        private List<CrewStatusColorDetail> _correctionReasonColorCodeDetails;
        /// <summary>
        /// Checked rows, in the order they were checked, maintained by SelectedCheckBoxChanged. The
        /// action methods (validate, approve, reject, correction) send this list. The CanExecute
        /// methods instead scan each row's IsCheckBoxSelected.
        /// </summary>
        private List<ExpenseDetailsViewModel> _selectedLineItems;
        /// <summary>
        /// Defines the _listItems
        /// </summary>
        public List<ExpenseDetailsViewModel> _listItems;
        /// <summary>
        /// Defines the SelectedLineItem
        /// </summary>
        public ExpenseDetailsViewModel SelectedLineItem;
        /// <summary>
        /// Defines the _onLineDetailsCheckboxStateChanged
        /// </summary>
        private Action _onLineDetailsCheckboxStateChanged;
        #endregion

        /// <summary>
        /// Command backing fields are created lazily by their properties. RaiseCommandChanges skips
        /// any that are still null. Cleanup nulls them all.
        /// </summary>
        private RelayCommand _validateCommand;
        private RelayCommand _approveCommand;
        private RelayCommand _rejectCommand;
        private RelayCommand _correctionRequiredCommand;
        private RelayCommand _viewLogsCommand;
        private RelayCommand _exportCommand;
        private RelayCommand _splitCommand;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="LineDetailsCollectionViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The <see cref="INavigationContext"/></param>
        /// <param name="onLineDetailsCheckboxStateChanged">The <see cref="Action"/></param>
        public LineDetailsCollectionViewModel(INavigationContext navigationContext, Action onLineDetailsCheckboxStateChanged)
            : base(navigationContext, false)
        {
            // Neither task is awaited. Both keep running after the constructor returns and fill
            // _user, ExpenseCurList, the category and activity lists and the reason colour lists
            // later.
            var getUserDetailsTask = GetUserDetails();
            var getExpenseCatTask = GetExpenseDataAsync();
            // Runs synchronously, so AccountingCompanyTypesList is already filled before any row
            // is built.
            GetAccountingCompanyType();
            _selectedLineItems = new List<ExpenseDetailsViewModel>();
            AutoPage = true;
            _tempDetailList = new List<ExpenseDetailsViewModel>();
            _listItems = new List<ExpenseDetailsViewModel>();
            // Export enablement depends on whether the grid has rows, so it is re-evaluated after
            // each refresh. Cleanup removes this handler.
            OnRefreshComplete += OnExpenseLinesDetailsRefreshComplete;
            // Both permission flags are read once here and stay fixed for the life of this
            // instance. The first switches the CanExecute checks from allowed-status lists to
            // exclusion lists. The second chooses which list decides row editability.
            _isAdminToAllowModificationControlAssigned = VMService.ModuleService.GetSecurityKey("CrewMaintenance", "7D3D46B0-B969-4258-B1AA-F585780B9159").Permission;
            _isAllowModificationAfterValidate = VMService.ModuleService.GetSecurityKey("CrewMaintenance", "03167825-93BF-4165-B314-B5606BB83AA1").Permission;
            // Invoked after every checkbox change, once the commands have been re-evaluated, so
            // the owner can react to the new checked set.
            _onLineDetailsCheckboxStateChanged = onLineDetailsCheckboxStateChanged;
        }
        #endregion

        #region Base Overrides

        /// <summary>
        /// The GetItems
        /// </summary>
        /// <param name="request">The <see cref="PagedRequest"/></param>
        /// <param name="token">The <see cref="CancellationToken"/></param>
        /// <returns>The <see cref="Task{ScrollResult{List{ExpenseDetailsViewModel}}}"/></returns>
        protected override async Task<ScrollResult<List<ExpenseDetailsViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Stays null when there are no header ids or the fetch is cancelled. Either case falls
            // through to the empty result at the end.
            PagedResponse<List<ExpenseDetail>> crewExpensesLines = null;

            // GetItems has two modes. Unfiltered, it fetches from the service and builds rows.
            // Filtered, it returns _listItems, which the category or activity filter has just
            // filled.
            if (!IsListFiltered)
            {
                Reset();

                #region Fetch Crew _expense Lines by ID's

                AddIsBusy();
                try
                {
                    if (RequestHeaderIds != null)
                    {
                        // The caller's page size is replaced, so one request returns up to 1000
                        // lines for all requested headers.
                        request.PageSize = 1000;
                        crewExpensesLines = await VMService.DataService.CrewExpensesService.GetExpenseDetailsPaged(request, RequestHeaderIds, token);
                        // Start :: To Calculate Total Amount Converted Into USD
                        if (crewExpensesLines != null && crewExpensesLines.Result.Any())
                        {
                            // Conversion happens only when lines came back. An empty fetch leaves
                            // the previous _convertedValues in place.
                            _convertedValues = await GetTotlaValueConvertedIntoUSD(crewExpensesLines.Result.ToList());
                        }
                        // End
                    }
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                #endregion

                // ExpenseHeaderItems must be set as well. Without it, lines that did arrive still
                // produce the empty result.
                if (crewExpensesLines != null && crewExpensesLines.Result != null && crewExpensesLines.Result.Any() && ExpenseHeaderItems != null)
                {
                    // The reason and remarks columns show when any line is AccountantRejected or
                    // VesselRejected and also carries a non-zero rejection or correction id. For
                    // example, a VesselRejected line with CorrectionId 3 turns them on, but a
                    // VesselRejected line with neither id does not. CreateWorkbook and AddDataRows
                    // read the same flag.
                    IsRemarksColumnVisisble = crewExpensesLines.Result.Any(x => (x.RejectionId.GetValueOrDefault() != 0 || x.CorrectionId.GetValueOrDefault() != 0) && (x.StatusId == (int)CrewExpenseStatusEnum.AccountantRejected || x.StatusId == (int)CrewExpenseStatusEnum.VesselRejected));
                    var expenserHeaderLines = new List<ExpenseDetailsViewModel>();

                    foreach (var item in crewExpensesLines.Result)
                    {
                        // A line whose header id has no match in ExpenseHeaderItems still becomes
                        // a row, but without vessel, crew or payment method data.
                        var headerData = ExpenseHeaderItems.FirstOrDefault(y => y.HeaderId == item.ExpenseHeaderId);
                        // Lookups are matched by id (currency by identifier) and are null when the
                        // list is not loaded yet or has no match. The two callbacks connect the
                        // row's checkbox and its currency and date changes back to this
                        // collection.
                        var data = new ExpenseDetailsViewModel(item, NavigationContext, false)
                        {
                            LineCategoryListSelectedItem = ExpensesCategoryList.FirstOrDefault(y => y.Id == item.CategoryId),
                            LineActivityListSelectedItem = ExpensesActivityList.FirstOrDefault(y => y.Id == item.ActivityId),
                            CurListSelectedItem = ExpenseCurList.FirstOrDefault(y => y.Identifier == item.Currency),
                            SelectedCheckBoxChange = SelectedCheckBoxChanged,
                            SelectedCurrencyExpenseDateChanged = OnSelectedCurrencyExpenseDateChanged
                        };

                        // A null or zero status never allows editing. For example,
                        // ApprovedForPayment is editable only with the after-validate permission,
                        // and VesselRejected is editable either way.
                        data.CanEditExpenseLineDetails =
                                item.StatusId != null && item.StatusId != 0 &&
                                ((!_isAllowModificationAfterValidate && _validStatusForEditExpenseLineDetails.Contains(item.StatusId.Value)) ||
                                 (_isAllowModificationAfterValidate && _validOverrideEditStatus.Contains(item.StatusId.Value)));

                        // Rows not AccountantRejected are flagged when a limit is set and either
                        // the first conversion with the same currency and amount reaches the
                        // limit, or the line is in USD and its value is above the limit. With a
                        // limit of 500, a USD 500 line is not flagged (strict test), but a line
                        // converting to exactly 500.00 is (inclusive test).
                        data.IsTotalPayOutExeceeded = !(item.StatusId == (int)CrewExpenseStatusEnum.AccountantRejected) && CrewExpenseMaximumUSDPayout != null &&
                            ((_convertedValues != null && _convertedValues.Any(x => x.FromCurrency == item.Currency && x.FromCurrencyAmount == item.Value)
                            && _convertedValues.Where(x => x.FromCurrency == item.Currency && x.FromCurrencyAmount == item.Value).First().ToCurrencyAmount >= CrewExpenseMaximumUSDPayout.Value)
                            || (item.Currency == "USD" && item.Value > CrewExpenseMaximumUSDPayout.Value));

                        // Every row receives the limit and the shared conversion list.
                        // AccountantRejected rows get null instead, matching their exclusion from
                        // the flag above.
                        data.CrewExpenseMaximumUSDPayout = CrewExpenseMaximumUSDPayout;
                        data.ConvertedValues = item.StatusId != (int)CrewExpenseStatusEnum.AccountantRejected ? _convertedValues : null;

                        // Header fields are copied onto the row so the grid and the export can
                        // show them per line.
                        if (headerData != null)
                        {
                            data.VesselName = headerData.VesName;
                            data.VesselId = headerData.VesId;
                            data.CoyId = headerData.CoyId;
                            data.CrewName = headerData.CrewName;
                            data.CrewId = headerData.CrewId;
                            data.CrewNationality = headerData.CrewNationality;
                            data.CrewMobisationCell = headerData.CrewMobisationCell;
                            data.IsHeaderPaymentMethodSelected = headerData.IsHeaderPaymentMethodSelected;
                        }

                        #region Reason Color code

                        // VesselRejected rows take their colour from the correction list by
                        // CorrectionId, and AccountantRejected rows from the reject list by
                        // RejectionId. ColorCodeType is converted with ToInt for the comparison,
                        // and blank types are skipped. Other statuses keep no colour.
                        CrewStatusColorDetail colorCodeDetails = null;
                        if ((CrewExpenseStatusEnum)item.StatusId.GetValueOrDefault() == CrewExpenseStatusEnum.VesselRejected && item.CorrectionId.HasValue)
                            colorCodeDetails = _correctionReasonColorCodeDetails.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.ColorCodeType) && EvraTo.Framework.Common.Extensions.ExtensionMethods.ToInt(x.ColorCodeType) == item.CorrectionId.Value);
                        if ((CrewExpenseStatusEnum)item.StatusId.GetValueOrDefault() == CrewExpenseStatusEnum.AccountantRejected && item.RejectionId.HasValue)
                            colorCodeDetails = _rejectReasonColorCodeDetails.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.ColorCodeType) && EvraTo.Framework.Common.Extensions.ExtensionMethods.ToInt(x.ColorCodeType) == item.RejectionId.Value);
                        // With no matching colour entry, ReasonColorCode and ReasonShortCode stay
                        // unset.
                        if (colorCodeDetails != null)
                        {
                            data.ReasonColorCode = colorCodeDetails.BackgroundColor;
                            data.ReasonShortCode = colorCodeDetails.ColorCodeDescription;
                        }

                        #endregion

                        // The selection is set only when the stored type, as a string, is a valid
                        // enum id and is also present in AccountingCompanyTypesList. The First
                        // call below uses the predicate that Any just matched.
                        if (item.CompanyAccountingType != null
                               && EnumsHelper.HasValidEnumById<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseAccountingCompanyTypeShortCode>(item.CompanyAccountingType.Value.ToString())
                               && AccountingCompanyTypesList != null
                               && AccountingCompanyTypesList.Any(x => string.Equals(x.Identifier, item.CompanyAccountingType.Value.ToString())))
                        {
                            data.AccountingCompanyTypeSelectedItem = AccountingCompanyTypesList
                                .First(x => string.Equals(x.Identifier, item.CompanyAccountingType.Value.ToString()));
                        }

                        // Both calls come after every field above is assigned. SaveLineDetails
                        // later sends only rows whose IsDirty is set.
                        data.SetIsInitialised(true);
                        data.SetStartMarkDirty();
                        expenserHeaderLines.Add(data);
                    }

                    // Start :: Fetching Crew Personal Details based on Crew IDs
                    var crewPersonalDetails = await GetCrewPersonalDetailsAsync(expenserHeaderLines
                        .Where(x => !string.IsNullOrWhiteSpace(x.CrewId))
                        .Select(x => x.CrewId).Distinct().ToList(), token);

                    // Crew names come from one call for the distinct non-blank crew ids and are
                    // matched back by CrewId. A null or empty response leaves the names unset.
                    if (crewPersonalDetails != null && crewPersonalDetails.Any())
                    {
                        foreach (var expenseDetail in expenserHeaderLines)
                        {
                            var crewDetail = crewPersonalDetails.Where(x => x.CrewId == expenseDetail.CrewId).FirstOrDefault();
                            if (crewDetail != null)
                            {
                                expenseDetail.ForeName = crewDetail.ForeName;
                                expenseDetail.SurName = crewDetail.SurName;
                                RaisePropertyChanged(() => expenseDetail.CrewFullName);
                            }
                        }
                    }
                    // End
                    _tempDetailList.AddRange(expenserHeaderLines);
                    // _tempDetailList has just received these rows, so the filters see every page
                    // loaded so far. The result carries the server's paging numbers unchanged.
                    return new ScrollResult<List<ExpenseDetailsViewModel>>(expenserHeaderLines, crewExpensesLines.TotalPages, crewExpensesLines.TotalRecords, crewExpensesLines.PageSize, crewExpensesLines.PageNumber);
                }
            }
            else
            {
                // Filtered mode reports one page holding every filtered row. For example, 7
                // matches give 1 page, 7 records, page size 7 and page 1.
                return new ScrollResult<List<ExpenseDetailsViewModel>>(_listItems, 1, _listItems.Count, _listItems.Count, 1);
            }
            // Reached when the unfiltered fetch has no header ids, returns no lines, is cancelled,
            // or ExpenseHeaderItems is null.
            return ScrollResult<List<ExpenseDetailsViewModel>>.EmptyResult();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The OnSelectedItemChanged
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // Start :: To automatically enable selected item's check box.
            if (SelectedLineItem != null)
            {
                //To uncheck previously checked But not unchecked item's inside chekced items directly
                if (_selectedLineItems != null && _selectedLineItems.Any(x => x == SelectedLineItem && x.IsCheckBoxSelected == SelectedLineItem.IsCheckBoxSelected))
                {
                    // x is the same row as SelectedLineItem, so the state comparison always holds.
                    // The test amounts to the previous row being in _selectedLineItems, and if it
                    // is, its checkbox is cleared before the new row is taken.
                    SelectedLineItem.IsCheckBoxSelected = false;
                }
            }
            // A null SelectedItem leaves SelectedLineItem pointing at the previous row, which may
            // have just been unchecked above.
            if (SelectedItem != null)
            {
                // A plain row selection also checks the row, so clicking a row makes it part of
                // the checked set.
                SelectedLineItem = SelectedItem;
                SelectedLineItem.IsCheckBoxSelected = true;
            }

            // End
            if (OnSelectedItemChangedRequested != null)
            {
                // The owner is told about the new selection, which may be null, before the base
                // class handles the change.
                OnSelectedItemChangedRequested(SelectedItem);
            }

            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// The GetExpensesCurList
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/></param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task GetExpensesCurList(CancellationToken cancellationToken)
        {
            // A non-null list lets the filtering below run even if the fetch is cancelled before
            // _preferredList is reassigned.
            if (_preferredList == null)
            {
                _preferredList = new List<TableAttribute>();
            }
            var localCurrencyList = new List<Lookup>();
            AddIsBusy();
            try
            {
                // Both calls share one try block, so cancelling the first also skips the second,
                // and localCurrencyList stays empty.
                _preferredList = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("CrewExpensePreferredCurrency", cancellationToken);
                localCurrencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // The result lists preferred currencies in service order, then the remaining
            // currencies sorted by identifier. For example, preferred [USD, EUR] and all [AUD,
            // EUR, GBP, USD] give USD, EUR, AUD, GBP.
            var unpreferredCurrenrylist = localCurrencyList.Where(x => !_preferredList.Any(y => y.AttributeName == x.Identifier)).OrderBy(x => x.Identifier).ToList();
            // An existing list is refilled in place, so the reference stays the same. Only the
            // first load assigns a new list through the setter.
            if (ExpenseCurList == null)
            {
                ExpenseCurList = new List<Lookup>();
            }
            else
            {
                ExpenseCurList.Clear();
            }
            // Preferred entries are rebuilt as lookups from the attribute name and description
            // rather than taken from localCurrencyList.
            ExpenseCurList.AddRange(_preferredList.Select(x => new Lookup() { Description = x.AttributeDescription, Identifier = x.AttributeName }));
            ExpenseCurList.AddRange(unpreferredCurrenrylist);
        }

        /// <summary>
        /// The RaiseCommandChanges
        /// </summary>
        public void RaiseCommandChanges()
        {
            // Commands not yet requested through their properties are skipped. CanExecute also
            // depends on IsPaymentMethod, RequestHeaderIds and RequestHeaderStatusIds, whose
            // setters do not call this method.
            if (_validateCommand != null)
            {
                _validateCommand.RaiseCanExecuteChanged();
            }
            if (_approveCommand != null)
            {
                _approveCommand.RaiseCanExecuteChanged();
            }
            if (_correctionRequiredCommand != null)
            {
                _correctionRequiredCommand.RaiseCanExecuteChanged();
            }
            if (_viewLogsCommand != null)
            {
                _viewLogsCommand.RaiseCanExecuteChanged();
            }
            if (_rejectCommand != null)
            {
                _rejectCommand.RaiseCanExecuteChanged();
            }
            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }
            if (_splitCommand != null)
            {
                _splitCommand.RaiseCanExecuteChanged();
            }
        }

        #region Get Crew Details

        /// <summary>
        /// The GetCrewPersonalDetailsAsync
        /// </summary>
        /// <param name="crewIds">The <see cref="List{string}"/></param>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/></param>
        /// <returns>The <see cref="Task{List{CrewPersonalDetailsResponse}}"/></returns>
        private async Task<List<CrewPersonalDetailsResponse>> GetCrewPersonalDetailsAsync(List<string> crewIds, CancellationToken cancellationToken)
        {
            // Returns null for an empty id list or a cancelled call. The request asks for
            // cancelled crew as well.
            List<CrewPersonalDetailsResponse> response = null;
            if (crewIds != null && crewIds.Any())
            {
                try
                {
                    response = await VMService.DataService.CrewAPI.GetCrewPersonalDetails(new CrewPersonalDetailsRequest { CrewIDs = crewIds, FetchCancelledCrew = true }, cancellationToken);
                }
                catch (OperationCanceledException) { }
            }
            return response;
        }

        #endregion

        #region Populate Expense Grid

        /// <summary>
        /// The GetExpenseDataAsync
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        private async Task GetExpenseDataAsync()
        {
            // A default CancellationToken can never be cancelled, so these three loads run to
            // completion even if the view goes away.
            var cancellationToken = new CancellationToken();
            // The three loads run concurrently. Each one adds and removes its own busy count.
            await Task.WhenAll(
                GetExpensesCurList(cancellationToken),
                GetExpensesCategoryList(cancellationToken),
                GetExpensesReasonColorCodeDetailsAsync(cancellationToken));
        }

        /// <summary>
        /// The GetExpensesReasonColorCodeDetailsAsync
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/></param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task GetExpensesReasonColorCodeDetailsAsync(CancellationToken cancellationToken)
        {
            // Loads at most once per instance. Only the reject list is checked because both lists
            // are assigned together below.
            if (_rejectReasonColorCodeDetails != null) return;

            AddIsBusy();
            try
            {
                ICrewingServiceCoreAPI crewingService = VMService.DataService.CrewingDataserviceAPI;
                // A null response becomes an empty list, so both lists end up empty rather than
                // null. A cancelled call leaves them null.
                var tempList = await crewingService.GetCrewStatusColorCodes
                    (new List<string> { ColorCodeCategoryForExpenseRejectReason, ColorCodeCategoryForExpenseCorrectionReason }, cancellationToken) ??
                    new List<CrewStatusColorDetail>();

                // One service call covers both categories. The response is split by
                // ColorCodeCategory using the same constants that were requested.
                _rejectReasonColorCodeDetails = tempList.Where(x => x.ColorCodeCategory == ColorCodeCategoryForExpenseRejectReason).ToList();
                _correctionReasonColorCodeDetails = tempList.Where(x => x.ColorCodeCategory == ColorCodeCategoryForExpenseCorrectionReason).ToList();
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// The ClearItemsOnHeaderChange
        /// </summary>
        public void ClearItemsOnHeaderChange()
        {
            // Each row is cleaned up before the lists are emptied, so rows from the previous
            // header set are not kept by this collection.
            if (_selectedLineItems != null)
            {
                _selectedLineItems.ForEach(x => x.Cleanup());
                _selectedLineItems.Clear();
            }
            if (_tempDetailList != null)
            {
                _tempDetailList.ForEach(x => x.Cleanup());
                _tempDetailList.Clear();
            }
            // Assigning through the property runs OnCategorySelectedItemChanged(null). That marks
            // the list filtered, clears the grid and refreshes from the now empty _tempDetailList.
            // IsListFiltered is reset to false just below.
            if (ExpensesDetailsCategorySelectedItem != null)
            {
                ExpensesDetailsCategorySelectedItem = null;
            }
            // The activity setter filters only when the value changes, so this assignment triggers
            // an activity filter pass only when an activity was selected.
            if (ExpensesDetailsActivitySelectedItem != null)
            {
                ExpensesDetailsActivitySelectedItem.Cleanup();
                ExpensesDetailsActivitySelectedItem = null;
            }
            // If select-all was on, turning it off unchecks every row still checked through
            // AllCheckBoxSelectedChanged.
            IsAllSelected = false;
            // Back in unfiltered mode, the next refresh fetches from the service again instead of
            // returning _listItems.
            IsListFiltered = false;
            if (_listItems != null)
            {
                _listItems.ForEach(x => x.Cleanup());
                _listItems.Clear();
            }
            // With nothing checked any more, every created command is re-evaluated.
            RaiseCommandChanges();
        }

        #endregion

        #region Export

        /// <summary>
        /// The OnExpenseLinesDetailsRefreshComplete
        /// </summary>
        private void OnExpenseLinesDetailsRefreshComplete()
        {
            // Runs after each grid refresh, because the export command is enabled only while the
            // grid has rows.
            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The CanExportExpenseLineDetails
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool CanExportExpenseLineDetails()
        {
            // Export is allowed whenever the collection holds any row, checked or not.
            return this.Any();
        }

        /// <summary>
        /// The ExportExpenseLineDetails
        /// </summary>
        private void ExportExpenseLineDetails()
        {
            if (CanExportExpenseLineDetails())
            {
                // The re-check guards direct calls. Export receives the rows currently in the
                // grid, so a filtered grid exports only the filtered lines.
                Export(this.ToList());
            }
        }

        #endregion

        #region Logs

        /// <summary>
        /// The CanViewLogs
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool CanViewLogs()
        {
            // Logs open only when exactly one row is checked. The Any test is already implied by
            // Count being 1.
            return this.Any(x => x.IsCheckBoxSelected) && this.Count(x => x.IsCheckBoxSelected) == 1;
        }

        /// <summary>
        /// The ViewLogs
        /// </summary>
        private void ViewLogs()
        {
            // The logs dialog receives the entity id of the single checked row that CanViewLogs
            // required.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToLineDetailsLogsDialogView(NavigationContext, this.First(x => x.IsCheckBoxSelected).Entity.Id);
        }

        #endregion

        #region Export

        /// <summary>
        /// The PointToPixelConverter
        /// </summary>
        /// <param name="point">The <see cref="double"/></param>
        /// <returns>The <see cref="double"/></returns>
        private static double PointToPixelConverter(double point)
        {
            // Converts points to pixels at 0.75 points per pixel. For example, 8 points give about
            // 10.67 pixels, and a width of 120 gives 160.
            return point / 0.75d;
        }

        /// <summary>
        /// The SetFormatForColumn
        /// </summary>
        /// <param name="worksheet">The <see cref="Worksheet"/></param>
        /// <param name="columns">The <see cref="int"/></param>
        private void SetFormatForColumn(Worksheet worksheet, int columns)
        {
            // The loop is inclusive, so passing 3 formats four columns, 0 to 3. The header row is
            // set to bold on every pass.
            for (int i = 0; i <= columns; i++)
            {
                worksheet.Rows[0].SetIsBold(true);
                // "@" is the text number format, so values typed into these columns are treated as
                // text.
                worksheet.Columns[i].SetFormat(new CellValueFormat("@"));
                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                RadHorizontalAlignment hAlign = RadHorizontalAlignment.Left;
                worksheet.Columns[i].SetHorizontalAlignment(hAlign);
                worksheet.Columns[i].SetIsLocked(true);
            }
        }

        /// <summary>
        /// The SetFormatForColumn
        /// </summary>
        /// <param name="column">The <see cref="SelectionBase"/></param>
        private void SetFormatForColumn(SelectionBase column)
        {
            // Sets the shared text format, wrapping, 8 point font, left alignment and lock on one
            // column. Callers can then replace the format for number and date columns.
            column.SetFormat(new CellValueFormat("@"));
            column.SetIsWrapped(true);
            column.SetFontSize(PointToPixelConverter(8));
            column.SetHorizontalAlignment(RadHorizontalAlignment.Left);
            column.SetIsLocked(true);
        }

        /// <summary>
        /// The Export
        /// </summary>
        /// <param name="crewExpenseLinesDetails">The <see cref="List{ExpenseDetailsViewModel}"/></param>
        private void Export(List<ExpenseDetailsViewModel> crewExpenseLinesDetails)
        {
            // The workbook is written as xlsx. The default file name ends in a yyyyMMddHHmmssfff
            // timestamp, so repeated exports get different names.
            IWorkbookFormatProvider provider = new XlsxFormatProvider();
            string customFilePath = string.Empty;

            FileDialogParameters parameters = new FileDialogParameters(false)
            {
                FileName = "Crew Expense Lines Details_" + DateTime.Now.ToString("yyyyMMddHHmmssfff"),
                Filter = string.Format("{0} Excel Files|*{1}", null, provider.SupportedExtensions.First())
            };
            // The path is read right after this call, so it is used only if the dialog service
            // runs the callback before returning. A cancelled or false result leaves the path
            // empty.
            VMService.DialogService.SaveFileDialog(parameters, (res, param) =>
            {
                if (res != null && (bool)res)
                {
                    customFilePath = param.FileName;
                }
            });

            // A blank path means nothing is written and no success alert or file launch follows.
            if (!string.IsNullOrWhiteSpace(customFilePath))
            {
                try
                {
                    // File.Create truncates an existing file, so the workbook replaces the
                    // old content.
                    using (FileStream output = File.Create(customFilePath))
                    {
                        // The workbook is built inside the using block, so the stream is closed
                        // even if building or exporting throws. Only IOException is caught. It is
                        // logged, and the method returns without an alert.
                        var crewExpenseWorkbook = CreateWorkbook(crewExpenseLinesDetails);
                        provider.Export(crewExpenseWorkbook, output);
                    }
                }
                catch (IOException ex)
                {
                    ServiceLocator.Current.GetInstance<ILoggerService>().Error("The process cannot access the file because it is being used by another process.", ex.Message, ex);
                    return;
                }
            }
            else
            {
                customFilePath = string.Empty;
            }

            // After a successful write, a success alert is shown and the saved path is handed to
            // Process.Start.
            if (customFilePath != null && !string.IsNullOrEmpty(customFilePath))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                System.Diagnostics.Process.Start(customFilePath);
            }
        }

        /// <summary>
        /// The CreateWorkbook
        /// </summary>
        /// <param name="crewExpenseLinesDetails">The <see cref="List{ExpenseDetailsViewModel}"/></param>
        /// <returns>The <see cref="Workbook"/></returns>
        private Workbook CreateWorkbook(List<ExpenseDetailsViewModel> crewExpenseLinesDetails)
        {
            // Builds one sheet with headers in row 0 and data from row 1. Column positions come
            // from a counter here and a separate counter in AddDataRows, so both must list columns
            // in the same order.
            var workbook = new Workbook();
            var worksheet = workbook.Worksheets.Add();
            var i = 0;
            // A null list returns the workbook with an empty sheet and no headers.
            if (crewExpenseLinesDetails != null)
            {
                worksheet.Cells[0, i].SetValue("ATTACHMENT COUNT");
                // Each column first gets the shared text format. Any number or date format set
                // right after replaces it.
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));
                // Attachment count and header id columns use an integer format with thousands
                // grouping.
                worksheet.Columns[i].SetFormat(new CellValueFormat("#,##0"));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("ID");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(50), false));
                worksheet.Columns[i].SetFormat(new CellValueFormat("#,##0"));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("NAME");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(170), false));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("NATIONALITY");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("MOBILISATION CELL");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(180), false));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("PAYMENT METHOD");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("VESSEL NAME");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(170), false));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("DATE");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(80), false));
                // The date column uses the application date format instead of text.
                worksheet.Columns[i].SetFormat(new CellValueFormat(Constants.ApplicationDateFormat));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("STATUS");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                worksheet.Columns[i].SetIsBold(true);

                //Reason Header
                if (IsRemarksColumnVisisble)
                {
                    worksheet.Cells[0, ++i].SetValue("REASON");
                    SetFormatForColumn(worksheet.Columns[i]);
                    worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(200), false));
                    worksheet.Columns[i].SetIsBold(true);

                    worksheet.Cells[0, ++i].SetValue("REMARKS");
                    SetFormatForColumn(worksheet.Columns[i]);
                    worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(200), false));
                    worksheet.Columns[i].SetIsBold(true);
                }

                worksheet.Cells[0, ++i].SetValue("DESCRIPTION");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(360), false));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("CURRENCY");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(60), false));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("AMOUNT");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(75), false));
                // Amount and pay value use two decimals, and rate uses four. AddDataRows, however,
                // writes these values as preformatted strings.
                worksheet.Columns[i].SetFormat(new CellValueFormat("#,##0.00"));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("RATE");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(75), false));
                worksheet.Columns[i].SetFormat(new CellValueFormat("#,##0.0000"));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("PAY VALUE");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(75), false));
                worksheet.Columns[i].SetFormat(new CellValueFormat("#,##0.00"));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("ACTIVITY");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("CATEGORY");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(80), false));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("RECHARGE");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("COY ID");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(80), false));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("ACCOUNT CODE");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(190), false));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("AUX CODE");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(80), false));
                worksheet.Columns[i].SetIsBold(true);

                worksheet.Cells[0, ++i].SetValue("LINE ID");
                SetFormatForColumn(worksheet.Columns[i]);
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(60), false));
                worksheet.Columns[i].SetIsBold(true);

                // Populate data by setting the cell values
                var startRowIndex = 1;
                // Data starts at row 1, directly under the headers.
                AddDataRows(workbook, worksheet, startRowIndex, 0, crewExpenseLinesDetails);
            }
            return workbook;
        }

        /// <summary>
        /// The AddDataRows
        /// </summary>
        /// <param name="workbook">The <see cref="Workbook"/></param>
        /// <param name="worksheet">The <see cref="Worksheet"/></param>
        /// <param name="startRowIndex">The <see cref="int"/></param>
        /// <param name="startColumnIndex">The <see cref="int"/></param>
        /// <param name="items">The <see cref="List{ExpenseDetailsViewModel}"/></param>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex,
          List<ExpenseDetailsViewModel> items)
        {
            if (items != null)
            {
                // The named style is added to this new workbook once per export. Each data cell is
                // later set to it by name.
                CellStyle gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
                gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);
                // Item p goes to sheet row startRowIndex + p, so the first item lands on row 1
                // under the headers.
                for (var p = 0; p < items.Count; p++)
                {
                    var c = 0;
                    worksheet.Rows[p].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                    var item = items[p];
                    var r = startRowIndex + p;

                    // Attachment Count
                    worksheet.Cells[r, c].SetValue(item.ExpenseImagesItems);
                    // Numeric columns are right aligned per cell on top of the column's left
                    // alignment.
                    worksheet.Cells[r, c].SetHorizontalAlignment(RadHorizontalAlignment.Right);

                    // Header ID                
                    worksheet.Cells[r, ++c].SetValue(item.ExpenseHeaderId.Value);
                    worksheet.Cells[r, c].SetHorizontalAlignment(RadHorizontalAlignment.Right);

                    // Name
                    worksheet.Cells[r, ++c].SetValue(item.CrewFullName);
                    // Nationality
                    worksheet.Cells[r, ++c].SetValue(!string.IsNullOrWhiteSpace(item.CrewNationality) ? item.CrewNationality : string.Empty);
                    // Mobilisation Call
                    worksheet.Cells[r, ++c].SetValue(!string.IsNullOrWhiteSpace(item.CrewMobisationCell) ? item.CrewMobisationCell : string.Empty);

                    // Payment Mode
                    worksheet.Cells[r, ++c].SetValue(item.IsHeaderPaymentMethodSelected ? "Yes" : "No");

                    // Vessel Name
                    worksheet.Cells[r, ++c].SetValue(!string.IsNullOrWhiteSpace(item.VesselName) ? item.VesselName : string.Empty);

                    // Date
                    if (item.ExpenseDate != null)
                    {
                        // With a date, its Date part is written and centred in the date column.
                        worksheet.Cells[r, ++c].SetValue(item.ExpenseDate.Value.Date);
                        worksheet.Cells[r, c].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    }
                    else
                    {
                        // Without a date, the counter still moves on, leaving the cell blank so
                        // every later value stays under its own header.
                        c++;
                    }

                    // Status
                    worksheet.Cells[r, ++c].SetValue(item.StatusDescription);

                    // Matches the header's optional reason and remarks columns. An EventTypeId of
                    // 2 shows the rejection description, and any other value shows the correction
                    // description.
                    if (IsRemarksColumnVisisble)
                    {
                        // Reject and Correction Reasons
                        worksheet.Cells[r, ++c].SetValue((item.EventTypeId == 2) ? item.RejectionDescription : item.CorrectionDescription);

                        // Rejection/Correction Remarks
                        worksheet.Cells[r, ++c].SetValue(item.RejectionRemarks);
                    }

                    // Description
                    worksheet.Cells[r, ++c].SetValue(!string.IsNullOrWhiteSpace(item.Description) ? item.Description : string.Empty);
                    // Currency
                    worksheet.Cells[r, ++c].SetValue((item.Entity != null && !string.IsNullOrWhiteSpace(item.Entity.Currency)) ? item.Entity.Currency : string.Empty);
                    // Value
                    worksheet.Cells[r, ++c].SetValue(item.Amount.ToString("N2"));
                    // Amount is written as an "N2" string in the current culture, so the cell
                    // holds text. For example, 1234.5 becomes "1,234.50" in an English culture.
                    worksheet.Cells[r, c].SetHorizontalAlignment(RadHorizontalAlignment.Right);

                    // Exchange Rate
                    worksheet.Cells[r, ++c].SetValue((item.ExchangeRate.HasValue) ? item.ExchangeRate.Value.ToString("N4") : string.Empty);
                    // Rate and pay value are also written as strings, with four and two decimals.
                    // A missing value leaves an empty string.
                    worksheet.Cells[r, c].SetHorizontalAlignment(RadHorizontalAlignment.Right);

                    // Calculated Value
                    worksheet.Cells[r, ++c].SetValue((item.CalculatedValue.HasValue) ? item.CalculatedValue.Value.ToString("N2") : string.Empty);
                    worksheet.Cells[r, c].SetHorizontalAlignment(RadHorizontalAlignment.Right);

                    // Activity
                    worksheet.Cells[r, ++c].SetValue((item.LineActivityListSelectedItem != null && !string.IsNullOrWhiteSpace(item.LineActivityListSelectedItem.ShortCode)) ? item.LineActivityListSelectedItem.ShortCode : string.Empty);

                    // Category
                    worksheet.Cells[r, ++c].SetValue((item.LineCategoryListSelectedItem != null && !string.IsNullOrWhiteSpace(item.LineCategoryListSelectedItem.Name)) ? item.LineCategoryListSelectedItem.Name : string.Empty);

                    // Recharge
                    worksheet.Cells[r, ++c].SetValue((item.AccountingCompanyTypeSelectedItem != null && !string.IsNullOrWhiteSpace(item.AccountingCompanyTypeSelectedItem.Description)) ? item.AccountingCompanyTypeSelectedItem.Description : string.Empty);

                    // Coy ID
                    worksheet.Cells[r, ++c].SetValue(!string.IsNullOrWhiteSpace(item.CompanyAccountingId) && !string.IsNullOrWhiteSpace(item.CompanyAccountingDescription) ? item.CompanyAccountingId + " - " + item.CompanyAccountingDescription : string.Empty);

                    // Account Code
                    worksheet.Cells[r, ++c].SetValue((item.AccountLookupControl != null && item.AccountLookupControl.SelectedItem != null && item.AccountLookupControl.SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(item.AccountLookupControl.SelectedItem.Entity.ChartAccountDisplay)) ? item.AccountLookupControl.SelectedItem.Entity.ChartAccountDisplay : string.Empty);

                    // Auxillary Code
                    worksheet.Cells[r, ++c].SetValue(!string.IsNullOrWhiteSpace(item.AuxCode) ? item.AuxCode : string.Empty);

                    // ID
                    worksheet.Cells[r, ++c].SetValue(item.Id);
                    worksheet.Cells[r, c].SetHorizontalAlignment(RadHorizontalAlignment.Right);

                    // Styles every column written in this row, from 0 to the last index c, which
                    // is 20 without reason columns and 22 with them.
                    for (int x = 0; x <= c; x++)
                    {
                        worksheet.Cells[r, x].SetStyleName("GridDataRowStyle");
                    }
                }
            }
        }

        /// <summary>
        /// The GetTotlaValueConvertedIntoUSD
        /// </summary>
        /// <param name="expenseDetails">The <see cref="List{ExpenseDetail}"/></param>
        /// <returns>The <see cref="Task{List{AmountConversionDetail}}"/></returns>
        private async Task<List<AmountConversionDetail>> GetTotlaValueConvertedIntoUSD(List<ExpenseDetail> expenseDetails)
        {
            // Only non-USD lines are converted, at today's date, to USD rounded to 2 decimals.
            // Lines with the same currency and amount each get their own request entry.
            List<AmountConversionDetail> result = null;
            List<AmountConversionDetail> conversionDetailsList = new List<AmountConversionDetail>();
            foreach (var expense in expenseDetails.Where(x => x.Currency != "USD").ToList())
            {
                AmountConversionDetail conversionDetails = new AmountConversionDetail
                {
                    FromCurrency = expense.Currency,
                    ToCurrency = "USD",
                    ConversionDate = DateTime.Today,
                    FromCurrencyAmount = expense.Value
                };
                conversionDetailsList.Add(conversionDetails);
            }


            // When every line is USD, no call is made and null is returned. GetItems then checks
            // USD lines against the limit directly.
            if (conversionDetailsList != null && conversionDetailsList.Any())
            {
                // Start :: Update the Amount in USD.
                AddIsBusy();
                try
                {
                    RoundedCurrencyExchangeAmountsRequest request = new RoundedCurrencyExchangeAmountsRequest
                    {
                        CurrencyDetails = conversionDetailsList,
                        DecimalPoint = 2
                    };
                    // Uses the base class's current token, not the token passed to GetItems, so
                    // cancelling the grid load does not stop this conversion.
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetRoundedCurrencyExchangeAmounts(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }

            return result;
        }

        /// <summary>
        /// The GetExpensesCategoryList
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/></param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task GetExpensesCategoryList(CancellationToken cancellationToken)
        {
            // One service list holds both categories and activities, told apart by CategoryType.
            List<CrewExpenseCategory> expenseCategory = null;
            AddIsBusy();
            try
            {
                expenseCategory = await VMService.DataService.CrewExpensesService.GetExpenseCategory(cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A null, empty or cancelled response leaves both lists as they were, which is null on
            // the first load.
            if (expenseCategory != null && expenseCategory.Any() == true)
            {
                // Sorting by the original name first makes both the category list and the activity
                // list alphabetical by that name.
                expenseCategory = expenseCategory.OrderBy(x => x.Name).ToList();
                // Categories keep the service instances. OnCategorySelectedItemChanged compares
                // rows by reference, so the selected filter item must come from this list.
                ExpensesCategoryList = expenseCategory.Where(x => x.CategoryType == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseCategoryTypeEnum.Category)).ToList();
                ExpensesActivityList = new List<CrewExpenseCategory>();
                // Activities become new objects whose Name is "ShortCode - Name". For example,
                // ShortCode "TRV" and Name "Travel" give "TRV - Travel". Activity matching uses
                // Id, because these objects differ from any other instance.
                ExpensesActivityList.AddRange(expenseCategory.Where(x => x.CategoryType == EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseCategoryTypeEnum.Activity)).Select(item => new CrewExpenseCategory { Id = item.Id, Name = item.ShortCode + " - " + item.Name, ShortCode = item.ShortCode }));
            }
        }

        /// <summary>
        /// The OnCategorySelectedItemChanged
        /// </summary>
        /// <param name="selectedItem">The <see cref="CrewExpenseCategory"/></param>
        private void OnCategorySelectedItemChanged(CrewExpenseCategory selectedItem)
        {
            // Switches GetItems to filtered mode before the refresh below, so the refresh returns
            // _listItems instead of calling the service.
            IsListFiltered = true;
            if (Items != null && Items.Any())
            {
                // The current grid rows are removed before the filtered set is loaded.
                this.Clear();
            }
            var filteredList = new List<ExpenseDetailsViewModel>();
            if (selectedItem != null)
            {
                // A row matches when its category selection is the same object as the filter item.
                // A null filter restores every loaded row.
                filteredList.AddRange(_tempDetailList.Where(x => x.LineCategoryListSelectedItem == selectedItem).ToList().Cast<ExpenseDetailsViewModel>());
            }
            else
            {
                filteredList.AddRange(_tempDetailList);
            }
            // _listItems is filled before Refresh, because filtered-mode GetItems returns exactly
            // this list.
            _listItems.Clear();
            _listItems.AddRange(filteredList);
            Refresh();
            // After filtering, the checked set starts empty. Rows still checked in the grid are
            // unchecked through UpdateIsSelectedInternally, and select-all is turned off.
            if (_selectedLineItems != null)
            {
                _selectedLineItems.Clear();
                this.Where(x => x.IsCheckBoxSelected).ToList().ForEach(x => x.UpdateIsSelectedInternally(false));
                IsAllSelected = false;
            }
        }

        /// <summary>
        /// The OnActivitySelectedItemChanged
        /// </summary>
        /// <param name="selectedItem">The <see cref="CrewExpenseCategory"/></param>
        private void OnActivitySelectedItemChanged(CrewExpenseCategory selectedItem)
        {
            // Same flow as the category filter, but rows match by activity Id, and rows with no
            // activity are skipped.
            IsListFiltered = true;
            if (Items != null && Items.Any())
            {
                this.Clear();
            }
            var filteredList = new List<ExpenseDetailsViewModel>();
            if (selectedItem != null)
            {
                filteredList.AddRange(_tempDetailList.Where(x => x.LineActivityListSelectedItem != null && x.LineActivityListSelectedItem.Id == selectedItem.Id).ToList().Cast<ExpenseDetailsViewModel>());
            }
            else
            {
                filteredList.AddRange(_tempDetailList);
            }
            _listItems.Clear();
            _listItems.AddRange(filteredList);
            // The reason and remarks columns are recomputed over the filtered rows, using each
            // row's entity ids and status.
            IsRemarksColumnVisisble = filteredList.Any(x => (x.Entity.RejectionId.GetValueOrDefault() != 0 || x.Entity.CorrectionId.GetValueOrDefault() != 0) && (x.StatusId == (int)CrewExpenseStatusEnum.AccountantRejected || x.StatusId == (int)CrewExpenseStatusEnum.VesselRejected));
            Refresh();
            if (_selectedLineItems != null)
            {
                _selectedLineItems.Clear();
                this.Where(x => x.IsCheckBoxSelected).ToList().ForEach(x => x.UpdateIsSelectedInternally(false));
                IsAllSelected = false;
            }
        }
        #endregion

        #region Checkbox selected items

        /// <summary>
        /// The SelectedCheckBoxChanged
        /// </summary>
        /// <param name="lineItem">The <see cref="ExpenseDetailsViewModel"/></param>
        private void SelectedCheckBoxChanged(ExpenseDetailsViewModel lineItem)
        {
            // List.Add does not check for duplicates. If the same row reports checked twice, it is
            // added twice, and each unchecked report removes one occurrence.
            if (lineItem.IsCheckBoxSelected)
            {
                _selectedLineItems.Add(lineItem);
            }
            else
            {
                _selectedLineItems.Remove(lineItem);
            }
            // The commands are re-evaluated before the owner's callback runs, so the owner sees
            // the updated command state.
            RaiseCommandChanges();
            if (_onLineDetailsCheckboxStateChanged != null)
            {
                _onLineDetailsCheckboxStateChanged();
            }
        }

        /// <summary>
        /// The OnSelectedCurrencyExpenseDateChanged
        /// </summary>
        /// <param name="lineItem">The <see cref="ExpenseDetailsViewModel"/></param>
        private async void OnSelectedCurrencyExpenseDateChanged(ExpenseDetailsViewModel lineItem)
        {
            // Runs when a row's currency or date changes. It needs the row's currency and a header
            // match. Otherwise the row's rate and pay value stay as they were.
            if (lineItem != null && lineItem.CurListSelectedItem != null && ExpenseHeaderItems != null && ExpenseHeaderItems.Any())
            {
                // The target currency and date come from the line's header. The conversion uses
                // SubmittedOn, or now when the header has no submission date.
                var selectedExpenceHeader = ExpenseHeaderItems.Where(item => item.HeaderId == lineItem.ExpenseHeaderId).FirstOrDefault();
                if (selectedExpenceHeader != null)
                {
                    List<AmountConversionDetail> result = null;
                    List<AmountConversionDetail> conversionDetails = new List<AmountConversionDetail>();
                    conversionDetails.Add(new AmountConversionDetail
                    {
                        ConversionDate = selectedExpenceHeader.SubmittedOn ?? DateTime.Now,
                        FromCurrency = lineItem.CurListSelectedItem.Identifier,
                        FromCurrencyAmount = lineItem.Amount,
                        ToCurrency = selectedExpenceHeader.CurrencyName
                    });

                    // Start :: Update the Amount in USD.
                    AddIsBusy();
                    try
                    {
                        RoundedCurrencyExchangeAmountsRequest request = new RoundedCurrencyExchangeAmountsRequest
                        {
                            CurrencyDetails = conversionDetails,
                            DecimalPoint = 2
                        };
                        // A cancelled call leaves result null, so the row keeps its old rate and
                        // value.
                        result = await VMService.DataService.AccountsServiceCoreAPI.GetRoundedCurrencyExchangeAmounts(request, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }
                    if (result != null && result.Any())
                    {
                        var conversionResultDetails = result.FirstOrDefault();
                        // The rate is derived from the converted result. For example, 100 EUR
                        // converted to 108.25 USD gives a rate of 1.0825, rounded to 4 decimals.
                        // A zero amount has no rate, so it is stored as zero.
                        lineItem.ExchangeRate = conversionResultDetails.FromCurrencyAmount == decimal.Zero ? decimal.Zero : Math.Round(Convert.ToDecimal(conversionResultDetails.ToCurrencyAmount / conversionResultDetails.FromCurrencyAmount), 4);
                        // The converted amount becomes the row's pay value in the header currency.
                        lineItem.CalculatedValue = conversionResultDetails.ToCurrencyAmount;
                    }
                }
            }
        }

        /// <summary>
        /// The GetAccountingCompanyType
        /// </summary>
        private void GetAccountingCompanyType()
        {
            if (AccountingCompanyTypesList == null)
            {
                AccountingCompanyTypesList = new SpecialisedObservableCollection<Lookup>();
            }
            // The list is rebuilt from every enum value, with Identifier as the enum key and
            // Description as its text, sorted by description. GetItems matches a line by comparing
            // Identifier with the line's CompanyAccountingType as a string.
            AccountingCompanyTypesList = new SpecialisedObservableCollection<Lookup>(EnumsHelper.GetValues<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseAccountingCompanyTypeShortCode>().Select(x => new Lookup { Identifier = EnumsHelper.GetKeyValue(x), Description = EnumsHelper.GetDescription(x) }).ToList().OrderBy(x => x.Description));
        }
        #endregion

        #region All CheckBoxSelected Changed
        /// <summary>
        /// The AllCheckBoxSelectedChanged
        /// </summary>
        private void AllCheckBoxSelectedChanged()
        {
            // Only rows whose state differs from the new value are changed.
            // UpdateIsSelectedInternally goes through the row's setter, so the row's change
            // callback keeps the checked list in step.
            this.Where(x => x.IsCheckBoxSelected != _isAllSelected).ToList().ForEach(x => x.UpdateIsSelectedInternally(_isAllSelected));
            // Re-evaluates all commands after the bulk change, since every CanExecute depends on
            // which rows are checked.
            RaiseCommandChanges();
        }
        #endregion

        #region Correction Required Command
        /// <summary>
        /// The CanMarkLineItemsAsCorrectionRequired
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool CanMarkLineItemsAsCorrectionRequired()
        {
            // With the admin permission, any checked rows qualify unless one is VesselRejected,
            // AccountantRejected or Paid. Without it, every checked row must be
            // AwaitingOfficialApproval. For example, AwaitingOfficialApproval plus
            // AccountantPendingForReview passes with the permission and fails without it. Rows
            // with a null status pass the exclusion test but fail the allowed-list test.
            return this.Any(x => x.IsCheckBoxSelected) &&
                ((_isAdminToAllowModificationControlAssigned &&
                !this.Where(x => x.IsCheckBoxSelected).ToList().Any(x => x.StatusId == (int)CrewExpenseStatusEnum.VesselRejected ||
                x.StatusId == (int)CrewExpenseStatusEnum.AccountantRejected ||
                x.StatusId == (int)CrewExpenseStatusEnum.Paid))
                || (!_isAdminToAllowModificationControlAssigned &&
                this.Any(x => x.IsCheckBoxSelected) &&
                this.Where(x => x.IsCheckBoxSelected).All(x => x.StatusId != null && _validStatusForCorrectionRequired.Exists(status => status == x.StatusId.Value))));
        }
        #endregion

        #region Validate Command
        /// <summary>
        /// The CanValidateLineItems
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool CanValidateLineItems()
        {
            // With the admin permission, the excluded statuses are AccountantPendingForReview,
            // AccountantRejected and Paid. Without it, every checked row must be
            // AwaitingOfficialApproval or VesselRejected. For example, a checked
            // AccountantPendingForReview row disables validate in both modes.
            return this.Any(x => x.IsCheckBoxSelected) &&
                ((_isAdminToAllowModificationControlAssigned &&
                !this.Where(x => x.IsCheckBoxSelected).ToList().Any(x => x.StatusId == (int)CrewExpenseStatusEnum.AccountantPendingForReview ||
                x.StatusId == (int)CrewExpenseStatusEnum.AccountantRejected ||
                x.StatusId == (int)CrewExpenseStatusEnum.Paid))
                || (!_isAdminToAllowModificationControlAssigned &&
                this.Any(x => x.IsCheckBoxSelected) &&
                this.Where(x => x.IsCheckBoxSelected).All(x => x.StatusId != null &&
                _validStatusForValidate.Exists(status => status == x.StatusId.Value))));
        }
        #endregion

        #region Approve Command

        /// <summary>
        /// The CanApproveLineItems
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool CanApproveLineItems()
        {
            // With the admin permission, the excluded statuses are ApprovedForPayment,
            // AccountantRejected and Paid. Without it, every checked row needs a status from the
            // approve list. In both modes, IsPaymentMethod must be true as well.
            return this.Any(x => x.IsCheckBoxSelected) &&
                ((_isAdminToAllowModificationControlAssigned &&
                !this.Where(x => x.IsCheckBoxSelected).ToList().Any(x => x.StatusId == (int)CrewExpenseStatusEnum.ApprovedForPayment ||
                x.StatusId == (int)CrewExpenseStatusEnum.AccountantRejected ||
                x.StatusId == (int)CrewExpenseStatusEnum.Paid))
                || (this.Any(x => x.IsCheckBoxSelected) &&
                !_isAdminToAllowModificationControlAssigned &&
                this.Where(x => x.IsCheckBoxSelected).All(x => x.StatusId != null && _validStatusForApprove.Exists(status => status == x.StatusId.Value)))) && IsPaymentMethod;
        }
        #endregion

        #region Reject Command
        /// <summary>
        /// The CanRejectLineItems
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool CanRejectLineItems()
        {
            // With the admin permission, only AccountantRejected and Paid rows block reject.
            // Without it, every checked row must be in the reject list.
            return this.Any(x => x.IsCheckBoxSelected) &&
                ((_isAdminToAllowModificationControlAssigned &&
                !this.Where(x => x.IsCheckBoxSelected).ToList().Any(x => x.StatusId == (int)CrewExpenseStatusEnum.AccountantRejected ||
                x.StatusId == (int)CrewExpenseStatusEnum.Paid))
                || (!_isAdminToAllowModificationControlAssigned &&
                this.Any(x => x.IsCheckBoxSelected) &&
                this.Where(x => x.IsCheckBoxSelected).All(x => x.StatusId != null &&
                _validStatusForReject.Exists(status => status == x.StatusId.Value))));
        }
        #endregion

        #region Split
        /// <summary>
        /// Split needs all of the following. The checked rows share one header, and that header has
        /// more than one row in the grid. The grid holds more than one row. No checked row is
        /// ApprovedForPayment, Submitted, AccountantRejected or Paid. RequestHeaderIds is set. No
        /// request header status is ApprovedForPayment, Submitted or Paid. For example, checking 2
        /// of header 10's 3 rows enables split, but checking rows from headers 10 and 11 does not.
        /// </summary>
        private bool CanSplit()
        {
            // Yields the header id only when exactly one distinct header is checked, and null
            // otherwise.
            var selectedDistinctHeaderId = this.Any(x => x.IsCheckBoxSelected) && this
                .Where(x => x.IsCheckBoxSelected)
                .Select(x => x.ExpenseHeaderId).Distinct().Count() == 1 ?
                this
                .Where(x => x.IsCheckBoxSelected)
                .Select(x => x.ExpenseHeaderId).Distinct().FirstOrDefault() : default(int?);

            // Counts only the rows currently in the collection, so a filter that hides a header's
            // other lines also disables split.
            var hasMoreLinesInHeader = selectedDistinctHeaderId.HasValue &&
                this.Count(x => x.ExpenseHeaderId == selectedDistinctHeaderId) > 1;

            return this.Any(x => x.IsCheckBoxSelected) &&
                   this.Count > 1 &&
                   (this.Where(x => x.IsCheckBoxSelected).Count() >= 1 &&
                    !this.Where(x => x.IsCheckBoxSelected).ToList().Any(x => x.StatusId == (int)CrewExpenseStatusEnum.ApprovedForPayment ||
                   x.StatusId == (int)CrewExpenseStatusEnum.Submitted ||
                   x.StatusId == (int)CrewExpenseStatusEnum.AccountantRejected ||
                   x.StatusId == (int)CrewExpenseStatusEnum.Paid) &&
                   RequestHeaderIds != null) &&
                   !RequestHeaderStatusIds.Any(x =>
                   {
                       // Treats ApprovedForPayment, Submitted and Paid header statuses as
                       // blocking. RequestHeaderStatusIds has no null check here, so it has to be
                       // set whenever the earlier conditions pass.
                       switch (x)
                       {
                           case (int)CrewExpenseStatusEnum.ApprovedForPayment:
                           case (int)CrewExpenseStatusEnum.Submitted:
                               return true;
                       }
                       return x == (int)CrewExpenseStatusEnum.Paid;
                   }) &&
                   this.Where(x => x.IsCheckBoxSelected).ToList()
                   .Select(x => x.ExpenseHeaderId).Distinct().Count() == 1 &&
                   hasMoreLinesInHeader;
        }

        private void Split()
        {
            if (ExpenseHeaderItems != null && ExpenseHeaderItems.Any())
            {
                // The header comes from the first checked row. CanSplit has already required that
                // all checked rows share it.
                var currentExpenseHeaderId = this.First(x => x.IsCheckBoxSelected).ExpenseHeaderId.Value;
                // The dialog receives entity ids of the rows checked in the grid, not the contents
                // of _selectedLineItems.
                var selectedExpenseDetailIds = this.Where(x => x.IsCheckBoxSelected).Select(x => x.Entity.Id).ToList();
                VMService.ModuleNavigationService.CrewMaintenance.NavigateAddCrewExpenseDetailsDialogView(NavigationContext, currentExpenseHeaderId, selectedExpenseDetailIds);
            }
        }
        #endregion

        #region Validate Command Execute

        /// <summary>
        /// The ValidateLineItem
        /// </summary>
        private void ValidateLineItem()
        {
            // With no checked rows, nothing happens. Otherwise Validate runs on every checked row.
            bool isValid = _selectedLineItems.Any();
            if (isValid)
            {
                // Calling Validate before the && means every row is validated even after one
                // fails, so each invalid row can show its own errors.
                _selectedLineItems.ForEach(x => { isValid = x.Validate() && isValid; });
                if (isValid)
                {
                    // A confirmation comes before validation. Only a true result starts the call.
                    VMService.DialogService.Confirm("Are you sure you want to Validate the selected item(s)", result =>
                    {
                        if (result != null && (bool)result)
                        {
                            // The task is not awaited, so the dialog callback returns at once. The
                            // request list is built before the method's first await.
                            var task = ValidateExpenseLineDetailsAsync(_selectedLineItems);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// The ValidateExpenseLineDetailsAsync
        /// </summary>
        /// <param name="selectedLineItems">The <see cref="List{ExpenseDetailsViewModel}"/></param>
        private async Task ValidateExpenseLineDetailsAsync(List<ExpenseDetailsViewModel> selectedLineItems)
        {
            // Nulls in the requests become defaults: a missing header id is 0, and a missing pay
            // value or rate is zero. The company accounting type is sent only when its identifier
            // is a valid CrewExpenseAccountingCompanyType id.
            AddIsBusy();
            CrewExpenseResult<List<CrewExpenseError>> result = null;
            var requests = selectedLineItems.Select(x => new ApprovedCrewExpenseLineDetailRequest
            {
                ExpenseHeaderId = x.Entity.ExpenseHeaderId ?? 0,
                Id = x.Entity.Id,
                CategoryId = x.LineCategoryListSelectedItem == null ? null : x.LineCategoryListSelectedItem.Id,
                ActivityId = x.LineActivityListSelectedItem == null ? null : x.LineActivityListSelectedItem.Id,
                AccountDescription = x.Entity.AccountDescription,
                AccountId = x.Entity.AccountId,
                ExpenseDate = x.Entity.ExpenseDate,
                Value = x.Entity.Value,
                Currency = x.Entity.Currency,
                Description = x.Entity.Description,
                CompanyAccountingDescription = x.Entity.CompanyAccountingDescription,
                CompanyAccountingId = x.Entity.CompanyAccountingId,
                ChartHeaderId = x.Entity.ChartHeaderId,
                CompanyAccountingType = (x.AccountingCompanyTypeSelectedItem != null && !string.IsNullOrWhiteSpace(x.AccountingCompanyTypeSelectedItem.Identifier) &&
                EnumsHelper.HasValidEnumById<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseAccountingCompanyType>(x.AccountingCompanyTypeSelectedItem.Identifier)) ? System.Convert.ToInt16(x.AccountingCompanyTypeSelectedItem.Identifier) : null,
                CalculatedValue = x.Entity.CalculatedValue == null ? decimal.Zero : x.Entity.CalculatedValue,
                ExchangeRate = x.Entity.ExchangeRate == null ? decimal.Zero : x.Entity.ExchangeRate
            }).ToList();
            try
            {
                result = await VMService.DataService.CrewExpensesService.ValidateCrewExpenseLineDetails(requests, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A cancelled call leaves result null and reaches the error alert. On success, dirty
            // flags are cleared on the navigation context and here before the header ids are
            // broadcast.
            if (result != null && result.Success)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Crew expense line details validated successfully.");
                if (NavigationContext != null && NavigationContext.IsDirty)
                {
                    NavigationContext.ClearIsDirty();
                }
                ClearIsDirty();
                if (ExpenseHeaderItems != null && ExpenseHeaderItems.Any())
                {
                    // Listeners registered with this navigation context id as the Messenger token
                    // receive the distinct header ids. Validate, approve and the reject or
                    // correction callback all send the same message.
                    Messenger.Default.Send<List<int>>(ExpenseHeaderItems.Select(x => x.HeaderId).Distinct().ToList(), NavigationContext != null ? NavigationContext.ID : null);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to validate crew expense lines details.");
            }
        }

        #endregion

        #region Approve Command Execute

        /// <summary>
        /// The ApproveLineItem
        /// </summary>
        private void ApproveLineItem()
        {
            // Same per-row Validate pass as validate, but approval starts without a confirmation
            // dialog.
            if (_selectedLineItems != null && _selectedLineItems.Any())
            {
                bool isValid = true;
                _selectedLineItems.ForEach(x => { isValid = x.Validate() && isValid; });
                if (isValid)
                {
                    var task = ApproveExpenseLineDetailsAsync(_selectedLineItems);
                }
            }
        }

        /// <summary>
        /// The ApproveExpenseLineDetailsAsync
        /// </summary>
        /// <param name="selectedLineItems">The <see cref="List{ExpenseDetailsViewModel}"/></param>
        private async Task ApproveExpenseLineDetailsAsync(List<ExpenseDetailsViewModel> selectedLineItems)
        {
            // One token covers both the approval call and the notifications that follow it.
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            CrewExpenseResult<List<CrewExpenseError>> result = null;

            var requests = selectedLineItems.Select(x => new ApprovedCrewExpenseLineDetailRequest
            {
                ExpenseHeaderId = x.Entity.ExpenseHeaderId ?? 0,
                Id = x.Entity.Id,
                CategoryId = x.LineCategoryListSelectedItem == null ? null : x.LineCategoryListSelectedItem.Id,
                ActivityId = x.LineActivityListSelectedItem == null ? null : x.LineActivityListSelectedItem.Id,
                AccountDescription = x.Entity.AccountDescription,
                AccountId = x.Entity.AccountId,
                ExpenseDate = x.Entity.ExpenseDate,
                Value = x.Entity.Value,
                Currency = x.Entity.Currency,
                Description = x.Entity.Description,
                CompanyAccountingDescription = x.Entity.CompanyAccountingDescription,
                CompanyAccountingId = x.Entity.CompanyAccountingId,
                ChartHeaderId = x.Entity.ChartHeaderId,
                CompanyAccountingType = (x.AccountingCompanyTypeSelectedItem != null && !string.IsNullOrWhiteSpace(x.AccountingCompanyTypeSelectedItem.Identifier) &&
                EnumsHelper.HasValidEnumById<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseAccountingCompanyType>(x.AccountingCompanyTypeSelectedItem.Identifier)) ? System.Convert.ToInt16(x.AccountingCompanyTypeSelectedItem.Identifier) : null,
                CalculatedValue = x.Entity.CalculatedValue == null ? decimal.Zero : x.Entity.CalculatedValue,
                ExchangeRate = x.Entity.ExchangeRate == null ? decimal.Zero : x.Entity.ExchangeRate
            }).ToList();

            try
            {
                result = await VMService.DataService.CrewExpensesService.ApproveCrewExpenseLineDetails(requests, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (result != null && result.Success)
            {
                // Notifications are sent and awaited before the approval success alert is shown.
                await SendNotification(token);
                VMService.DialogService.AlertOnUI(MessageType.Success, "Crew expense line details approved successfully.");

                if (NavigationContext != null && NavigationContext.IsDirty)
                {
                    NavigationContext.ClearIsDirty();
                }
                ClearIsDirty();

                if (ExpenseHeaderItems != null && ExpenseHeaderItems.Any())
                {
                    Messenger.Default.Send<List<int>>(ExpenseHeaderItems.Select(x => x.HeaderId).Distinct().ToList(), NavigationContext != null ? NavigationContext.ID : null);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to approve crew expense lines details.");
            }
        }

        /// <summary>
        /// Recipients come from CrewIds, not from the approved rows, and only crew registered as
        /// mobile users are notified. The flag keeps the result of the last send. For example, with
        /// three registered crew where the second send fails, one error alert appears, then the
        /// success alert, because the third send succeeded.
        /// </summary>
        private async Task SendNotification(CancellationToken token)
        {
            // Notification send if the crew as registered as  MobileUser
            List<string> registerMobileCrewIds = await GetCrewRegisteredMobileUserIdsAsync(_crewIds, token);
            bool isnotificationSend = false;
            AddIsBusy();
            foreach (var crewId in _crewIds)
            {
                // A null lookup result, such as after cancellation, sends nothing and shows no
                // alert.
                if (registerMobileCrewIds != null && registerMobileCrewIds.Contains(crewId))
                {
                    // Each notification has a fixed title, message, status and category. CreatedBy
                    // reads _user, so the user load started in the constructor must have finished
                    // before approval.
                    UpdateCrewSeafarerNotification updateDetails = new UpdateCrewSeafarerNotification
                    {
                        CrewId = crewId,
                        Title = "Expense claim approved",
                        Message = "You have submitted an expense claim that has been approved, please login to your Crew Connect App for further information.",
                        Data = null,
                        Status = "0",
                        CategoryId = "VGR400000012",
                        Webhook = null,
                        AssignedDeliveryOrder = new List<string> { "0" },
                        CreatedBy = _user.UserId,
                        CreatedOn = DateTime.Now
                    };
                    try
                    {
                        isnotificationSend = await VMService.DataService.CrewNotificationService.AddSeafarerNotification(updateDetails, token);
                    }
                    catch (OperationCanceledException) { }

                    if (!isnotificationSend)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to send notification.");
                    }
                }
            }
            if(isnotificationSend)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Success! Crew will receive a Notification shortly with further details.");
            }
            RemoveIsBusy();
        }

        private async Task<List<string>> GetCrewRegisteredMobileUserIdsAsync(List<string> crewIdList, CancellationToken token)
        {
            // Returns the subset of the given ids registered as mobile users, or null when
            // cancelled.
            List<string> crewIds = null;

            AddIsBusy();
            try
            {
                crewIds = await VMService.DataService.CrewingDataserviceAPI.GetCrewRegisteredMobileUserIds(new CrewRegisteredMobileUserRequest { CrewIds = crewIdList }, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            return crewIds;
        }
        #endregion

        #region Reject/Correction
        /// <summary>
        /// The RejectLineItem
        /// </summary>
        private void RejectLineItem()
        {
            // Reject and correction share one dialog. The flag selects the mode.
            NavigateRejectAndCorrectionRequired(false);
        }

        /// <summary>
        /// The CorrectionRequiredLineItem
        /// </summary>
        private void CorrectionRequiredLineItem()
        {
            NavigateRejectAndCorrectionRequired(true);
        }

        /// <summary>
        /// The NavigateRejectAndCorrectionRequired
        /// </summary>
        /// <param name="isCorrection">The <see cref="bool"/></param>
        private void NavigateRejectAndCorrectionRequired(bool isCorrection)
        {
            // The dialog receives the entity ids of _selectedLineItems and the crew ids.
            // OnSaveActionCompleted runs when the dialog's action is saved.
            var selectedLineDetails = _selectedLineItems.Select(x => x.Entity.Id).ToList();
            VMService.ModuleNavigationService.CrewMaintenance.NavigateExpenseLineItemRejectView(NavigationContext,
                selectedLineDetails, isCorrection, CrewIds, OnSaveActionCompleted);
        }

        /// <summary>
        /// The OnSaveActionCompleted
        /// </summary>
        private void OnSaveActionCompleted()
        {
            // Broadcasts the same header id message as validate and approve, so listeners can
            // refresh after a reject or correction.
            if (ExpenseHeaderItems != null && ExpenseHeaderItems.Any())
            {
                Messenger.Default.Send<List<int>>(ExpenseHeaderItems.Select(x => x.HeaderId).Distinct().ToList(), NavigationContext != null ? NavigationContext.ID : null);
            }
        }
        #endregion

        /// <summary>
        /// The GetUserDetails
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        private async Task GetUserDetails()
        {

            // _user stays null until this completes. SendNotification reads its UserId.
            AddIsBusy();
            try
            {
                _user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// The SaveLineDetails
        /// </summary>
        /// <returns>The <see cref="Task{bool}"/></returns>
        public async Task<bool> SaveLineDetails()
        {

            // Returns false when there are no rows, no dirty rows, the call is cancelled, or the
            // result is null. Otherwise it returns the service's Success flag.
            if (Items != null && Items.Any())
            {
                /*
                 * Will create a new cancellation token,
                 * and save it,
                 * after making sure that
                 * the pervious cancellation token is saved, and disposed properly
                 */
                ReleaseCurrentCancelationToken();
                // The previous token is released before a new one is created and used for this
                // save.
                var token = CreateCurrentCancelationToken();
                // Only dirty rows that have an entity are sent.
                var request = Items.Where(x => x.IsDirty && x.Entity != null).Select(x => x).ToList();
                if (request.Any())
                {
                    List<CrewExpenseDetails> details = new List<CrewExpenseDetails>();
                    foreach (var item in request)
                    {
                        // Category and activity come from the row's current selections. Everything
                        // else comes from the entity. ExpenseHeaderId.Value requires a header id
                        // on every dirty row. A missing pay value or rate is sent as zero.
                        CrewExpenseDetails expenseDetail = new CrewExpenseDetails()
                        {
                            ApprovedOn = item.Entity.ApprovedOn,
                            CategoryId = item.LineCategoryListSelectedItem == null ? null : item.LineCategoryListSelectedItem.Id,
                            ActivityId = item.LineActivityListSelectedItem == null ? null : item.LineActivityListSelectedItem.Id,
                            ClientId = item.Entity.ClientId,
                            CountryCode = item.Entity.CountryCode,
                            CreatedOn = item.Entity.CreatedOn,
                            Currency = item.Entity.Currency,
                            Description = item.Entity.Description,
                            ExpenseDate = item.Entity.ExpenseDate.GetValueOrDefault(),
                            ExpenseHeaderId = item.Entity.ExpenseHeaderId.Value,
                            Id = item.Entity.Id,
                            IsCancelled = item.Entity.IsCancelled,
                            UpdatedOn = item.Entity.UpdatedOn,
                            Value = item.Entity.Value,
                            ExpenseImagesItems = item.Entity.ExpenseImagesItems,
                            OfficeNotes = item.Entity.OfficeNotes,
                            RejectedOn = item.Entity.RejectedOn,
                            RejectionId = item.Entity.RejectionId,
                            StatusId = item.Entity.StatusId,
                            UserNotes = item.Entity.UserNotes,

                            AccountId = item.Entity.AccountId,
                            AccountDescription = item.Entity.AccountDescription,
                            HeaderId = item.Entity.ExpenseHeaderId.GetValueOrDefault(),
                            ChartHeaderId = item.Entity.ChartHeaderId,
                            CompanyAccountingId = item.Entity.CompanyAccountingId,
                            CompanyAccountingDescription = item.Entity.CompanyAccountingDescription,
                            CompanyAccountingType = (item.AccountingCompanyTypeSelectedItem != null && !string.IsNullOrWhiteSpace(item.AccountingCompanyTypeSelectedItem.Identifier) &&
                                EnumsHelper.HasValidEnumById<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseAccountingCompanyType>(item.AccountingCompanyTypeSelectedItem.Identifier)) ? System.Convert.ToInt16(item.AccountingCompanyTypeSelectedItem.Identifier) : null,
                            CalculatedValue = item.Entity.CalculatedValue == null ? decimal.Zero : item.Entity.CalculatedValue.Value,
                            ExchangeRate = item.Entity.ExchangeRate == null ? decimal.Zero : item.Entity.ExchangeRate.Value,
                            AuxCode = item.Entity.AuxCode
                        };
                        details.Add(expenseDetail);
                    }

                    CrewExpenseResult<List<CrewExpenseError>> result = null;
                    AddIsBusy();
                    try
                    {
                        result = await VMService.DataService.CrewExpensesService.UpdateExpenseDetails(details, token);
                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }

                    if (result != null)
                    {
                        // After any non-null result, even one with Success false, the rows that
                        // are still dirty are cleaned up and the checked list is emptied.
                        Items.Where(x => x.IsDirty && x.Entity != null).Select(x => x).ToList().ForEach(x => x.Cleanup());
                        if (_selectedLineItems != null && _selectedLineItems.Any())
                        {
                            _selectedLineItems.Clear();
                        }
                        return result.Success;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The refresh handler is removed first, so no export re-evaluation runs during
            // teardown.
            OnRefreshComplete -= OnExpenseLinesDetailsRefreshComplete;
            if (ExpenseCurList != null)
            {
                ExpenseCurList.Clear();
                ExpenseCurList = null;
            }
            if (OnSelectedItemChangedRequested != null)
            {
                OnSelectedItemChangedRequested = null;
            }
            if (_tempDetailList != null)
            {
                _tempDetailList = null;
            }
            if (_selectedLineItems != null)
            {
                _selectedLineItems.Clear();
                _selectedLineItems = null;
            }
            // Clear runs on the list instances passed in through these setters, so any other
            // holder of the same list sees it emptied.
            if (RequestHeaderIds != null)
            {
                RequestHeaderIds.Clear();
                RequestHeaderIds = null;
            }
            if (CrewIds != null)
            {
                CrewIds.Clear();
                CrewIds = null;
            }
            if (RequestHeaderStatusIds != null)
            {
                RequestHeaderStatusIds.Clear();
                RequestHeaderStatusIds = null;
            }
            if (ExpenseHeaderItems != null)
            {
                ExpenseHeaderItems.Clear();
                ExpenseHeaderItems = null;
            }
            if (ExpensesCategoryList != null)
            {
                ExpensesCategoryList.Clear();
                ExpensesCategoryList = null;
            }
            if (ExpensesActivityList != null)
            {
                ExpensesActivityList.Clear();
                ExpensesActivityList = null;
            }
            if (_preferredList != null)
            {
                _preferredList = null;
            }
            if (_convertedValues != null)
            {
                _convertedValues.Clear();
                _convertedValues = null;
            }
            if (_user != null)
            {
                _user = null;
            }
            ExpensesDetailsCategorySelectedItem = null;
            ExpensesDetailsActivitySelectedItem = null;
            _validateCommand = null;
            _rejectCommand = null;
            _correctionRequiredCommand = null;
            _viewLogsCommand = null;
            _approveCommand = null;
            _exportCommand = null;
            _splitCommand = null;
            _onLineDetailsCheckboxStateChanged = null;
            if (_rejectReasonColorCodeDetails != null)
            {
                _rejectReasonColorCodeDetails.Clear();
                _rejectReasonColorCodeDetails = null;
            }
            if (_correctionReasonColorCodeDetails != null)
            {
                _correctionReasonColorCodeDetails.Clear();
                _correctionReasonColorCodeDetails = null;
            }
            // The base class is cleaned up last, after every field here is released.
            base.Cleanup();
        }

        #endregion

        #region Entity Properties

        #region Command Properties

        /// <summary>
        /// Gets the ValidateCommand
        /// </summary>
        public RelayCommand ValidateCommand
        {
            // Each command is created on first access. Its CanExecute state reaches the view
            // through RaiseCommandChanges and the refresh handler.
            get { return _validateCommand ?? (_validateCommand = new RelayCommand(ValidateLineItem, CanValidateLineItems)); }
        }

        /// <summary>
        /// Gets the ApproveCommand
        /// </summary>
        public RelayCommand ApproveCommand
        {
            get { return _approveCommand ?? (_approveCommand = new RelayCommand(ApproveLineItem, CanApproveLineItems)); }
        }

        /// <summary>
        /// Gets the RejectCommand
        /// </summary>
        public RelayCommand RejectCommand
        {
            get { return _rejectCommand ?? (_rejectCommand = new RelayCommand(RejectLineItem, CanRejectLineItems)); }
        }

        /// <summary>
        /// Gets the CorrectionRequiredCommand
        /// </summary>
        public RelayCommand CorrectionRequiredCommand
        {
            get { return _correctionRequiredCommand ?? (_correctionRequiredCommand = new RelayCommand(CorrectionRequiredLineItem, CanMarkLineItemsAsCorrectionRequired)); }
        }

        /// <summary>
        /// Gets the ViewLogsCommand
        /// </summary>
        public RelayCommand ViewLogsCommand
        {
            get { return _viewLogsCommand ?? (_viewLogsCommand = new RelayCommand(ViewLogs, CanViewLogs)); }
        }

        /// <summary>
        /// Gets the ExportCommand
        /// </summary>
        public RelayCommand ExportCommand
        {
            get { return _exportCommand ?? (_exportCommand = new RelayCommand(ExportExpenseLineDetails, CanExportExpenseLineDetails)); }
        }

        /// <summary>
        /// Gets the SplitCommand
        /// </summary>
        public RelayCommand SplitCommand
        {
            get { return _splitCommand ?? (_splitCommand = new RelayCommand(Split, CanSplit)); }
        }
        #endregion
        /// <summary>
        /// Gets or sets the OnSelectedItemChangedRequested
        /// </summary>
        public Action<ExpenseDetailsViewModel> OnSelectedItemChangedRequested { get; set; }

        /// <summary>
        /// Gets or sets the CrewExpenseMaximumUSDPayout
        /// This is the max amount allowed for payout without administration approval
        /// </summary>
        public int? CrewExpenseMaximumUSDPayout
        {
            // The limit is copied into each row when GetItems builds it, so a new value affects
            // only rows built afterwards.
            get { return _crewExpenseMaximumUSDPayout; }
            set { Set(() => CrewExpenseMaximumUSDPayout, ref _crewExpenseMaximumUSDPayout, value); }
        }

        /// <summary>
        /// Both permission flags are set once in the constructor and read by the CanExecute methods
        /// and by GetItems.
        /// </summary>
        private bool _isAdminToAllowModificationControlAssigned;
        private bool _isAllowModificationAfterValidate;

        private User _user;

        private bool _isRemarksColumnVisisble;
        /// <summary>
        /// Controls the reason and remarks grid columns and the matching export columns. GetItems
        /// and the activity filter recompute it.
        /// </summary>
        public bool IsRemarksColumnVisisble
        {
            get { return _isRemarksColumnVisisble; }
            set { Set(() => IsRemarksColumnVisisble, ref _isRemarksColumnVisisble, value); }
        }

        private bool _isListFiltered;
        /// <summary>
        /// Gets a value indicating whether IsListFiltered
        /// </summary>
        public bool IsListFiltered
        {
            // The setter is private. The filters set it to true, and ClearItemsOnHeaderChange sets
            // it back to false.
            get { return _isListFiltered; }
            private set { Set(() => IsListFiltered, ref _isListFiltered, value); }
        }

        private List<Lookup> _expenseCurList;
        /// <summary>
        /// Gets or sets the ExpenseCurList
        /// </summary>
        public List<Lookup> ExpenseCurList
        {
            get { return _expenseCurList; }
            set { Set(() => ExpenseCurList, ref _expenseCurList, value); }
        }

        private List<int> _reqHeaderIds;
        /// <summary>
        /// Gets or sets the RequestHeaderIds
        /// </summary>
        public List<int> RequestHeaderIds
        {
            // While null, GetItems skips the fetch and CanSplit returns false.
            get { return _reqHeaderIds; }
            set { Set(() => RequestHeaderIds, ref _reqHeaderIds, value); }
        }

        private List<int> _requestHeaderStatusIds;
        /// <summary>
        /// Gets or sets the RequestHeaderStatusIds
        /// </summary>
        public List<int> RequestHeaderStatusIds
        {
            get { return _requestHeaderStatusIds; }
            set { Set(() => RequestHeaderStatusIds, ref _requestHeaderStatusIds, value); }
        }

        /// <summary>
        /// Gets or sets the ExpenseHeaderItems
        /// </summary>
        public List<ExpenseHeaderItems> ExpenseHeaderItems
        {
            // A plain property with no change notification. It must be set before GetItems,
            // otherwise even fetched lines give an empty result.
            get { return _expenseHeaderItems; }
            set { _expenseHeaderItems = value; }
        }
        private List<ExpenseHeaderItems> _expenseHeaderItems;

        private List<CrewExpenseCategory> _expensesCategoryList;
        /// <summary>
        /// Gets or sets the ExpensesCategoryList
        /// </summary>
        public List<CrewExpenseCategory> ExpensesCategoryList
        {
            get { return _expensesCategoryList; }
            set { Set(() => ExpensesCategoryList, ref _expensesCategoryList, value); }
        }

        private List<CrewExpenseCategory> _expensesActivityList;
        /// <summary>
        /// Gets or sets the ExpensesActivityList
        /// </summary>
        public List<CrewExpenseCategory> ExpensesActivityList
        {
            get { return _expensesActivityList; }
            set { Set(() => ExpensesActivityList, ref _expensesActivityList, value); }
        }

        private CrewExpenseCategory _expensesDetailsCategorySelectedItem;
        /// <summary>
        /// Gets or sets the ExpensesDetailsCategorySelectedItem
        /// </summary>
        public CrewExpenseCategory ExpensesDetailsCategorySelectedItem
        {
            get { return _expensesDetailsCategorySelectedItem; }
            set
            {
                // OnCategorySelectedItemChanged runs on every assignment, even when the value is
                // unchanged, so assigning null always re-filters.
                Set(() => ExpensesDetailsCategorySelectedItem, ref _expensesDetailsCategorySelectedItem, value);
                OnCategorySelectedItemChanged(value);
            }
        }

        private CrewExpenseCategory _expensesDetailsActivitySelectedItem;
        /// <summary>
        /// Gets or sets the ExpensesDetailsActivitySelectedItem
        /// </summary>
        public CrewExpenseCategory ExpensesDetailsActivitySelectedItem
        {
            get { return _expensesDetailsActivitySelectedItem; }
            set
            {
                // Unlike the category setter, the activity filter runs only when the value
                // actually changes.
                if (Set(() => ExpensesDetailsActivitySelectedItem, ref _expensesDetailsActivitySelectedItem, value))
                {
                    OnActivitySelectedItemChanged(value);
                }
            }
        }

        private bool _isAllSelected;
        /// <summary>
        /// Gets or sets a value indicating whether IsAllSelected
        /// </summary>
        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            set
            {
                // The bulk change runs only when the value changes, so setting the same value
                // leaves rows untouched.
                if (Set(() => IsAllSelected, ref _isAllSelected, value))
                {
                    AllCheckBoxSelectedChanged();
                }
            }
        }

        private SpecialisedObservableCollection<Lookup> _accountingCompanyTypesList;
        /// <summary>
        /// Gets or sets the AccountingCompanyTypesList
        /// </summary>
        public SpecialisedObservableCollection<Lookup> AccountingCompanyTypesList
        {
            get { return _accountingCompanyTypesList; }
            set { Set(() => AccountingCompanyTypesList, ref _accountingCompanyTypesList, value); }
        }

        private bool _isSendForPayment;

        /// <summary>
        /// Gets or sets the IsSendForPayment.
        /// </summary>
        public bool IsSendForPayment
        {
            get { return _isSendForPayment; }
            set { Set(() => IsSendForPayment, ref _isSendForPayment, value); }
        }

        private List<string> _crewIds;
        /// <summary>
        /// Gets or sets the CrewIds
        /// </summary>
        public List<string> CrewIds
        {
            get { return _crewIds; }
            // Used as the notification recipient list after approval and passed to the reject and
            // correction dialog.
            set { Set(() => CrewIds, ref _crewIds, value); }
        }

        private bool _isPaymentMethod;
        public bool IsPaymentMethod
        {
            get { return _isPaymentMethod; }
            // Gates approval. Its setter does not re-evaluate the commands, so RaiseCommandChanges
            // has to be called after changing it.
            set { Set(() => IsPaymentMethod, ref _isPaymentMethod, value); }
        }
        #endregion
    }
}
