/*
 * Wraps an OrderPreview entity so a view can bind to and edit its fields. Each mapped property
 * reads from the entity and writes through to it, calls AddConditionalIsDirty only when the stored
 * value really changes, and raises change notification on every write made while an entity exists.
 * IsOfficeLimit, IsVesselLimit and HeaderDate are worked out from entity values on each read and
 * have no notifications of their own. A private async method fetches an account code description
 * from the purchasing data service using AccountingCompanyId and OrderNumber, keeps it in
 * AccountCodeDescription, and uses _accountDescriptionState so it does not fetch again while a
 * load is running or finished. The constructors either wrap a supplied entity or build a new
 * OrderPreview, and forward the isStartMarkingDirty flag to the base.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Purchasing;
using System.Linq;
using System.Threading;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OrderPreviewViewModel : BaseEntityWrapper<OrderPreview>
    {
        /// <summary>
        /// Tracks the account description fetch across calls. It starts as the default DataState
        /// value. UpdateAccountDescription sets it to Loading before the request, to Loaded on
        /// success and to NeedsRefresh on any exception, and reads it only to decide whether to
        /// start a new request.
        /// </summary>
        private DataState _accountDescriptionState;

        #region Properties

        #region Database Mapped Properties

        /// <summary>
        /// Every mapped property follows this pattern. With no entity, the getter returns the type
        /// default and the setter does nothing, so no notification is raised and the dirty state is
        /// not touched.
        /// </summary>
        public string VesselId
        {
            // With no entity the getter returns null, so code that reads this before an entity
            // exists gets null rather than a NullReferenceException. Every string getter below
            // does the same.
            get { return base.Entity != null ? base.Entity.VesselId : default(string); }
            set
            {
                // A write made before an entity exists is dropped. The value is not buffered
                // anywhere, so it will not appear if an entity is supplied later.
                if (base.Entity != null)
                {
                    // The record is marked dirty only when the value actually differs, so
                    // assigning the same value, such as a binding echoing back, leaves the dirty
                    // state alone.
                    if (!object.Equals(base.Entity.VesselId, value))
                    {
                        // The entity is written first and AddConditionalIsDirty is called after,
                        // so the new value is already stored by the time the dirty state is
                        // touched.
                        base.Entity.VesselId = value;
                        // Whether the record actually becomes dirty is decided inside the base
                        // method. This wrapper only makes the call after the stored value has
                        // changed.
                        base.AddConditionalIsDirty();
                    }
                    // Raised whenever an entity exists, even when the value is unchanged, so bound
                    // controls re-read the value after every assignment.
                    this.RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Null and an empty string count as different values. Replacing null with an empty string
        /// is a change, so a cleared text box that writes back an empty string marks the record
        /// dirty.
        /// </summary>
        public string AccountId
        {
            get { return base.Entity != null ? base.Entity.AccountId : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    // object.Equals on two strings compares them ordinally and case-sensitively,
                    // so changing abc to ABC counts as a change and calls AddConditionalIsDirty.
                    if (!object.Equals(base.Entity.AccountId, value))
                    {
                        base.Entity.AccountId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AccountId);
                }
            }
        }

        /// <summary>
        /// This is one of the two values that UpdateAccountDescription sends in its request.
        /// Setting it does not clear AccountCodeDescription, so the shown description can still
        /// belong to the earlier company until a new fetch runs.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return base.Entity != null ? base.Entity.AccountingCompanyId : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.AccountingCompanyId, value))
                    {
                        base.Entity.AccountingCompanyId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// This is the other request key for UpdateAccountDescription. It is sent exactly as read
        /// from this property, which means null when there is no entity.
        /// </summary>
        public string OrderNumber
        {
            get { return base.Entity != null ? base.Entity.OrderNumber : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.OrderNumber, value))
                    {
                        base.Entity.OrderNumber = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        /// <summary>
        /// Whitespace is part of the comparison, so a title with a trailing space differs from the
        /// same title without it, and such an edit marks the record dirty.
        /// </summary>
        public string OrderTitle
        {
            get { return base.Entity != null ? base.Entity.OrderTitle : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.OrderTitle, value))
                    {
                        base.Entity.OrderTitle = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderTitle);
                }
            }
        }
        
        /// <summary>
        /// Stored separately from VesselId. Neither setter updates or checks the other, so keeping
        /// the name and id in step is left to the caller.
        /// </summary>
        public string VesselName
        {
            get { return base.Entity != null ? base.Entity.VesselName : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.VesselName, value))
                    {
                        base.Entity.VesselName = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// object.Equals boxes both enum values and compares them by value, so assigning the
        /// current status does not mark the record dirty.
        /// </summary>
        public PurchaseOrderStatus OrderStatus
        {
            // With no entity the getter returns default(PurchaseOrderStatus), the enum value zero,
            // whether or not a named member has that value.
            get { return base.Entity != null ? base.Entity.OrderStatus : default(PurchaseOrderStatus); }
            set
            {
                if (base.Entity != null)
                {
                    // There is no range check, so any integer cast to PurchaseOrderStatus is
                    // stored as given and compared by its numeric value.
                    if (!object.Equals(base.Entity.OrderStatus, value))
                    {
                        base.Entity.OrderStatus = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderStatus);
                }
            }
        }

        /// <summary>
        /// Not linked to OrderStatus or OrderStage. This setter changes only OrderType and raises
        /// only its own notification.
        /// </summary>
        public PurchaseOrderType OrderType
        {
            get { return base.Entity != null ? base.Entity.OrderType : default(PurchaseOrderType); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.OrderType, value))
                    {
                        base.Entity.OrderType = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderType);
                }
            }
        }

        /// <summary>
        /// For nullable values, object.Equals treats null and null as equal and null and a value as
        /// different, so clearing a set priority marks the record dirty.
        /// </summary>
        public PurchaseOrderPriority? OrderPriority
        {
            // With no entity the getter returns null, so a caller cannot tell a missing entity
            // from an entity whose priority is unset.
            get { return base.Entity != null ? base.Entity.OrderPriority : default(PurchaseOrderPriority?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.OrderPriority, value))
                    {
                        base.Entity.OrderPriority = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderPriority);
                }
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only, not Kind, so the same instant given with a
        /// different Kind does not count as a change.
        /// </summary>
        public DateTime? OrderDate
        {
            get { return base.Entity != null ? base.Entity.OrderDate : default(DateTime?); }
            set
            {
                if (base.Entity != null)
                {
                    // Time of day is part of the comparison. Setting the same day with 10:00:01
                    // where 10:00 is stored counts as a change and marks the record dirty.
                    if (!object.Equals(base.Entity.OrderDate, value))
                    {
                        base.Entity.OrderDate = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        /// <summary>
        /// Text is stored as given, with no trimming or normalisation before the change check.
        /// </summary>
        public string SupplierName
        {
            get { return base.Entity != null ? base.Entity.SupplierName : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.SupplierName, value))
                    {
                        base.Entity.SupplierName = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierName);
                }
            }
        }

        /// <summary>
        /// Kept apart from SupplierName. Assigning a new id does not refresh the name, and the name
        /// setter does not look up an id.
        /// </summary>
        public string SupplierId
        {
            get { return base.Entity != null ? base.Entity.SupplierId : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.SupplierId, value))
                    {
                        base.Entity.SupplierId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierId);
                }
            }
        }

        /// <summary>
        /// Like the other text fields, the value is compared and stored exactly as given. This
        /// wrapper applies no length or format rule.
        /// </summary>
        public string WarehouseName
        {
            get { return base.Entity != null ? base.Entity.WarehouseName : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.WarehouseName, value))
                    {
                        base.Entity.WarehouseName = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WarehouseName);
                }
            }
        }

        /// <summary>
        /// HeaderDate reads this date only while OrderDate is null. When both dates are set,
        /// changing RequisitionDate leaves HeaderDate unchanged.
        /// </summary>
        public DateTime? RequisitionDate
        {
            get { return base.Entity != null ? base.Entity.RequisitionDate : default(DateTime?); }
            set
            {
                if (base.Entity != null)
                {
                    // Equals here resolves to the static object.Equals inherited by every type, so
                    // this behaves the same as the other setters.
                    if (!Equals(base.Entity.RequisitionDate, value))
                    {
                        base.Entity.RequisitionDate = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RequisitionDate);
                }
            }
        }

        /// <summary>
        /// Not checked against OrderStatus, so any combination of stage and status can be stored
        /// through these setters.
        /// </summary>
        public PurchaseOrderStage OrderStage
        {
            get { return base.Entity != null ? base.Entity.OrderStage : default(PurchaseOrderStage); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.OrderStage, value))
                    {
                        base.Entity.OrderStage = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderStage);
                }
            }
        }
        /// <summary>
        /// The identifier gets no special handling. Changing it goes through the same compare,
        /// write and AddConditionalIsDirty path as any descriptive field.
        /// </summary>
        public string OrderId
        {
            get { return base.Entity != null ? base.Entity.OrderId : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.OrderId, value))
                    {
                        base.Entity.OrderId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderId);
                }
            }
        }

        public bool IsTracked
        {
            // With no entity this reads false, the same value as an entity whose flag is cleared.
            get { return base.Entity != null ? base.Entity.IsTracked : default(bool); }
            set
            {
                if (base.Entity != null)
                {
                    // The comparison is with the current stored value, not with the value first
                    // loaded. Toggling true to false and back to true therefore calls
                    // AddConditionalIsDirty twice, and the revert does not undo the first call.
                    if (!object.Equals(base.Entity.IsTracked, value))
                    {
                        base.Entity.IsTracked = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsTracked);
                }
            }
        }

        /// <summary>
        /// A three-state value: null, false and true are all distinct, so moving from null to false
        /// counts as a change and marks the record dirty.
        /// </summary>
        public bool? IsRequestAdditionalInfo
        {
            get { return base.Entity != null ? base.Entity.IsRequestAdditionalInfo : default(bool?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.IsRequestAdditionalInfo, value))
                    {
                        base.Entity.IsRequestAdditionalInfo = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsRequestAdditionalInfo);
                }
            }
        }

        /// <summary>
        /// Independent of CertificateRequired. A certificate can be recorded as received while
        /// required is false or null, because no setter here checks the pair.
        /// </summary>
        public bool? CertificateReceived
        {
            get { return base.Entity != null ? base.Entity.CertificateReceived : default(bool?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.CertificateReceived, value))
                    {
                        base.Entity.CertificateReceived = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CertificateReceived);
                }
            }
        }

        /// <summary>
        /// Like the other bool? fields, null is kept as its own state, so code that reads this flag
        /// must handle null separately from false.
        /// </summary>
        public bool? CertificateRequired
        {
            get { return base.Entity != null ? base.Entity.CertificateRequired : default(bool?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.CertificateRequired, value))
                    {
                        base.Entity.CertificateRequired = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CertificateRequired);
                }
            }
        }

        /// <summary>
        /// Independent of CertificateReceived and ReceivedPort. No setter here fills one of these
        /// from another.
        /// </summary>
        public DateTime? ReceivedDate
        {
            get { return base.Entity != null ? base.Entity.ReceivedDate : default(DateTime?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ReceivedDate, value))
                    {
                        base.Entity.ReceivedDate = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }

        /// <summary>
        /// Kept apart from ReceivedPortId, so a new port name does not change the stored id, and
        /// the reverse is also true.
        /// </summary>
        public string ReceivedPort
        {
            get { return base.Entity != null ? base.Entity.ReceivedPort : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ReceivedPort, value))
                    {
                        base.Entity.ReceivedPort = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ReceivedPort);
                }
            }
        }

        /// <summary>
        /// Stored whatever OrderPriority holds. Neither property's setter clears or requires the
        /// other.
        /// </summary>
        public string UrgentOrderReason
        {
            get { return base.Entity != null ? base.Entity.UrgentOrderReason : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.UrgentOrderReason, value))
                    {
                        base.Entity.UrgentOrderReason = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UrgentOrderReason);
                }
            }
        }

        /// <summary>
        /// An int compared through object.Equals is boxed and compared by value, so writing the
        /// same sort position does not mark the record dirty.
        /// </summary>
        public int SortOrder
        {
            // With no entity this returns 0, which is the same as a real sort position of zero.
            get { return base.Entity != null ? base.Entity.SortOrder : default(int); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.SortOrder, value))
                    {
                        base.Entity.SortOrder = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SortOrder);
                }
            }
        }

        /// <summary>
        /// A plain int with no lower-bound check, so a negative count is stored as given.
        /// </summary>
        public int MappedDefectCount
        {
            get { return base.Entity != null ? base.Entity.MappedDefectCount : default(int); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.MappedDefectCount, value))
                    {
                        base.Entity.MappedDefectCount = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MappedDefectCount);
                }
            }
        }

        /// <summary>
        /// Stored independently of CatalogueSource and CatalogueSourceId. None of the three setters
        /// touches the others.
        /// </summary>
        public string CatalogId
        {
            get { return base.Entity != null ? base.Entity.CatalogId : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.CatalogId, value))
                    {
                        base.Entity.CatalogId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CatalogId);
                }
            }
        }

        /// <summary>
        /// Returns null when there is no entity; for a string this is the same as default(string)
        /// in the other getters.
        /// </summary>
        public string InsuranceClaimsId
        {
            get { return base.Entity != null ? base.Entity.InsuranceClaimsId : null; }
            set
            {
                if (base.Entity != null)
                {
                    // Like the other setters, the id is compared and stored on its own. Setting it
                    // does not fill InsuranceClaimsDescription or InsuranceClaimsShortCode.
                    if (!object.Equals(base.Entity.InsuranceClaimsId, value))
                    {
                        base.Entity.InsuranceClaimsId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InsuranceClaimsId);
                }
            }
        }

        /// <summary>
        /// Separate from InsuranceClaimsId and InsuranceClaimsShortCode, so a caller that changes
        /// the claim must set all three to keep them consistent.
        /// </summary>
        public string InsuranceClaimsDescription
        {
            get { return base.Entity != null ? base.Entity.InsuranceClaimsDescription : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.InsuranceClaimsDescription, value))
                    {
                        base.Entity.InsuranceClaimsDescription = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InsuranceClaimsDescription);
                }
            }
        }

        public string InsuranceClaimsShortCode
        {
            get { return base.Entity != null ? base.Entity.InsuranceClaimsShortCode : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.InsuranceClaimsShortCode, value))
                    {
                        base.Entity.InsuranceClaimsShortCode = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InsuranceClaimsShortCode);
                }
            }
        }

        /// <summary>
        /// Returns null when there is no entity; for DateTime? this is the same as
        /// default(DateTime?).
        /// </summary>
        public DateTime? InsuranceClaimsDate
        {
            get { return base.Entity != null ? base.Entity.InsuranceClaimsDate : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.InsuranceClaimsDate, value))
                    {
                        base.Entity.InsuranceClaimsDate = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InsuranceClaimsDate);
                }
            }
        }

        /// <summary>
        /// With no entity this reads false, like IsTracked, and a write in that state is dropped.
        /// </summary>
        public bool IsSmartSplitApplicable
        {
            get { return base.Entity != null ? base.Entity.IsSmartSplitApplicable : default(bool); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.IsSmartSplitApplicable, value))
                    {
                        base.Entity.IsSmartSplitApplicable = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsSmartSplitApplicable);
                }
            }
        }

        /// <summary>
        /// The short code and DepartmentName are separate entity fields. Setting one does not
        /// update the other.
        /// </summary>
        public string DepartmentShortCode
        {
            get { return base.Entity != null ? base.Entity.DepartmentShortCode : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DepartmentShortCode, value))
                    {
                        base.Entity.DepartmentShortCode = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        public string DepartmentName
        {
            get { return base.Entity != null ? base.Entity.DepartmentName : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DepartmentName, value))
                    {
                        base.Entity.DepartmentName = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        public string ReceivedPortId
        {
            get { return base.Entity != null ? base.Entity.ReceivedPortId : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ReceivedPortId, value))
                    {
                        base.Entity.ReceivedPortId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ReceivedPortId);
                }
            }
        }

        /// <summary>
        /// Null, an empty string and an id are all distinct values under the ordinal comparison
        /// used here.
        /// </summary>
        public string ComponentId
        {
            get { return base.Entity != null ? base.Entity.ComponentId : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ComponentId, value))
                    {
                        base.Entity.ComponentId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        /// <summary>
        /// Three-state like the other bool? flags, so null is neither true nor false when compared.
        /// </summary>
        public bool? RequiredForDryDock
        {
            get { return base.Entity != null ? base.Entity.RequiredForDryDock : default(bool?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.RequiredForDryDock, value))
                    {
                        base.Entity.RequiredForDryDock = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RequiredForDryDock);
                }
            }
        }

        public DateTime? FinancialYearEnd
        {
            get { return base.Entity != null ? base.Entity.FinancialYearEnd : default(DateTime?); }
            set
            {
                if (base.Entity != null)
                {
                    // DateTime.MinValue is a real value and is distinct from null, so writing
                    // MinValue into an unset date counts as a change and marks the record dirty.
                    if (!object.Equals(base.Entity.FinancialYearEnd, value))
                    {
                        base.Entity.FinancialYearEnd = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FinancialYearEnd);
                }
            }
        }

        /// <summary>
        /// Stored separately from ProjectDescription. Neither setter fills the other.
        /// </summary>
        public string ProjectId
        {
            get { return base.Entity != null ? base.Entity.ProjectId : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ProjectId, value))
                    {
                        base.Entity.ProjectId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ProjectId);
                }
            }
        }

        public string ProjectDescription
        {
            get { return base.Entity != null ? base.Entity.ProjectDescription : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ProjectDescription, value))
                    {
                        base.Entity.ProjectDescription = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ProjectDescription);
                }
            }
        }

        /// <summary>
        /// The source text and CatalogueSourceId are separate fields, and this setter does not
        /// touch the id.
        /// </summary>
        public string CatalogueSource
        {
            get { return base.Entity != null ? base.Entity.CatalogueSource : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.CatalogueSource, value))
                    {
                        base.Entity.CatalogueSource = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CatalogueSource);
                }
            }
        }

        public string CatalogueSourceId
        {
            get { return base.Entity != null ? base.Entity.CatalogueSourceId : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.CatalogueSourceId, value))
                    {
                        base.Entity.CatalogueSourceId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CatalogueSourceId);
                }
            }
        }

        /// <summary>
        /// PatIdPriorityReason, PriorityReason and PriorityJustification are three separate text
        /// fields. None of their setters copies into another or checks OrderPriority.
        /// </summary>
        public string PatIdPriorityReason
        {
            get { return base.Entity != null ? base.Entity.PatIdPriorityReason : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.PatIdPriorityReason, value))
                    {
                        base.Entity.PatIdPriorityReason = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PatIdPriorityReason);
                }
            }
        }

        public string PriorityReason
        {
            get { return base.Entity != null ? base.Entity.PriorityReason : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.PriorityReason, value))
                    {
                        base.Entity.PriorityReason = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PriorityReason);
                }
            }
        }

        public string PriorityJustification
        {
            get { return base.Entity != null ? base.Entity.PriorityJustification : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.PriorityJustification, value))
                    {
                        base.Entity.PriorityJustification = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PriorityJustification);
                }
            }
        }

        /// <summary>
        /// Compared ordinally, so contract numbers that differ only by case or spacing count as
        /// different values.
        /// </summary>
        public string ContractNo
        {
            get { return base.Entity != null ? base.Entity.ContractNo : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ContractNo, value))
                    {
                        base.Entity.ContractNo = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ContractNo);
                }
            }
        }

        /// <summary>
        /// There is no ordering check between StartDate and EndDate. An end before the start is
        /// stored as given through either setter.
        /// </summary>
        public DateTime? StartDate
        {
            get { return base.Entity != null ? base.Entity.StartDate : default(DateTime?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.StartDate, value))
                    {
                        base.Entity.StartDate = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get { return base.Entity != null ? base.Entity.EndDate : default(DateTime?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.EndDate, value))
                    {
                        base.Entity.EndDate = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// Stored and compared like the other text ids, with null kept distinct from an empty
        /// string.
        /// </summary>
        public string VcsId
        {
            get { return base.Entity != null ? base.Entity.VcsId : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.VcsId, value))
                    {
                        base.Entity.VcsId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VcsId);
                }
            }
        }

        /// <summary>
        /// Not compared with DateConfirmed or OrderDate, so any order among these dates can be
        /// stored.
        /// </summary>
        public DateTime? DateExpectDelivery
        {
            get { return base.Entity != null ? base.Entity.DateExpectDelivery : default(DateTime?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DateExpectDelivery, value))
                    {
                        base.Entity.DateExpectDelivery = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DateExpectDelivery);
                }
            }
        }

        public DateTime? DateConfirmed
        {
            get { return base.Entity != null ? base.Entity.DateConfirmed : default(DateTime?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DateConfirmed, value))
                    {
                        base.Entity.DateConfirmed = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DateConfirmed);
                }
            }
        }

        public int? AuthLevel
        {
            // Unlike SortOrder, zero and null are distinct here. Writing 0 over null is a change,
            // and with no entity the getter returns null, not 0.
            get { return base.Entity != null ? base.Entity.AuthLevel : default(int?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.AuthLevel, value))
                    {
                        base.Entity.AuthLevel = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AuthLevel);
                }
            }
        }

        /// <summary>
        /// Read by IsVesselLimit: null or a value of zero or less means the vessel limit check
        /// never flags.
        /// </summary>
        public decimal? VesselLimit
        {
            get { return base.Entity != null ? base.Entity.VesselLimit : default(decimal?); }
            set
            {
                if (base.Entity != null)
                {
                    // Decimal equality ignores scale, so 100 and 100.00 compare equal. In that
                    // case the setter keeps the stored 100 and does not mark dirty, but it still
                    // raises the notification.
                    if (!object.Equals(base.Entity.VesselLimit, value))
                    {
                        base.Entity.VesselLimit = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselLimit);
                }
            }
        }
        
        /// <summary>
        /// Read by IsOfficeLimit: null or a value of zero or less means the office limit check
        /// never flags.
        /// </summary>
        public decimal? OfficeLimit
        {
            get { return base.Entity != null ? base.Entity.OfficeLimit : default(decimal?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.OfficeLimit, value))
                    {
                        base.Entity.OfficeLimit = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OfficeLimit);
                }
            }
        }

        /// <summary>
        /// No ordering between the level 1, 2 and 3 limits is enforced, and none of them is
        /// compared with AuthLevel in this class.
        /// </summary>
        public decimal? AuthLevel1Limit
        {
            get { return base.Entity != null ? base.Entity.AuthLevel1Limit : default(decimal?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.AuthLevel1Limit, value))
                    {
                        base.Entity.AuthLevel1Limit = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AuthLevel1Limit);
                }
            }
        }

        /// <summary>
        /// Unlike OfficeLimit and VesselLimit, this limit is not read by any computed flag in this
        /// class.
        /// </summary>
        public decimal? ClientLimit
        {
            get { return base.Entity != null ? base.Entity.ClientLimit : default(decimal?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ClientLimit, value))
                    {
                        base.Entity.ClientLimit = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ClientLimit);
                }
            }
        }

        /// <summary>
        /// Stored as a byte, so valid values are 0 to 255; default(byte) is 0 when there is no
        /// entity.
        /// </summary>
        public byte OwnerAuthorise
        {
            get { return base.Entity != null ? base.Entity.OwnerAuthorise : default(byte); }
            set
            {
                if (base.Entity != null)
                {
                    // Callers converting from int must cast. In an unchecked context (byte)256
                    // becomes 0, which the setter then compares and stores like any other value.
                    if (!object.Equals(base.Entity.OwnerAuthorise, value))
                    {
                        base.Entity.OwnerAuthorise = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OwnerAuthorise);
                }
            }
        }

        public bool? ProformaAuthReqd
        {
            get { return base.Entity != null ? base.Entity.ProformaAuthReqd : default(bool?); }
            set
            {
                if (base.Entity != null)
                {
                    // Three-state like the other bool? fields. A write changes only this flag and
                    // affects no limit or total.
                    if (!object.Equals(base.Entity.ProformaAuthReqd, value))
                    {
                        base.Entity.ProformaAuthReqd = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ProformaAuthReqd);
                }
            }
        }

        /// <summary>
        /// This is the order-currency total; the limit flags compare against OrderTotalAmountBase
        /// instead.
        /// </summary>
        public decimal? OrderTotalAmount
        {
            get { return base.Entity != null ? base.Entity.OrderTotalAmount : default(decimal?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.OrderTotalAmount, value))
                    {
                        base.Entity.OrderTotalAmount = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderTotalAmount);
                }
            }
        }
        /// <summary>
        /// Changing this value does not recalculate OrderTotalAmount or OrderTotalAmountBase. Each
        /// of the three is stored exactly as given.
        /// </summary>
        public string OrderCurId
        {
            get { return base.Entity != null ? base.Entity.OrderCurId : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.OrderCurId, value))
                    {
                        base.Entity.OrderCurId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderCurId);
                }
            }
        }

        /// <summary>
        /// Stored independently of AuthLevel1Limit and AuthLevel3Limit. The setter checks no
        /// relation among them.
        /// </summary>
        public decimal? AuthLevel2Limit
        {
            get { return base.Entity != null ? base.Entity.AuthLevel2Limit : default(decimal?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.AuthLevel2Limit, value))
                    {
                        base.Entity.AuthLevel2Limit = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AuthLevel2Limit);
                }
            }
        }

        /// <summary>
        /// Like the other level limits, it is not read by IsOfficeLimit or IsVesselLimit.
        /// </summary>
        public decimal? AuthLevel3Limit
        {
            get { return base.Entity != null ? base.Entity.AuthLevel3Limit : default(decimal?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.AuthLevel3Limit, value))
                    {
                        base.Entity.AuthLevel3Limit = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AuthLevel3Limit);
                }
            }
        }

        /// <summary>
        /// This is the base-currency total that both IsOfficeLimit and IsVesselLimit compare
        /// against the limits. If it is null, neither flag can be true.
        /// </summary>
        public decimal? OrderTotalAmountBase
        {
            get { return base.Entity != null ? base.Entity.OrderTotalAmountBase : default(decimal?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.OrderTotalAmountBase, value))
                    {
                        base.Entity.OrderTotalAmountBase = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderTotalAmountBase);
                }
            }
        }


        #endregion Database Mapped Properties

        #region NonDatabaseProperties
        #region IsOfficeLimit
        /// <summary>
        /// Computed from the entity and has no setter, so no change notification for it is raised
        /// here. A view bound to it refreshes only when IsOfficeLimit is raised elsewhere, for
        /// example after OfficeLimit or OrderTotalAmountBase changes.
        /// </summary>
        public bool IsOfficeLimit
        {
            // A negative limit, such as -5 with a total of 10, gives false because of the
            // greater-than-zero test, so a negative limit behaves like no limit at all.
            get
            {
                // True only when a positive office limit is set and the base-currency total is
                // strictly above it. A null or zero limit never flags, so zero means "no limit"
                // here; for example, limit 1000 and total 1000 gives false, and total 1000.01
                // gives true.
                return (base.Entity != null && base.Entity.OfficeLimit != null && base.Entity.OfficeLimit > 0 && base.Entity.OrderTotalAmountBase != null && base.Entity.OfficeLimit < base.Entity.OrderTotalAmountBase) ? true : false;
            }
        }
        #endregion
        #region IsVesselLimit
        /// <summary>
        /// Read-only like IsOfficeLimit; it is not raised by the VesselLimit or
        /// OrderTotalAmountBase setters, so bindings must be refreshed by other means.
        /// </summary>
        public bool IsVesselLimit
        {
            // The two flags are independent. With an office limit of 500, a vessel limit of 2000
            // and a total of 1000, IsOfficeLimit is true and IsVesselLimit is false.
            get
            {
                // The same rule as IsOfficeLimit, but against VesselLimit: a positive limit
                // strictly below OrderTotalAmountBase. The comparison uses the base-currency
                // total, not OrderTotalAmount, so a limit must be expressed in the base currency
                // to compare correctly.
                return (base.Entity != null && base.Entity.VesselLimit != null && base.Entity.VesselLimit > 0 && base.Entity.OrderTotalAmountBase != null && base.Entity.VesselLimit < base.Entity.OrderTotalAmountBase) ? true : false;
            }
        }
        #endregion
        #region HeaderDate
        /// <summary>
        /// Derived from two editable dates but not raised by their setters, so a binding to
        /// HeaderDate does not update on its own when OrderDate or RequisitionDate changes.
        /// </summary>
        public DateTime? HeaderDate
        {
            // For example, with OrderDate null and RequisitionDate R the result is R. Once any
            // OrderDate D is set, the result is D whatever R holds.
            get
            {
                // The order date takes precedence; the requisition date is shown only while no
                // order date is set. Both come through the wrapper properties, so the result is
                // null when there is no entity or neither date is set.
                return (OrderDate != null) ? OrderDate : RequisitionDate;
            }
        }
        #endregion

        #endregion
        #endregion

        #region Private Data Method

        /// <summary>
        /// Get the Account Code Description from Core
        /// </summary>
        private async Task UpdateAccountDescription()
        {
            // Guards against repeat or overlapping requests: a load already in progress or already
            // done is not started again. Only a state other than Loading or Loaded, such as
            // NeedsRefresh after a cancellation, lets a new request through.
            if (_accountDescriptionState != DataState.Loaded && _accountDescriptionState != DataState.Loading)
            {
                // Set before the first await so that a second call arriving while this request is
                // pending sees Loading and returns at once.
                _accountDescriptionState = DataState.Loading;
                // The source is local and is never cancelled in this method, so the token only
                // lets the service end the call with a cancellation of its own.
                var cts = new CancellationTokenSource();
                CancellationToken token = cts.Token;
                // The cancellation catch does not rethrow, so a cancelled request completes the
                // returned Task normally and leaves AccountCodeDescription at its earlier value.
                // TaskCanceledException derives from OperationCanceledException and takes that
                // same path. The cancellation catch must stay before the general one, because a
                // catch for Exception placed first would make the later clause unreachable and not
                // compile.
                try
                {
                    // The request is built from the current AccountingCompanyId and OrderNumber,
                    // so they should be set before this runs. Once Loaded, later edits to either
                    // do not trigger another fetch.
                    AccountCodeDescription = await base.VMService.DataService.PurchasingDataserviceAPI.GetOrderAccountCodeDescription(
                        new GetOrderAccountCodeDescriptionRequest() { AcocuntingCompanyId = AccountingCompanyId, OrderNumber = OrderNumber }, token);
                    // Reached only when the call returns without throwing; the description is
                    // assigned first, then the state is marked Loaded.
                    _accountDescriptionState = DataState.Loaded;
                }
                catch (OperationCanceledException)
                {
                    // A cancelled load is left as NeedsRefresh so that the guard above allows a
                    // later retry. Any other exception also resets the state to NeedsRefresh and
                    // then propagates to the caller.
                    _accountDescriptionState = DataState.NeedsRefresh;
                }
                catch (Exception)
                {
                    _accountDescriptionState = DataState.NeedsRefresh;
                    // The bare throw rethrows the original exception with its stack trace intact.
                    // The state is reset first, so the caller sees the real failure and a later
                    // call can still retry.
                    throw;
                }
                finally
                {
                    // Disposed in finally so the source is released on success, cancellation and
                    // any other exception alike.
                    cts.Dispose();
                }
            }
        }

        #endregion

        #region Private Members
        #region  Cached Response Properties
        /// <summary>
        /// Holds the fetched account code description, which is filled by UpdateAccountDescription
        /// rather than read from the entity.
        /// </summary>
        private string _accountCodeDescription;
        /// <summary>
        /// A Boolean field declared next to _accountCodeDescription. IsMarketPlaceOrder is backed
        /// by _isMarketPlaceOrderValue instead.
        /// </summary>
        private Boolean _isMarketPlaceOrder;
        #endregion

        #endregion

        /// <summary>
        /// Not backed by the entity, and assigning it never calls AddConditionalIsDirty, so a
        /// fetched description does not count as an edit to the order.
        /// </summary>
        public string AccountCodeDescription
        {
            get { return _accountCodeDescription; }
            set
            {
                _accountCodeDescription = value;
                // Raised on every assignment, even of the same text, because unlike the mapped
                // setters there is no equality check.
                RaisePropertyChanged(() => AccountCodeDescription);
            }
        }

        /// <summary>
        /// Wraps an existing entity and forwards true for isStartMarkingDirty, so callers that omit
        /// the flag get the same behaviour as passing true.
        /// </summary>
        public OrderPreviewViewModel(OrderPreview entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// The supplied entity is passed to the base with false as the third argument. The
        /// context-only overload passes true there instead, and both forward isStartMarkingDirty
        /// and true as the fourth and fifth arguments.
        /// </summary>
        public OrderPreviewViewModel(OrderPreview entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Builds a wrapper around a freshly created OrderPreview, with isStartMarkingDirty set to
        /// true.
        /// </summary>
        public OrderPreviewViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Constructs a new OrderPreview for the base, so the wrapped entity starts with whatever
        /// values that type's parameterless constructor gives it.
        /// </summary>
        public OrderPreviewViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OrderPreview(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Backing field for IsMarketPlaceOrder. It lives on the view model, not the entity, so the
        /// value is lost when a new wrapper is built for the same OrderPreview.
        /// </summary>
        private bool _isMarketPlaceOrderValue;

        /// <summary>
        /// Not mapped to the entity, so changing it never calls AddConditionalIsDirty. Change
        /// notification comes from the base Set helper instead of an explicit RaisePropertyChanged.
        /// </summary>
        public bool IsMarketPlaceOrder
        {
            get { return _isMarketPlaceOrderValue; }
            // Works the same with or without an entity, because the value is written only to the
            // private field passed by reference to Set.
            set { Set(() => IsMarketPlaceOrder, ref _isMarketPlaceOrderValue, value); }
        }
    }
}
