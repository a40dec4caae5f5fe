/*
 * Exposes a budget option detail object held in Entity as properties that raise change
 * notifications, and every property reads through to the field of the same name on Entity and
 * writes back to it. Reads return null, 0, false or a default value while no entity is attached,
 * and writes are dropped then, so Entity has to be assigned before any property is set. A write
 * whose value differs under Object.Equals updates Entity and then calls AddConditionalIsDirty. The
 * notification is raised whether or not the value changed. No property validates, converts or
 * derives anything, and none updates another, so related id, description, colour and audit fields
 * each need their own set.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields of its own: all state read or written here lives on the Entity instance
    /// supplied through BaseEntityWrapper.
    /// </summary>
    public class BudgetOptionDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Budget.BudgetOptionDetail>
    {
        public string ChartHeaderDescription
        {
            get
            {
                // Reading with no entity attached yields null rather than throwing, so a binding
                // can evaluate this before Entity is assigned.
                return Entity != null ? Entity.ChartHeaderDescription : null;
            }
            set
            {
                // With no entity the setter does nothing at all: the value is discarded and no
                // notification is raised, so a value set before Entity is assigned is lost.
                if (Entity != null)
                {
                    // Object.Equals on strings is ordinal and case-sensitive, and null differs
                    // from an empty string, so changing "Chart" to "chart", or null to "", counts
                    // as a change.
                    if (!Object.Equals(Entity.ChartHeaderDescription, value))
                    {
                        Entity.ChartHeaderDescription = value;
                        // Entity is written before AddConditionalIsDirty runs, so anything that
                        // call reads from Entity already sees the new value.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound targets re-read it on
                    // every set. The expression form names the property itself, so a rename keeps
                    // the notification in step.
                    RaisePropertyChanged(() => ChartHeaderDescription);
                }
            }
        }

        /// <summary>
        /// Identifier strings like this one get no format check; any string, including null, is
        /// stored once it differs from the current one.
        /// </summary>
        public string BudgetOptionId
        {
            get
            {
                return Entity != null ? Entity.BudgetOptionId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetOptionId, value))
                    {
                        Entity.BudgetOptionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOptionId);
                }
            }
        }

        /// <summary>
        /// BidRequestId and BidRequestNumber are separate fields; setting one neither looks up nor
        /// changes the other.
        /// </summary>
        public string BidRequestId
        {
            get
            {
                return Entity != null ? Entity.BidRequestId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BidRequestId, value))
                    {
                        Entity.BidRequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidRequestId);
                }
            }
        }

        /// <summary>
        /// Comparison is on the exact string, so a value differing only by leading or trailing
        /// spaces still writes Entity and reaches AddConditionalIsDirty.
        /// </summary>
        public string BidRequestNumber
        {
            get
            {
                return Entity != null ? Entity.BidRequestNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BidRequestNumber, value))
                    {
                        Entity.BidRequestNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidRequestNumber);
                }
            }
        }

        public string BudgetOptionNumber
        {
            get
            {
                return Entity != null ? Entity.BudgetOptionNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetOptionNumber, value))
                    {
                        Entity.BudgetOptionNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOptionNumber);
                }
            }
        }

        /// <summary>
        /// This text form and OfficersNationalityIds are separate fields on Entity; nothing here
        /// derives one from the other, so both have to be set to keep them matching.
        /// </summary>
        public string OfficersNationality
        {
            get
            {
                return Entity != null ? Entity.OfficersNationality : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OfficersNationality, value))
                    {
                        Entity.OfficersNationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficersNationality);
                }
            }
        }

        /// <summary>
        /// Paired with RatingsNationalityIds in the same way: each setter writes and notifies only
        /// its own field.
        /// </summary>
        public string RatingsNationality
        {
            get
            {
                return Entity != null ? Entity.RatingsNationality : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RatingsNationality, value))
                    {
                        Entity.RatingsNationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RatingsNationality);
                }
            }
        }

        /// <summary>
        /// Changing the status leaves BudgetOptionStatusBackColor and BudgetOptionStatusForeColor
        /// untouched; they are independent strings with their own setters.
        /// </summary>
        public string BudgetOptionStatus
        {
            get
            {
                return Entity != null ? Entity.BudgetOptionStatus : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetOptionStatus, value))
                    {
                        Entity.BudgetOptionStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOptionStatus);
                }
            }
        }

        /// <summary>
        /// With no entity the getter returns null, not 0, so a missing entity and an unset
        /// complement look the same to a reader. Object.Equals on two nulls is true, so clearing an
        /// already empty value is not a change.
        /// </summary>
        public int? CrewComplement
        {
            get
            {
                return Entity != null ? Entity.CrewComplement : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewComplement, value))
                    {
                        Entity.CrewComplement = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewComplement);
                }
            }
        }

        public string BudgetType
        {
            get
            {
                return Entity != null ? Entity.BudgetType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetType, value))
                    {
                        Entity.BudgetType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetType);
                }
            }
        }

        /// <summary>
        /// Object.Equals on decimals compares numeric value and ignores scale: with 12.5 stored,
        /// setting 12.50 counts as unchanged, so Entity keeps 12.5 and AddConditionalIsDirty is
        /// skipped, though the notification still fires.
        /// </summary>
        public decimal? CrewCost
        {
            get
            {
                return Entity != null ? Entity.CrewCost : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewCost, value))
                    {
                        Entity.CrewCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewCost);
                }
            }
        }

        /// <summary>
        /// Held apart from CrewCost; no total or derived cost is computed in this class.
        /// </summary>
        public decimal? TechnicalCost
        {
            get
            {
                return Entity != null ? Entity.TechnicalCost : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TechnicalCost, value))
                    {
                        Entity.TechnicalCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalCost);
                }
            }
        }

        /// <summary>
        /// ContentVersionId and ContentDocumentId are independent fields; setting one leaves the
        /// other as it was.
        /// </summary>
        public string ContentVersionId
        {
            get
            {
                return Entity != null ? Entity.ContentVersionId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContentVersionId, value))
                    {
                        Entity.ContentVersionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContentVersionId);
                }
            }
        }

        public string ContentDocumentId
        {
            get
            {
                return Entity != null ? Entity.ContentDocumentId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContentDocumentId, value))
                    {
                        Entity.ContentDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContentDocumentId);
                }
            }
        }

        /// <summary>
        /// A single string rather than a collection, compared as a whole, so the same ids written
        /// in another order count as a change.
        /// </summary>
        public string OfficersNationalityIds
        {
            get
            {
                return Entity != null ? Entity.OfficersNationalityIds : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OfficersNationalityIds, value))
                    {
                        Entity.OfficersNationalityIds = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficersNationalityIds);
                }
            }
        }

        public string RatingsNationalityIds
        {
            get
            {
                return Entity != null ? Entity.RatingsNationalityIds : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RatingsNationalityIds, value))
                    {
                        Entity.RatingsNationalityIds = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RatingsNationalityIds);
                }
            }
        }

        /// <summary>
        /// ManagementTypeId and ManagementTypeDesc are not linked; a new id does not refresh the
        /// description, which has to be set as well.
        /// </summary>
        public string ManagementTypeId
        {
            get
            {
                return Entity != null ? Entity.ManagementTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ManagementTypeId, value))
                    {
                        Entity.ManagementTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementTypeId);
                }
            }
        }

        public string ManagementTypeDesc
        {
            get
            {
                return Entity != null ? Entity.ManagementTypeDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ManagementTypeDesc, value))
                    {
                        Entity.ManagementTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementTypeDesc);
                }
            }
        }

        /// <summary>
        /// The whole text is compared on each set, so any edit, even one character, writes Entity
        /// and calls AddConditionalIsDirty.
        /// </summary>
        public string CrewSummaryNotes
        {
            get
            {
                return Entity != null ? Entity.CrewSummaryNotes : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewSummaryNotes, value))
                    {
                        Entity.CrewSummaryNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewSummaryNotes);
                }
            }
        }

        public string BudgetSummaryNotes
        {
            get
            {
                return Entity != null ? Entity.BudgetSummaryNotes : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetSummaryNotes, value))
                    {
                        Entity.BudgetSummaryNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetSummaryNotes);
                }
            }
        }

        /// <summary>
        /// BidClientName is a different field from BudgetClientName and BudgetClientId; none of
        /// these setters copies into the others.
        /// </summary>
        public string BidClientName
        {
            get
            {
                return Entity != null ? Entity.BidClientName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BidClientName, value))
                    {
                        Entity.BidClientName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidClientName);
                }
            }
        }

        /// <summary>
        /// Nullable decimal: the scale-insensitive equality described for CrewCost applies, and no
        /// range is enforced here.
        /// </summary>
        public decimal? BidBudgetMonth
        {
            get
            {
                return Entity != null ? Entity.BidBudgetMonth : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BidBudgetMonth, value))
                    {
                        Entity.BidBudgetMonth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidBudgetMonth);
                }
            }
        }

        /// <summary>
        /// Kept as a plain string; nothing here parses or checks it as a colour, so whatever the
        /// caller supplies is stored as is.
        /// </summary>
        public string BudgetOptionStatusBackColor
        {
            get
            {
                return Entity != null ? Entity.BudgetOptionStatusBackColor : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetOptionStatusBackColor, value))
                    {
                        Entity.BudgetOptionStatusBackColor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOptionStatusBackColor);
                }
            }
        }

        public string BudgetOptionStatusForeColor
        {
            get
            {
                return Entity != null ? Entity.BudgetOptionStatusForeColor : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetOptionStatusForeColor, value))
                    {
                        Entity.BudgetOptionStatusForeColor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOptionStatusForeColor);
                }
            }
        }

        /// <summary>
        /// Setting the client id does not fill in BudgetClientName; the two are written and
        /// notified separately.
        /// </summary>
        public string BudgetClientId
        {
            get
            {
                return Entity != null ? Entity.BudgetClientId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetClientId, value))
                    {
                        Entity.BudgetClientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetClientId);
                }
            }
        }

        public string BudgetClientName
        {
            get
            {
                return Entity != null ? Entity.BudgetClientName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetClientName, value))
                    {
                        Entity.BudgetClientName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetClientName);
                }
            }
        }

        public string BudgetName
        {
            get
            {
                return Entity != null ? Entity.BudgetName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetName, value))
                    {
                        Entity.BudgetName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetName);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Held as a string with no length or check-digit test, so any value is accepted.
        /// </summary>
        public string ImoNumber
        {
            get
            {
                return Entity != null ? Entity.ImoNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ImoNumber, value))
                    {
                        Entity.ImoNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImoNumber);
                }
            }
        }

        /// <summary>
        /// VesselType and VesselSubType are independent; changing the type does not clear or check
        /// the subtype.
        /// </summary>
        public string VesselType
        {
            get
            {
                return Entity != null ? Entity.VesselType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselType);
                }
            }
        }

        public string VesselSubType
        {
            get
            {
                return Entity != null ? Entity.VesselSubType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselSubType, value))
                    {
                        Entity.VesselSubType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselSubType);
                }
            }
        }

        /// <summary>
        /// Pairs with ChartHeaderDescription at the top of the class, and the two are not kept in
        /// step by this class.
        /// </summary>
        public string ChartHeaderId
        {
            get
            {
                return Entity != null ? Entity.ChartHeaderId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartHeaderId);
                }
            }
        }

        /// <summary>
        /// A free string; CrewCost and TechnicalCost are not converted or touched when it changes.
        /// </summary>
        public string BudgetCurrency
        {
            get
            {
                return Entity != null ? Entity.BudgetCurrency : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetCurrency, value))
                    {
                        Entity.BudgetCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetCurrency);
                }
            }
        }

        /// <summary>
        /// BidRequestStatusId and BidRequestStatusDesc are separate fields; a new status id does
        /// not change the description.
        /// </summary>
        public string BidRequestStatusId
        {
            get
            {
                return Entity != null ? Entity.BidRequestStatusId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BidRequestStatusId, value))
                    {
                        Entity.BidRequestStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidRequestStatusId);
                }
            }
        }

        public string BidRequestStatusDesc
        {
            get
            {
                return Entity != null ? Entity.BidRequestStatusDesc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BidRequestStatusDesc, value))
                    {
                        Entity.BidRequestStatusDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidRequestStatusDesc);
                }
            }
        }

        /// <summary>
        /// Not derived from BudgetCbaId; each of the two has its own setter and notification.
        /// </summary>
        public string BudgetCbaDescription
        {
            get
            {
                return Entity != null ? Entity.BudgetCbaDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetCbaDescription, value))
                    {
                        Entity.BudgetCbaDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetCbaDescription);
                }
            }
        }

        /// <summary>
        /// Write-only: there is no getter, so a binding can push a value into Entity through this
        /// property but cannot read it back through it.
        /// </summary>
        public BudgetBidRequestType BidRequestType
        {
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BidRequestType, value))
                    {
                        Entity.BidRequestType = value;
                        AddConditionalIsDirty();
                    }
                    // Named with nameof, which resolves at compile time to the property name,
                    // rather than through an expression as the other setters do.
                    RaisePropertyChanged(nameof(BidRequestType));
                }
            }
        }

        /// <summary>
        /// WageGroupId and WagesId are distinct fields; setting one leaves the other unchanged.
        /// </summary>
        public string WageGroupId
        {
            get
            {
                return Entity != null ? Entity.WageGroupId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WageGroupId, value))
                    {
                        Entity.WageGroupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WageGroupId);
                }
            }
        }

        public string BudgetCbaId
        {
            get
            {
                return Entity != null ? Entity.BudgetCbaId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetCbaId, value))
                    {
                        Entity.BudgetCbaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetCbaId);
                }
            }
        }

        public string WagesId
        {
            get
            {
                return Entity != null ? Entity.WagesId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WagesId, value))
                    {
                        Entity.WagesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WagesId);
                }
            }
        }

        public string TradingAreaId
        {
            get
            {
                return Entity != null ? Entity.TradingAreaId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TradingAreaId, value))
                    {
                        Entity.TradingAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TradingAreaId);
                }
            }
        }



        /// <summary>
        /// Setting this does not stamp BudgetCostUpdatedOn; the two audit fields are written
        /// independently.
        /// </summary>
        public string BudgetCostUpdatedBy
        {
            get
            {
                return Entity != null ? Entity.BudgetCostUpdatedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetCostUpdatedBy, value))
                    {
                        Entity.BudgetCostUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetCostUpdatedBy);
                }
            }
        }

        public DateTime BudgetCostUpdatedOn
        {
            get
            {
                // DateTime is not nullable, so with no entity the getter returns DateTime.MinValue
                // rather than null.
                return Entity != null ? Entity.BudgetCostUpdatedOn : default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so the same instant with a different
                    // Kind counts as unchanged and the Kind already on Entity is kept.
                    if (!Object.Equals(Entity.BudgetCostUpdatedOn, value))
                    {
                        Entity.BudgetCostUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetCostUpdatedOn);
                }
            }
        }

        /// <summary>
        /// Nullable year with no range check; two nulls compare equal, so clearing an empty year is
        /// not a change.
        /// </summary>
        public int? BidBudgetYear
        {
            get
            {
                return Entity != null ? Entity.BidBudgetYear : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BidBudgetYear, value))
                    {
                        Entity.BidBudgetYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidBudgetYear);
                }
            }
        }

        public int VesselCount
        {
            get
            {
                // Returns 0 with no entity, which a reader cannot tell apart from an entity that
                // holds 0.
                return Entity != null ? Entity.VesselCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Not checked against any vessel data; a new count leaves VesselName and
                    // ImoNumber as they were.
                    if (!Object.Equals(Entity.VesselCount, value))
                    {
                        Entity.VesselCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselCount);
                }
            }
        }


    }



}
