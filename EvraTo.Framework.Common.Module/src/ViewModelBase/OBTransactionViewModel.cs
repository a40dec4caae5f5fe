/*
 * Wraps an OBTransaction entity so its fields can be bound and edited, and adds view-only flags
 * that steer validation, alerts and saving. Each entity-backed property returns a default when no
 * entity is attached, writes through only on a real change, marks the wrapper dirty and then
 * raises change notification. Changing the transaction type or the linked account type runs a
 * handler that toggles crew lookup and alerts the user when payroll state blocks the edit. The
 * payroll and mapping flags are only read when those handlers run, so they must be set before the
 * type changes for the alerts to reflect them. ExecuteSave normalises the date and exchange rate,
 * then sends the entity to the receipt or the payment endpoint according to IsReceiptType.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.CrewOnBoard;
using System.Reflection;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Models;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Models.CrewOnboard;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using GalaSoft.MvvmLight;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OBTransactionViewModel : BaseEntityWrapper<OBTransaction>
    {
        #region Properties
        /// <summary>
        /// Backing fields for the view-state properties near the end of the class; they live on the
        /// wrapper, not on the OBTransaction, so ExecuteSave does not send them.
        /// </summary>
        private string _successMessage;
        private bool _isCrewLookupEnable;
        private bool _isTransferToGalley;
        private bool _isSaved;
        private bool _isValidateAccountCurrencyAmount;
        private bool _isReceiptType;
        private bool _isPayrollClosed;
        private bool _isEarningDeductionSubmitted;
        private bool _isMappedToPayrollClient;
        private string _transactionTypeName;

        /// <summary>
        /// Every entity-backed property follows one pattern: with no entity the getter yields null
        /// or a default and the setter does nothing, not even notify. An unequal value is written
        /// and AddConditionalIsDirty is called. An equal value only raises the notification. A
        /// blank ObaId is what the handlers treat as a new, unsaved transaction.
        /// </summary>
        public string ObaId
        {
            get => Entity != null ? this.Entity.ObaId : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.ObaId, value)) { this.Entity.ObaId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ObaId); } }
        }
        public string InterlinkedTransactionObaId
        {
            get => Entity != null ? this.Entity.InterlinkedTransactionObaId : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.InterlinkedTransactionObaId, value)) { this.Entity.InterlinkedTransactionObaId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.InterlinkedTransactionObaId); } }
        }
        public string OahId
        {
            get => Entity != null ? this.Entity.OahId : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.OahId, value)) { this.Entity.OahId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.OahId); } }
        }
        public string VesselId
        {
            get => Entity != null ? this.Entity.VesselId : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.VesselId, value)) { this.Entity.VesselId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.VesselId); } }
        }
        public DateTime? TransactionDate
        {
            get => Entity != null ? this.Entity.TransactionDate : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.TransactionDate, value)) { this.Entity.TransactionDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.TransactionDate); } }
        }
        public DateTime? CashAdvanceRequiredDate
        {
            get => Entity != null ? this.Entity.CashAdvanceRequiredDate : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.CashAdvanceRequiredDate, value)) { this.Entity.CashAdvanceRequiredDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.CashAdvanceRequiredDate); } }
        }
        /// <summary>
        /// Falls back to OBAccountType.None rather than null because the enum is not nullable.
        /// </summary>
        public OBAccountType AccountType
        {
            get => Entity != null ? this.Entity.AccountType : OBAccountType.None;
            set { if (Entity != null) { if (!object.Equals(this.Entity.AccountType, value)) { this.Entity.AccountType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.AccountType); } }
        }
        /// <summary>
        /// OnTransactionTypeIdChanged runs only when the stored value really changes, after the
        /// dirty mark and before the notification, so reassigning the same type shows no alert.
        /// </summary>
        public string TransactionTypeId
        {
            get => Entity != null ? this.Entity.TransactionTypeId : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.TransactionTypeId, value)) { this.Entity.TransactionTypeId = value; AddConditionalIsDirty(); OnTransactionTypeIdChanged(); } RaisePropertyChanged(() => this.TransactionTypeId); } }
        }
        public string PsnId
        {
            get => Entity != null ? this.Entity.PsnId : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.PsnId, value)) { this.Entity.PsnId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.PsnId); } }
        }
        public bool PaidInCash
        {
            get => Entity != null ? this.Entity.PaidInCash : false;
            set { if (Entity != null) { if (!object.Equals(this.Entity.PaidInCash, value)) { this.Entity.PaidInCash = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.PaidInCash); } }
        }
        public string Remarks
        {
            get => Entity != null ? this.Entity.Remarks : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.Remarks, value)) { this.Entity.Remarks = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.Remarks); } }
        }
        public string InputCurId
        {
            get => Entity != null ? this.Entity.InputCurId : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.InputCurId, value)) { this.Entity.InputCurId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.InputCurId); } }
        }
        /// <summary>
        /// Unlike the other setters, the incoming value is rounded before it is compared, so the
        /// stored amount never holds more than two decimals.
        /// </summary>
        public decimal? InputCurAmount
        {
            get => this.Entity != null ? this.Entity.InputCurAmount : null;
            set
            {
                if (this.Entity != null)
                {
                    // Rounds the value in place through ref. Example: 10.004 becomes 10.00; if
                    // 10.00 is already stored, nothing is written or dirtied, but the notification
                    // still fires and the bound control shows the rounded value.
                    OnInputCurAmountChanging(ref value);
                    if (!object.Equals(this.Entity.InputCurAmount, value))
                    {
                        this.Entity.InputCurAmount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InputCurAmount);
                }
            }
        }
        public string AccountCurId
        {
            get => Entity != null ? this.Entity.AccountCurId : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.AccountCurId, value)) { this.Entity.AccountCurId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.AccountCurId); } }
        }
        public string DependentAccountCurId
        {
            get => Entity != null ? this.Entity.DependentAccountCurId : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.DependentAccountCurId, value)) { this.Entity.DependentAccountCurId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.DependentAccountCurId); } }
        }
        /// <summary>
        /// Non-nullable, so it reads 0 with no entity; the AccountCurAmount rule treats 0 as
        /// invalid only when IsValidateAccountCurrencyAmount is set.
        /// </summary>
        public decimal AccountCurAmount
        {
            get => Entity != null ? this.Entity.AccountCurAmount : 0;
            set { if (Entity != null) { if (!object.Equals(this.Entity.AccountCurAmount, value)) { this.Entity.AccountCurAmount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.AccountCurAmount); } }
        }
        public string PortId
        {
            get => Entity != null ? this.Entity.PortId : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.PortId, value)) { this.Entity.PortId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.PortId); } }
        }
        public string PortName
        {
            get => Entity != null ? this.Entity.PortName : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.PortName, value)) { this.Entity.PortName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.PortName); } }
        }
        public string SupplierId
        {
            get => Entity != null ? this.Entity.SupplierId : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.SupplierId, value)) { this.Entity.SupplierId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.SupplierId); } }
        }
        public string SupplierName
        {
            get => Entity != null ? this.Entity.SupplierName : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.SupplierName, value)) { this.Entity.SupplierName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.SupplierName); } }
        }
        public string CrewId
        {
            get => Entity != null ? this.Entity.CrewId : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.CrewId, value)) { this.Entity.CrewId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.CrewId); } }
        }
        public string CrewFirstName
        {
            get => Entity != null ? this.Entity.CrewFirstName : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.CrewFirstName, value)) { this.Entity.CrewFirstName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.CrewFirstName); } }
        }
        public string CrewSurname
        {
            get => Entity != null ? this.Entity.CrewSurname : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.CrewSurname, value)) { this.Entity.CrewSurname = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.CrewSurname); } }
        }
        public string CrewMiddleName
        {
            get => Entity != null ? this.Entity.CrewMiddleName : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.CrewMiddleName, value)) { this.Entity.CrewMiddleName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.CrewMiddleName); } }
        }
        /// <summary>
        /// ExecuteSave replaces a null or non-positive rate with 1 before sending, so leaving this
        /// blank saves the transaction at a one-to-one rate.
        /// </summary>
        public decimal? ExchangeRateInputToAccount
        {
            get => Entity != null ? this.Entity.ExchangeRateInputToAccount : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.ExchangeRateInputToAccount, value)) { this.Entity.ExchangeRateInputToAccount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ExchangeRateInputToAccount); } }
        }
        public string TransactionStatusId
        {
            get => Entity != null ? this.Entity.TransactionStatusId : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.TransactionStatusId, value)) { this.Entity.TransactionStatusId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.TransactionStatusId); } }
        }
        public int? RecordNumber
        {
            get => Entity != null ? this.Entity.RecordNumber : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.RecordNumber, value)) { this.Entity.RecordNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.RecordNumber); } }
        }
        public string CountryCode
        {
            get => Entity != null ? this.Entity.CountryCode : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.CountryCode, value)) { this.Entity.CountryCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.CountryCode); } }
        }
        public string DocumentId
        {
            get => Entity != null ? this.Entity.DocumentId : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.DocumentId, value)) { this.Entity.DocumentId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.DocumentId); } }
        }
        public string SetId
        {
            get => Entity != null ? this.Entity.SetId : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.SetId, value)) { this.Entity.SetId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.SetId); } }
        }
        public string InterlinkedDocumentId
        {
            get => Entity != null ? this.Entity.InterlinkedDocumentId : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.InterlinkedDocumentId, value)) { this.Entity.InterlinkedDocumentId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.InterlinkedDocumentId); } }
        }
        public string RankId
        {
            get => Entity != null ? this.Entity.RankId : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.RankId, value)) { this.Entity.RankId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.RankId); } }
        }
        public string RankDescription
        {
            get => Entity != null ? this.Entity.RankDescription : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.RankDescription, value)) { this.Entity.RankDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.RankDescription); } }
        }
        public string RankShortCode
        {
            get => Entity != null ? this.Entity.RankShortCode : null;
            set { if (Entity != null) { if (!object.Equals(this.Entity.RankShortCode, value)) { this.Entity.RankShortCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.RankShortCode); } }
        }
        /// <summary>
        /// A real change calls OnLinkedAccountTypeChanged, which recomputes IsCrewLookupEnable from
        /// the new value.
        /// </summary>
        public LinkedAccountTypes LinkedAccountType
        {
            get => Entity != null ? this.Entity.LinkedAccountType : LinkedAccountTypes.None;
            set { if (Entity != null) { if (!object.Equals(this.Entity.LinkedAccountType, value)) { this.Entity.LinkedAccountType = value; AddConditionalIsDirty(); OnLinkedAccountTypeChanged(); } RaisePropertyChanged(() => this.LinkedAccountType); } }
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// For every type except ProvisionIntermContract, crew lookup is enabled only for the two
        /// allotment types; for ProvisionIntermContract, IsCrewLookupEnable keeps whatever value it
        /// had. For allotments the payroll checks run in order and the first match alerts and
        /// returns. The new type stays on the entity, but the CrewId and SupplierId notifications
        /// at the end are skipped.
        /// </summary>
        private void OnTransactionTypeIdChanged()
        {
            if (TransactionTypeId != EnumsHelper.GetKeyValue(OBTransactionType.ProvisionIntermContract))
            {
                this.IsCrewLookupEnable = TransactionTypeId == EnumsHelper.GetKeyValue(OBTransactionType.Allotment) || TransactionTypeId == EnumsHelper.GetKeyValue(OBTransactionType.Allotment2);
            }

            if (TransactionTypeId == EnumsHelper.GetKeyValue(OBTransactionType.Allotment) || TransactionTypeId == EnumsHelper.GetKeyValue(OBTransactionType.Allotment2))
            {
                // Picks the verb for the alerts: "add" while ObaId is blank, "edit" once the
                // transaction has an id.
                var saveText = string.IsNullOrWhiteSpace(this.ObaId) ? "add" : "edit";

                // The client-mapping check applies only to new transactions; an existing allotment
                // whose element is not mapped skips this and goes on to the payroll checks.
                if (!this.IsMappedToPayrollClient && string.IsNullOrWhiteSpace(this.ObaId))
                {
                    VMService.DialogService.Alert($"Cannot add transaction for \"{TransactionTypeName}\" as it is not permitted by the Payroll client. \r\nPlease contact the Payroll Executive to map this element for the client.");
                    return;
                }
                // The combined case must be tested before the two single checks; otherwise either
                // single check would match first and the combined message would never show.
                if (this.IsEarningDeductionSubmitted && this.IsPayrollClosed)
                {
                    VMService.DialogService.Alert($"Cannot {saveText} this transaction as earnings & deductions account is submitted to office and the payroll is closed.");
                    return;
                }
                if (this.IsEarningDeductionSubmitted)
                {
                    VMService.DialogService.Alert($"Cannot {saveText} this transaction as earnings & deductions account is submitted to office.");
                    return;
                }
                if (this.IsPayrollClosed)
                {
                    VMService.DialogService.Alert($"Cannot {saveText} this transaction as payroll is closed.");
                    return;
                }
            }
            // The CrewId rule depends on IsCrewLookupEnable and the SupplierId rule on
            // TransactionTypeId, so both are notified after the type change to let bindings
            // re-read them.
            RaisePropertyChanged(() => this.CrewId);
            RaisePropertyChanged(() => this.SupplierId);

        }
        /// <summary>
        /// Math.Round with no mode uses banker's rounding: 2.345 becomes 2.34 and 2.355 becomes
        /// 2.36. Null is left as null so the amount validation can still report it as blank.
        /// </summary>
        private void OnInputCurAmountChanging(ref decimal? value)
        {
            if (value != null)
            {
                value = Math.Round((decimal)value, 2);
            }
        }

        /// <summary>
        /// Crew lookup is enabled only for the Crew linked account type. The payroll alert only
        /// informs: the new type is kept, and the lookup stays enabled.
        /// </summary>
        private void OnLinkedAccountTypeChanged()
        {
            IsCrewLookupEnable = LinkedAccountType == LinkedAccountTypes.Crew;
            if (IsPayrollClosed && IsCrewLookupEnable)
            {
                var saveText = string.IsNullOrWhiteSpace(this.ObaId) ? "add" : "edit";
                VMService.DialogService.Alert($"Cannot {saveText} this transaction as payroll is closed.");
            }
        }
        #endregion

        /// <summary>
        /// A non-blank SuccessMessage overrides the base message after a create; null or whitespace
        /// falls back to the base text.
        /// </summary>
        protected override string GetSuccessCreateMessage(OBTransaction entity)
        {
            return !string.IsNullOrWhiteSpace(SuccessMessage) ? SuccessMessage : base.GetSuccessCreateMessage(entity);
        }

        /// <summary>
        /// Normalises the entity in place before sending it, so the edited entity itself keeps the
        /// changes. The endpoint is chosen by IsReceiptType, not by anything on the entity.
        /// </summary>
        protected override async Task<UpdateResponse<OBTransaction>> ExecuteSave(OBTransaction entity, CancellationToken token)
        {
            const int singleValue = 1;
            // Only a date equal to today's local date is trimmed to midnight. For example, today
            // at 14:30 becomes today at 00:00, while a past date keeps any time it carries.
            if (entity?.TransactionDate != null && entity?.TransactionDate?.Date == DateTime.Now.Date) // check if transaction date is same as today's date
            {
                entity.TransactionDate = new DateTime(entity.TransactionDate.Value.Year, entity.TransactionDate.Value.Month, entity.TransactionDate.Value.Day);
            }
            // A missing or non-positive rate is forced to 1, so the save never sends a null, zero
            // or negative exchange rate.
            if (entity != null && (entity.ExchangeRateInputToAccount == null || entity.ExchangeRateInputToAccount <= 0))
            {
                entity.ExchangeRateInputToAccount = singleValue;
            }
            UpdateResponse<OBTransaction> response;
            if (IsReceiptType)
            {
                response = await VMService.DataService.CrewOnboardAPI.OBSaveReceiptTransaction(entity, token);
            }
            else
            {
                response = await VMService.DataService.CrewOnboardAPI.OBSavePaymentTransaction(entity, token);
            }
            // IsSaved becomes true only when the API reports at least one affected record. The
            // returned response is a new object that carries only Result, so other fields of the
            // API response are not passed on.
            if (response != null)
            {
                IsSaved = response.RecordsAffected > 0;
                return new UpdateResponse<OBTransaction>
                {
                    Result = response.Result
                };
            }
            // With a null API response the method returns null and leaves IsSaved at its previous
            // value.
            return await Task.Run<UpdateResponse<OBTransaction>>(() => (UpdateResponse<OBTransaction>)null);
        }

        /// <summary>
        /// Registers one rule per property. Each rule returns an error message or null and reads
        /// the current property values and flags each time it is evaluated, so changing
        /// IsTransferToGalley or IsCrewLookupEnable changes the outcome without re-registering.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => TransactionTypeId, () =>
            {
                // When IsTransferToGalley is set, the type, crew, both currency and supplier rules
                // are switched off; the amount and date rules still apply.
                if (!IsTransferToGalley && string.IsNullOrWhiteSpace(TransactionTypeId))
                {
                    // error
                    return $"Type cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => CrewId, () =>
            {
                // Crew is required only while crew lookup is enabled, which the two change
                // handlers set from the transaction type or the linked account type.
                if (!IsTransferToGalley && IsCrewLookupEnable && string.IsNullOrWhiteSpace(CrewId))
                {
                    // error
                    return $"Crew name cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => InputCurId, () =>
            {
                if (!IsTransferToGalley && string.IsNullOrWhiteSpace(InputCurId))
                {
                    // error
                    return $"Currency cannot be blank.";
                }
                return null;
            });
            // Uses the same message as the input currency rule, so the user sees identical text
            // for both currency fields.
            AddPropertyValidation(() => DependentAccountCurId, () =>
            {
                if (!IsTransferToGalley && string.IsNullOrWhiteSpace(DependentAccountCurId))
                {
                    // error
                    return $"Currency cannot be blank.";
                }
                return null;
            });
            // Null and non-positive amounts get separate messages; a negative amount such as -5
            // also reports "cannot be zero" because the test is <= 0.
            AddPropertyValidation(() => InputCurAmount, () =>
            {
                if (InputCurAmount == null)
                {
                    return $"Amount cannot be blank.";
                }
                if (InputCurAmount <= 0)
                {
                    return $"Amount cannot be zero.";
                }
                return null;
            });
            AddPropertyValidation(() => AccountCurAmount, () =>
            {
                // Checked only when IsValidateAccountCurrencyAmount is set; otherwise a 0 account
                // amount passes.
                if (IsValidateAccountCurrencyAmount && this.AccountCurAmount <= 0)
                {
                    return $"Amount cannot be zero.";
                }
                return null;
            });
            // The date rule has no galley exemption, so every transaction needs a date.
            AddPropertyValidation(() => TransactionDate, () =>
            {
                if (this.TransactionDate == null)
                {
                    return $"Date cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => SupplierId, () =>
            {
                // Supplier is required only for the SupplierInvoice type outside galley transfers;
                // every other type passes with a blank supplier.
                if (!IsTransferToGalley && TransactionTypeId == EnumsHelper.GetKeyValue(OBTransactionType.SupplierInvoice))
                {
                    if (string.IsNullOrWhiteSpace(SupplierId))
                    {
                        return $"Supplier cannot be blank.";
                    }
                }
                return null;
            });
        }


        /// <summary>
        /// Read by GetSuccessCreateMessage after a create. Unlike the entity properties, this
        /// setter and the flag setters below notify on every assignment, even with an unchanged
        /// value.
        /// </summary>
        public string SuccessMessage
        {
            get { return _successMessage; }
            set
            {
                _successMessage = value;
                RaisePropertyChanged(() => SuccessMessage);
            }
        }

        /// <summary>
        /// Set by both change handlers and read by the CrewId rule; it decides whether a crew
        /// member must be chosen.
        /// </summary>
        public bool IsCrewLookupEnable
        {
            get { return _isCrewLookupEnable; }
            set
            {
                _isCrewLookupEnable = value;
                RaisePropertyChanged(() => IsCrewLookupEnable);
            }
        }

        /// <summary>
        /// When true, most field rules are skipped, leaving only the amount and date rules and the
        /// optional account-amount rule.
        /// </summary>
        public bool IsTransferToGalley
        {
            get { return _isTransferToGalley; }
            set
            {
                _isTransferToGalley = value;
                RaisePropertyChanged(() => IsTransferToGalley);
            }
        }

        /// <summary>
        /// Set by ExecuteSave from RecordsAffected; it stays unchanged when the API returns null.
        /// </summary>
        public bool IsSaved
        {
            get { return _isSaved; }
            set
            {
                _isSaved = value;
                RaisePropertyChanged(() => IsSaved);
            }
        }

        public bool IsValidateAccountCurrencyAmount
        {
            get { return _isValidateAccountCurrencyAmount; }
            set
            {
                _isValidateAccountCurrencyAmount = value;
                RaisePropertyChanged(() => IsValidateAccountCurrencyAmount);
            }
        }

        /// <summary>
        /// Chooses the endpoint in ExecuteSave: true sends OBSaveReceiptTransaction, false sends
        /// OBSavePaymentTransaction.
        /// </summary>
        public bool IsReceiptType
        {
            get { return _isReceiptType; }
            set
            {
                _isReceiptType = value;
                RaisePropertyChanged(() => IsReceiptType);
            }
        }

        /// <summary>
        /// Read by both change handlers; with allotment types it blocks adding or editing, and with
        /// the Crew linked account type it triggers an alert.
        /// </summary>
        public bool IsPayrollClosed
        {
            get { return _isPayrollClosed; }
            set
            {
                _isPayrollClosed = value;
                RaisePropertyChanged(() => IsPayrollClosed);
            }
        }

        /// <summary>
        /// Combined with IsPayrollClosed in OnTransactionTypeIdChanged to pick which of the three
        /// payroll messages is shown.
        /// </summary>
        public bool IsEarningDeductionSubmitted
        {
            get { return _isEarningDeductionSubmitted; }
            set
            {
                _isEarningDeductionSubmitted = value;
                RaisePropertyChanged(() => IsEarningDeductionSubmitted);
            }
        }

        /// <summary>
        /// Checked only for new allotment transactions; false stops the type-change handler before
        /// any payroll check runs.
        /// </summary>
        public bool IsMappedToPayrollClient
        {
            get { return _isMappedToPayrollClient; }
            set
            {
                _isMappedToPayrollClient = value;
                RaisePropertyChanged(() => IsMappedToPayrollClient);
            }
        }

        /// <summary>
        /// Used only as display text inside the mapping alert; it is not validated and does not
        /// need to match TransactionTypeId.
        /// </summary>
        public string TransactionTypeName
        {
            get { return _transactionTypeName; }
            set
            {
                _transactionTypeName = value;
                RaisePropertyChanged(() => TransactionTypeName);
            }
        }
    }
}
