/*
 * Exposes a SearchBidRequestOutput entity as bindable properties for a bid-request search result.
 * Every property reads through to the wrapped Entity and falls back to a default when there is
 * none. A setter writes only when an entity exists, calls AddConditionalIsDirty only when
 * Object.Equals reports a real change, and raises the change notification for any set while the
 * entity is present. The properties are independent: no setter updates another field, so derived
 * pairs such as a date and its string form must be kept in step by the caller.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SearchBidRequestOutputViewModel : BaseEntityWrapper<SearchBidRequestOutput>
    {
        /// <summary>
        /// When Entity is null, each getter returns null for reference and nullable types and the
        /// type's default for value types. Each setter is then a no-op with no notification.
        /// </summary>
        public string BidRequestId { get { return Entity != null ? Entity.BidRequestId : null; } set { if (Entity != null) { if (!Object.Equals(Entity.BidRequestId, value)) { Entity.BidRequestId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => BidRequestId); } } }
        public string BidRequestNumber { get { return Entity != null ? Entity.BidRequestNumber : null; } set { if (Entity != null) { if (!Object.Equals(Entity.BidRequestNumber, value)) { Entity.BidRequestNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => BidRequestNumber); } } }
        /// <summary>
        /// Status is a nullable enum, so an unset status and an assigned null compare equal and
        /// cause no dirty mark.
        /// </summary>
        public BidRequestStatus? Status { get { return Entity != null ? Entity.Status : default(Nullable<BidRequestStatus>); } set { if (Entity != null) { if (!Object.Equals(Entity.Status, value)) { Entity.Status = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Status); } } }
        public string ClientName { get { return Entity != null ? Entity.ClientName : null; } set { if (Entity != null) { if (!Object.Equals(Entity.ClientName, value)) { Entity.ClientName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ClientName); } } }
        public string ManagementType { get { return Entity != null ? Entity.ManagementType : null; } set { if (Entity != null) { if (!Object.Equals(Entity.ManagementType, value)) { Entity.ManagementType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ManagementType); } } }
        public string VesselType { get { return Entity != null ? Entity.VesselType : null; } set { if (Entity != null) { if (!Object.Equals(Entity.VesselType, value)) { Entity.VesselType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselType); } } }
        public string VesselSubType { get { return Entity != null ? Entity.VesselSubType : null; } set { if (Entity != null) { if (!Object.Equals(Entity.VesselSubType, value)) { Entity.VesselSubType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselSubType); } } }
        /// <summary>
        /// The link display text and the link are stored separately, so setting one leaves the
        /// other as it was.
        /// </summary>
        public string SalesForceLinkDisplayText { get { return Entity != null ? Entity.SalesForceLinkDisplayText : null; } set { if (Entity != null) { if (!Object.Equals(Entity.SalesForceLinkDisplayText, value)) { Entity.SalesForceLinkDisplayText = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SalesForceLinkDisplayText); } } }
        public string SalesForceLink { get { return Entity != null ? Entity.SalesForceLink : null; } set { if (Entity != null) { if (!Object.Equals(Entity.SalesForceLink, value)) { Entity.SalesForceLink = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SalesForceLink); } } }
        public string OwnerName { get { return Entity != null ? Entity.OwnerName : null; } set { if (Entity != null) { if (!Object.Equals(Entity.OwnerName, value)) { Entity.OwnerName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OwnerName); } } }
        /// <summary>
        /// CreatedDate and StrCreatedDate are separate fields on the entity. Setting the DateTime
        /// does not refresh the string, so a caller that changes one must set the other if both are
        /// shown.
        /// </summary>
        public DateTime? CreatedDate { get { return Entity != null ? Entity.CreatedDate : default(Nullable<DateTime>); } set { if (Entity != null) { if (!Object.Equals(Entity.CreatedDate, value)) { Entity.CreatedDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CreatedDate); } } }
        public string StrCreatedDate { get { return Entity != null ? Entity.StrCreatedDate : null; } set { if (Entity != null) { if (!Object.Equals(Entity.StrCreatedDate, value)) { Entity.StrCreatedDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => StrCreatedDate); } } }
        /// <summary>
        /// DueDate and StrDueDate follow the same rule as the created-date pair: each is set on its
        /// own.
        /// </summary>
        public DateTime? DueDate { get { return Entity != null ? Entity.DueDate : default(Nullable<DateTime>); } set { if (Entity != null) { if (!Object.Equals(Entity.DueDate, value)) { Entity.DueDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DueDate); } } }
        public string StrDueDate { get { return Entity != null ? Entity.StrDueDate : null; } set { if (Entity != null) { if (!Object.Equals(Entity.StrDueDate, value)) { Entity.StrDueDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => StrDueDate); } } }
        public string VesselSubTypeId { get { return Entity != null ? Entity.VesselSubTypeId : null; } set { if (Entity != null) { if (!Object.Equals(Entity.VesselSubTypeId, value)) { Entity.VesselSubTypeId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselSubTypeId); } } }
        /// <summary>
        /// BidBudgetYear is a plain int, so with no entity it reads as 0 rather than null. A year
        /// of 0 cannot be told apart from a missing entity.
        /// </summary>
        public int BidBudgetYear { get { return Entity != null ? Entity.BidBudgetYear : default(int); } set { if (Entity != null) { if (!Object.Equals(Entity.BidBudgetYear, value)) { Entity.BidBudgetYear = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => BidBudgetYear); } } }
        public string VesselTypeId { get { return Entity != null ? Entity.VesselTypeId : null; } set { if (Entity != null) { if (!Object.Equals(Entity.VesselTypeId, value)) { Entity.VesselTypeId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselTypeId); } } }
        /// <summary>
        /// Both colour strings are passed through unchanged, and nothing here checks their format.
        /// </summary>
        public string StatusBackColor { get { return Entity != null ? Entity.StatusBackColor : null; } set { if (Entity != null) { if (!Object.Equals(Entity.StatusBackColor, value)) { Entity.StatusBackColor = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => StatusBackColor); } } }
        public string StatusForeColor { get { return Entity != null ? Entity.StatusForeColor : null; } set { if (Entity != null) { if (!Object.Equals(Entity.StatusForeColor, value)) { Entity.StatusForeColor = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => StatusForeColor); } } }
        public string BudgetTypeSource { get { return Entity != null ? Entity.BudgetTypeSource : null; } set { if (Entity != null) { if (!Object.Equals(Entity.BudgetTypeSource, value)) { Entity.BudgetTypeSource = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => BudgetTypeSource); } } }
        /// <summary>
        /// The class declares no constructor and no Equals. C# gives it only an implicit
        /// parameterless constructor that calls the base one, and equality comes from whatever the
        /// base type provides.
        /// </summary>
        public string Currency { get { return Entity != null ? Entity.Currency : null; } set { if (Entity != null) { if (!Object.Equals(Entity.Currency, value)) { Entity.Currency = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Currency); } } }
    }
}
