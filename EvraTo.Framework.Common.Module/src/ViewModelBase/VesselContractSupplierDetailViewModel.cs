/*
 * Wraps one vessel contract supplier record for editing, mapping most of its fields to properties
 * that read and write the wrapped Entity and mark the wrapper dirty when a value changes.
 * Constructing with an entity runs OnInitialised, which builds the account code lookup, registers
 * validation rules, seeds the checkbox and currency flags, and records the supplier name as
 * loaded. ExecuteSave sends Entity to the vessel service, copies back new identifiers, and for a
 * payment card provider may look up crew and post a checklist update. Each service call is wrapped
 * in a paired AddIsBusy and RemoveIsBusy.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Automation;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using DataServiceEnum = EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Helper.Crew;
using EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using static EvraTo.Framework.Common.Module.ViewModel.Crew.Enumeration;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselContractSupplierDetailViewModel : BaseEntityWrapper<VesselContractSupplierDetail>
    {
        #region Propertie
        /// <summary>
        /// Backing field for AccountCodeLookup. The lookup is built in OnInitialised, so it stays
        /// null when the parameterless constructor is used.
        /// </summary>
        private AccountCodeLookupControlViewModel _accountCodeLookup;

        /// <summary>
        /// Entity-backed properties share one pattern. With no Entity the getter gives null and the
        /// setter does nothing. With an Entity, a different value is written and the wrapper is
        /// marked dirty, and the notification is raised even when the value is unchanged.
        /// </summary>
        public DateTime? StartDate
        {
            get { return Entity?.StartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the equality check, so a binding re-reads the value even when
                    // the same date is set again.
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        /// <summary>
        /// Checked by the StartDate rule and, in the Purchasing area, by the EndDate rule in
        /// CreateValidation.
        /// </summary>
        public DateTime? EndDate
        {
            get { return Entity?.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
        /// <summary>
        /// Not used by any validation rule. The EndDate rule compares against EndDateSelectedValue
        /// instead.
        /// </summary>
        public int? ContractLength
        {
            get { return Entity?.ContractLength; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }
        /// <summary>
        /// Seeds IsRollingPoChecked once in OnInitialised. Setting IsRollingPoChecked later writes
        /// only its own field and does not change this value.
        /// </summary>
        public bool? IsRollingPoRequired
        {
            get { return Entity?.IsRollingPoRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRollingPoRequired, value))
                    {
                        Entity.IsRollingPoRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRollingPoRequired);
                }
            }
        }
        /// <summary>
        /// Seeds IsSameAsContractChecked once in OnInitialised. The checkbox property does not
        /// write back here.
        /// </summary>
        public bool? SameAsContractValue
        {
            get { return Entity?.SameAsContractValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SameAsContractValue, value))
                    {
                        Entity.SameAsContractValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SameAsContractValue);
                }
            }
        }

        /// <summary>
        /// A plain nullable pass-through to the entity, with no rule or derived state attached.
        /// </summary>
        public bool? IsAuthorised
        {
            get { return Entity?.IsAuthorised; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAuthorised, value))
                    {
                        Entity.IsAuthorised = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAuthorised);
                }
            }
        }
        #endregion


        #region Method 

        /// <summary>
        /// Set only in OnInitialised, so every save made by this instance compares against the name
        /// as first loaded, not the name at the last save.
        /// </summary>
        private string _previousCompanyName;
        /// <summary>
        /// Runs only from the constructor that takes an entity, after the base has set Entity and
        /// NavigationContext. The lookup needs both, and the flags read entity values.
        /// </summary>
        private void OnInitialised()
        {
            // The lookup is scoped by the current VesselId and reports each selection to
            // AccountCodeLookup_SelectedItemChanged, which copies it into AccId and
            // AccountCodeDescription.
            AccountCodeLookup = new AccountCodeLookupControlViewModel(NavigationContext, AccountCodeLookup_SelectedItemChanged, VesselId, null);
            // When an account code is already stored, a selected item is built from the stored id
            // and description so the lookup opens showing it. A blank or whitespace AccId leaves
            // the lookup empty.
            if (!string.IsNullOrWhiteSpace(AccId))
            {
                AccountCodeLookup.SelectedItem = new BaseScrollItem<AccountLookupWrapper>(new AccountLookupWrapper(new Lookup() { Identifier = AccId, Description = AccountCodeDescription }), NavigationContext);
            }
            // Registered once here. Calling OnInitialised again would add the same rules a second
            // time.
            CreateValidation();
            // Currency can be edited only after a supplier has been chosen.
            IsCurrencyEnable = !string.IsNullOrWhiteSpace(CmpId);
            // SeletedOrder has no backing field, so its first value is announced by hand once the
            // entity is in place.
            RaisePropertyChanged(() => SeletedOrder);
            // The checkbox backing fields are seeded directly from the entity, with null read as
            // false, and the change notifications are raised by hand.
            _isRollingPoChecked = this.IsRollingPoRequired.GetValueOrDefault();
            _isSameAsContractChecked = this.SameAsContractValue.GetValueOrDefault();
            RaisePropertyChanged(() => IsRollingPoChecked);
            RaisePropertyChanged(() => IsSameAsContractChecked);
            // Captures the supplier name as loaded, so that a later save can tell whether the
            // payment card provider has moved into or out of shipmoney.
            _previousCompanyName = CompanyName;
        }

        /// <summary>
        /// Called from the CoyId setter only when the value actually changes, so the derived
        /// SeletedOrder is refreshed.
        /// </summary>
        private void OnCoyIdChanged()
        {
            RaisePropertyChanged(() => SeletedOrder);
        }
        /// <summary>
        /// Called from the OrderNo setter only on a real change, for the same reason as
        /// OnCoyIdChanged.
        /// </summary>
        private void OnOrderNoChanged()
        {
            RaisePropertyChanged(() => SeletedOrder);
        }

        /// <summary>
        /// Shown as "CoyId-OrderNo" only when both parts are present, otherwise null. For example,
        /// "A1" and "77" give "A1-77".
        /// </summary>
        public string SeletedOrder
        {
            get {
                // Whitespace counts as missing. For example, " " and "77" give null, not " -77".
                if (!string.IsNullOrWhiteSpace(CoyId) && !string.IsNullOrWhiteSpace(OrderNo))
                {
                    return CoyId + '-' + OrderNo;
                }
                return null;
            }
        }

        /// <summary>
        /// Set in OnInitialised from CmpId. A later change to CmpId does not refresh it here.
        /// </summary>
        private bool _isCurrencyEnable;
        /// <summary>
        /// View-only checkbox state. It is not written to the entity and is not tracked as dirty.
        /// </summary>
        private bool _isRollingPoChecked;
        private bool _isSameAsContractChecked;
        
        /// <summary>
        /// Rules added through AddPropertyValidation report a pass as an empty string. The ones
        /// added directly to ValidationRules report a pass as null.
        /// </summary>
        private void CreateValidation()
        {
            // The start date is required and must fall strictly before the end date, comparing
            // dates only. For example, a start of 5 Mar and an end of 5 Mar fails.
            AddPropertyValidation(() => StartDate, () => StartDate.HasValue ? (EndDate.HasValue ? StartDate.Value.Date >= EndDate.Value.Date ? "Start date cannot be greater than or equal to end date." : string.Empty : string.Empty) : "Start date cannot be blank.");
            // Keyed on CompanyName but tested on CmpId. A supplier name typed with no id still
            // fails, and an id with a blank name passes.
            AddPropertyValidation(() => CompanyName, () => string.IsNullOrWhiteSpace(CmpId) ? "Supplier cannot be blank." : string.Empty);
            // The only check on currency. IsCurrencyEnable governs editing but does not affect
            // this rule.
            AddPropertyValidation(() => CurrenyId, () => string.IsNullOrWhiteSpace(CurrenyId) ? "Currency cannot be blank." : string.Empty);
            // The contract number is mandatory only in the Purchasing area.
            AddPropertyValidation(() => ContractNumber, () => (string.IsNullOrWhiteSpace(ContractNumber) && Area == "Purchasing") ? "Contract number cannot be blank." : string.Empty);
            // These end-date checks run only in the Purchasing area. In that area the end date
            // must follow the start and must match the date implied by the chosen contract length
            // exactly, for example a selected value of 31 Dec requires an end of 31 Dec.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => EndDate),
                () =>
                {
                    // Exact, case-sensitive string match. Any other Area value, including null,
                    // skips all three end-date checks.
                    if (Area == "Purchasing")
                    {
                        // The checks run in order and the first failure wins. For example, a start
                        // of 10 Mar, an end of 8 Mar and a selected value of 8 Mar give the
                        // start-date message, not the contract-length one.
                        if (EndDate.HasValue && StartDate.HasValue && EndDate.Value.Date <= StartDate.Value.Date)
                        {
                            return "End date cannot be less than or equal to start date.";
                        }
                        else if (EndDate.HasValue && EndDateSelectedValue.HasValue && EndDate.Value.Date != EndDateSelectedValue.Value.Date)
                        {
                            // Compares dates only. For example, an end of 30 Dec against a
                            // selected 31 Dec fails, whatever the times of day.
                            return "End date cannot be less than or greater than the selected contract length.";
                        }
                        else if (EndDateSelectedValue.HasValue && !EndDate.HasValue)
                        {
                            // An empty end date passes unless a contract length value has been
                            // selected.
                            return "End date cannot be empty when contract length is selected.";
                        }
                    }
                    return null;
                });
            // Keyed on ContractPoFrequency, so the message is attached to the frequency field even
            // when the period is the value that changed.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => ContractPoFrequency),
                () =>
                {
                    if (ContractPoFrequency != null && ContractLengthPeriod != null)
                    {
                        // Each contract length period code must pair with its matching PO
                        // frequency code. When either value is null the pair is not checked.
                        if ((ContractLengthPeriod == "GLAS00000344" && ContractPoFrequency != "GLAS00000346") || (ContractLengthPeriod == "GLAS00000345" && ContractPoFrequency != "GLAS00000347"))
                        {
                            return "Po frequency and contract length cannot be different.";
                        }
                    }
                    // Any period code other than the two tested passes with any frequency.
                    return null;
                });
         }

        /// <summary>
        /// Backing field for IsSaveFailed, set at the end of every ExecuteSave call.
        /// </summary>
        private bool _isSaveFailed;
        /// <summary>
        /// Set from outside through EndDateSelectedValue and read only by the EndDate rule.
        /// </summary>
        private DateTime? _endDateSelectedValue;

        /// <summary>
        /// Clearing the lookup, or a selection with no entity, leaves the previous account code in
        /// place.
        /// </summary>
        private void AccountCodeLookup_SelectedItemChanged(BaseScrollItem<AccountLookupWrapper> selectedAccountCode)
        {
            if (selectedAccountCode != null && selectedAccountCode.Entity != null)
            {
                // AccId is written before the description. Each setter marks the wrapper dirty on
                // its own when its value differs.
                AccId = selectedAccountCode.Entity.Identifier;
                AccountCodeDescription = selectedAccountCode.Entity.Description;
            }
        }

        /// <summary>
        /// Public and not called from CreateValidation, so the PO number rule applies only where a
        /// caller adds it. Calling it twice adds the rule twice.
        /// </summary>
        public void AddValidationRules()
        {
            // Blank or whitespace-only order numbers fail. This rule is independent of Area,
            // unlike the contract number rule.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => OrderNo),
                () =>
                {
                    if (string.IsNullOrWhiteSpace(OrderNo))
                    {
                        return "Current Period PO Number is Mandatory.";
                    }
                    return null;
                }
            );
        }

        /// <summary>
        /// Sends one request for all given crew ids, tagged with the payment card checklist subtype
        /// and the new shipmoney flag.
        /// </summary>
        private async Task UpdateChecklistConfirmationDetailsAsync(List<string> crewIds, bool isVesselInShipMoney, CancellationToken token)
        {
            UpdateChecklistItemDetail request = new UpdateChecklistItemDetail
            {
                SubTypeId = EnumMetadataExtensions.GetCachedKey(SubTypeCode.PaymentCard),
                CrewIds = crewIds,
                IsVesselInShipMoney = isVesselInShipMoney
            };
            // Starts as true so that a cancelled request, which leaves it unchanged, shows no
            // error. Only an explicit false from the service raises the alert.
            bool response = true;
            // The busy indicator is removed in finally, so it never stays on after cancellation or
            // a service error. Other exceptions still propagate.
            AddIsBusy();
            try
            {
                // The token is passed through, so a cancelled save also cancels this update.
                response = await VMService.DataService.CrewingDataserviceAPI.UpdateChecklistConfirmationDetails(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // Reached after the busy indicator is removed, so the alert is shown with the view no
            // longer busy.
            if (!response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Update checklist confirmation failed.");
            }
        }

        /// <summary>
        /// Called by the base save flow. It returns the service response unchanged, whether it is
        /// null or not, after the follow-up steps.
        /// </summary>
        protected override async Task<UpdateResponse<VesselContractSupplierDetail>> ExecuteSave(VesselContractSupplierDetail entity, CancellationToken token)
        {
            // Saves the wrapped Entity, not the entity parameter. The two are assumed to be the
            // same instance.
            UpdateResponse<VesselContractSupplierDetail> response = await VMService.DataService.VesselServiceCoreAPI.SaveVesselContractSupplierDetail(Entity, true, token);
            // A null response skips identifier copying and the checklist follow-up, and leaves
            // IsSaveFailed true.
            if (response != null)
            {
                if (response.Result != null)
                {
                    // An unsaved record gets its identifiers back from the save result. Existing
                    // identifiers are never overwritten by the response.
                    if (string.IsNullOrWhiteSpace(this.VcsId))
                    {
                        this.VcsId = response.Result.VcsId;
                    }
                    if (string.IsNullOrWhiteSpace(this.VesselId))
                    {
                        this.VesselId = response.Result.VesselId;
                    }

                    // Only the payment card provider supplier type can trigger the crew checklist
                    // update. Other supplier types stop after the identifiers are copied.
                    if (this.Entity.CstId == EnumMetadataExtensions.GetCachedKey(ContractSuppliersTypes.PaymentCardProvider))
                    {
                        string company = "shipmoney";
                        // The match is a lower-cased substring test, so any company name
                        // containing "shipmoney" anywhere counts, whatever its case. A blank or
                        // null name never counts.
                        bool previousCompanyIsInShipMoney = !string.IsNullOrWhiteSpace(_previousCompanyName) && _previousCompanyName.ToLower().Contains(company);
                        bool companyIsInShipMoney = !string.IsNullOrWhiteSpace(CompanyName) && CompanyName.ToLower().Contains(company);
                        // An update is sent only when the shipmoney status changes. For example, a
                        // loaded name containing "SHIPMONEY" replaced by one without it gives true
                        // then false, so crews are updated with false. Two matching names, or two
                        // non-matching ones, send nothing.
                        if (previousCompanyIsInShipMoney != companyIsInShipMoney)
                        {
                            // Uses VesselId after the copy above, so a newly saved record queries
                            // with the id returned by the service.
                            List<string> crewIds = await GetCrewServiceDetailsAsync(new CrewServiceDetailRequest()
                            {
                                VesselIds = new List<string>() { this.VesselId },
                                StsIds = new List<string>() { EnumMetadataExtensions.GetCachedKey(DataServiceEnum.Vessel.CurrentServiceStatus.OnBoard), EnumMetadataExtensions.GetCachedKey(DataServiceEnum.Vessel.CurrentServiceStatus.OnContract)},
                                SasIds = new List<int>() { EnumMetadataExtensions.GetCachedKeyInt(DataServiceEnum.Crew.CrewServiceActiveStatus.Contracted)},
                                ExcludeTBARecords = true,
                                IncludeInactiveCrews = true,
                            }, token);
                            // A null or empty list means no matching crew, or a cancelled lookup,
                            // so no checklist update request is sent.
                            if (crewIds != null && crewIds.Any())
                            {
                                // The flag passed is whether the new supplier is a shipmoney
                                // company. Only crews found on board or on
                                // contract, and contracted, are sent.
                                await this.UpdateChecklistConfirmationDetailsAsync(crewIds, companyIsInShipMoney, token);
                            }
                        }
                    }
                }
            }
            // Only a null response counts as a failed save. A response whose Result is null still
            // leaves IsSaveFailed false.
            IsSaveFailed = response == null;
            // Returned after any checklist update has finished, so callers see the save as
            // complete only once the follow-up is done.
            return response;

        }

        /// <summary>
        /// Returns null rather than an empty list when the request is cancelled or finds no rows,
        /// so callers must check for null.
        /// </summary>
        private async Task<List<string>> GetCrewServiceDetailsAsync(CrewServiceDetailRequest request, CancellationToken token)
        {
            // The busy indicator is removed in finally, so it is cleared on cancellation and on a
            // service error. Other exceptions still propagate to ExecuteSave.
            AddIsBusy();
            List<CrewServiceDetailResponse> crewServiceDetail = null;
            try
            {
                crewServiceDetail = await VMService.DataService.CrewPlanningAPI.GetCrewServiceDetails(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            List<string> crewIds = null;
            // Ids are taken in service order with no de-duplication or null filtering.
            if (crewServiceDetail != null && crewServiceDetail.Any())
                crewIds = crewServiceDetail.Select(x => x.CrewId).ToList();
            return crewIds;
        }

        #endregion

        /// <summary>
        /// The setter raises a notification on every assignment, even when the same instance is set
        /// again.
        /// </summary>
        public AccountCodeLookupControlViewModel AccountCodeLookup
        {
            get { return _accountCodeLookup; }
            set
            {
                _accountCodeLookup = value;
                RaisePropertyChanged(() => AccountCodeLookup);
            }
        }

        /// <summary>
        /// A plain view flag with no entity backing and no dirty tracking.
        /// </summary>
        public bool IsCurrencyEnable
        {
            get { return _isCurrencyEnable; }
            set
            {
                _isCurrencyEnable = value;
                RaisePropertyChanged(() => IsCurrencyEnable);
            }
        }

        /// <summary>
        /// Writes only the backing field. IsRollingPoRequired on the entity is left as it is.
        /// </summary>
        public bool IsRollingPoChecked
        {
            get { return _isRollingPoChecked; }
            set
            {
                _isRollingPoChecked = value;
                RaisePropertyChanged(() => IsRollingPoChecked);
            }
        }

        /// <summary>
        /// Writes only the backing field. SameAsContractValue on the entity is left as it is.
        /// </summary>
        public bool IsSameAsContractChecked
        {
            get { return _isSameAsContractChecked; }
            set
            {
                _isSameAsContractChecked = value;
                RaisePropertyChanged(() => IsSameAsContractChecked);
            }
        }

        /// <summary>
        /// Assigned false after any save that returned a response, and true only when the response
        /// was null.
        /// </summary>
        public bool IsSaveFailed
        {
            get { return _isSaveFailed; }
            set
            {
                _isSaveFailed = value;
                RaisePropertyChanged(() => IsSaveFailed);
            }
        }

        /// <summary>
        /// GalaSoft's Set raises a notification only when the value changes, unlike the
        /// hand-written setters in this class.
        /// </summary>
        public DateTime? EndDateSelectedValue
        {
            get { return _endDateSelectedValue; }
            set { Set(() => EndDateSelectedValue, ref _endDateSelectedValue, value); }
        }

        /// <summary>
        /// Read by the supplier rule and, once at initialisation, by IsCurrencyEnable.
        /// </summary>
        public string CmpId
        {
            get { return Entity != null ? Entity.CmpId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CmpId);
                }
            }
        }

        /// <summary>
        /// Scopes the account lookup and the crew query. ExecuteSave fills it from the save result
        /// when it is blank.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Gates the contract number rule and the end-date rule, both of which match the exact text
        /// "Purchasing".
        /// </summary>
        public string Area
        {
            get { return Entity != null ? Entity.Area : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Area, value))
                    {
                        Entity.Area = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Area);
                }
            }
        }

        public string CurrenyId
        {
            get { return Entity != null ? Entity.CurrenyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrenyId, value))
                    {
                        Entity.CurrenyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CurrenyId);
                }
            }
        }

        /// <summary>
        /// Blank means the record has not been saved yet. ExecuteSave fills it from the save result
        /// in that case only.
        /// </summary>
        public string VcsId
        {
            get { return Entity != null ? Entity.VcsId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VcsId, value))
                    {
                        Entity.VcsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VcsId);
                }
            }
        }

        /// <summary>
        /// Written by the account lookup callback together with AccId.
        /// </summary>
        public string AccountCodeDescription
        {
            get { return Entity != null ? Entity.AccountCodeDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountCodeDescription, value))
                    {
                        Entity.AccountCodeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCodeDescription);
                }
            }
        }

        /// <summary>
        /// Read once in OnInitialised to preselect the lookup, then overwritten by each lookup
        /// selection.
        /// </summary>
        public string AccId
        {
            get { return Entity != null ? Entity.AccId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        /// <summary>
        /// Compared with _previousCompanyName on save to decide whether the crew checklist needs
        /// updating.
        /// </summary>
        public string CompanyName
        {
            get { return Entity != null ? Entity.CompanyName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        /// <summary>
        /// Paired with ContractPoFrequency by the frequency rule. A change here does not refresh
        /// that rule's notification by itself.
        /// </summary>
        public string ContractLengthPeriod
        {
            get { return Entity != null ? Entity.ContractLengthPeriod : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractLengthPeriod, value))
                    {
                        Entity.ContractLengthPeriod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLengthPeriod);
                }
            }
        }

        /// <summary>
        /// Required only when Area is "Purchasing".
        /// </summary>
        public string ContractNumber
        {
            get { return Entity != null ? Entity.ContractNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractNumber, value))
                    {
                        Entity.ContractNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractNumber);
                }
            }
        }

        public string ContractPoFrequency
        {
            get { return Entity != null ? Entity.ContractPoFrequency : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractPoFrequency, value))
                    {
                        Entity.ContractPoFrequency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractPoFrequency);
                }
            }
        }

        /// <summary>
        /// On a real change this also refreshes SeletedOrder before raising its own notification.
        /// </summary>
        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                        OnCoyIdChanged();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// Also checked by AddValidationRules when a caller has added it. Like CoyId, a real change
        /// refreshes SeletedOrder.
        /// </summary>
        public string OrderNo
        {
            get { return Entity != null ? Entity.OrderNo : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        AddConditionalIsDirty();
                        OnOrderNoChanged();
                    }
                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }

        /// <summary>
        /// A plain pass-through with no validation.
        /// </summary>
        public string Comment
        {
            get { return Entity != null ? Entity.Comment : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Comment);
                }
            }
        }

        public string CompanyAddress
        {
            get { return Entity != null ? Entity.CompanyAddress : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyAddress, value))
                    {
                        Entity.CompanyAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyAddress);
                }
            }
        }

        /// <summary>
        /// A plain pass-through, stored separately from CountryDescription. Neither setter updates
        /// the other.
        /// </summary>
        public string CntId
        {
            get { return Entity != null ? Entity.CntId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CntId, value))
                    {
                        Entity.CntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CntId);
                }
            }
        }

        public string CountryDescription
        {
            get { return Entity != null ? Entity.CountryDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryDescription, value))
                    {
                        Entity.CountryDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CountryDescription);
                }
            }
        }

        /// <summary>
        /// The base constructor runs first, so Entity and NavigationContext are set before
        /// OnInitialised reads them.
        /// </summary>
        public VesselContractSupplierDetailViewModel(VesselContractSupplierDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so the lookup stays null, no validation rules are registered and
        /// every flag is false.
        /// </summary>
        public VesselContractSupplierDetailViewModel()
        {
        }
    }
}
