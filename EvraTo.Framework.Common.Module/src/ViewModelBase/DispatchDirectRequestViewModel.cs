/*
 * Wraps a direct-dispatch request so its delivery, account and email fields can be bound and
 * edited, calling AddConditionalIsDirty when a stored value changes.
 */
using System;

using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DispatchDirectRequestViewModel : BaseEntityWrapper<DispatchDirectRequest>
    {
        /// <summary>
        /// Each property reads through to Entity and returns the type default when Entity is null,
        /// ignoring writes in that case. A write that differs from the stored value updates the
        /// entity and calls AddConditionalIsDirty, and the change notification is raised for every
        /// write while Entity exists.
        /// </summary>
        public string AccountingCompanyId { get { return Entity == null ? default(string) : Entity.AccountingCompanyId; } set { if (Entity != null) { if (!Equals(Entity.AccountingCompanyId, value)) { Entity.AccountingCompanyId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AccountingCompanyId); } } }

        public string OrderNumber { get { return Entity == null ? default(string) : Entity.OrderNumber; } set { if (Entity != null) { if (!Equals(Entity.OrderNumber, value)) { Entity.OrderNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OrderNumber); } } }

        public string AccountId { get { return Entity == null ? default(string) : Entity.AccountId; } set { if (Entity != null) { if (!Equals(Entity.AccountId, value)) { Entity.AccountId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AccountId); } } }

        public string PortId { get { return Entity == null ? default(string) : Entity.PortId; } set { if (Entity != null) { if (!Equals(Entity.PortId, value)) { Entity.PortId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PortId); } } }

        public string AgentId { get { return Entity == null ? default(string) : Entity.AgentId; } set { if (Entity != null) { if (!Equals(Entity.AgentId, value)) { Entity.AgentId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AgentId); } } }

        /// <summary>
        /// Equals compares the boxed enum values, so reassigning the same member leaves the dirty
        /// state untouched but still raises the notification.
        /// </summary>
        public CompanyTypeEnum DeliverToCompanyType { get { return Entity == null ? default(CompanyTypeEnum) : Entity.DeliverToCompanyType; } set { if (Entity != null) { if (!Equals(Entity.DeliverToCompanyType, value)) { Entity.DeliverToCompanyType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DeliverToCompanyType); } } }

        public string ExpectedDeliveryAddressId { get { return Entity == null ? default(string) : Entity.ExpectedDeliveryAddressId; } set { if (Entity != null) { if (!Equals(Entity.ExpectedDeliveryAddressId, value)) { Entity.ExpectedDeliveryAddressId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ExpectedDeliveryAddressId); } } }

        /// <summary>
        /// Comparing nullable dates treats two nulls as equal and treats a null set against any
        /// date as a change.
        /// </summary>
        public DateTime? ExpectedDeliveryDate { get { return Entity == null ? default(DateTime?) : Entity.ExpectedDeliveryDate; } set { if (Entity != null) { if (!Equals(Entity.ExpectedDeliveryDate, value)) { Entity.ExpectedDeliveryDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ExpectedDeliveryDate); } } }

        public string Notes { get { return Entity == null ? default(string) : Entity.Notes; } set { if (Entity != null) { if (!Equals(Entity.Notes, value)) { Entity.Notes = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Notes); } } }

        /// <summary>
        /// The nested email request is compared with its type's Equals, which by default means the
        /// same instance. Editing fields inside it never reaches this setter, so those edits do not
        /// call AddConditionalIsDirty.
        /// </summary>
        public IssueOrderEmailRequest DipatchDirectEmailRequest { get { return Entity == null ? default(IssueOrderEmailRequest) : Entity.DipatchDirectEmailRequest; } set { if (Entity != null) { if (!Equals(Entity.DipatchDirectEmailRequest, value)) { Entity.DipatchDirectEmailRequest = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DipatchDirectEmailRequest); } } }

        /// <summary>
        /// With no entity this reads false, which a binding cannot tell apart from an explicit
        /// false.
        /// </summary>
        public bool IsEmailCommunicate { get { return Entity == null ? default(bool) : Entity.IsEmailCommunicate; } set { if (Entity != null) { if (!Equals(Entity.IsEmailCommunicate, value)) { Entity.IsEmailCommunicate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsEmailCommunicate); } } }
    }
}
