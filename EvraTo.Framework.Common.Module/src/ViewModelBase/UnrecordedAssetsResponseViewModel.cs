/*
 * Wraps an UnrecordedAssetsResponse entity in bindable properties. Each getter reads the entity
 * field and returns null or 0 when there is no entity. Each setter does nothing without an entity;
 * otherwise it writes the field, calls AddConditionalIsDirty only if the value differs, and always
 * raises the change notification. The constructors chain: the shorter ones pass true for
 * isStartMarkingDirty. The existing-entity path passes false as the third base argument, while the
 * new-entity path builds a fresh entity and passes true. ShowVoucherDocument is computed from
 * DocumentId and DocumentCount, and one constructor also builds a combined company and order
 * string.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UnrecordedAssetsResponseViewModel : BaseEntityWrapper<UnrecordedAssetsResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public UnrecordedAssetsResponseViewModel(UnrecordedAssetsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public UnrecordedAssetsResponseViewModel(UnrecordedAssetsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public UnrecordedAssetsResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public UnrecordedAssetsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new UnrecordedAssetsResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Every property below uses this setter. The comparison goes through object.Equals on
        /// boxed values, so equal strings or two nulls count as unchanged and leave the dirty state
        /// alone. RaisePropertyChanged still fires for an unchanged value, as long as an entity
        /// exists.
        /// </summary>
        public string VoucherId { get { return Entity == null ? null : Entity.VoucherId; } set { if (Entity != null) { if (!object.Equals(Entity.VoucherId, value)) { Entity.VoucherId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VoucherId); } } }
        public string Supplier { get { return Entity == null ? null : Entity.Supplier; } set { if (Entity != null) { if (!object.Equals(Entity.Supplier, value)) { Entity.Supplier = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Supplier); } } }
        public string AccountId { get { return Entity == null ? null : Entity.AccountId; } set { if (Entity != null) { if (!object.Equals(Entity.AccountId, value)) { Entity.AccountId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AccountId); } } }
        public string AccountDescription { get { return Entity == null ? null : Entity.AccountDescription; } set { if (Entity != null) { if (!object.Equals(Entity.AccountDescription, value)) { Entity.AccountDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AccountDescription); } } }
        public string Text { get { return Entity == null ? null : Entity.Text; } set { if (Entity != null) { if (!object.Equals(Entity.Text, value)) { Entity.Text = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Text); } } }
        public string Currency { get { return Entity == null ? null : Entity.Currency; } set { if (Entity != null) { if (!object.Equals(Entity.Currency, value)) { Entity.Currency = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Currency); } } }
        /// <summary>
        /// Decimal equality compares numeric value, not scale. Setting Amount from 1.0 to 1.00 is
        /// treated as no change, so nothing is marked dirty, but the notification is still raised.
        /// </summary>
        public decimal? Amount { get { return Entity == null ? null : Entity.Amount; } set { if (Entity != null) { if (!object.Equals(Entity.Amount, value)) { Entity.Amount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Amount); } } }
        public decimal? BaseAmount { get { return Entity == null ? null : Entity.BaseAmount; } set { if (Entity != null) { if (!object.Equals(Entity.BaseAmount, value)) { Entity.BaseAmount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => BaseAmount); } } }
        /// <summary>
        /// Returns 0 when there is no entity, so a missing entity cannot be told apart from a real
        /// Status of 0.
        /// </summary>
        public int Status { get { return Entity == null ? 0 : Entity.Status; } set { if (Entity != null) { if (!object.Equals(Entity.Status, value)) { Entity.Status = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Status); } } }
        /// <summary>
        /// DateTime equality compares ticks only. Two values with the same ticks but different Kind
        /// count as equal and do not mark the wrapper dirty.
        /// </summary>
        public DateTime? PostDate { get { return Entity == null ? null : Entity.PostDate; } set { if (Entity != null) { if (!object.Equals(Entity.PostDate, value)) { Entity.PostDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PostDate); } } }
        public string IndId { get { return Entity == null ? null : Entity.IndId; } set { if (Entity != null) { if (!object.Equals(Entity.IndId, value)) { Entity.IndId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IndId); } } }
        public string CompanyId { get { return Entity == null ? null : Entity.CompanyId; } set { if (Entity != null) { if (!object.Equals(Entity.CompanyId, value)) { Entity.CompanyId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CompanyId); } } }
        public string GltId { get { return Entity == null ? null : Entity.GltId; } set { if (Entity != null) { if (!object.Equals(Entity.GltId, value)) { Entity.GltId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => GltId); } } }
        public int? UsefulLifeInMonths { get { return Entity == null ? null : Entity.UsefulLifeInMonths; } set { if (Entity != null) { if (!object.Equals(Entity.UsefulLifeInMonths, value)) { Entity.UsefulLifeInMonths = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UsefulLifeInMonths); } } }
        public string DocumentId { get { return Entity == null ? null : Entity.DocumentId; } set { if (Entity != null) { if (!object.Equals(Entity.DocumentId, value)) { Entity.DocumentId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DocumentId); } } }
        /// <summary>
        /// Returns 0 when there is no entity. ShowVoucherDocument reads the entity field directly
        /// instead of this property.
        /// </summary>
        public int DocumentCount { get { return Entity == null ? 0 : Entity.DocumentCount; } set { if (Entity != null) { if (!object.Equals(Entity.DocumentCount, value)) { Entity.DocumentCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DocumentCount); } } }
        public string JrnType { get { return Entity == null ? null : Entity.JrnType; } set { if (Entity != null) { if (!object.Equals(Entity.JrnType, value)) { Entity.JrnType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JrnType); } } }
        public string OrderNo { get { return Entity == null ? null : Entity.OrderNo; } set { if (Entity != null) { if (!object.Equals(Entity.OrderNo, value)) { Entity.OrderNo = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OrderNo); } } }
        public string DocumentEttId { get { return Entity == null ? null : Entity.DocumentEttId; } set { if (Entity != null) { if (!object.Equals(Entity.DocumentEttId, value)) { Entity.DocumentEttId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DocumentEttId); } } }
        /// <summary>
        /// True only when DocumentId is null or empty and DocumentCount is positive. For example,
        /// DocumentId "" with DocumentCount 2 gives true, while any non-empty DocumentId gives
        /// false whatever the count. No setter raises a notification for this property when
        /// DocumentId or DocumentCount change.
        /// </summary>
        public bool ShowVoucherDocument { get { return string.IsNullOrEmpty(Entity.DocumentId) && Entity.DocumentCount > 0; } }

        /// <summary>
        /// Set only by the four-argument constructor; it stays null when any other constructor is
        /// used.
        /// </summary>
        private string _accountingCompanyIdOrderNumber;

        /// <summary>
        /// Chains to the three-argument existing-entity constructor first, so the entity is wrapped
        /// with the same base arguments before the combined string is built.
        /// </summary>
        public UnrecordedAssetsResponseViewModel(UnrecordedAssetsResponse entity, INavigationContext context, bool isStarMarkDirty, string accountingCompanyId)
            : this(entity, context, isStarMarkDirty)
        {
            // Reads OrderNo from the entity argument, not through the property. A null
            // accountingCompanyId concatenates as empty: "C1" with OrderNo "42" gives "C1 - 42",
            // and a null OrderNo gives "C1 - ".
            _accountingCompanyIdOrderNumber = accountingCompanyId + " - " + entity.OrderNo;
        }
    }
}
