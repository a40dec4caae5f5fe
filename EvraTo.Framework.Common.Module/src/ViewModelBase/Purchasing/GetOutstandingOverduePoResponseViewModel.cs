/*
 * Wraps one order response entity so a view can bind to it. Each stored property reads from and
 * writes to the wrapped Entity, marks the wrapper dirty through AddConditionalIsDirty only when
 * the value differs, and then raises a change notice for itself. A second group of read-only
 * properties is computed from those values on every read: a completeness check over four status
 * strings, a mapping of the order status key to a KPI indicator, and three dates cut to whole days
 * for filtering. Setters raise a notice only for their own property, so nothing in this file tells
 * a view that a computed property has changed.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using System.Windows;
using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Represents a Model that wraps a POCO class.
    /// </summary>

    public partial class GetOutstandingOverduePoResponseViewModel : BaseEntityWrapper<GetOutstandingOverduePoResponse>
    {
        #region Properties
        /// <summary>
        /// Every property here keeps the same rules: with no Entity the getter returns null and the
        /// setter does nothing, not even raise a change notice.
        /// </summary>
        public DateTime? OrdOrderDate
        {
            get { return (this.Entity == null) ? default(DateTime?) : this.Entity.OrdOrderDate; }
            // A value assigned while Entity is null is dropped, not kept for later. The Entity
            // therefore has to be in place before a view or caller writes to any of these
            // properties.
            set
            {
                if (this.Entity != null)
                {
                    // Only a real change marks the wrapper dirty, so setting the same value again
                    // leaves the dirty state as it was.
                    if (!object.Equals(this.Entity.OrdOrderDate, value))
                    {
                        // The entity is written before AddConditionalIsDirty is called, so the new
                        // value is already stored when the wrapper is marked dirty.
                        this.Entity.OrdOrderDate = value;
                        AddConditionalIsDirty();
                    }

                    // The change notice is raised even when the value is unchanged, so bound
                    // controls refresh on every assignment while an Entity exists.
                    RaisePropertyChanged(() => OrdOrderDate);
                }
            }
        }

        /// <summary>
        /// Setting this raises a notice for OrdDateEntered only, and EnteredFilterdDate, which is
        /// computed from the same entity field, gets none. OrdOrderDate with OrderFilterdDate and
        /// OrdDateExpectDelivery with ExpectFilterdDate behave the same way.
        /// </summary>
        public DateTime? OrdDateEntered
        {
            get { return (this.Entity == null) ? default(DateTime?) : this.Entity.OrdDateEntered; }
            set
            {
                if (this.Entity != null)
                {
                    // For dates, object.Equals compares ticks and ignores Kind. So 10:00 local and
                    // 10:00 UTC count as the same value, and the entity keeps its old Kind.
                    if (!object.Equals(this.Entity.OrdDateEntered, value))
                    {
                        this.Entity.OrdDateEntered = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrdDateEntered);
                }
            }
        }

        public DateTime? OrdDateConfirmed
        {
            get { return (this.Entity == null) ? default(DateTime?) : this.Entity.OrdDateConfirmed; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrdDateConfirmed, value))
                    {
                        this.Entity.OrdDateConfirmed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrdDateConfirmed);
                }
            }
        }

        public DateTime? OrdDateExpectDelivery
        {
            get { return (this.Entity == null) ? default(DateTime?) : this.Entity.OrdDateExpectDelivery; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrdDateExpectDelivery, value))
                    {
                        this.Entity.OrdDateExpectDelivery = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrdDateExpectDelivery);
                }
            }
        }

        /// <summary>
        /// For int? the boxed values are compared, so moving from null to 0 is a real change and
        /// marks the wrapper dirty, while setting 0 over 0 does not.
        /// </summary>
        public int? AuthLevel
        {
            get { return (this.Entity == null) ? default(int?) : this.Entity.AuthLevel; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AuthLevel, value))
                    {
                        this.Entity.AuthLevel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuthLevel);
                }
            }
        }

        public string OrdStage
        {
            get { return (this.Entity == null) ? default(string) : this.Entity.OrdStage; }
            set
            {
                if (this.Entity != null)
                {
                    // Strings compare ordinally and case-sensitively here. Changing 'open' to
                    // 'Open' therefore marks the wrapper dirty, and an empty string counts as a
                    // change from null.
                    if (!object.Equals(this.Entity.OrdStage, value))
                    {
                        this.Entity.OrdStage = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrdStage);
                }
            }
        }

        /// <summary>
        /// OrdStage, OrdStatus, OrdOrderStatus and OrdType are the four fields
        /// IsRequiredOrderDetailsNull checks, and none of their setters raises a notice for that
        /// check.
        /// </summary>
        public string OrdStatus
        {
            get { return (this.Entity == null) ? default(string) : this.Entity.OrdStatus; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrdStatus, value))
                    {
                        this.Entity.OrdStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrdStatus);
                }
            }
        }

        /// <summary>
        /// OrdOrderStatus also drives SalesOrderStatus, but this setter raises no notice for it, so
        /// a bound indicator keeps its old value until something else makes the view read it again.
        /// </summary>
        public string OrdOrderStatus
        {
            get { return (this.Entity == null) ? default(string) : this.Entity.OrdOrderStatus; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrdOrderStatus, value))
                    {
                        this.Entity.OrdOrderStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrdOrderStatus);
                }
            }
        }

        public string OrdType
        {
            get { return (this.Entity == null) ? default(string) : this.Entity.OrdType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrdType, value))
                    {
                        this.Entity.OrdType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrdType);
                }
            }
        }

        public decimal? OrdAmountCurr
        {
            get { return (this.Entity == null) ? default(decimal?) : this.Entity.OrdAmountCurr; }
            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality compares the numeric value and not the scale. Setting 1.00
                    // when the entity holds 1.0 counts as unchanged, so the entity keeps 1.0 and
                    // the wrapper is not marked dirty.
                    if (!object.Equals(this.Entity.OrdAmountCurr, value))
                    {
                        this.Entity.OrdAmountCurr = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrdAmountCurr);
                }
            }
        }

        public bool? OrdIsProformaRequested
        {
            get { return (this.Entity == null) ? default(bool?) : this.Entity.OrdIsProformaRequested; }
            set
            {
                if (this.Entity != null)
                {
                    // A bool? has three states, so going from null to false is a change and marks
                    // the wrapper dirty, just as false to true does.
                    if (!object.Equals(this.Entity.OrdIsProformaRequested, value))
                    {
                        this.Entity.OrdIsProformaRequested = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrdIsProformaRequested);
                }
            }
        }

        /// <summary>
        /// This total is stored on the entity in its own field. Nothing here computes it from
        /// OrdAmountCurr, so the two values can disagree.
        /// </summary>
        public decimal? OrderTotalAmount
        {
            // An empty Nullable<decimal> is the same null that default(decimal?) gives in the
            // other getters.
            get { return this.Entity == null ? new Nullable<decimal>() : this.Entity.OrderTotalAmount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderTotalAmount, value))
                    {
                        this.Entity.OrderTotalAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderTotalAmount);
                }
            }
        }

        /// <summary>
        /// object.Equals compares the boxed values, so two nulls count as equal and a null never
        /// equals any byte value.
        /// </summary>
        public Byte? OrdOwnerAuthorise
        {
            get { return (this.Entity == null) ? default(Byte?) : this.Entity.OrdOwnerAuthorise; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrdOwnerAuthorise, value))
                    {
                        this.Entity.OrdOwnerAuthorise = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrdOwnerAuthorise);
                }
            }
        }

        /// <summary>
        /// The Welneren limit and level values are stored exactly as given. Nothing in this file
        /// compares them with OrdAmountCurr, OrderTotalAmount or AuthLevel, or checks their order
        /// against each other.
        /// </summary>
        public decimal? WelnerenAuthVesselLimit
        {
            get { return (this.Entity == null) ? default(decimal?) : this.Entity.WelnerenAuthVesselLimit; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WelnerenAuthVesselLimit, value))
                    {
                        this.Entity.WelnerenAuthVesselLimit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WelnerenAuthVesselLimit);
                }
            }
        }

        public decimal? WelnerenAuthOfficeLimit
        {
            get { return (this.Entity == null) ? default(decimal?) : this.Entity.WelnerenAuthOfficeLimit; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WelnerenAuthOfficeLimit, value))
                    {
                        this.Entity.WelnerenAuthOfficeLimit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WelnerenAuthOfficeLimit);
                }
            }
        }

        public decimal? WelnerenAuthLevel1
        {
            get { return (this.Entity == null) ? default(decimal?) : this.Entity.WelnerenAuthLevel1; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WelnerenAuthLevel1, value))
                    {
                        this.Entity.WelnerenAuthLevel1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WelnerenAuthLevel1);
                }
            }
        }

        public decimal? WelnerenAuthClientLevel
        {
            get { return (this.Entity == null) ? default(decimal?) : this.Entity.WelnerenAuthClientLevel; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WelnerenAuthClientLevel, value))
                    {
                        this.Entity.WelnerenAuthClientLevel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WelnerenAuthClientLevel);
                }
            }
        }

        public decimal? WelnerenAuthLevel2
        {
            get { return (this.Entity == null) ? default(decimal?) : this.Entity.WelnerenAuthLevel2; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WelnerenAuthLevel2, value))
                    {
                        this.Entity.WelnerenAuthLevel2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WelnerenAuthLevel2);
                }
            }
        }

        public decimal? WelnerenAuthLevel3
        {
            get { return (this.Entity == null) ? default(decimal?) : this.Entity.WelnerenAuthLevel3; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WelnerenAuthLevel3, value))
                    {
                        this.Entity.WelnerenAuthLevel3 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WelnerenAuthLevel3);
                }
            }
        }

        #endregion

        #region get

        /// <summary>
        /// True when any one of OrdStage, OrdStatus, OrdOrderStatus or OrdType is null, and false
        /// only when all four are set.
        /// </summary>
        public bool IsRequiredOrderDetailsNull
        {
            get
            {
                // The check reads through the wrapper properties, so with no Entity all four are
                // null and the result is true. Only null fails: an OrdStage of '' counts as set,
                // so four empty strings give false.
                if (OrdStage != null && OrdStatus != null && OrdOrderStatus != null && OrdType != null)
                {
                    return false;
                }
                else
                {
                    return true;
                }

            }

        }

        /// <summary>
        /// Only three order statuses have their own indicator. Any other status, a null one
        /// included, falls through to Dispatched.
        /// </summary>
        public KPI SalesOrderStatus
        {
            get
            {
                // The status is compared as a key string against each enum value's key, not as the
                // enum itself.
                if (OrdOrderStatus == EnumsHelper.GetKeyValue(PurchaseOrderStatus.PartOrderReceivedByVessel))
                {
                    return KPI.VesselPartOrderReceived;
                }
                else if (OrdOrderStatus == EnumsHelper.GetKeyValue(PurchaseOrderStatus.ReceivedByVessel))
                {
                    return KPI.VesselOrderReceived;
                }
                else if (OrdOrderStatus == EnumsHelper.GetKeyValue(PurchaseOrderStatus.Rejected))
                {
                    return KPI.Rejected;
                }

                // Any other PurchaseOrderStatus value, and any string that is not a key at all,
                // shows as Dispatched until it is given its own branch above.
                return KPI.Dispatched;
            }
        }

        /// <summary>
        /// The time of day is dropped so date filters match whole days, e.g. 2021-03-05 14:30
        /// becomes 2021-03-05 00:00.
        /// </summary>
        public DateTime? EnteredFilterdDate
        {
            // The entity field is read directly here instead of through OrdDateEntered, and both
            // give the same value. Date keeps the Kind of the stored value, so a UTC date stays
            // UTC after truncation.
            get
            {
                // A missing Entity and an unset date both give null, so such rows never match a
                // date filter.
                if (this.Entity != null && this.Entity.OrdDateEntered.HasValue)
                    return this.Entity.OrdDateEntered.Value.Date;
                else
                    return null;
            }
        }

        /// <summary>
        /// Same day truncation as EnteredFilterdDate, for the order date.
        /// </summary>
        public DateTime? OrderFilterdDate
        {
            get
            {
                // Against a filter date set at midnight, an order at 23:59 on a given day now
                // equals 00:00 of that day exactly, where the untruncated value would not match.
                if (this.Entity != null && this.Entity.OrdOrderDate.HasValue)
                    return this.Entity.OrdOrderDate.Value.Date;
                else
                    return null;
            }
        }

        /// <summary>
        /// Same day truncation, for the expected delivery date.
        /// </summary>
        public DateTime? ExpectFilterdDate
        {
            get
            {
                // With no expected delivery date this returns null rather than a default date, so
                // such orders fall on no day when filtered by date.
                if (this.Entity != null && this.Entity.OrdDateExpectDelivery.HasValue)
                    return this.Entity.OrdDateExpectDelivery.Value.Date;
                else
                    return null;
            }
        }

        #endregion

    }
}
