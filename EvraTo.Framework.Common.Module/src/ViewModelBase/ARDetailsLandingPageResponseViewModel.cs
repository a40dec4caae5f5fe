/*
 * Exposes the fields of an ARDetailsLandingPageResponse as change-notifying properties that read
 * and write straight through to the wrapped Entity, so the wrapper keeps no copy of its own. When
 * Entity is null, getters return null or zero and setters do nothing. A write that changes a value
 * calls AddConditionalIsDirty before RaisePropertyChanged. A write of an equal value skips only
 * the dirty step.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ARDetailsLandingPageResponseViewModel : BaseEntityWrapper<ARDetailsLandingPageResponse>
    {
        /// <summary>
        /// Setting the same currency text again leaves the entity untouched and skips
        /// AddConditionalIsDirty, but RaisePropertyChanged still fires. Object.Equals compares
        /// strings by content and treats two nulls as equal.
        /// </summary>
        public String CoyCurrency { get => Entity != null ? Entity.CoyCurrency : null; set { if (Entity != null) { if (!Object.Equals( Entity.CoyCurrency, value)) { Entity.CoyCurrency = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CoyCurrency);} } }

        public String AccountingCompanyId { get => Entity != null ? Entity.AccountingCompanyId : null; set { if (Entity != null) { if (!Object.Equals( Entity.AccountingCompanyId, value)) { Entity.AccountingCompanyId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AccountingCompanyId);} } }

        public String Identifier { get => Entity != null ? Entity.Identifier : null; set { if (Entity != null) { if (!Object.Equals( Entity.Identifier, value)) { Entity.Identifier = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Identifier);} } }

        public String Description { get => Entity != null ? Entity.Description : null; set { if (Entity != null) { if (!Object.Equals( Entity.Description, value)) { Entity.Description = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Description);} } }

        /// <summary>
        /// With no Entity the getter yields 0, which can't be told apart from a real zero count.
        /// The Int32 values are boxed for Object.Equals, so writing 5 over 5 counts as unchanged.
        /// </summary>
        public Int32 OutstandingInvoicePostedCount { get => Entity != null ? Entity.OutstandingInvoicePostedCount : default(Int32); set { if (Entity != null) { if (!Object.Equals( Entity.OutstandingInvoicePostedCount, value)) { Entity.OutstandingInvoicePostedCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OutstandingInvoicePostedCount);} } }

        public Int32 OutstandingPartialPaidCount { get => Entity != null ? Entity.OutstandingPartialPaidCount : default(Int32); set { if (Entity != null) { if (!Object.Equals( Entity.OutstandingPartialPaidCount, value)) { Entity.OutstandingPartialPaidCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OutstandingPartialPaidCount);} } }

        public Int32 PaymentsToBeAppliedInvoicePostedCount { get => Entity != null ? Entity.PaymentsToBeAppliedInvoicePostedCount : default(Int32); set { if (Entity != null) { if (!Object.Equals( Entity.PaymentsToBeAppliedInvoicePostedCount, value)) { Entity.PaymentsToBeAppliedInvoicePostedCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PaymentsToBeAppliedInvoicePostedCount);} } }

        /// <summary>
        /// Stored and compared as a plain integer like the counts around it, with the same 0
        /// fallback when no Entity is attached.
        /// </summary>
        public Int32 SupplierInvoiceStatus { get => Entity != null ? Entity.SupplierInvoiceStatus : default(Int32); set { if (Entity != null) { if (!Object.Equals( Entity.SupplierInvoiceStatus, value)) { Entity.SupplierInvoiceStatus = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SupplierInvoiceStatus);} } }

        public Int32 SupplierInvoiceCount { get => Entity != null ? Entity.SupplierInvoiceCount : default(Int32); set { if (Entity != null) { if (!Object.Equals( Entity.SupplierInvoiceCount, value)) { Entity.SupplierInvoiceCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SupplierInvoiceCount);} } }
    }
}
