/*
 * Wraps one crew expense line entity for editing in the UI. Each bound property reads and writes
 * the wrapped entity, marks it dirty only when object.Equals finds a new value, and raises a
 * property-changed notification. Both entity constructors run OnInitialised, which registers
 * validation rules, defaults the status, builds the vessel and entity-company lookups and, for a
 * saved line, preselects them and the account-code lookup from stored values before setting the
 * initialised flag. Once that flag is set, a company selection copies the company and chart header
 * onto the line, and a non-blank chart header rebuilds the account-code lookup. Display text is
 * resolved by id through Func events the owner subscribes to, and changes to value, currency,
 * category, activity and company type are reported back through delegate fields. Cleanup detaches
 * those handlers, cleans up the lookups and then calls the base Cleanup.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewExpenseDetailsViewModel : BaseEntityWrapper<CrewExpenseDetails>
    {
        /// <summary>
        /// Parameterless callback the owner may assign; OnPropertyValuesChanged invokes it when it
        /// is set and does nothing when it is null.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Called with this line by OnCurrencyChanged, which runs only when the Currency setter
        /// finds a value different from the stored one, so setting the same currency again does not
        /// call it.
        /// </summary>
        public Action<CrewExpenseDetailsViewModel> OnExpenseLineCurrencyChanged;
        /// <summary>
        /// Called with this line by OnValueChanged, which runs only when the Value setter stores a
        /// new amount; it fires before the Value property notification is raised.
        /// </summary>
        public Action<CrewExpenseDetailsViewModel> OnExpenseLineValueChanged;
        /// <summary>
        /// Invoked as (line, activity id, category id, flag). A category change passes (null,
        /// CategoryId, true). An activity change passes (ActivityId, null, false), and only when no
        /// header vessel id is stored. Switching to the entity company type with full header
        /// details passes (ActivityId, CategoryId, true).
        /// </summary>
        public Action<CrewExpenseDetailsViewModel, int?, int?, bool> OnExpenseLineActivityCategoryChangedRequested;

        /// <summary>
        /// Set to true as the very last step of OnInitialised. Both company selection handlers
        /// return early while it is false, so selections made during initialisation cannot
        /// overwrite the loaded company, chart header or account.
        /// </summary>
        private bool _isInitialised;
        /// <summary>
        /// Selection flag; UpdateIsSelectedInternally writes this field directly and raises only
        /// the IsSelected notification.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// String forms of the category, activity and company-type ids. For saved lines
        /// OnInitialised fills them from the stored ids, for example CategoryId 12 becomes "12".
        /// The category and activity strings are also validated as required.
        /// </summary>
        private string _selectedExpenseCategory;
        private string _selectedExpenseActivity;
        private string _selectedCompanyType;
        /// <summary>
        /// Color for the current status, set together with the short code and description in
        /// SetExpenseLineDetailsStatus.
        /// </summary>
        private KPI _expenseStatusColorCode;
        /// <summary>
        /// Backs CanEditExpenseLineDetails, which only stores and notifies.
        /// </summary>
        private bool _canEditExpenseLineDetails;
        /// <summary>
        /// Standard entity-company lookup, created in OnInitialised only when the security
        /// permission check fails. When that permission is granted, _allEntityAccountingCompany is
        /// created instead.
        /// </summary>
        private AccountingCompanyLookupControlViewModel _entityAccountingCompanyLookup;
        /// <summary>
        /// Vessel lookup, created with fetchOnLoad in OnInitialised. Its selections arrive in
        /// OnVesselCompanySelected.
        /// </summary>
        private CrewExpenseAllVesselLookupControlViewModel _vesselCompanyLookup;
        /// <summary>
        /// Account-code lookup. InitialiseAccountCodeLookup replaces it whenever ChartHeaderId is
        /// non-blank, and CleanupAccountCodeLookup cleans it up and sets it back to null.
        /// </summary>
        private ChartDetailAccountLookupControlViewModel _accountLookup;
        /// <summary>
        /// Header vessel id, vessel name and accounting company id, stored by
        /// UpdateExpenseHeaderAssignmentDetails. OnCompanyAccountingTypeChanged and
        /// OnActivityIdChanged read them.
        /// </summary>
        private string _expenseHeaderVesselId;
        private string _expenseHeaderVesselName;
        private string _expenseHeaderCoyId;
        /// <summary>
        /// Editable date, seeded from ExpenseDate for saved lines and validated as required. A null
        /// value fails validation with the shared blank-date message.
        /// </summary>
        private DateTime? _selectedExpenseLineDate;
        private AllEntityAccountingCompanyLookupControlViewModel _allEntityAccountingCompany;
        /// <summary>
        /// Backs IsAccountCodeAssignedFromMappingDetails. It is reset to false whenever the account
        /// lookup reports a selection.
        /// </summary>
        private bool _isAccountCodeAssignedFromMappingDetails;
        /// <summary>
        /// Backs AssignValueFromMappingDetails. While it is true, both company selection handlers
        /// ignore incoming selections.
        /// </summary>
        private bool _assignValueFromMappingDetails;
        /// <summary>
        /// Reason display fields. ReasonDescription is seeded at the end of OnInitialised; the
        /// short code and color are only stored and notified.
        /// </summary>
        private string _reasonShortCode;
        private string _reasonColorCode;
        private string _reasonDescription;
        /// <summary>
        /// Backs IsTotalPayOutExeceeded, which uses the base Set helper.
        /// </summary>
        private bool _isTotalPayOutExeceeded;

        /// <summary>
        /// Raised by RaiseIsSelectedChanged, with this line as sender and EventArgs.Empty.
        /// </summary>
        public event EventHandler IsSelectedChanged;

        /// <summary>
        /// Resolvers the owner supplies to turn an id string into display text. Each raise returns
        /// the result of the last handler in the invocation list, and a missing resolver yields an
        /// empty string in the properties below.
        /// </summary>
        public event Func<string, string> ExpenseCategoryDescByIdRequested;
        public event Func<string, string> ExpenseActivityDescByIdRequested;
        public event Func<string, string> ExpenseActivityShortCodeByIdRequested;
        public event Func<string, string> ExpenseCompanyTypeDescByIdRequested;

        /// <summary>
        /// Category text resolved through the owner's resolver. A null CategoryId is sent as "0",
        /// because GetValueOrDefault yields 0; for example, CategoryId 7 is sent as "7".
        /// </summary>
        public string ExpenseCategoryDescById
        {
            get
            {
                if (ExpenseCategoryDescByIdRequested != null)
                {
                    return ExpenseCategoryDescByIdRequested(CategoryId.GetValueOrDefault().ToString());
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Activity text for ActivityId, resolved the same way; a null id is sent as "0", and the
        /// result is an empty string when no resolver is subscribed.
        /// </summary>
        public string ExpenseActivityDescById
        {
            get
            {
                if (ExpenseActivityDescByIdRequested != null)
                {
                    return ExpenseActivityDescByIdRequested(ActivityId.GetValueOrDefault().ToString());
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Short code for the current activity, fetched on every read.
        /// UpdateExpenseActivityDescInternally raises its notification so bindings re-read it after
        /// the activity changes.
        /// </summary>
        public string ExpenseActivityShortCode
        {
            get
            {
                if (ExpenseActivityShortCodeByIdRequested != null)
                {
                    return ExpenseActivityShortCodeByIdRequested(ActivityId.GetValueOrDefault().ToString());
                }

                return string.Empty;
            }
        }
        /// <summary>
        /// Company-type text for CompanyAccountingType, sent as "0" when the type is null; the
        /// result is an empty string when no resolver is subscribed.
        /// </summary>
        public string ExpenseCompanyTypeDescById
        {
            get
            {
                if (ExpenseCompanyTypeDescByIdRequested != null)
                {
                    return ExpenseCompanyTypeDescByIdRequested(CompanyAccountingType.GetValueOrDefault().ToString());
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Builds a new account-code lookup filtered to the current chart header, but only when
        /// ChartHeaderId is non-blank; with a blank header it returns and leaves any existing
        /// lookup as it is. ChartHeaderId must therefore be assigned before this is called, as both
        /// company handlers and OnInitialised do.
        /// </summary>
        public void InitialiseAccountCodeLookup()
        {
            if (!string.IsNullOrWhiteSpace(ChartHeaderId))
            {
                // Selections made in this lookup are sent to
                // OnAccountCodeLookupSelectedItemChanged, which writes them onto the line.
                AccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, OnAccountCodeLookupSelectedItemChanged, source: "CrewExpenseLineDetails");
                // The filter limits results to active posting accounts of this chart and excludes
                // paying accounts.
                AccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = ChartHeaderId,
                    ChdPosting = EnumsHelper.GetKeyValue(AccountType.PostingAccount),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = true
                };
            }
        }

        /// <summary>
        /// Copies the chosen account's id and chart description onto the line, or clears both when
        /// the selection or its entity is null. Any pick made here first clears
        /// IsAccountCodeAssignedFromMappingDetails.
        /// </summary>
        private void OnAccountCodeLookupSelectedItemChanged(ChartAccountDetailResponseViewModel accountDetails)
        {
            IsAccountCodeAssignedFromMappingDetails = false;
            if (accountDetails != null && accountDetails.Entity != null)
            {
                AccountId = accountDetails.Entity.AccountId;
                AccountDescription = accountDetails.Entity.ChartDescription;
            }
            else
            {
                AccountId = null;
                AccountDescription = null;
            }
        }
        /// <summary>
        /// Handles a selection from whichever entity-company lookup exists. It does nothing before
        /// initialisation completes or while AssignValueFromMappingDetails is true. A real
        /// selection copies the company name, id and chart header and then rebuilds the account
        /// lookup for that chart; a cleared selection blanks all three and tears the account lookup
        /// down.
        /// </summary>
        private void OnEntityAccountingCompanySelected(AccountingCompanyPreviewViewModel selectedEntityCompany)
        {
            if (_isInitialised && !AssignValueFromMappingDetails)
            {
                if (selectedEntityCompany != null && selectedEntityCompany.Entity != null)
                {
                    CompanyAccountingDescription = selectedEntityCompany.AccountingCompanyName;
                    CompanyAccountingId = selectedEntityCompany.AccountingCompanyId;
                    // ChartHeaderId is set before InitialiseAccountCodeLookup because that method
                    // reads it to decide whether to build the lookup and to fill its filter.
                    ChartHeaderId = selectedEntityCompany.ChartHeaderId;
                    InitialiseAccountCodeLookup();
                }
                else
                {
                    CompanyAccountingDescription = null;
                    CompanyAccountingId = null;
                    ChartHeaderId = null;
                    CleanupAccountCodeLookup();
                }
            }

        }

        /// <summary>
        /// Handles a vessel selection, gated the same way as the entity-company handler. The vessel
        /// name and accounting company id are copied at once, but the chart header needs a service
        /// call that looks up the accounting company by id. It is async void because it is used as
        /// a lookup callback.
        /// </summary>
        private async void OnVesselCompanySelected(BaseScrollItem<VesselDetailsForLookupViewModel> selectedVesselCompany)
        {
            if (_isInitialised && !AssignValueFromMappingDetails)
            {
                if (selectedVesselCompany != null && selectedVesselCompany.Entity != null)
                {
                    CompanyAccountingDescription = selectedVesselCompany.Entity.VesselName;
                    CompanyAccountingId = selectedVesselCompany.Entity.AccountingCompanyId;
                    // When the vessel carries no accounting company id, the chart header and the
                    // account lookup are left unchanged.
                    if (!string.IsNullOrWhiteSpace(selectedVesselCompany.Entity.AccountingCompanyId))
                    {
                        // Cancels any earlier request made through the shared cancellation token
                        // and then creates a new token for this request.
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();

                        AccCompanyDetail accountingCompany = null;
                        // The busy indicator is added before the call and removed in finally, so
                        // it is released whether the call completes, is cancelled or throws.
                        AddIsBusy();
                        try
                        {
                            // A cancellation is swallowed and any other exception sets the result
                            // to null, so no failure leaves this handler.
                            accountingCompany =
                                await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(
                                    selectedVesselCompany.Entity.AccountingCompanyId, token);
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        catch (Exception)
                        {
                            accountingCompany = null;
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }

                        // A cancelled or failed request, or a company without a chart header id,
                        // takes the else branch, which clears ChartHeaderId and tears down the
                        // account lookup.
                        if (accountingCompany != null && !string.IsNullOrWhiteSpace(accountingCompany.ChhId))
                        {
                            ChartHeaderId = accountingCompany.ChhId;
                            InitialiseAccountCodeLookup();
                        }
                        else
                        {
                            ChartHeaderId = null;
                            CleanupAccountCodeLookup();
                        }
                    }
                }
                else
                {
                    CompanyAccountingDescription = null;
                    CompanyAccountingId = null;
                    ChartHeaderId = null;
                    CleanupAccountCodeLookup();
                }
            }
        }

        /// <summary>
        /// Writes the resolved category text straight into the entity and raises the
        /// ExpenseCategoryDesc notification. Because it bypasses the property setter, this update
        /// does not mark the line dirty. It does nothing when no entity is wrapped.
        /// </summary>
        public void UpdateExpenseCategoryDescInternally()
        {
            if (Entity != null)
            {
                Entity.ExpenseCategoryDesc = ExpenseCategoryDescById;
                RaisePropertyChanged(() => ExpenseCategoryDesc);
            }
        }

        /// <summary>
        /// Same as the category update, but for the activity. It also raises
        /// ExpenseActivityShortCode, so the short code is re-read for the new ActivityId.
        /// </summary>
        public void UpdateExpenseActivityDescInternally()
        {
            if (Entity != null)
            {
                Entity.ExpenseActivityDesc = ExpenseActivityDescById;
                RaisePropertyChanged(() => ExpenseActivityDesc);
                RaisePropertyChanged(() => ExpenseActivityShortCode);
            }
        }

        /// <summary>
        /// Writes the resolved company-type text into the entity without marking it dirty, then
        /// notifies CompanyAccountingTypeDescription.
        /// </summary>
        public void UpdateAccountingCompanyTypeInternally()
        {
            if (Entity != null)
            {
                Entity.CompanyAccountingTypeDescription = ExpenseCompanyTypeDescById;
                RaisePropertyChanged(() => CompanyAccountingTypeDescription);
            }
        }

        /// <summary>
        /// Derives the short code, color and description from StatusId. A null or zero StatusId is
        /// treated as Submitted and StatusId is written back as Submitted's int value. For example,
        /// a line with no status ends up with short code "S" and color StandardGreen.
        /// </summary>
        private void SetExpenseLineDetailsStatus()
        {
            if (StatusId.HasValue && StatusId.Value != 0)
            {
                // An id outside the listed statuses still casts to the enum; it then gets a null
                // short code and NeutralPurple.
                StatusShortCode = GetShortCodeByExpenseStatus((CrewExpenseStatusEnum)StatusId.Value);
                ExpenseStatusColorCode = GetExpesneStatusColorCode((CrewExpenseStatusEnum)StatusId.Value);
                StatusDescription = EnumsHelper.GetKeyValue((CrewExpenseStatusEnum)StatusId.Value);
            }
            else
            {
                StatusShortCode = GetShortCodeByExpenseStatus(CrewExpenseStatusEnum.Submitted);
                ExpenseStatusColorCode = GetExpesneStatusColorCode(CrewExpenseStatusEnum.Submitted);
                StatusDescription = EnumsHelper.GetKeyValue(CrewExpenseStatusEnum.Submitted);
                StatusId = (int)CrewExpenseStatusEnum.Submitted;
            }
        }

        /// <summary>
        /// Maps each listed status to a KPI color. Any status not matched falls back to
        /// NeutralPurple, the same color used for InProcess.
        /// </summary>
        public KPI GetExpesneStatusColorCode(CrewExpenseStatusEnum expenseStatus)
        {
            if (expenseStatus == CrewExpenseStatusEnum.Draft)
            {
                return KPI.ErrorRed;
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Submitted)
            {
                return KPI.StandardGreen;
            }
            else if (expenseStatus == CrewExpenseStatusEnum.CorrectionRequired)
            {
                return KPI.WarningOrange;
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Approved)
            {
                return KPI.OkBlue;
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Processed)
            {
                return KPI.ReportingGray;
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Rejected)
            {
                return KPI.CancelYellow;
            }
            else if (expenseStatus == CrewExpenseStatusEnum.InProcess)
            {
                return KPI.NeutralPurple;
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Validate)
            {
                return KPI.InfoPink;
            }
            else if (expenseStatus == CrewExpenseStatusEnum.SentForPayment)
            {
                return KPI.PaymentTeal;
            }

            return KPI.NeutralPurple;
        }

        /// <summary>
        /// Maps each listed status to a short code, for example Rejected gives "RJ" and
        /// SentForPayment gives "SP". Any status not matched returns null.
        /// </summary>
        private string GetShortCodeByExpenseStatus(CrewExpenseStatusEnum expenseStatus)
        {
            if (expenseStatus == CrewExpenseStatusEnum.Draft)
            {
                return "DR";
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Submitted)
            {
                return "S";
            }
            else if (expenseStatus == CrewExpenseStatusEnum.CorrectionRequired)
            {
                return "CR";
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Approved)
            {
                return "A";
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Processed)
            {
                return "P";
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Rejected)
            {
                return "RJ";
            }
            else if (expenseStatus == CrewExpenseStatusEnum.InProcess)
            {
                return "IP";
            }
            else if (expenseStatus == CrewExpenseStatusEnum.Validate)
            {
                return "V";
            }
            else if (expenseStatus == CrewExpenseStatusEnum.SentForPayment)
            {
                return "SP";
            }

            return null;
        }

        /// <summary>
        /// Registers one rule per property; each lambda returns an error message, or null when the
        /// value is valid. It is called once from OnInitialised, and both entity constructors pass
        /// validateOnPropertyChanged true to the base.
        /// </summary>
        private void AddPropertyValidations()
        {
            AddPropertyValidation(() => Value, () =>
            {
                // Only an amount of exactly zero fails; negative amounts pass this rule.
                return Value == decimal.Zero ? "Expense amount cannot be zero or blank." : null;
            });

            AddPropertyValidation(() => CategoryId, () =>
            {
                // The ?? 0 maps null to 0, so both a null and a zero category fail. For example,
                // CategoryId 5 passes.
                return (CategoryId ?? 0) != 0 ? null : "Expense category cannot be blank.";
            });

            AddPropertyValidation(() => ActivityId, () =>
            {
                // Same rule for the activity id: a null or zero ActivityId fails.
                return (ActivityId ?? 0) != 0 ? null : "Expense activity cannot be blank.";
            });

            AddPropertyValidation(() => Currency, () =>
            {
                // A currency that is null, empty or only whitespace fails.
                return string.IsNullOrWhiteSpace(Currency) ? "Currency cannot be blank." : null;
            });

            AddPropertyValidation(() => SelectedExpenseLineDate, () =>
            {
                // A null date fails, with the message text taken from the shared Messages class.
                return !SelectedExpenseLineDate.HasValue ? Messages.DateBlankMessage : null;
            });

            // The string selections are validated apart from the ids, so a line can show an error
            // on either form of the same choice.
            AddPropertyValidation(() => SelectedExpenseCategory, () =>
            {
                return string.IsNullOrWhiteSpace(SelectedExpenseCategory) ? "Expense category cannot be blank." : null;
            });

            AddPropertyValidation(() => SelectedExpenseActivity, () =>
            {
                return string.IsNullOrWhiteSpace(SelectedExpenseActivity) ? "Expense activity cannot be blank." : null;
            });

            AddPropertyValidation(() => Description, () =>
            {
                // A description that is null, empty or whitespace fails.
                return string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : null;
            });
        }

        /// <summary>
        /// Raises IsSelectedChanged only when at least one handler is attached.
        /// </summary>
        private void RaiseIsSelectedChanged()
        {
            if (IsSelectedChanged != null)
            {
                IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Writes the backing field directly and raises only the IsSelected property notification;
        /// RaiseIsSelectedChanged is not called from here.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// Calls ExternalChanges when it is set and does nothing otherwise.
        /// </summary>
        private void OnPropertyValuesChanged()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Clears the selection, cleans up the lookup and drops the reference. With no lookup it
        /// does nothing, and a later InitialiseAccountCodeLookup builds a new one.
        /// </summary>
        private void CleanupAccountCodeLookup()
        {
            if (AccountLookup != null)
            {
                AccountLookup.SelectedItem = null;
                AccountLookup.Cleanup();
                AccountLookup = null;
            }
        }

        /// <summary>
        /// Nulls the callback fields, removes the handlers of the listed events one by one and
        /// nulls those events, cleans up and drops each company lookup and the account lookup, and
        /// calls base Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            ExternalChanges = null;
            OnExpenseLineCurrencyChanged = null;
            OnExpenseLineValueChanged = null;
            if (IsSelectedChanged != null)
            {
                // GetInvocationList returns an array of the delegates, so removing handlers while
                // looping over it is allowed.
                foreach (var handler in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= (EventHandler)handler;
                }
                IsSelectedChanged = null;
            }
            if (ExpenseCategoryDescByIdRequested != null)
            {
                foreach (var handler in ExpenseCategoryDescByIdRequested.GetInvocationList())
                {
                    ExpenseCategoryDescByIdRequested -= (Func<string, string>)handler;
                }
                ExpenseCategoryDescByIdRequested = null;
            }

            if (ExpenseActivityDescByIdRequested != null)
            {
                foreach (var handler in ExpenseActivityDescByIdRequested.GetInvocationList())
                {
                    ExpenseActivityDescByIdRequested -= (Func<string, string>)handler;
                }
                ExpenseActivityDescByIdRequested = null;
            }

            if (ExpenseCompanyTypeDescByIdRequested != null)
            {
                foreach (var handler in ExpenseCompanyTypeDescByIdRequested.GetInvocationList())
                {
                    ExpenseCompanyTypeDescByIdRequested -= (Func<string, string>)handler;
                }
                ExpenseCompanyTypeDescByIdRequested = null;
            }

            if (EntityAccountingCompanyLookup != null)
            {
                EntityAccountingCompanyLookup.Cleanup();
                EntityAccountingCompanyLookup = null;
            }

            if (VesselCompanyLookup != null)
            {
                VesselCompanyLookup.Cleanup();
                VesselCompanyLookup = null;
            }

            if (AllEntityAccountingCompany != null)
            {
                AllEntityAccountingCompany.Cleanup();
                AllEntityAccountingCompany = null;
            }

            CleanupAccountCodeLookup();
            if (OnExpenseLineActivityCategoryChangedRequested != null)
            {
                foreach (var handler in OnExpenseLineActivityCategoryChangedRequested.GetInvocationList())
                {
                    OnExpenseLineActivityCategoryChangedRequested -= (Action<CrewExpenseDetailsViewModel, int?, int?, bool>)handler;
                }
                OnExpenseLineActivityCategoryChangedRequested = null;
            }
            base.Cleanup();
        }

        /// <summary>
        ///     PK: The primary id
        ///     <para>[P, Int, not null]</para>
        /// </summary>
        public int Id
        {
            // Returns 0 when no entity is wrapped. OnInitialised treats any nonzero Id as a saved
            // line.
            get { return Entity != null ? Entity.Id : 0; }
            // Each entity-backed setter in this class follows this shape: it does nothing without
            // an entity, marks the line dirty and runs any side effect only when object.Equals
            // finds a different value, and raises the notification even when the value is
            // unchanged.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Id, value))
                    {
                        Entity.Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Id);
                }
            }
        }
        /// <summary>
        ///     PK, FK: Client Id Reference
        ///     <para>[P, Int(10), not null,  FK(System Clients.SCD_ID],</para>
        /// </summary>
        public int ClientId
        {
            // Returns 0 when no entity is wrapped.
            get { return Entity != null ? Entity.ClientId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }
        public int? CategoryId
        {
            // The null-conditional read returns null when no entity is wrapped.
            get { return Entity?.CategoryId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                        // OnCategoryIdChanged refreshes the category text and informs the owner
                        // before the CategoryId notification is raised.
                        OnCategoryIdChanged();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }
        /// <summary>
        ///     FK: Activity Id Reference
        ///     <para>[Int]</para>
        /// </summary>
        public int? ActivityId
        {
            // Returns null when no entity is wrapped.
            get { return Entity?.ActivityId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityId, value))
                    {
                        Entity.ActivityId = value;
                        AddConditionalIsDirty();
                        // OnActivityIdChanged refreshes the activity text and short code, and may
                        // inform the owner, before the ActivityId notification is raised.
                        OnActivityIdChanged();
                    }
                    RaisePropertyChanged(() => ActivityId);
                }
            }
        }
        /// <summary>
        ///     Expense Description
        ///     <para>[String]</para>
        /// </summary>
        public string Description
        {
            // Returns null when no entity is wrapped; a blank value fails the Description
            // validation rule.
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        /// <summary>
        ///     Expense Value
        ///     <para>[Decimal]</para>
        /// </summary>
        public decimal Value
        {
            // Returns zero when no entity is wrapped, which also fails the amount validation rule.
            get { return Entity != null ? Entity.Value : decimal.Zero; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Value, value))
                    {
                        Entity.Value = value;
                        AddConditionalIsDirty();
                        // Reports the new amount to OnExpenseLineValueChanged; an unchanged amount
                        // does not reach it.
                        OnValueChanged();
                    }
                    RaisePropertyChanged(() => Value);
                }
            }
        }
        /// <summary>
        ///     Expense Currency
        ///     <para>[String]</para>
        /// </summary>
        public string Currency
        {
            // Returns null when no entity is wrapped; a blank value fails the Currency validation
            // rule.
            get { return Entity != null ? Entity.Currency : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                        // Reports the new currency to OnExpenseLineCurrencyChanged; an unchanged
                        // currency does not reach it.
                        OnCurrencyChanged();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }
        /// <summary>
        ///     Expense Is Cancelled
        ///     <para>[Bool]</para>
        /// </summary>
        public bool IsCancelled
        {
            // Returns false when no entity is wrapped.
            get { return Entity != null ? Entity.IsCancelled : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }
        /// <summary>
        ///     Category Description
        ///     <para>[String]</para>
        /// </summary>
        public string ExpenseCategoryDesc
        {
            // Unlike UpdateExpenseCategoryDescInternally, assigning through this setter marks the
            // line dirty when the text changes.
            get { return Entity != null ? Entity.ExpenseCategoryDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpenseCategoryDesc, value))
                    {
                        Entity.ExpenseCategoryDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpenseCategoryDesc);
                }
            }
        }
        /// <summary>
        ///     Rejection Id
        ///     <para>[Int]</para>
        /// </summary>
        public int? RejectionId
        {
            // Returns null when no entity is wrapped.
            get { return Entity?.RejectionId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RejectionId, value))
                    {
                        Entity.RejectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RejectionId);
                }
            }
        }
        /// <summary>
        ///     Correction Id
        ///     <para>[Int]</para>
        /// </summary>
        public int? CorrectionId
        {
            get { return Entity?.CorrectionId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CorrectionId, value))
                    {
                        Entity.CorrectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CorrectionId);
                }
            }
        }
        /// <summary>
        ///     Correction description
        ///     <para>[String]</para>
        /// </summary>
        public string CorrectionDescription
        {
            // Returns null when no entity is wrapped; OnInitialised uses this as the reason text
            // only when RejectionDescription is null.
            get { return Entity != null ? Entity.CorrectionDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CorrectionDescription, value))
                    {
                        Entity.CorrectionDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CorrectionDescription);
                }
            }
        }
        /// <summary>
        ///     Expense Activity Description.
        ///     <para>[String]</para>
        /// </summary>
        public string ExpenseActivityDesc
        {
            // Unlike UpdateExpenseActivityDescInternally, assigning through this setter marks the
            // line dirty when the text changes.
            get { return Entity != null ? Entity.ExpenseActivityDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpenseActivityDesc, value))
                    {
                        Entity.ExpenseActivityDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpenseActivityDesc);
                }
            }
        }
        /// <summary>
        ///     Date of Expense Line
        ///     <para>[DateTime]</para>
        /// </summary>
        public DateTime ExpenseDate
        {
            // Returns new DateTime(), which is DateTime.MinValue, when no entity is wrapped.
            // OnInitialised copies this value into SelectedExpenseLineDate for saved lines.
            get { return Entity != null ? Entity.ExpenseDate : new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpenseDate, value))
                    {
                        Entity.ExpenseDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpenseDate);
                }
            }
        }
        /// <summary>
        ///     Expense Status Id
        ///     <para>[Int]</para>
        /// </summary>
        public int? StatusId
        {
            // A null or zero value is replaced with Submitted by SetExpenseLineDetailsStatus
            // during initialisation.
            get { return Entity != null ? Entity.StatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        /// <summary>
        ///     Expense status short code
        ///     <para>[String]</para>
        /// </summary>
        public string StatusShortCode
        {
            // Filled from StatusId by SetExpenseLineDetailsStatus during initialisation.
            get { return Entity != null ? Entity.StatusShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        /// <summary>
        ///     Expense status description
        ///     <para>[String]</para>
        /// </summary>
        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        /// <summary>
        ///     Exchange Rate
        ///     <para>[Decimal]</para>
        /// </summary>
        public decimal ExchangeRate
        {
            // Returns zero when no entity is wrapped.
            get { return Entity != null ? Entity.ExchangeRate : decimal.Zero; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExchangeRate, value))
                    {
                        Entity.ExchangeRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExchangeRate);
                }
            }
        }
        /// <summary>
        ///     Calculated Value
        ///     <para>[Decimal]</para>
        /// </summary>
        public decimal CalculatedValue
        {
            // Returns zero when no entity is wrapped.
            get { return Entity != null ? Entity.CalculatedValue : decimal.Zero; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CalculatedValue, value))
                    {
                        Entity.CalculatedValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CalculatedValue);
                }
            }
        }

        /// <summary>
        ///     Event Type Id
        ///     <para>[Int, nullable]</para>
        /// </summary>
        public int? EventTypeId
        {
            // Returns null when no entity is wrapped.
            get { return Entity?.EventTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EventTypeId, value))
                    {
                        Entity.EventTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventTypeId);
                }
            }
        }
        /// <summary>
        ///     Rejection Descript
        ///     <para>[String, nullable]</para>
        /// </summary>
        public string RejectionRemarks
        {
            get { return Entity != null ? Entity.RejectionRemarks : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RejectionRemarks, value))
                    {
                        Entity.RejectionRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RejectionRemarks);
                }
            }
        }
        /// <summary>
        ///     Rejection Note Description
        ///     <para>[String, nullable]</para>
        /// </summary>
        public string RejectionDescription
        {
            // Returns null when no entity is wrapped. OnInitialised prefers this value for
            // ReasonDescription.
            get { return Entity != null ? Entity.RejectionDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RejectionDescription, value))
                    {
                        Entity.RejectionDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RejectionDescription);
                }
            }
        }
        /// <summary>
        ///     Type of Entity- Vessel Company, Accounting Company, Shore benefits
        ///     <para>[Int, nullable]</para>
        /// </summary>
        public int? CompanyAccountingType
        {
            // The type is compared as its decimal string against EnumsHelper key values to tell
            // the Coy and entity company types apart.
            get { return Entity?.CompanyAccountingType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyAccountingType, value))
                    {
                        Entity.CompanyAccountingType = value;
                        AddConditionalIsDirty();
                        // A real change clears the company lookups and the account, and may
                        // preselect from the header, before the CompanyAccountingType notification
                        // is raised.
                        OnCompanyAccountingTypeChanged();
                    }
                    RaisePropertyChanged(() => CompanyAccountingType);
                }
            }
        }
        /// <summary>
        ///     Type of Entity-Vessel Company, Accounting Company, Shore Benefits
        ///     <para>[String, nullable]</para>
        /// </summary>
        public string CompanyAccountingTypeDescription
        {
            get { return Entity != null ? Entity.CompanyAccountingTypeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyAccountingTypeDescription, value))
                    {
                        Entity.CompanyAccountingTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyAccountingTypeDescription);
                }
            }
        }
        /// <summary>
        ///     Vessel Id
        ///     <para>[String, nullable]</para>
        /// </summary>
        public string VesselId
        {
            // Returns null when no entity is wrapped.
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        ///     Vessel Name
        ///     <para>[String, nullable]</para>
        /// </summary>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        /// <summary>
        ///     Company Accounting Id
        ///     <para>[String, nullable]</para>
        /// </summary>
        public string CompanyAccountingId
        {
            // Written by both company selection handlers; OnInitialised also uses it to rebuild
            // the saved company selection.
            get { return Entity != null ? Entity.CompanyAccountingId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyAccountingId, value))
                    {
                        Entity.CompanyAccountingId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyAccountingId);
                }
            }
        }
        /// <summary>
        ///     Company Description
        ///     <para>[String, nullable]</para>
        /// </summary>
        public string CompanyAccountingDescription
        {
            // Written by the company handlers: the vessel name for a vessel pick, or the company
            // name for an entity pick.
            get { return Entity != null ? Entity.CompanyAccountingDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyAccountingDescription, value))
                    {
                        Entity.CompanyAccountingDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyAccountingDescription);
                }
            }
        }
        /// <summary>
        ///     Account Id
        ///     <para>[String, nullable]</para>
        /// </summary>
        public string AccountId
        {
            // Written by the account lookup callback and cleared on every company-type change.
            get { return Entity != null ? Entity.AccountId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }
        /// <summary>
        ///     Account Description
        ///     <para>[String, nullable]</para>
        /// </summary>
        public string AccountDescription
        {
            // Written and cleared together with AccountId.
            get { return Entity != null ? Entity.AccountDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountDescription, value))
                    {
                        Entity.AccountDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountDescription);
                }
            }
        }
        /// <summary>
        ///     Chart Header Id
        ///     <para>[String, nullable]</para>
        /// </summary>
        public string ChartHeaderId
        {
            // Drives InitialiseAccountCodeLookup: a non-blank value lets the account lookup be
            // built for this chart.
            get { return Entity != null ? Entity.ChartHeaderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartHeaderId);
                }
            }
        }

        /// <summary>
        ///     Expense Header Id
        ///     <para>[Int]</para>
        /// </summary>
        public int ExpenseHeaderId
        {
            // Returns 0 when no entity is wrapped.
            get { return Entity != null ? Entity.ExpenseHeaderId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpenseHeaderId, value))
                    {
                        Entity.ExpenseHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpenseHeaderId);
                }
            }
        }
        /// <summary>
        ///     Aux-Code for Wages and Deduction
        ///     <para>[String]</para>
        /// </summary>
        public string AuxCode
        {
            // Returns null when no entity is wrapped.
            get { return Entity != null ? Entity.AuxCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuxCode, value))
                    {
                        Entity.AuxCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxCode);
                }
            }
        }
        #region Constructors

        /// <summary>
        /// Creates a new line around a fresh entity, with isNew true and validation on property
        /// change, then runs OnInitialised. The saved-line preselection runs only if the fresh
        /// entity reports a nonzero Id.
        /// </summary>
        public CrewExpenseDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewExpenseDetails(), context: context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // Runs after the base constructor, so NavigationContext and Entity are already
            // available to the lookups and validations.
            OnInitialised();
        }
        #endregion

        /// <summary>
        /// Refreshes the activity text and short code, then calls the owner only when no header
        /// vessel id is stored. Once UpdateExpenseHeaderAssignmentDetails has supplied a vessel id,
        /// activity changes no longer reach the owner from here.
        /// </summary>
        private void OnActivityIdChanged()
        {
            UpdateExpenseActivityDescInternally();
            if (OnExpenseLineActivityCategoryChangedRequested != null && string.IsNullOrEmpty(_expenseHeaderVesselId))
            {
                OnExpenseLineActivityCategoryChangedRequested(this, ActivityId, null, false);
            }
        }

        /// <summary>
        /// Refreshes the type description, clears the selection of each company lookup that has
        /// one, and clears the account. When the header supplied vessel id, name and company id, it
        /// then preselects the header vessel for the Coy type or asks the owner to handle the
        /// entity type.
        /// </summary>
        private void OnCompanyAccountingTypeChanged()
        {
            UpdateAccountingCompanyTypeInternally();
            if (VesselCompanyLookup != null && VesselCompanyLookup.SelectedItem != null)
            {
                VesselCompanyLookup.SelectedItem = null;
            }
            if (EntityAccountingCompanyLookup != null && EntityAccountingCompanyLookup.SelectedItem != null)
            {
                EntityAccountingCompanyLookup.SelectedItem = null;
            }
            if (AllEntityAccountingCompany != null && AllEntityAccountingCompany.SelectedItem != null)
            {
                AllEntityAccountingCompany.SelectedItem = null;
            }
            // The account is cleared on every type change; ChartHeaderId is not changed in this
            // method.
            AccountId = null;
            AccountDescription = null;
            // All three header values must be non-empty. The type is matched by comparing its
            // decimal string, for example "2", with the enum's key value.
            if (!string.IsNullOrEmpty(_expenseHeaderVesselId) && !string.IsNullOrEmpty(_expenseHeaderVesselName)
                && !string.IsNullOrEmpty(_expenseHeaderCoyId) && CompanyAccountingType.HasValue
                && CompanyAccountingType.Value.ToString() == EnumsHelper.GetKeyValue(CrewExpenseAccountingCompanyType.CoyCompany))
            {
                // The item is built from header values, so VesselId is the header vessel id here,
                // whereas OnInitialised puts CompanyAccountingId into VesselId.
                VesselCompanyLookup.SelectedItem = new BaseScrollItem<VesselDetailsForLookupViewModel>(new VesselDetailsForLookupViewModel(new VesselDetailsForLookup
                {
                    AccountingCompanyId = _expenseHeaderCoyId,
                    VesselName = _expenseHeaderVesselName,
                    VesselId = _expenseHeaderVesselId
                }, NavigationContext), NavigationContext);
            }
            // Same header condition as above, but for the entity company type. It also requires a
            // subscriber, which then receives both ids and the flag true.
            if (!string.IsNullOrEmpty(_expenseHeaderVesselId) && !string.IsNullOrEmpty(_expenseHeaderVesselName)
                && !string.IsNullOrEmpty(_expenseHeaderCoyId) && CompanyAccountingType.HasValue
                && CompanyAccountingType.Value.ToString() == EnumsHelper.GetKeyValue(CrewExpenseAccountingCompanyType.EntityCompany) &&
                OnExpenseLineActivityCategoryChangedRequested != null)
            {
                OnExpenseLineActivityCategoryChangedRequested(this, ActivityId, CategoryId, true);
            }
        }

        /// <summary>
        /// The order matters here. Validations and the status default come first, and the lookups
        /// must exist before the saved-line branch preselects them. _isInitialised is set last, so
        /// the selection handlers return early for anything raised before then.
        /// </summary>
        private void OnInitialised()
        {
            AddPropertyValidations();
            SetExpenseLineDetailsStatus();
            // Created for every line, whatever the permission check below decides.
            VesselCompanyLookup = new CrewExpenseAllVesselLookupControlViewModel(NavigationContext, OnVesselCompanySelected, fetchOnLoad: true);
          
            // The permission from a security key looked up through the module service decides
            // which entity-company lookup is created: the all-entities lookup when granted, the
            // standard one otherwise. Exactly one of the two is non-null afterwards.
            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "0151F6F2-1C1A-4946-A906-D2877E7977A1").Permission)
            {
                AllEntityAccountingCompany = new AllEntityAccountingCompanyLookupControlViewModel(NavigationContext, OnEntityAccountingCompanySelected);
            }
            else
            {
                EntityAccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, OnEntityAccountingCompanySelected);
            }


            // Only a saved line (nonzero Id) has its selection strings and lookups seeded from the
            // stored values.
            if (Id != 0)
            {
                // A null id leaves the matching string null, which fails its required-field rule.
                SelectedExpenseCategory = CategoryId != null ? ((int)CategoryId).ToString() : null;
                SelectedExpenseActivity = ActivityId != null ? ((int)ActivityId).ToString() : null;
                SelectedCompanyType = CompanyAccountingType != null ? ((int)CompanyAccountingType).ToString() : null;
                // Copies the stored date into the editable nullable date.
                SelectedExpenseLineDate = ExpenseDate;

                // For a nullable int, "is int" is true exactly when it has a value.
                if (CompanyAccountingType is int)
                {
                    if (CompanyAccountingType.Value.ToString() == EnumsHelper.GetKeyValue(CrewExpenseAccountingCompanyType.CoyCompany))
                    {
                        // The vessel item is rebuilt from the saved company fields:
                        // CompanyAccountingId fills both AccountingCompanyId and VesselId, and the
                        // description becomes VesselName.
                        VesselCompanyLookup.SelectedItem =
                            new BaseScrollItem<VesselDetailsForLookupViewModel>(
                                new VesselDetailsForLookupViewModel(new VesselDetailsForLookup()
                                {
                                    AccountingCompanyId = CompanyAccountingId,
                                    VesselName = CompanyAccountingDescription,
                                    VesselId = CompanyAccountingId
                                }, NavigationContext), NavigationContext);
                    }
                    else if (CompanyAccountingType.Value.ToString() == EnumsHelper.GetKeyValue(CrewExpenseAccountingCompanyType.EntityCompany))
                    {
                        // Only one of the two entity lookups exists, so the stored company is
                        // placed in whichever one the permission check created.
                        if (EntityAccountingCompanyLookup != null)
                        {
                            EntityAccountingCompanyLookup.SelectedItem =
                            new AccountingCompanyPreviewViewModel(new AccountingCompanyPreview()
                            {
                                AccountingCompanyId = CompanyAccountingId,
                                AccountingCompanyName = CompanyAccountingDescription
                            }, NavigationContext);
                        }
                        else if (AllEntityAccountingCompany != null)
                        {
                            AllEntityAccountingCompany.SelectedItem =
                            new AccountingCompanyPreviewViewModel(new AccountingCompanyPreview()
                            {
                                AccountingCompanyId = CompanyAccountingId,
                                AccountingCompanyName = CompanyAccountingDescription
                            }, NavigationContext);
                        }
                    }

                    // The account lookup is built from the stored chart header directly, with no
                    // service call.
                    if (!string.IsNullOrWhiteSpace(ChartHeaderId))
                    {
                        InitialiseAccountCodeLookup();
                    }
                    // The stored account is preselected only when both its id and description are
                    // non-blank and the lookup was created.
                    if (!string.IsNullOrWhiteSpace(AccountId) && !string.IsNullOrWhiteSpace(AccountDescription)
                        && AccountLookup != null)
                    {
                        AccountLookup.SelectedItem =
                        new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse()
                        {
                            AccountId = AccountId,
                            ChartDescription = AccountDescription
                        }, NavigationContext);
                    }
                }
            }
            // Rejection text wins; correction text is used only when RejectionDescription is null.
            ReasonDescription = RejectionDescription ?? CorrectionDescription;

            // From here on, company selections update the line.
            _isInitialised = true;
        }

        /// <summary>
        /// Refreshes the category text, then calls the owner whenever it is subscribed, passing a
        /// null activity, the new category and the flag true. Unlike activity changes, this call
        /// does not depend on the header vessel id.
        /// </summary>
        private void OnCategoryIdChanged()
        {
            UpdateExpenseCategoryDescInternally();
            if (OnExpenseLineActivityCategoryChangedRequested != null)
            {
                OnExpenseLineActivityCategoryChangedRequested(this, null, CategoryId, true);
            }
        }

        /// <summary>
        /// Forwards this line to OnExpenseLineValueChanged when that delegate is set.
        /// </summary>
        private void OnValueChanged()
        {
            if (OnExpenseLineValueChanged != null)
            {
                OnExpenseLineValueChanged(this);
            }
        }

        /// <summary>
        /// Forwards this line to OnExpenseLineCurrencyChanged when that delegate is set.
        /// </summary>
        private void OnCurrencyChanged()
        {
            if (OnExpenseLineCurrencyChanged != null)
            {
                OnExpenseLineCurrencyChanged(this);
            }
        }

        /// <summary>
        /// Stored apart from CategoryId; setting it does not change the id and does not mark the
        /// line dirty.
        /// </summary>
        public string SelectedExpenseCategory
        {
            get { return _selectedExpenseCategory; }
            set
            {
                _selectedExpenseCategory = value;
                RaisePropertyChanged(() => SelectedExpenseCategory);
            }
        }

        /// <summary>
        /// Stored apart from ActivityId; setting it does not change the id and does not mark the
        /// line dirty.
        /// </summary>
        public string SelectedExpenseActivity
        {
            get { return _selectedExpenseActivity; }
            set
            {
                _selectedExpenseActivity = value;
                RaisePropertyChanged(() => SelectedExpenseActivity);
            }
        }

        /// <summary>
        /// Stored apart from CompanyAccountingType; setting it triggers none of the type-change
        /// handling.
        /// </summary>
        public string SelectedCompanyType
        {
            get { return _selectedCompanyType; }
            set
            {
                _selectedCompanyType = value;
                RaisePropertyChanged(() => SelectedCompanyType);
            }
        }

        /// <summary>
        /// Plain store; SetExpenseLineDetailsStatus assigns it from the status mapping.
        /// </summary>
        public KPI ExpenseStatusColorCode
        {
            get { return _expenseStatusColorCode; }
            set
            {
                _expenseStatusColorCode = value;
                RaisePropertyChanged(() => ExpenseStatusColorCode);
            }
        }

        /// <summary>
        /// Null when the permission check created the all-entities lookup instead, and also after
        /// Cleanup.
        /// </summary>
        public AccountingCompanyLookupControlViewModel EntityAccountingCompanyLookup
        {
            get { return _entityAccountingCompanyLookup; }
            set
            {
                _entityAccountingCompanyLookup = value;
                RaisePropertyChanged(() => EntityAccountingCompanyLookup);
            }
        }

        /// <summary>
        /// Null only before OnInitialised or after Cleanup.
        /// </summary>
        public CrewExpenseAllVesselLookupControlViewModel VesselCompanyLookup
        {
            get { return _vesselCompanyLookup; }
            set
            {
                _vesselCompanyLookup = value;
                RaisePropertyChanged(() => VesselCompanyLookup);
            }
        }

        /// <summary>
        /// Null whenever no chart header has produced a lookup, or after CleanupAccountCodeLookup.
        /// </summary>
        public ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get { return _accountLookup; }
            set
            {
                _accountLookup = value;
                RaisePropertyChanged(() => AccountLookup);
            }
        }

        /// <summary>
        /// Plain store with a notification, validated as required.
        /// </summary>
        public DateTime? SelectedExpenseLineDate
        {
            get { return _selectedExpenseLineDate; }
            set
            {
                _selectedExpenseLineDate = value;
                RaisePropertyChanged(() => SelectedExpenseLineDate);
            }
        }

        /// <summary>
        /// Present only when the security permission is granted, and null after Cleanup.
        /// </summary>
        public AllEntityAccountingCompanyLookupControlViewModel AllEntityAccountingCompany
        {
            get { return _allEntityAccountingCompany; }
            set
            {
                _allEntityAccountingCompany = value;
                RaisePropertyChanged(() => AllEntityAccountingCompany);
            }
        }

        /// <summary>
        /// Raised on every assignment. The account lookup callback resets it to false whenever the
        /// user picks or clears an account.
        /// </summary>
        public bool IsAccountCodeAssignedFromMappingDetails
        {
            get { return _isAccountCodeAssignedFromMappingDetails; }
            set
            {
                _isAccountCodeAssignedFromMappingDetails = value;
                RaisePropertyChanged(() => IsAccountCodeAssignedFromMappingDetails);
            }
        }

        /// <summary>
        /// While true, both company handlers return without touching the company, chart header or
        /// account lookup.
        /// </summary>
        public bool AssignValueFromMappingDetails
        {
            get { return _assignValueFromMappingDetails; }
            set
            {
                _assignValueFromMappingDetails = value;
                RaisePropertyChanged(() => AssignValueFromMappingDetails);
            }
        }

        /// <summary>
        /// Plain store with a notification on every assignment.
        /// </summary>
        public bool CanEditExpenseLineDetails
        {
            get { return _canEditExpenseLineDetails; }
            set
            {
                _canEditExpenseLineDetails = value;
                RaisePropertyChanged(() => CanEditExpenseLineDetails);
            }
        }

        /// <summary>
        /// Plain store with a notification on every assignment.
        /// </summary>
        public string ReasonShortCode
        {
            get { return _reasonShortCode; }
            set
            {
                _reasonShortCode = value;
                RaisePropertyChanged(() => ReasonShortCode);
            }
        }

        /// <summary>
        /// Plain store with a notification on every assignment.
        /// </summary>
        public string ReasonColorCode
        {
            get { return _reasonColorCode; }
            set
            {
                _reasonColorCode = value;
                RaisePropertyChanged(() => ReasonColorCode);
            }
        }

        /// <summary>
        /// Takes the header's vessel and accounting company, which the line's company lookups
        /// preselect from.
        /// </summary>
        public void UpdateExpenseHeaderAssignmentDetails(string vesselName, string vesselId, string coyId)
        {
            // Only stores the values. They take effect the next time CompanyAccountingType or
            // ActivityId changes, so callers should supply them before those changes are made.
            _expenseHeaderVesselName = vesselName;
            _expenseHeaderVesselId = vesselId;
            _expenseHeaderCoyId = coyId;
        }

        /// <summary>
        /// Seeded at the end of OnInitialised from the rejection or correction description.
        /// </summary>
        public string ReasonDescription
        {
            get { return _reasonDescription; }
            set
            {
                _reasonDescription = value;
                RaisePropertyChanged(() => ReasonDescription);
            }
        }

        public bool IsTotalPayOutExeceeded
        {
            get { return _isTotalPayOutExeceeded; }
            // The base Set helper stores the value and raises the notification only when the value
            // differs.
            set { Set(() => IsTotalPayOutExeceeded, ref _isTotalPayOutExeceeded, value); }
        }

        /// <summary>
        /// Wraps an existing entity with isNew false and validation on property change;
        /// OnInitialised then seeds the lookups when the entity's Id is nonzero.
        /// </summary>
        public CrewExpenseDetailsViewModel(CrewExpenseDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised entirely: no validation rules, lookups or status default are set up,
        /// and _isInitialised stays false, so the company selection handlers do nothing.
        /// </summary>
        public CrewExpenseDetailsViewModel()
        {
        }
    }
}
