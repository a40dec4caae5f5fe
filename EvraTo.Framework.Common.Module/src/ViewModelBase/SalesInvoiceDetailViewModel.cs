/*
 * Exposes each field of a SalesInvoiceDetail entity as a bindable property by forwarding reads and
 * writes to the Entity held by the BaseEntityWrapper base. Every setter follows the same order. It
 * does nothing when Entity is null. Otherwise it compares the new value with the stored one
 * through Object.Equals, writes it and calls AddConditionalIsDirty only on a difference, and then
 * calls RaisePropertyChanged whether or not the value changed. Getters return null or the type's
 * default when no entity is wrapped, and the class keeps no state of its own.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields; every getter reads the wrapped SalesInvoiceDetail each time, so changes
    /// made directly on that entity show through here, though no notification is raised for them.
    /// </summary>
    public class SalesInvoiceDetailViewModel : BaseEntityWrapper<SalesInvoiceDetail>
    {
        #region Constructor
        /// <summary>
        /// Passes nothing to the base, so whether Entity is set depends on the base's parameterless
        /// constructor; while Entity is null every getter yields null, 0 or false and every setter
        /// is ignored without notification.
        /// </summary>
        public SalesInvoiceDetailViewModel()
        {
        }

        /// <summary>
        /// Hands the entity and context to the base with three fixed flags; the header view model
        /// passes its isStartMarkingDirty argument in the same fourth position, so here that flag
        /// is always true, and the third flag is false as in the header's constructors that take an
        /// existing entity.
        /// </summary>
        public SalesInvoiceDetailViewModel(SalesInvoiceDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Pattern for every property below: with Entity null the set is dropped; with a value
        /// equal under Object.Equals nothing is written or marked, but RaisePropertyChanged still
        /// fires. Example: stored "A1" and new "A1" gives one notification and no
        /// AddConditionalIsDirty call.
        /// </summary>
        public string InvoiceId { get { return this.Entity != null ? this.Entity.InvoiceId : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.InvoiceId, value)) { this.Entity.InvoiceId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.InvoiceId); } } }
        /// <summary>
        /// String comparison is ordinal and case-sensitive, so replacing "inv-7" with "INV-7"
        /// counts as a change and is written and marked.
        /// </summary>
        public string InvoiceNumber { get { return this.Entity != null ? this.Entity.InvoiceNumber : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.InvoiceNumber, value)) { this.Entity.InvoiceNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.InvoiceNumber); } } }
        public string VoucherNumber { get { return this.Entity != null ? this.Entity.VoucherNumber : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.VoucherNumber, value)) { this.Entity.VoucherNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.VoucherNumber); } } }
        /// <summary>
        /// CustomerId and CustomerName are stored independently; setting one never updates or
        /// checks the other in this class.
        /// </summary>
        public string CustomerId { get { return this.Entity != null ? this.Entity.CustomerId : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.CustomerId, value)) { this.Entity.CustomerId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.CustomerId); } } }
        public string CustomerName { get { return this.Entity != null ? this.Entity.CustomerName : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.CustomerName, value)) { this.Entity.CustomerName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.CustomerName); } } }
        /// <summary>
        /// Both values are boxed and compared with decimal equality, which ignores scale: stored
        /// 1.0 and new 1.00 are equal, so the setter keeps 1.0, skips AddConditionalIsDirty and
        /// only raises the notification. Null against 0 is a difference and is written.
        /// </summary>
        public decimal? Amount { get { return this.Entity != null ? this.Entity.Amount : default(decimal?); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.Amount, value)) { this.Entity.Amount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.Amount); } } }
        /// <summary>
        /// Not derived from Amount or CurrencyId here; each of the three changes only through its
        /// own setter.
        /// </summary>
        public decimal? AmountUSD { get { return this.Entity != null ? this.Entity.AmountUSD : default(decimal?); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.AmountUSD, value)) { this.Entity.AmountUSD = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.AmountUSD); } } }
        public string CurrencyId { get { return this.Entity != null ? this.Entity.CurrencyId : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.CurrencyId, value)) { this.Entity.CurrencyId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.CurrencyId); } } }
        /// <summary>
        /// DateTime equality compares ticks only, so a new value with the same ticks but a
        /// different Kind counts as equal and is not written; the stored Kind stays as it was.
        /// </summary>
        public DateTime? InvoiceDate { get { return this.Entity != null ? this.Entity.InvoiceDate : default(DateTime?); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.InvoiceDate, value)) { this.Entity.InvoiceDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.InvoiceDate); } } }
        public DateTime? IssueDate { get { return this.Entity != null ? this.Entity.IssueDate : default(DateTime?); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.IssueDate, value)) { this.Entity.IssueDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.IssueDate); } } }
        /// <summary>
        /// Nothing in this class computes DueDate from InvoiceDate, IssueDate or PaymentTerm; it
        /// changes only when assigned.
        /// </summary>
        public DateTime? DueDate { get { return this.Entity != null ? this.Entity.DueDate : default(DateTime?); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.DueDate, value)) { this.Entity.DueDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.DueDate); } } }
        /// <summary>
        /// Non-nullable, so with no entity the getter returns 0, which a caller cannot tell apart
        /// from a stored 0.
        /// </summary>
        public int Attribute { get { return this.Entity != null ? this.Entity.Attribute : default(int); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.Attribute, value)) { this.Entity.Attribute = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.Attribute); } } }
        /// <summary>
        /// Null, false and true are all distinct under Object.Equals, so moving from null to false
        /// counts as a change and is marked.
        /// </summary>
        public bool? IsAccountingCompanyAPValid { get { return this.Entity != null ? this.Entity.IsAccountingCompanyAPValid : default(bool?); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.IsAccountingCompanyAPValid, value)) { this.Entity.IsAccountingCompanyAPValid = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.IsAccountingCompanyAPValid); } } }
        /// <summary>
        /// Returns false when no entity is wrapped, the same as an entity whose flag is false.
        /// </summary>
        public bool IsCreateAPInvoice { get { return this.Entity != null ? this.Entity.IsCreateAPInvoice : default(bool); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.IsCreateAPInvoice, value)) { this.Entity.IsCreateAPInvoice = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.IsCreateAPInvoice); } } }
        public string InvoiceDocumentId { get { return this.Entity != null ? this.Entity.InvoiceDocumentId : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.InvoiceDocumentId, value)) { this.Entity.InvoiceDocumentId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.InvoiceDocumentId); } } }
        public string ResponsibleOffice { get { return this.Entity != null ? this.Entity.ResponsibleOffice : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.ResponsibleOffice, value)) { this.Entity.ResponsibleOffice = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ResponsibleOffice); } } }
        public string VesselId { get { return this.Entity != null ? this.Entity.VesselId : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.VesselId, value)) { this.Entity.VesselId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.VesselId); } } }
        public string VesselName { get { return this.Entity != null ? this.Entity.VesselName : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.VesselName, value)) { this.Entity.VesselName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.VesselName); } } }
        public string OwnerId { get { return this.Entity != null ? this.Entity.OwnerId : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.OwnerId, value)) { this.Entity.OwnerId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.OwnerId); } } }
        public string OwnerName { get { return this.Entity != null ? this.Entity.OwnerName : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.OwnerName, value)) { this.Entity.OwnerName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.OwnerName); } } }
        public string ManagementTypeId { get { return this.Entity != null ? this.Entity.ManagementTypeId : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.ManagementTypeId, value)) { this.Entity.ManagementTypeId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ManagementTypeId); } } }
        public string ManagementTypeDescription { get { return this.Entity != null ? this.Entity.ManagementTypeDescription : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.ManagementTypeDescription, value)) { this.Entity.ManagementTypeDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ManagementTypeDescription); } } }
        /// <summary>
        /// Stored as a flag only; nothing here links it to DocumentCount or any other property.
        /// </summary>
        public bool IsMultiPartInvoice { get { return this.Entity != null ? this.Entity.IsMultiPartInvoice : default(bool); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.IsMultiPartInvoice, value)) { this.Entity.IsMultiPartInvoice = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.IsMultiPartInvoice); } } }
        public string InvoiceNotes { get { return this.Entity != null ? this.Entity.InvoiceNotes : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.InvoiceNotes, value)) { this.Entity.InvoiceNotes = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.InvoiceNotes); } } }
        /// <summary>
        /// Null and the empty string differ under Object.Equals, so clearing a null value to "" is
        /// treated as an edit and marked.
        /// </summary>
        public string ReasonForRejection { get { return this.Entity != null ? this.Entity.ReasonForRejection : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.ReasonForRejection, value)) { this.Entity.ReasonForRejection = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ReasonForRejection); } } }
        /// <summary>
        /// Stored as given; this class does not count anything to produce it and accepts any int,
        /// including negatives.
        /// </summary>
        public int DocumentCount { get { return this.Entity != null ? this.Entity.DocumentCount : default(int); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.DocumentCount, value)) { this.Entity.DocumentCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.DocumentCount); } } }
        public string SupplierCompanyId { get { return this.Entity != null ? this.Entity.SupplierCompanyId : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.SupplierCompanyId, value)) { this.Entity.SupplierCompanyId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.SupplierCompanyId); } } }
        public string BankId { get { return this.Entity != null ? this.Entity.BankId : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.BankId, value)) { this.Entity.BankId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.BankId); } } }
        public string DepartmentId { get { return this.Entity != null ? this.Entity.DepartmentId : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.DepartmentId, value)) { this.Entity.DepartmentId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.DepartmentId); } } }
        public string DepartmentDescription { get { return this.Entity != null ? this.Entity.DepartmentDescription : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.DepartmentDescription, value)) { this.Entity.DepartmentDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.DepartmentDescription); } } }
        public string TemplateId { get { return this.Entity != null ? this.Entity.TemplateId : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.TemplateId, value)) { this.Entity.TemplateId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.TemplateId); } } }
        public string StatusCodeInAR { get { return this.Entity != null ? this.Entity.StatusCodeInAR : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.StatusCodeInAR, value)) { this.Entity.StatusCodeInAR = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.StatusCodeInAR); } } }
        public string StatusDescriptionInAR { get { return this.Entity != null ? this.Entity.StatusDescriptionInAR : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.StatusDescriptionInAR, value)) { this.Entity.StatusDescriptionInAR = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.StatusDescriptionInAR); } } }
        /// <summary>
        /// Null and 0 are distinct: assigning 0 to a null PaymentTerm writes 0 and marks, while the
        /// getter returns null both for a missing entity and an unset term.
        /// </summary>
        public int? PaymentTerm { get { return this.Entity != null ? this.Entity.PaymentTerm : default(int?); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.PaymentTerm, value)) { this.Entity.PaymentTerm = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.PaymentTerm); } } }
        public DateTime? TaxPoint { get { return this.Entity != null ? this.Entity.TaxPoint : default(DateTime?); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.TaxPoint, value)) { this.Entity.TaxPoint = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.TaxPoint); } } }
        public string TaxCode { get { return this.Entity != null ? this.Entity.TaxCode : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.TaxCode, value)) { this.Entity.TaxCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.TaxCode); } } }
        /// <summary>
        /// Stored as given; this class does not relate the flag to the sign of Amount or AmountUSD.
        /// </summary>
        public bool IsCreditInvoice { get { return this.Entity != null ? this.Entity.IsCreditInvoice : default(bool); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.IsCreditInvoice, value)) { this.Entity.IsCreditInvoice = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.IsCreditInvoice); } } }
        /// <summary>
        /// Held as a plain string; no lookup happens on set, so any text, including null, is
        /// accepted once it differs from the stored value.
        /// </summary>
        public string ARInvoiceHeaderId { get { return this.Entity != null ? this.Entity.ARInvoiceHeaderId : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.ARInvoiceHeaderId, value)) { this.Entity.ARInvoiceHeaderId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ARInvoiceHeaderId); } } }
        public string ClientCompanyName { get { return this.Entity != null ? this.Entity.ClientCompanyName : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.ClientCompanyName, value)) { this.Entity.ClientCompanyName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ClientCompanyName); } } }
        public string ClientCoyId { get { return this.Entity != null ? this.Entity.ClientCoyId : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.ClientCoyId, value)) { this.Entity.ClientCoyId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ClientCoyId); } } }
        public string CustomerEffectiveClient { get { return this.Entity != null ? this.Entity.CustomerEffectiveClient : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.CustomerEffectiveClient, value)) { this.Entity.CustomerEffectiveClient = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.CustomerEffectiveClient); } } }
        public string PONumber { get { return this.Entity != null ? this.Entity.PONumber : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.PONumber, value)) { this.Entity.PONumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.PONumber); } } }
        /// <summary>
        /// Like the other plain bools, the getter cannot show whether false came from the entity or
        /// from its absence.
        /// </summary>
        public bool MemoExists { get { return this.Entity != null ? this.Entity.MemoExists : default(bool); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.MemoExists, value)) { this.Entity.MemoExists = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MemoExists); } } }
        public string SupEMail { get { return this.Entity != null ? this.Entity.SupEMail : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.SupEMail, value)) { this.Entity.SupEMail = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.SupEMail); } } }
        /// <summary>
        /// CustomerCoyId is separate from CustomerId and ClientCoyId; each keeps its own value and
        /// none is copied into another here.
        /// </summary>
        public string CustomerCoyId { get { return this.Entity != null ? this.Entity.CustomerCoyId : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.CustomerCoyId, value)) { this.Entity.CustomerCoyId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.CustomerCoyId); } } }
        public bool IsSupplierCustomerEgroup { get { return this.Entity != null ? this.Entity.IsSupplierCustomerEgroup : default(bool); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.IsSupplierCustomerEgroup, value)) { this.Entity.IsSupplierCustomerEgroup = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.IsSupplierCustomerEgroup); } } }
        /// <summary>
        /// Start and end dates are set separately and no order between them is checked in this
        /// class, so an end before the start is stored as given.
        /// </summary>
        public DateTime? ServicePeriodStartDate { get { return this.Entity != null ? this.Entity.ServicePeriodStartDate : default(DateTime?); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.ServicePeriodStartDate, value)) { this.Entity.ServicePeriodStartDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ServicePeriodStartDate); } } }
        public DateTime? ServicePeriodEndDate { get { return this.Entity != null ? this.Entity.ServicePeriodEndDate : default(DateTime?); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.ServicePeriodEndDate, value)) { this.Entity.ServicePeriodEndDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ServicePeriodEndDate); } } }
        public string DocumentEttId { get { return this.Entity != null ? this.Entity.DocumentEttId : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.DocumentEttId, value)) { this.Entity.DocumentEttId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.DocumentEttId); } } }
        public bool IsHOBInv { get { return this.Entity != null ? this.Entity.IsHOBInv : default(bool); } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.IsHOBInv, value)) { this.Entity.IsHOBInv = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.IsHOBInv); } } }
        public string SalesOrderNumber { get { return this.Entity != null ? this.Entity.SalesOrderNumber : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.SalesOrderNumber, value)) { this.Entity.SalesOrderNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.SalesOrderNumber); } } }
        public string SOProjectDesc { get { return this.Entity != null ? this.Entity.SOProjectDesc : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.SOProjectDesc, value)) { this.Entity.SOProjectDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.SOProjectDesc); } } }
        /// <summary>
        /// Each RaisePropertyChanged call takes a lambda naming the property it sits in; a copied
        /// setter must have its lambda and its Entity member changed together, or it will write one
        /// field and announce another.
        /// </summary>
        public string SOProjectId { get { return this.Entity != null ? this.Entity.SOProjectId : null; } set { if (this.Entity != null) { if (!Object.Equals(this.Entity.SOProjectId, value)) { this.Entity.SOProjectId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.SOProjectId); } } }
        #endregion
    }
}
