/*
 * Passes each partial change hook of InvoiceHeaderTemporaryMainViewModel on to a protected virtual
 * method of its own, so a subclass overrides only the reactions it needs. A changing hook passes
 * the incoming value by ref to a Before method, so an override can replace it. A changed hook
 * calls an After method with no arguments. All of these virtuals are empty, so a hook with no
 * override does nothing. The constructors pass the entity, the navigation context and the
 * dirty-marking choice on to the base. An async loader stub returns an already completed task for
 * wrappers that load their invoice themselves.
 */
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Hands the property change hooks on to virtual methods that the invoice header wrappers override.
    /// </summary>
    public partial class InvoiceHeaderTemporaryMainViewModel
    {
        /// <summary>
        /// Passes no entity or context on, so only the base's parameterless constructor runs.
        /// </summary>
        public InvoiceHeaderTemporaryMainViewModel()
        {
        }

        /// <summary>
        /// Dirty marking starts by default: this chains to the three-argument constructor with
        /// isStartMarkingDirty set to true.
        /// </summary>
        public InvoiceHeaderTemporaryMainViewModel(InvoiceHeaderTemporaryMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false and true as the base's third and fifth arguments, the same values the edit
        /// response wrapper's constructor passes.
        /// </summary>
        public InvoiceHeaderTemporaryMainViewModel(InvoiceHeaderTemporaryMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Reloads the wrapped invoice when its id changes; a wrapper that loads its invoice
        /// overrides this.
        /// </summary>
        protected virtual Task LoadEntiyOnEntityIdChange(bool isCreateCreditNote)
        {
            // Returns a task that has already completed, so awaiting the default finishes at once
            // and isCreateCreditNote has no effect.
            return Task.FromResult<object>(null);
        }

        partial void OnAttributeChanged()
        {
            AfterAttributeChanged();
        }

        partial void OnClientAccountingCompanyIdChanging(ref string value)
        {
            // Because value is passed by ref, an id assigned in the override replaces the incoming
            // one before this hook returns.
            BeforeClientAccountingCompanyIdChanging(ref value);
        }

        partial void OnClientAccountingCompanyIdChanged()
        {
            AfterClientAccountingCompanyIdChanged();
        }

        partial void OnClientCompanyIdChanging(ref string value)
        {
            BeforeClientCompanyIdChanging(ref value);
        }

        partial void OnClientCompanyIdChanged()
        {
            AfterClientCompanyIdChanged();
        }

        partial void OnCurrencyIdChanging(ref string value)
        {
            // The changing hook goes to BeforeCurrencyIdChanged, which still receives the value by
            // ref like the other Before methods, so an override must use that name.
            BeforeCurrencyIdChanged(ref value);
        }

        partial void OnCurrencyIdChanged()
        {
            AfterCurrencyIdChanged();
        }

        partial void OnCustomerAccountingCompanyIdChanging(ref string value)
        {
            BeforeCustomerAccountingCompanyIdChanging(ref value);
        }

        partial void OnCustomerAccountingCompanyIdChanged()
        {
            AfterCustomerAccountingCompanyIdChanged();
        }

        partial void OnCustomerCompanyIdChanging(ref string value)
        {
            // Forwarded to BeforeCustomerComapnyIdChanging; an override takes effect only under
            // that exact spelling.
            BeforeCustomerComapnyIdChanging(ref value);
        }

        partial void OnCustomerCompanyIdChanged()
        {
            AfterCustomerCompanyIdChanged();
        }

        partial void OnCustomerReferenceNumberChanged()
        {
            AfterCustomerReferenceNumberChanged();
        }

        partial void OnDefaultTaxCodeChanged()
        {
            AfterDefaultTaxCodeChanged();
        }

        partial void OnDepartmentIdChanged()
        {
            AfterDepartmentIdChanged();
        }

        partial void OnInhSrvPeriodFromChanged()
        {
            AfterInhSrvPeriodFromChanged();
        }

        partial void OnInhSrvPeriodToChanged()
        {
            AfterInhSrvPeriodToChanged();
        }

        partial void OnInvoiceAddressPreamblePreambleChanged()
        {
            // The preamble hook goes to AfterInvoiceAddressPreambleChanged, so overrides use that
            // shorter name.
            AfterInvoiceAddressPreambleChanged();
        }

        partial void OnInvoiceDateChanged()
        {
            AfterInvoiceDateChanged();
        }

        partial void OnInvoiceNoteNoteChanged()
        {
            // Likewise, the note hook goes to AfterInvoiceNoteChanged.
            AfterInvoiceNoteChanged();
        }

        partial void OnInvoiceNumberChanged()
        {
            AfterInvoiceNumberChanged();
        }

        partial void OnIssueDateChanged()
        {
            AfterIssueDateChanged();
        }

        partial void OnPaymentTermChanged()
        {
            AfterPaymentTermChanged();
        }

        partial void OnPoNumberChanging(ref string value)
        {
            // The changing hook goes to BeforePONumberChanging, while the changed hook below goes
            // to AfterPoNumberChanged, so each override must match its own spelling.
            BeforePONumberChanging(ref value);
        }

        partial void OnPoNumberChanged()
        {
            AfterPoNumberChanged();
        }

        partial void OnSupplierBankIdChanged()
        {
            AfterSupplierBankIdChanged();
        }

        partial void OnTaxPointDateChanged()
        {
            AfterTaxPointDateChanged();
        }

        partial void OnTemplateIdChanged()
        {
            AfterTemplateIdChanged();
        }

        partial void OnTotalAmountChanged()
        {
            AfterTotalAmountChanged();
        }

        /// <summary>
        /// An override of any virtual below need not call base, since every base body is empty.
        /// </summary>
        protected virtual void AfterAttributeChanged()
        {
        }

        protected virtual void BeforeClientAccountingCompanyIdChanging(ref string value)
        {
        }

        protected virtual void AfterClientAccountingCompanyIdChanged()
        {
        }

        protected virtual void BeforeClientCompanyIdChanging(ref string value)
        {
        }

        protected virtual void AfterClientCompanyIdChanged()
        {
        }

        protected virtual void BeforeCurrencyIdChanged(ref string value)
        {
        }

        protected virtual void AfterCurrencyIdChanged()
        {
        }

        protected virtual void BeforeCustomerAccountingCompanyIdChanging(ref string value)
        {
        }

        protected virtual void AfterCustomerAccountingCompanyIdChanged()
        {
        }

        protected virtual void BeforeCustomerComapnyIdChanging(ref string value)
        {
        }

        protected virtual void AfterCustomerCompanyIdChanged()
        {
        }

        protected virtual void AfterCustomerReferenceNumberChanged()
        {
        }

        protected virtual void AfterDefaultTaxCodeChanged()
        {
        }

        protected virtual void AfterDepartmentIdChanged()
        {
        }

        protected virtual void AfterInhSrvPeriodFromChanged()
        {
        }

        protected virtual void AfterInhSrvPeriodToChanged()
        {
        }

        protected virtual void AfterInvoiceAddressPreambleChanged()
        {
        }

        protected virtual void AfterInvoiceDateChanged()
        {
        }

        protected virtual void AfterInvoiceNoteChanged()
        {
        }

        protected virtual void AfterInvoiceNumberChanged()
        {
        }

        protected virtual void AfterIssueDateChanged()
        {
        }

        protected virtual void AfterPaymentTermChanged()
        {
        }

        protected virtual void BeforePONumberChanging(ref string value)
        {
        }

        protected virtual void AfterPoNumberChanged()
        {
        }

        protected virtual void AfterSupplierBankIdChanged()
        {
        }

        protected virtual void AfterTaxPointDateChanged()
        {
        }

        protected virtual void AfterTemplateIdChanged()
        {
        }

        protected virtual void AfterTotalAmountChanged()
        {
        }
    }
}
