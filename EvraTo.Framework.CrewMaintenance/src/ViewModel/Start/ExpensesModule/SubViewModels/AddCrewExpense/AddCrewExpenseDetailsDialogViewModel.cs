/*
 * Drives a dialog that adds, edits, views or splits a crew expense header together with its line
 * items. RefreshAsync reads the navigation parameters and loads currencies, expense categories and
 * reason colour codes into static caches that all instances share. It then either loads an
 * existing header or creates an empty one, and builds the line-item collection from that header.
 * Header change events are routed to the line-item collection, so exchange values, vessel, company
 * and activity follow the header. Selecting a crew member fills the header and, when adding, picks
 * a default payment method. Saving validates the header and lines, packs attachments as Base64,
 * and calls the split, add or update service before broadcasting the result and closing.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Model.ManageActivity;
using EvraTo.Framework.Common.Module.ViewModel.CrewMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.SubViewModels.AddCrewExpense
{
    /// <summary>
    /// Instances share the static caches declared below. Cleanup leaves them in place; only
    /// CleanupStaticProperties empties them, so the next RefreshAsync fetches them again.
    /// </summary>
    public class AddCrewExpenseDetailsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Preferred-currency attributes, fetched only while this is null. A fetched empty list
        /// therefore stays cached, while a cancelled fetch leaves it null so the next refresh
        /// retries. GetCurrencyList reads it, so it has to be loaded before the currency list is
        /// built.
        /// </summary>
        private static List<TableAttribute> _preferredCurrencylist = null;
        private readonly static List<int> _validStatusForEditPaymentDetailsOnly
            = new List<int>()
                {
                    (int)Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseHeaderStatusEnum.Approved,
                    (int)Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseHeaderStatusEnum.QueriedByAccounts,
                    (int)Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseHeaderStatusEnum.QueriedForManager
                };

        /// <summary>
        /// Expense categories as lookups sorted by description, with the category type in
        /// LookupCode. They are refetched whenever the cache is null or empty. RefreshAsync splits
        /// them into Message-type entries for the activity list and Payment-type entries for the
        /// line categories.
        /// </summary>
        private static List<Lookup> _expenseCategoryPersistant = null;
        private const string _expenseRejectReasonColorCodeCategory = "ExpenseRejectReason";
        private const string _expenseCorrectionColorCodeCategory = "ExpenseCorrectionReason";
        /// <summary>
        /// Reason colour codes for the reject and correction categories named above. They are
        /// fetched when the cache is null or empty and passed unchanged to the line-item
        /// collection.
        /// </summary>
        private static List<Contracts.Custom.Crew.CrewStatusColorDetail> _reasonColorCodeDetails = null;
        /// <summary>
        /// Line item ids taken from the CrewExpenseLineItems parameter. A non-empty list switches
        /// the dialog into split mode, which changes the title, description editability, header
        /// comment, save command enabling and the service called on save.
        /// </summary>
        private List<int> _lineItemIds;

        #region public variables

        private bool _isSplitExpenseHeader = false;
        /// <summary>
        /// Set to true only after an existing header was loaded together with line item ids. While
        /// true, the save command can run even when nothing is dirty.
        /// </summary>
        public bool IsSplitExpenseHeader
        {
            get
            {
                return _isSplitExpenseHeader;
            }
            set
            {
                Set(() => IsSplitExpenseHeader, ref _isSplitExpenseHeader, value);
            }
        }

        private CrewSeafarerLookupControlViewModel _seafarerDetailsLookup;
        public CrewSeafarerLookupControlViewModel SeafarerDetailsLookup
        {
            get
            {
                return _seafarerDetailsLookup;
            }
            set
            {
                Set(() => SeafarerDetailsLookup, ref _seafarerDetailsLookup, value);
            }
        }

        private DateTime _selectableDate;
        /// <summary>
        /// Set in Initialise to the last tick of the current day.
        /// </summary>
        public DateTime SelectableDate
        {
            get
            {
                return _selectableDate;
            }
            set
            {
                Set(() => SelectableDate, ref _selectableDate, value);
            }
        }

        private CrewExpenseHeaderRequestViewModel _crewExpenseHeaderDetails;
        public CrewExpenseHeaderRequestViewModel CrewExpenseHeaderDetails
        {
            get
            {
                return _crewExpenseHeaderDetails;
            }
            set
            {
                Set(() => CrewExpenseHeaderDetails, ref _crewExpenseHeaderDetails, value);
            }
        }

        private List<Lookup> _currencyList;
        public List<Lookup> CurrencyList
        {
            get
            {
                return _currencyList;
            }
            set
            {
                Set(() => CurrencyList, ref _currencyList, value);
            }
        }

        private CrewExpenseDetailsEditableCollectionViewModel _crewExpenseDetails;
        /// <summary>
        /// Built near the end of RefreshAsync, after the header exists, and null until then. Save
        /// treats a null collection as having no lines to check.
        /// </summary>
        public CrewExpenseDetailsEditableCollectionViewModel CrewExpenseDetails
        {
            get
            {
                return _crewExpenseDetails;
            }
            set
            {
                Set(() => CrewExpenseDetails, ref _crewExpenseDetails, value);
            }
        }

        private bool _isInEditmode;
        /// <summary>
        /// True whenever a non-zero header id was passed, including the split and view cases. It is
        /// set before the header is loaded, because SelectedCrewChanged skips its assignment and
        /// payment-method lookups in edit mode.
        /// </summary>
        public bool IsInEditMode
        {
            get
            {
                return _isInEditmode;
            }
            set
            {
                Set(() => IsInEditMode, ref _isInEditmode, value);
            }
        }

        private bool _isDescriptionEditable;
        public bool IsDescriptionEditable
        {
            get
            {
                return _isDescriptionEditable;
            }
            set
            {
                Set(() => IsDescriptionEditable, ref _isDescriptionEditable, value);
            }
        }

        private bool _isStatusApproved = false;
        public bool IsStatusApproved
        {
            get
            {
                return _isStatusApproved;
            }
            set
            {
                Set(() => IsStatusApproved, ref _isStatusApproved, value);
            }
        }

        private bool _isStatusApprovedOrSendForpayment = false;
        public bool IsStatusApprovedOrSendForpayment
        {
            get
            {
                return _isStatusApprovedOrSendForpayment;
            }
            set
            {
                Set(() => IsStatusApprovedOrSendForpayment, ref _isStatusApprovedOrSendForpayment, value);
            }
        }

        private bool _isPaymentSelectable = false;
        /// <summary>
        /// Becomes true when a crew member is selected and false when the selection is cleared. For
        /// a loaded header in SentForPayment status, GetCrewExpenseHeaderDetailsAsync forces it
        /// back to false.
        /// </summary>
        public bool IsPaymentSelectable
        {
            get
            {
                return _isPaymentSelectable;
            }
            set
            {
                Set(() => IsPaymentSelectable, ref _isPaymentSelectable, value);
            }
        }

        private bool _isStatusSendForPayment = false;
        public bool IsStatusSendForPayment
        {
            get
            {
                return _isStatusSendForPayment;
            }
            set
            {
                Set(() => IsStatusSendForPayment, ref _isStatusSendForPayment, value);
            }
        }


        private List<CrewAssignmentDetailsViewModel> _crewAssignmentList;
        public List<CrewAssignmentDetailsViewModel> CrewAssignmentList
        {
            get
            {
                return _crewAssignmentList;
            }
            set
            {
                Set(() => CrewAssignmentList, ref _crewAssignmentList, value);
            }
        }

        private BaseScrollItem<CrewSearchResultViewModel> _selectedCrewDetails;
        /// <summary>
        /// Set returns true only when the value actually changes, so assigning the same item again
        /// does not rerun the crew handling in SelectedCrewChanged.
        /// </summary>
        public BaseScrollItem<CrewSearchResultViewModel> SelectedCrewDetails
        {
            get
            {
                return _selectedCrewDetails;
            }
            set
            {
                if (Set(() => SelectedCrewDetails, ref _selectedCrewDetails, value))
                {
                    SelectedCrewChanged(value);
                }
            }
        }

        private List<Lookup> _paymentMethods;
        public List<Lookup> PaymentMethods
        {
            get
            {
                return _paymentMethods;
            }
            set
            {
                Set(() => PaymentMethods, ref _paymentMethods, value);
            }
        }

        private List<Lookup> _activityList;
        public List<Lookup> ActivityList
        {
            get
            {
                return _activityList;
            }
            set
            {
                Set(() => ActivityList, ref _activityList, value);
            }
        }

        private RelayCommand _saveCrewExpenseDetailsCommand;
        /// <summary>
        /// Created lazily on first access. RaiseCommandChanges refreshes it only once it exists,
        /// and Cleanup drops it, so a later access builds a new one.
        /// </summary>
        public RelayCommand SaveCrewExpenseDetailsCommand
        {
            get
            {
                return _saveCrewExpenseDetailsCommand ?? (_saveCrewExpenseDetailsCommand = new RelayCommand(SaveCrewExpenseDetails, CanSaveCrewExpenseDetails));
            }
        }

        #endregion

        /// <summary>
        /// Title and name both start as the add text. RefreshAsync replaces Title according to the
        /// mode it detects.
        /// </summary>
        public AddCrewExpenseDetailsDialogViewModel() : base("Add Crew Expenses", "Add Crew Expenses", null) { }

        /// <summary>
        /// Reads the maximum USD payout global setting and hands it to the line-item collection. On
        /// cancellation, settings stays null, which gives a null limit. A present value is
        /// converted with Convert.ToInt32, so a stored "500" becomes 500.
        /// </summary>
        private async Task CrewExpenseMaximumUSDPayout(CancellationToken cancellationToken)
        {
            Dictionary<string, string> settings = null;

            AddIsBusy();
            try
            {
                settings = await VMService.DataService.CrewingDataserviceAPI.GetGlobalSettingsInKeyValuePair(new List<string> { LocalCodes.GBL_Crew_Expense_Maximum_USD_Payout }, cancellationToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            int? crewExpenseMaximumUSDPayout = (settings != null && settings.TryGetValueCustom(LocalCodes.GBL_Crew_Expense_Maximum_USD_Payout) != null) ? Convert.ToInt32(settings.TryGetValueCustom(LocalCodes.GBL_Crew_Expense_Maximum_USD_Payout)) : null;
            // The limit is stored only when the line-item collection exists; otherwise it is
            // discarded.
            if (CrewExpenseDetails != null)
                CrewExpenseDetails.CrewExpenseMaximumUSDPayout = crewExpenseMaximumUSDPayout;
        }

        /// <summary>
        /// Static, so one result serves all instances. It fetches only when the cache is null or
        /// empty and a data service is given, and a cancelled request leaves the cache as it was.
        /// </summary>
        private static async Task InitExpenseReasonColorCodeDetailsAsync(IDataService dataService, CancellationToken token)
        {
            if ((_reasonColorCodeDetails == null || !_reasonColorCodeDetails.Any()) && dataService != null)
            {
                try
                {
                    _reasonColorCodeDetails = await dataService.CrewingDataserviceAPI.GetCrewStatusColorCodes(new List<string> { _expenseRejectReasonColorCodeCategory, _expenseCorrectionColorCodeCategory }, token);
                }
                catch (OperationCanceledException)
                {

                }
            }
        }

        /// <summary>
        /// Enters only for a null or empty cache and nulls it first. A cancelled or empty response
        /// therefore leaves it null, and the next call tries again.
        /// </summary>
        private static async Task InitExpenseCategoryAsync(IDataService dataService, CancellationToken token)
        {
            if ((_expenseCategoryPersistant == null || !_expenseCategoryPersistant.Any()) && dataService != null)
            {
                _expenseCategoryPersistant = null;

                List<CrewExpenseCategory> expenseCategory = null;
                try
                {
                    expenseCategory = await dataService.CrewExpensesService.GetExpenseCategory(token);
                }
                catch (OperationCanceledException)
                {

                }

                if (expenseCategory != null && expenseCategory.Any())
                {
                    _expenseCategoryPersistant = new List<Lookup>();
                    // Each category becomes a Lookup whose Identifier is the numeric id as text.
                    // Its LookupCode carries the category type, which RefreshAsync later compares
                    // with the Message and Payment key values.
                    _expenseCategoryPersistant.AddRange(expenseCategory.Select(x => new Lookup
                    {
                        Identifier = Convert.ToString(x.Id),
                        Description = x.Name,
                        ShortCode = x.ShortCode,
                        LookupCode = x.CategoryType
                    }).OrderBy(x => x.Description).ToList());
                }
            }
        }

        /// <summary>
        /// Enabled when the navigation context is dirty and a header entity exists, or in split
        /// mode regardless of dirtiness, so a split can be saved without any edit. It is
        /// re-evaluated through RaiseCommandChanges when IsDirtyChanged fires or when the line
        /// collection calls back.
        /// </summary>
        private bool CanSaveCrewExpenseDetails()
        {
            return NavigationContext != null && (
                    (NavigationContext.IsDirty && CrewExpenseHeaderDetails != null && CrewExpenseHeaderDetails.Entity != null) ||
                    IsSplitExpenseHeader
                );
        }

        /// <summary>
        /// Validates, then builds the request from the header entity and its lines, then starts
        /// ExecuteSave. The returned task is kept in a local and not awaited, so this command
        /// returns while the save is still running, and ExecuteSave reports the outcome itself.
        /// </summary>
        private void SaveCrewExpenseDetails()
        {
            var isValid = false;
            isValid = CrewExpenseHeaderDetails.Validate();
            // Stops when the header is invalid, or when a line collection exists but is empty or
            // has an invalid line. A null collection passes this check.
            if (!isValid || (isValid && CrewExpenseDetails != null && (!CrewExpenseDetails.Any() || !CrewExpenseDetails.IsAllDetailsValid())))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Please fill all mandatory details.");
                return;
            }

            var save = CrewExpenseHeaderDetails.Entity;
            if (CrewExpenseDetails != null && CrewExpenseDetails.Any())
            {
                // The detail list is rebuilt from scratch on every save. A missing submitted date
                // defaults to today, and the time part is removed either way.
                save.ExpenseDetails = new List<CrewExpenseDetails>();
                save.SubmittedDate = (save.SubmittedDate ?? DateTime.Today).Date;
                decimal calculatedValue = 0;
                // Lines without an entity are skipped, and their value is left out of the total.
                // Each line date falls back to today. TotalValue is the sum of CalculatedValue, so
                // lines of 12.50 and 7.25 give 19.75.
                foreach (var item in CrewExpenseDetails.Where(item => item.Entity != null))
                {
                    var entityItem = item.Entity;
                    entityItem.ExpenseDate = (item.SelectedExpenseLineDate ?? DateTime.Today).Date;
                    calculatedValue += item.CalculatedValue;
                    if (item.Attachments != null && item.Attachments.Any())
                    {
                        entityItem.ExpenseImages = new List<CrewExpenseDetailsAttachments>();
                        // Sequence numbers restart at 1 for every line and advance only for
                        // attachments that have a file path. Attachments with a path, a blank path
                        // and another path get sequences 1 and 2.
                        var seq = 1;
                        foreach (var attachment in item.Attachments)
                        {
                            if (!string.IsNullOrWhiteSpace(attachment.FilePath))
                            {
                                var fullPath = attachment.FilePath;
                                // Name and extension come from the file-name part of the path,
                                // while the bytes are read from the full path. An exception while
                                // reading the file leaves this method before any request is sent.
                                var idx = Path.GetFileName(fullPath);
                                FileInfo fi = new FileInfo(idx);
                                Byte[] bytes = File.ReadAllBytes(fullPath);
                                // Size is in kilobytes, rounded to a whole number with
                                // Math.Round's default to-even rule. For example, 1536 bytes is
                                // 1.5 and gives 2, and 2560 bytes is 2.5 and also gives 2.
                                var upFile = new CrewExpenseDetailsAttachments
                                {
                                    Filename = fi.Name,
                                    FileSize = (long)Math.Round((bytes.Length / 1024.0), 0),
                                    FileType = fi.Extension,
                                    ImageSequence = seq,
                                    Base64File = Convert.ToBase64String(bytes),
                                    CreatedOn = DateTime.Now,
                                    Notes = attachment.Notes
                                };
                                entityItem.ExpenseImages.Add(upFile);
                                seq++;
                            }
                        }
                    }
                    save.ExpenseDetails.Add(entityItem);
                }

                save.TotalValue = calculatedValue;
            }

            // A payment type without a chosen payment method is dropped, with an info message, and
            // the save still goes ahead without it.
            if (save.PaymentType != null && string.IsNullOrWhiteSpace(save.PaymentMethodId))
            {
                save.PaymentType = null;
                VMService.DialogService.AlertOnUI(MessageType.Info, "Payment method was not selected.");
            }
            var t = ExecuteSave(save);
        }

        /// <summary>
        /// Picks the service call by mode: split when line item ids were passed, add when not in
        /// edit mode, otherwise update. Cancellation leaves the result null, which is reported as a
        /// failure below.
        /// </summary>
        private async Task ExecuteSave(CrewExpenseHeaderRequest saveRequest)
        {
            AddIsBusy();
            ExpenseHeader result = null;

            try
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // For a split, the loaded header's id becomes ParentHeaderId and Id is reset to 0,
                // so the request describes a new header. A request whose id is already 0 leaves
                // ParentHeaderId untouched.
                if (_lineItemIds != null && _lineItemIds.Any())
                {
                    if (saveRequest.Id != 0)
                        saveRequest.ParentHeaderId = saveRequest.Id;
                    saveRequest.Id = 0;
                    result = await VMService.DataService.CrewExpensesService.SplitExpense(saveRequest, token);
                }
                else if (!IsInEditMode)
                {
                    result = await VMService.DataService.CrewExpensesService.AddExpense(saveRequest, token);
                }
                else
                {
                    result = await VMService.DataService.CrewExpensesService.UpdateExpenseHeader(saveRequest, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Crew expense header saved successfully.");
                // Receivers registered for AddEditCrewExpenseMessagerToken get the saved header
                // before the dialog closes.
                Messenger.Default.Send(result, Messages.AddEditCrewExpenseMessagerToken);
                CloseAfterSave();
            }
            else
            {
                // Split mode also has IsInEditMode set, so a failed split shows the edit failure
                // message.
                VMService.DialogService.AlertOnUI(MessageType.Error, (!IsInEditMode ? "Failed to add crew expense header." : "Failed to edit selected header."));
            }
        }

        /// <summary>
        /// Declared async void because it is started from the SelectedCrewDetails setter. It copies
        /// the crew's id, name, company number and rank onto the header. In edit mode nothing is
        /// awaited, so it completes inside the setter and only sets IsPaymentSelectable beyond the
        /// copied fields.
        /// </summary>
        private async void SelectedCrewChanged(BaseScrollItem<CrewSearchResultViewModel> selectedCrew)
        {
            if (CrewExpenseHeaderDetails != null && CrewExpenseHeaderDetails.Entity != null &&
                selectedCrew != null && selectedCrew.Entity != null)
            {
                CrewExpenseHeaderDetails.CrewId = selectedCrew.Entity.CrewId;
                CrewExpenseHeaderDetails.Fullname = selectedCrew.Entity.FullName;
                CrewExpenseHeaderDetails.PCN = selectedCrew.Entity.PersonalCompanyNumber;
                CrewExpenseHeaderDetails.RankShortCode = selectedCrew.Entity.RankShortCode;
                CrewExpenseHeaderDetails.RankId = selectedCrew.Entity.RankId;

                // Only a new header gets its assignments loaded and a default payment method. A
                // bank account wins; the payroll card is checked only when there is no bank
                // account; with neither, the type is cleared.
                if (!IsInEditMode)
                {
                    await GetCrewAssignmentDetailsAsync(selectedCrew.Entity.CrewId);
                    var crewHasBankAccount = await CheckIfCrewHasExpenseBankAccount(selectedCrew.Entity.CrewId);
                    if (crewHasBankAccount)
                    {
                        // This is set only if PaymentMethods has a Bank Account entry; otherwise
                        // it becomes null, not a fallback value.
                        CrewExpenseHeaderDetails.SelectedExpensePaymentMethodType = PaymentMethods == null ? null : PaymentMethods.Any(x => x.Identifier == EnumsHelper.GetKeyValue(CrewExpensePaymentTypeEnum.BankAccount)) ? PaymentMethods.First(x => x.Identifier == EnumsHelper.GetKeyValue(CrewExpensePaymentTypeEnum.BankAccount)).Identifier : null;
                    }
                    else if (await CheckIsExpensePayrolCardAvailable(selectedCrew.Entity.CrewId))
                    {
                        CrewExpenseHeaderDetails.SelectedExpensePaymentMethodType = PaymentMethods == null ? null : PaymentMethods.Any(x => x.Identifier == EnumsHelper.GetKeyValue(CrewExpensePaymentTypeEnum.PaymentCard)) ? PaymentMethods.First(x => x.Identifier == EnumsHelper.GetKeyValue(CrewExpensePaymentTypeEnum.PaymentCard)).Identifier : null;
                    }
                    else
                    {
                        CrewExpenseHeaderDetails.SelectedExpensePaymentMethodType = null;
                    }

                    // Once a type is chosen, its payment method details are loaded. After a
                    // one-second delay, the first entry flagged IsExpenseTypePaymentMethod is
                    // selected, if there is one.
                    if (!string.IsNullOrWhiteSpace(CrewExpenseHeaderDetails.SelectedExpensePaymentMethodType))
                    {
                        await CrewExpenseHeaderDetails.GetPaymentMethodDetailsAsync();

                        await Task.Delay(1000);

                        if (CrewExpenseHeaderDetails.CrewExpensePaymentMethodsDetails != null && CrewExpenseHeaderDetails.CrewExpensePaymentMethodsDetails.Any(x => x.IsExpenseTypePaymentMethod))
                        {
                            CrewExpenseHeaderDetails.SelectedExpensePaymentMethodsDetails = CrewExpenseHeaderDetails.CrewExpensePaymentMethodsDetails.First(x => x.IsExpenseTypePaymentMethod);
                        }
                    }
                }

                IsPaymentSelectable = true;
            }
            else if (CrewExpenseHeaderDetails != null && CrewExpenseHeaderDetails.Entity != null)
            {
                CrewExpenseHeaderDetails.CrewId = null;
                CrewExpenseHeaderDetails.Fullname = null;
                CrewExpenseHeaderDetails.PCN = null;
                CrewExpenseHeaderDetails.RankShortCode = null;
                CrewExpenseHeaderDetails.RankId = null;
                ClearCrewAssignmentDetails();
                CrewExpenseHeaderDetails.SelectedExpensePaymentMethodType = null;
                IsPaymentSelectable = false;
            }
        }

        /// <summary>
        /// Asks whether the crew has an expense bank account, with the payroll card check skipped.
        /// Cancellation returns false, which SelectedCrewChanged treats as no account.
        /// </summary>
        private async Task<bool> CheckIfCrewHasExpenseBankAccount(string crewId)
        {
            var result = false;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSCrewingAPI.CheckCrewExpenseAccountExists(new CrewExpenseBankAccountSearchRequest { CrewId = crewId, AllotmentId = null, SkipExpensePayrollCardCheck = true }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            return result;
        }

        /// <summary>
        /// Counterpart of the bank account check for the expense payroll card, with the bank
        /// details check skipped. Cancellation also returns false.
        /// </summary>
        private async Task<bool> CheckIsExpensePayrolCardAvailable(string crewId)
        {
            var result = false;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSCrewingAPI.CheckIsExpensePayrolCardAvailable(new CrewExpenseBankPaymentCardSearchRequest { CrewId = crewId, CrewPaymentCardDetailsId = null, SkipExpenseBankDetailsCheck = true }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            return result;
        }

        /// <summary>
        /// Gets the preferred currency list.
        /// </summary>
        private async Task GetExpensePreferredCurrencyListAsync(CancellationToken token)
        {
            // Fetches only while the static cache is null, so one completed load, even an empty
            // one, serves every later dialog until CleanupStaticProperties runs.
            if (_preferredCurrencylist == null)
            {
                AddIsBusy();
                try
                {
                    _preferredCurrencylist = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(LocalCodes.CrewExpensePreferredCurrency, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Builds CurrencyList with the preferred currencies first, in BitValue order, followed by
        /// the remaining currencies in service order. With a service list of EUR, GBP, USD and
        /// preferences USD (BitValue 1) and EUR (BitValue 2), the result is USD, EUR, GBP.
        /// Preferences with no matching currency identifier are dropped by the join.
        /// </summary>
        private async Task GetCurrencyList(CancellationToken token)
        {
            AddIsBusy();
            List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> localCurrencyList = null;
            List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> prefferedCurrencyList = null;
            try
            {

                localCurrencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (_preferredCurrencylist != null && _preferredCurrencylist.Any() && localCurrencyList != null && localCurrencyList.Any())
            {
                prefferedCurrencyList = (from p in localCurrencyList
                                         join pm in _preferredCurrencylist on p.Identifier equals pm.AttributeName
                                         select new
                                         {
                                             p,
                                             pm
                                         }).OrderBy(a => a.pm.BitValue).Select(a => new EvraTo.DataServices.Shared.Contracts.Common.Lookup { Identifier = a.p.Identifier, Description = a.p.Description }).ToList();
                // Appends each service currency whose identifier is not already present, so a
                // preferred currency is not listed a second time.
                prefferedCurrencyList.AddRange(localCurrencyList.Where(local => prefferedCurrencyList.All(preffered => local.Identifier != preffered.Identifier)));

                CurrencyList = prefferedCurrencyList;
            }
            else if (localCurrencyList != null && localCurrencyList.Any())
                CurrencyList = new List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>(localCurrencyList.Select(item => new EvraTo.DataServices.Shared.Contracts.Common.Lookup { Identifier = item.Identifier, Description = item.Identifier }));
        }

        /// <summary>
        /// Attached at the end of RefreshAsync, so every change of the dirty flag re-evaluates the
        /// save command.
        /// </summary>
        private void NavigationContext_IsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads an existing header and derives from it the status flags, the selected crew, the
        /// assignment, the activity and the payment selections. When the request fails or is
        /// cancelled, nothing here changes and CrewExpenseHeaderDetails keeps its earlier value.
        /// </summary>
        private async Task GetCrewExpenseHeaderDetailsAsync(int crewExpenseHeaderId)
        {
            AddIsBusy();
            CrewExpenseHeaderRequest result = null;
            var token = GetCurrentCancellationToken();
            try
            {
                result = await VMService.DataService.CrewExpensesService.GetCrewExpenseHeaderDetailsByHeaderId(crewExpenseHeaderId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                CrewExpenseHeaderDetails = new CrewExpenseHeaderRequestViewModel(result, this.NavigationContext);
                // A StatusId of null or 0 counts as no status, so all three flags are false for
                // it.
                IsStatusApproved = (CrewExpenseHeaderDetails.StatusId != null && CrewExpenseHeaderDetails.StatusId != 0) && CrewExpenseHeaderDetails.StatusId == (int)Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseHeaderStatusEnum.Approved;
                IsStatusSendForPayment = (CrewExpenseHeaderDetails.StatusId != null && CrewExpenseHeaderDetails.StatusId != 0) && CrewExpenseHeaderDetails.StatusId == (int)Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseHeaderStatusEnum.SentForPayment;
                IsStatusApprovedOrSendForpayment = (CrewExpenseHeaderDetails.StatusId != null) &&
                        (CrewExpenseHeaderDetails.StatusId != 0 &&
                        (CrewExpenseHeaderDetails.StatusId == (int)Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseHeaderStatusEnum.Approved ||
                        CrewExpenseHeaderDetails.StatusId == (int)Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseHeaderStatusEnum.SentForPayment));

                List<CrewPersonalDetailsResponse> crewPersonalDetails = null;
                if (!string.IsNullOrWhiteSpace(result.CrewId))
                {
                    crewPersonalDetails = await GetCrewPersonalDetailsAsync(new List<string> { result.CrewId }, token);
                }

                // Assigning SelectedCrewDetails runs SelectedCrewChanged, which copies these
                // values onto the header and sets IsPaymentSelectable to true. The display name is
                // built as "SurName, ForeName" from the first returned record.
                if (SeafarerDetailsLookup != null
                    && crewPersonalDetails != null && crewPersonalDetails.Any())
                {
                    var crewDetail = crewPersonalDetails.FirstOrDefault();
                    SelectedCrewDetails = new BaseScrollItem<CrewSearchResultViewModel>
                    {
                        Entity = new CrewSearchResultViewModel(NavigationContext)
                        {
                            Entity = new EvraTo.DataServices.Shared.Contracts.Crew.CrewSearchResult { CrewId = crewDetail.CrewId },
                            FullName = $"{crewDetail.SurName}, {crewDetail.ForeName}",
                            RankId = result.RankId,
                            RankShortCode = result.RankShortCode,
                            PersonalCompanyNumber = result.PCN
                        },
                    };
                }

                // Turns payment selection off again for a header already SentForPayment, so after
                // the crew was set above it goes from true to false. Any other status keeps the
                // current value.
                IsPaymentSelectable = IsPaymentSelectable && !IsStatusSendForPayment;
                // The assignment list is rebuilt as a single entry from the fields stored on the
                // header rather than fetched, and that entry is selected.
                if (!string.IsNullOrWhiteSpace(CrewExpenseHeaderDetails.AssignmentDescription))
                {
                    CrewAssignmentList = new List<CrewAssignmentDetailsViewModel>();
                    CrewAssignmentList.Add(new CrewAssignmentDetailsViewModel(new Contracts.Custom.Crew.CrewAssignmentDetails
                    {
                        CrewServiceId = CrewExpenseHeaderDetails.ServiceRecordId,
                        VesselId = CrewExpenseHeaderDetails.VesselId,
                        VesselName = CrewExpenseHeaderDetails.VesselName,
                        AssignmentDescription = CrewExpenseHeaderDetails.AssignmentDescription,
                        CoyId = CrewExpenseHeaderDetails.CompanyAccountingId
                    }, NavigationContext));
                    CrewExpenseHeaderDetails.SelectedCrewAssignmentDetails = CrewAssignmentList.FirstOrDefault();
                }

                // A stored payment type becomes the string key the selector uses, so 2 becomes
                // "2". Its method details are loaded before the stored method id is matched below.
                if (CrewExpenseHeaderDetails.PaymentType != null && CrewExpenseHeaderDetails.PaymentType != 0)
                {
                    CrewExpenseHeaderDetails.SelectedExpensePaymentMethodType = $"{CrewExpenseHeaderDetails.PaymentType}";
                    await CrewExpenseHeaderDetails.GetPaymentMethodDetailsAsync();
                }

                if (CrewExpenseHeaderDetails.ActivityId != null && CrewExpenseHeaderDetails.ActivityId != 0)
                {
                    CrewExpenseHeaderDetails.SelectedExpenseHeaderActivity = $"{CrewExpenseHeaderDetails.ActivityId}";
                }

                // The saved method is selected only when the loaded details contain an entry with
                // the same ExpensePaymentMethodId, compared as ordinal strings.
                if (!string.IsNullOrWhiteSpace(CrewExpenseHeaderDetails.PaymentMethodId) &&
                    CrewExpenseHeaderDetails.CrewExpensePaymentMethodsDetails != null &&
                    CrewExpenseHeaderDetails.CrewExpensePaymentMethodsDetails.Any(x => string.Equals(x.ExpensePaymentMethodId, CrewExpenseHeaderDetails.PaymentMethodId)))
                {
                    CrewExpenseHeaderDetails.SelectedExpensePaymentMethodsDetails = CrewExpenseHeaderDetails.CrewExpensePaymentMethodsDetails.FirstOrDefault(x => string.Equals(x.ExpensePaymentMethodId, CrewExpenseHeaderDetails.PaymentMethodId));
                }
            }
        }

        /// <summary>
        /// Returns null when cancelled; the caller checks for null and empty before using the
        /// result.
        /// </summary>
        private async Task<List<CrewPersonalDetailsResponse>> GetCrewPersonalDetailsAsync(List<string> crewIds,
          CancellationToken cancellationToken)
        {
            AddIsBusy();
            List<CrewPersonalDetailsResponse> response = null;
            try
            {
                response = await VMService.DataService.CrewAPI.GetCrewPersonalDetails(new CrewPersonalDetailsRequest
                {
                    CrewIDs = crewIds
                }, cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return response;
        }

        /// <summary>
        /// Replaces the assignment list with the crew's service records, or clears it when none
        /// come back or the request is cancelled. In both cases any previously selected assignment
        /// is cleared.
        /// </summary>
        private async Task GetCrewAssignmentDetailsAsync(string crewId)
        {
            AddIsBusy();
            List<EvraTo.Contracts.Custom.Crew.CrewAssignmentDetails> result = null;
            try
            {
                result = await VMService.DataService.CrewingDataserviceAPI.GetCrewServiceDetailForExpense(crewId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                ClearCrewAssignmentDetails();
                CrewAssignmentList = new List<CrewAssignmentDetailsViewModel>();
                CrewAssignmentList.AddRange(result.Select(x => new CrewAssignmentDetailsViewModel(x, NavigationContext)).ToList());
            }
            else
            {
                ClearCrewAssignmentDetails();
            }
        }

        /// <summary>
        /// The list is set to null only when it had items, so an empty list object stays in place.
        /// The header's selected assignment is cleared in every case.
        /// </summary>
        private void ClearCrewAssignmentDetails()
        {
            if (CrewAssignmentList != null && CrewAssignmentList.Any())
            {
                CrewAssignmentList.Clear();
                CrewAssignmentList = null;
            }
            if (CrewExpenseHeaderDetails != null)
            {
                CrewExpenseHeaderDetails.SelectedCrewAssignmentDetails = null;
            }
        }

        /// <summary>
        /// Handler for a change of the header's currency or submitted date. It recalculates the
        /// line exchange values only when a currency is set.
        /// </summary>
        private void CalculateExchangeAmountForExpenseLineDetails()
        {
            if (CrewExpenseHeaderDetails != null && !string.IsNullOrWhiteSpace(CrewExpenseHeaderDetails.Currency) && CrewExpenseDetails != null)
            {
                CrewExpenseDetails.CalculateExchangeRateForExpenseLineDetails(CrewExpenseHeaderDetails.Currency, CrewExpenseHeaderDetails.SubmittedDate);
            }
        }

        /// <summary>
        /// Handler for a vessel change on the header, also called once after loading in edit mode.
        /// It passes the vessel id, the vessel name and the company accounting id to the line-item
        /// collection.
        /// </summary>
        private void FetchVesselMappedAccountCodeDetails()
        {
            if (CrewExpenseHeaderDetails != null && CrewExpenseDetails != null)
            {
                CrewExpenseDetails.SetExpenseHeaderVesselId(CrewExpenseHeaderDetails.VesselId, CrewExpenseHeaderDetails.VesselName, CrewExpenseHeaderDetails.CompanyAccountingId);
            }
        }

        /// <summary>
        /// Handler for a company change on the header. It passes the company accounting id to the
        /// line-item collection.
        /// </summary>
        private void SetExpenseHeaderCoyIdForLineItems()
        {
            if (CrewExpenseHeaderDetails != null && CrewExpenseDetails != null)
            {
                CrewExpenseDetails.SetExpenseHeaderCoyIdForLineItems(CrewExpenseHeaderDetails.CompanyAccountingId);
            }
        }

        /// <summary>
        /// Handler for an activity change on the header. It passes the activity id to the line-item
        /// collection.
        /// </summary>
        private void SetExpenseHeaderActivityIdForLineItems()
        {
            if (CrewExpenseHeaderDetails != null && CrewExpenseDetails != null)
            {
                CrewExpenseDetails.SetExpenseHeaderActivityIdForLineItems(CrewExpenseHeaderDetails.ActivityId);
            }
        }

        /// <summary>
        /// SelectableDate becomes midnight plus one day minus one tick, which is 23:59:59.9999999
        /// of the current date. The seafarer lookup is created before base.Initialise, with client
        /// search restriction on and no active-only filter.
        /// </summary>
        protected override void Initialise()
        {
            SelectableDate = DateTime.Today.Date.AddDays(1).AddTicks(-1);
            SeafarerDetailsLookup = new CrewSeafarerLookupControlViewModel(NavigationContext, null, false) { CanCheckClientCrewSearchRestrict = true, IncludeOnlyActiveCrew = null };
            base.Initialise();
        }

        /// <summary>
        /// Refreshes the save command only after it was created, then lets the base class refresh
        /// its own commands. The line-item collection is also given this method as its callback.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCrewExpenseDetailsCommand != null)
            {
                _saveCrewExpenseDetailsCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Reads ExpenseHeaderId and CrewExpenseLineItems from a dictionary parameter; another
        /// parameter type, a missing key or an id that is not an int leaves the dialog in add mode.
        /// The order of steps matters: preferred currencies before the currency list, categories
        /// before ActivityList and the line categories, the header before the line collection, and
        /// the payout limit last.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            int? crewExpenseHeaderId = null;
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var queryParams = parameter as Dictionary<string, object>;
                if (queryParams != null && queryParams.ContainsKey("ExpenseHeaderId"))
                {
                    crewExpenseHeaderId = queryParams["ExpenseHeaderId"] as int?;
                }

                if (queryParams != null && queryParams.ContainsKey("CrewExpenseLineItems"))
                {
                    _lineItemIds = queryParams["CrewExpenseLineItems"] as List<int>;
                }
            }

            var token = GetCurrentCancellationToken();

            await GetExpensePreferredCurrencyListAsync(token);

            await GetCurrencyList(token);

            await InitExpenseCategoryAsync(this.VMService.DataService, token);

            await InitExpenseReasonColorCodeDetailsAsync(this.VMService.DataService, token);

            // ActivityList holds only Message-type categories; when there are none it is null, not
            // empty.
            ActivityList = _expenseCategoryPersistant != null && _expenseCategoryPersistant.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseCategoryTypeEnum.Message)) ? _expenseCategoryPersistant.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseCategoryTypeEnum.Message)).ToList() : null;

            // Payment methods list every CrewExpensePaymentTypeEnum value, keyed by its key value
            // and sorted by description.
            PaymentMethods = new List<Lookup>(EnumsHelper.GetValues<CrewExpensePaymentTypeEnum>().Select(x => new Lookup { Identifier = EnumsHelper.GetKeyValue(x), Description = EnumsHelper.GetDescription(x) }).OrderBy(x => x.Description).ToList());

            // A missing or zero header id means a new header. Otherwise IsInEditMode is set before
            // loading, so the SelectedCrewChanged run triggered during the load skips the add-only
            // lookups.
            if (crewExpenseHeaderId.GetValueOrDefault() != 0)
            {
                IsInEditMode = true;

                await GetCrewExpenseHeaderDetailsAsync(crewExpenseHeaderId.GetValueOrDefault());
                if (this._lineItemIds != null && this._lineItemIds.Any())
                {
                    IsSplitExpenseHeader = true;
                    Title = "Split Crew Expenses";
                }
                else
                {
                    // A loaded header in SentForPayment status gets the View title; any other
                    // status gets Edit.
                    if (CrewExpenseHeaderDetails != null && CrewExpenseHeaderDetails.StatusId != null && CrewExpenseHeaderDetails.StatusId != 0 && CrewExpenseHeaderDetails.StatusId == (int)Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseHeaderStatusEnum.SentForPayment)
                    {
                        Title = "View Crew Expenses";
                    }
                    else
                        Title = "Edit Crew Expenses";
                }
            }
            else
            {
                IsInEditMode = false;
                Title = "Add Crew Expenses";
                CrewExpenseHeaderDetails = new CrewExpenseHeaderRequestViewModel(NavigationContext);
            }

            // The description is editable when adding or splitting, and fixed when editing or
            // viewing.
            IsDescriptionEditable = (!IsInEditMode) || (this._lineItemIds != null && this._lineItemIds.Any());

            if ((this._lineItemIds != null && this._lineItemIds.Any()) && CrewExpenseHeaderDetails != null)
            {
                // The split header records where it came from, so header 42 gives "Split from 42
                // header Id.".
                CrewExpenseHeaderDetails.Comments = $"Split from {crewExpenseHeaderId} header Id.";
            }

            if (CrewExpenseHeaderDetails != null)
            {
                // The four handlers attached below keep the line items in step with header
                // changes, and Cleanup removes exactly these four.
                CrewExpenseHeaderDetails.SetStartMarkDirty();

                CrewExpenseHeaderDetails.ExpenseHeaderCurrencySubmittedDateChangeRequested += CalculateExchangeAmountForExpenseLineDetails;
                CrewExpenseHeaderDetails.ExpenseHeaderVesselChangeRequested += FetchVesselMappedAccountCodeDetails;
                CrewExpenseHeaderDetails.ExpenseHeaderCoyIdChangeRequested += SetExpenseHeaderCoyIdForLineItems;
                CrewExpenseHeaderDetails.ExpenseHeaderActivityChangeRequested += SetExpenseHeaderActivityIdForLineItems;
            }

            var activityList = new List<Lookup>();

            // A separate copy is built, so ActivityList itself keeps its plain descriptions.
            if (ActivityList != null && ActivityList.Any())
            {
                activityList.AddRange(ActivityList.Select(item => new Lookup { Identifier = item.Identifier, Description = $"{item.ShortCode} - {item.Description}", ShortCode = item.ShortCode }));
            }
            // If the header failed to load, RefreshAsync stops here. No line collection is built,
            // the IsDirtyChanged handler is not attached and the payout limit is not read.
            if (CrewExpenseHeaderDetails == null)
                return;
            // This uses CrewExpenseHeaderDetails, which is checked for null above. Activity items are shown as
            // "ShortCode - Description", and only Payment-type categories are passed as line
            // categories.
            CrewExpenseDetails = new CrewExpenseDetailsEditableCollectionViewModel(crewExpenseHeaderId, NavigationContext, CurrencyList,
                this.RaiseCommandChanges,
                CrewExpenseHeaderDetails.Currency,
                CrewExpenseHeaderDetails.SubmittedDate,
                activityList,
                _expenseCategoryPersistant != null && _expenseCategoryPersistant.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseCategoryTypeEnum.Payment)) ? _expenseCategoryPersistant.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseCategoryTypeEnum.Payment)).ToList() : null,
                CrewExpenseHeaderDetails.ActivityId,
                _reasonColorCodeDetails,
                _lineItemIds);

            CrewExpenseDetails.Refresh();

            NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;

            // In edit mode, the vessel and company already on the loaded header are pushed to the
            // line collection once.
            if (IsInEditMode)
            {
                FetchVesselMappedAccountCodeDetails();
            }

            await CrewExpenseMaximumUSDPayout(token);
        }

        /// <summary>
        /// Detaches what RefreshAsync attached, cleans child view models and drops the lists.
        /// NavigationContext must still be set here. Removing the IsDirtyChanged handler is
        /// harmless when RefreshAsync returned before attaching it. The static caches survive this
        /// call.
        /// </summary>
        public override void Cleanup()
        {
            NavigationContext.IsDirtyChanged -= NavigationContext_IsDirtyChanged;
            if (SeafarerDetailsLookup != null)
            {
                SeafarerDetailsLookup.Cleanup();
                SeafarerDetailsLookup = null;
            }

            if (CrewExpenseHeaderDetails != null)
            {
                CrewExpenseHeaderDetails.ExpenseHeaderCurrencySubmittedDateChangeRequested -= CalculateExchangeAmountForExpenseLineDetails;
                CrewExpenseHeaderDetails.ExpenseHeaderVesselChangeRequested -= FetchVesselMappedAccountCodeDetails;
                CrewExpenseHeaderDetails.ExpenseHeaderCoyIdChangeRequested -= SetExpenseHeaderCoyIdForLineItems;
                CrewExpenseHeaderDetails.ExpenseHeaderActivityChangeRequested -= SetExpenseHeaderActivityIdForLineItems;
                CrewExpenseHeaderDetails.Cleanup();
                CrewExpenseHeaderDetails = null;
            }

            if (CrewExpenseDetails != null)
            {
                CrewExpenseDetails.Cleanup();
                CrewExpenseDetails = null;
            }

            if (CurrencyList != null)
            {
                CurrencyList.Clear();
                CurrencyList = null;
            }

            if (CrewAssignmentList != null)
            {
                CrewAssignmentList.Clear();
                CrewAssignmentList = null;
            }

            if (SelectedCrewDetails != null)
            {
                SelectedCrewDetails.Cleanup();
                SelectedCrewDetails = null;
            }

            if (PaymentMethods != null)
            {
                PaymentMethods.Clear();
                PaymentMethods = null;
            }

            // Dropping the command means the next access builds a new one.
            _saveCrewExpenseDetailsCommand = null;

            if (ActivityList != null)
            {
                ActivityList.Clear();
                ActivityList = null;
            }

            // The cast in RefreshAsync keeps the same list object that came in the navigation
            // parameter, so clearing it here also empties the caller's list.
            if (_lineItemIds != null)
            {
                _lineItemIds.Clear();
                _lineItemIds = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Empties and nulls the three static caches shared by all instances, so the next
        /// RefreshAsync fetches preferred currencies, categories and colour codes again.
        /// </summary>
        public static void CleanupStaticProperties()
        {
            if (_preferredCurrencylist != null)
            {
                _preferredCurrencylist.Clear();
                _preferredCurrencylist = null;
            }

            if (_expenseCategoryPersistant != null)
            {
                _expenseCategoryPersistant.Clear();
                _expenseCategoryPersistant = null;
            }

            if (_reasonColorCodeDetails != null)
            {
                _reasonColorCodeDetails.Clear();
                _reasonColorCodeDetails = null;
            }
        }
    }
}
