/*
 * Wraps an AssetsErrorListingResponse so each of its fields can be read and edited as a notifying
 * property, with reads and writes going straight to the wrapped Entity. Without an Entity, reads
 * return null and writes are dropped silently, including the change notification.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class AssetsErrorListingResponseViewModel : BaseEntityWrapper<AssetsErrorListingResponse>
    {
        public String FixedAssetHeaderId { get => Entity != null ? Entity.FixedAssetHeaderId : null; set { if (Entity != null) { if (!Object.Equals( Entity.FixedAssetHeaderId, value)) { Entity.FixedAssetHeaderId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => FixedAssetHeaderId);} } }

        public String AccountId { get => Entity != null ? Entity.AccountId : null; set { if (Entity != null) { if (!Object.Equals( Entity.AccountId, value)) { Entity.AccountId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AccountId);} } }

        /// <summary>
        /// Nullable fields fall back to null rather than a zero date when Entity is absent.
        /// Object.Equals treats a stored null and an incoming null as equal, so clearing an already
        /// empty date marks nothing dirty but still notifies.
        /// </summary>
        public System.Nullable<DateTime> PurchaseDate { get => Entity != null ? Entity.PurchaseDate : default(System.Nullable<DateTime>); set { if (Entity != null) { if (!Object.Equals( Entity.PurchaseDate, value)) { Entity.PurchaseDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PurchaseDate);} } }

        public String Supplier { get => Entity != null ? Entity.Supplier : null; set { if (Entity != null) { if (!Object.Equals( Entity.Supplier, value)) { Entity.Supplier = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Supplier);} } }

        public String AssetDescription { get => Entity != null ? Entity.AssetDescription : null; set { if (Entity != null) { if (!Object.Equals( Entity.AssetDescription, value)) { Entity.AssetDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AssetDescription);} } }

        public System.Nullable<int> Quantity { get => Entity != null ? Entity.Quantity : default(System.Nullable<int>); set { if (Entity != null) { if (!Object.Equals( Entity.Quantity, value)) { Entity.Quantity = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Quantity);} } }

        /// <summary>
        /// Object.Equals on the boxed decimals compares numeric value, so 1.0 and 1.00 count as
        /// equal. A write that changes only the scale is not marked dirty and leaves the stored
        /// scale as it was.
        /// </summary>
        public System.Nullable<decimal> Value { get => Entity != null ? Entity.Value : default(System.Nullable<decimal>); set { if (Entity != null) { if (!Object.Equals( Entity.Value, value)) { Entity.Value = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Value);} } }

        public String AccountingCompanyId { get => Entity != null ? Entity.AccountingCompanyId : null; set { if (Entity != null) { if (!Object.Equals( Entity.AccountingCompanyId, value)) { Entity.AccountingCompanyId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AccountingCompanyId);} } }
    }
}
