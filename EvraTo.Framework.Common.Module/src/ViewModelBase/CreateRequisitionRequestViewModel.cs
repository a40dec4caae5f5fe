/*
 * Wraps a CreateRequisitionRequest entity and exposes each of its fields as a bindable property.
 * Every getter reads straight from Entity, and falls back to null, false, zero or the type's
 * default when there is no entity. Every setter writes straight into Entity, calls
 * AddConditionalIsDirty only when the stored value actually differs, and then raises a
 * property-changed notification for that property. The constructors decide whether a
 * caller-supplied entity or a freshly created one is wrapped, and which flags go to
 * BaseEntityWrapper. Writes take effect only once Entity is non-null, so callers using the
 * parameterless constructor must make sure an entity is present before setting anything.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no values of its own, so a value set here is on the entity at once. Changes made
    /// directly on the entity bypass these setters, and this class raises no notification for them.
    /// </summary>
    public class CreateRequisitionRequestViewModel : BaseEntityWrapper<CreateRequisitionRequest>
    {
        /// <summary>
        /// Leaves Entity to whatever the base default constructor sets. Getters still return null
        /// or defaults here, and setters silently drop values while Entity is null.
        /// </summary>
        public CreateRequisitionRequestViewModel()
        {
        }

        /// <summary>
        /// Behaves like the three-argument constructor with isStartMarkingDirty set to true. It
        /// passes false as the first flag, whereas the context-only constructor passes true for its
        /// newly built request.
        /// </summary>
        public CreateRequisitionRequestViewModel(CreateRequisitionRequest entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Forwards isStartMarkingDirty as the base's second argument. The first and third flags
        /// match the two-argument constructor, so only that one flag can differ between them.
        /// </summary>
        public CreateRequisitionRequestViewModel(CreateRequisitionRequest entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Builds an empty CreateRequisitionRequest, so Entity is non-null from the start and every
        /// setter takes effect immediately. It is the only constructor that passes true as the
        /// first base flag.
        /// </summary>
        public CreateRequisitionRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new CreateRequisitionRequest(), context, true, true, true)
        {
        }

        protected Action OnIsDefectWorkOrderLinkedChangedAction;
        private bool _isApplicableForDryDock;
        private bool _isDefectWorkOrderLinked;

        /// <summary>
        /// Shows the pattern every property below follows. With no entity the write is discarded
        /// and no event fires. With an entity, a new value is stored and marked dirty, and an equal
        /// value skips the dirty mark. In both of those cases the change notification is still
        /// raised.
        /// </summary>
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals checks reference equality first, then null, and
                    // then uses string equality, which is ordinal and case-sensitive. So replacing
                    // "v1" with "V1" counts as a change, and so does replacing null with an empty
                    // string.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bound controls refresh on every
                    // assignment. The lambda tells the base helper which property changed.
                    RaisePropertyChanged<string>(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Follows the same store, dirty-on-change, then notify sequence. A null Entity yields null
        /// on read and ignores writes.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return Entity?.AccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Compared with case-sensitive string equality, so editing only the letter case of the
        /// name marks the wrapper dirty.
        /// </summary>
        public string OrderName
        {
            get { return Entity?.OrderName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderName, value))
                    {
                        Entity.OrderName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => OrderName);
                }
            }
        }

        /// <summary>
        /// Stored independently of AccountCode, and setting one never updates the other. A caller
        /// that changes the account must assign both to keep them in step.
        /// </summary>
        public string AccountId
        {
            get { return Entity?.AccountId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => AccountId);
                }
            }
        }

        /// <summary>
        /// With no entity this reads as the enum's zero value, so a caller cannot tell a missing
        /// entity from an order whose type really is that zero member.
        /// </summary>
        public PurchaseOrderType OrderType
        {
            get { return Entity?.OrderType ?? default(PurchaseOrderType); }
            set
            {
                if (Entity != null)
                {
                    // Both enum values are boxed for object.Equals, and boxed values of the same
                    // enum type compare by their underlying number. Assigning the current type
                    // again therefore leaves the dirty state untouched.
                    if (!Equals(Entity.OrderType, value))
                    {
                        Entity.OrderType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<PurchaseOrderType>(() => OrderType);
                }
            }
        }

        /// <summary>
        /// Reads as the enum's zero value when no entity is wrapped, which can look like a real
        /// priority in a bound control.
        /// </summary>
        public PurchaseOrderPriority OrderPriority
        {
            get { return Entity?.OrderPriority ?? default(PurchaseOrderPriority); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderPriority, value))
                    {
                        Entity.OrderPriority = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<PurchaseOrderPriority>(() => OrderPriority);
                }
            }
        }

        /// <summary>
        /// Holds only the port identifier, and PortName is a separate field. Changing this does not
        /// refresh or clear the name.
        /// </summary>
        public string ExpectedPortId
        {
            get { return Entity?.ExpectedPortId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpectedPortId, value))
                    {
                        Entity.ExpectedPortId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => ExpectedPortId);
                }
            }
        }

        /// <summary>
        /// Reads as DateTime.MinValue when there is no entity, so a date picker bound here shows
        /// that value rather than an empty field.
        /// </summary>
        public DateTime ExpectedDeliveryDate
        {
            get { return Entity?.ExpectedDeliveryDate ?? default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. A UTC value and a local
                    // value with the same clock ticks therefore count as equal and are not marked
                    // dirty.
                    if (!Equals(Entity.ExpectedDeliveryDate, value))
                    {
                        Entity.ExpectedDeliveryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<DateTime>(() => ExpectedDeliveryDate);
                }
            }
        }

        /// <summary>
        /// Follows the shared pattern. A null identifier is a valid stored value and differs from
        /// an empty string for dirty tracking.
        /// </summary>
        public string SparePartTypeId
        {
            get { return Entity?.SparePartTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SparePartTypeId, value))
                    {
                        Entity.SparePartTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => SparePartTypeId);
                }
            }
        }

        /// <summary>
        /// With no entity this reads false, so a hazardous flag can only become true once an entity
        /// is wrapped.
        /// </summary>
        public bool IsHazardousMaterial
        {
            get { return Entity?.IsHazardousMaterial ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsHazardousMaterial, value))
                    {
                        Entity.IsHazardousMaterial = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<bool>(() => IsHazardousMaterial);
                }
            }
        }

        /// <summary>
        /// Follows the shared pattern, so the identifier is stored as given, with no check against
        /// any equipment list.
        /// </summary>
        public string EquipmentId
        {
            get { return Entity?.EquipmentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentId, value))
                    {
                        Entity.EquipmentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => EquipmentId);
                }
            }
        }

        /// <summary>
        /// Notes are compared with case-sensitive string equality, so any whitespace or case edit
        /// marks the wrapper dirty.
        /// </summary>
        public string OrderNotes
        {
            get { return Entity?.OrderNotes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNotes, value))
                    {
                        Entity.OrderNotes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => OrderNotes);
                }
            }
        }

        /// <summary>
        /// Reads and writes the whole AuxiliaryDetail object, not its individual fields. Changes
        /// made inside the returned object go straight into the entity without any notification
        /// from this class.
        /// </summary>
        public AuxiliaryDetail Auxiliaries
        {
            get { return Entity?.Auxiliaries; }
            set
            {
                if (Entity != null)
                {
                    // Because object.Equals returns true when both references are the same
                    // instance, mutating the current object and assigning it back does not mark
                    // the wrapper dirty. Only the notification fires.
                    if (!Equals(Entity.Auxiliaries, value))
                    {
                        Entity.Auxiliaries = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<AuxiliaryDetail>(() => Auxiliaries);
                }
            }
        }

        /// <summary>
        /// Kept separately from the Project text field, and neither setter touches the other.
        /// </summary>
        public string ProjectId
        {
            get { return Entity?.ProjectId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectId, value))
                    {
                        Entity.ProjectId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => ProjectId);
                }
            }
        }

        /// <summary>
        /// Follows the shared pattern. With no entity the value reads as null.
        /// </summary>
        public string DepartmentId
        {
            get { return Entity?.DepartmentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => DepartmentId);
                }
            }
        }

        /// <summary>
        /// OrderNumber and OrderId are independent fields, and setting one never fills in the
        /// other.
        /// </summary>
        public string OrderNumber
        {
            get { return Entity?.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => OrderNumber);
                }
            }
        }

        /// <summary>
        /// Uses case-sensitive comparison like every other string property here, so identifiers
        /// differing only in case count as different.
        /// </summary>
        public string OrderId
        {
            get { return Entity?.OrderId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => OrderId);
                }
            }
        }

        /// <summary>
        /// Stored separately from AccountId, and nothing here keeps the two consistent.
        /// </summary>
        public string AccountCode
        {
            get { return Entity?.AccountCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => AccountCode);
                }
            }
        }

        /// <summary>
        /// Holds free text alongside ProjectId, and the setter does not look up or validate the
        /// project.
        /// </summary>
        public string Project
        {
            get { return Entity?.Project; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Project, value))
                    {
                        Entity.Project = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => Project);
                }
            }
        }

        /// <summary>
        /// Holds only the name, independent of ExpectedPortId, so a new port needs both properties
        /// assigned.
        /// </summary>
        public string PortName
        {
            get { return Entity?.PortName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => PortName);
                }
            }
        }

        /// <summary>
        /// Has three states: null (also returned when there is no entity), true and false. Bindings
        /// must handle null separately from false.
        /// </summary>
        public bool? IsRequisitionAuthorised
        {
            get { return Entity?.IsRequisitionAuthorised; }
            set
            {
                if (Entity != null)
                {
                    // Boxed nullables that are both null are equal, so clearing an already-null
                    // value does nothing to the dirty state. Going from null to false does count
                    // as a change.
                    if (!Equals(Entity.IsRequisitionAuthorised, value))
                    {
                        Entity.IsRequisitionAuthorised = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<bool?>(() => IsRequisitionAuthorised);
                }
            }
        }

        /// <summary>
        /// Same three-state behaviour as IsRequisitionAuthorised. Null, whether stored or because
        /// there is no entity, is distinct from false.
        /// </summary>
        public bool? CertificateRequired
        {
            get { return Entity?.CertificateRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertificateRequired, value))
                    {
                        Entity.CertificateRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<bool?>(() => CertificateRequired);
                }
            }
        }

        /// <summary>
        /// Reads 0 when no entity is wrapped, which cannot be told apart from a stored zero.
        /// </summary>
        public long AccessoryWorkAttributeValue
        {
            get { return Entity?.AccessoryWorkAttributeValue ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccessoryWorkAttributeValue, value))
                    {
                        Entity.AccessoryWorkAttributeValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<long>(() => AccessoryWorkAttributeValue);
                }
            }
        }

        /// <summary>
        /// Follows the shared pattern, with null and empty text treated as different values.
        /// </summary>
        public string UrgentOrderMemoNotes
        {
            get { return Entity?.UrgentOrderMemoNotes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UrgentOrderMemoNotes, value))
                    {
                        Entity.UrgentOrderMemoNotes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => UrgentOrderMemoNotes);
                }
            }
        }

        /// <summary>
        /// Follows the shared pattern. The comment text is stored as given, with no trimming.
        /// </summary>
        public string AuthorisationComment
        {
            get { return Entity?.AuthorisationComment; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AuthorisationComment, value))
                    {
                        Entity.AuthorisationComment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => AuthorisationComment);
                }
            }
        }

        /// <summary>
        /// Stored independently of CatalogueSource and CatalogueSourceId, and this setter changes
        /// no related field.
        /// </summary>
        public string CatalogId
        {
            get { return Entity?.CatalogId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CatalogId, value))
                    {
                        Entity.CatalogId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => CatalogId);
                }
            }
        }

        /// <summary>
        /// Follows the shared pattern. With no entity the value reads as null.
        /// </summary>
        public string VesselCertificateLogId
        {
            get { return Entity?.VesselCertificateLogId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselCertificateLogId, value))
                    {
                        Entity.VesselCertificateLogId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => VesselCertificateLogId);
                }
            }
        }

        /// <summary>
        /// Nullable, so null means unset, and the getter returns null as well when there is no
        /// entity.
        /// </summary>
        public bool? ApplicableForDryDock
        {
            get { return Entity?.ApplicableForDryDock; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApplicableForDryDock, value))
                    {
                        Entity.ApplicableForDryDock = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<bool?>(() => ApplicableForDryDock);
                }
            }
        }

        /// <summary>
        /// CatalogueSource and CatalogueSourceId are set separately, and each setter raises only
        /// its own notification.
        /// </summary>
        public string CatalogueSource
        {
            get { return Entity?.CatalogueSource; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CatalogueSource, value))
                    {
                        Entity.CatalogueSource = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => CatalogueSource);
                }
            }
        }

        public string CatalogueSourceId
        {
            get { return Entity?.CatalogueSourceId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CatalogueSourceId, value))
                    {
                        Entity.CatalogueSourceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => CatalogueSourceId);
                }
            }
        }

        /// <summary>
        /// Follows the shared pattern, with case-sensitive comparison deciding whether the wrapper
        /// becomes dirty.
        /// </summary>
        public string PatIdPriorityReason
        {
            get { return Entity?.PatIdPriorityReason; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PatIdPriorityReason, value))
                    {
                        Entity.PatIdPriorityReason = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => PatIdPriorityReason);
                }
            }
        }

        /// <summary>
        /// Follows the shared pattern. No check ties this text to OrderPriority.
        /// </summary>
        public string PriorityJustification
        {
            get { return Entity?.PriorityJustification; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PriorityJustification, value))
                    {
                        Entity.PriorityJustification = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => PriorityJustification);
                }
            }
        }

        /// <summary>
        /// Reads as the enum's zero value when there is no entity, so a status display can show
        /// that member before any data is loaded.
        /// </summary>
        public PurchaseOrderStatus OrderStatus
        {
            get { return Entity?.OrderStatus ?? default(PurchaseOrderStatus); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<PurchaseOrderStatus>(() => OrderStatus);
                }
            }
        }

        /// <summary>
        /// Defaults to the enum's zero value in the same way as OrderStatus. Setting it does not
        /// change OrderStatus.
        /// </summary>
        public PurchaseOrderStage OrderStage
        {
            get { return Entity?.OrderStage ?? default(PurchaseOrderStage); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderStage, value))
                    {
                        Entity.OrderStage = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<PurchaseOrderStage>(() => OrderStage);
                }
            }
        }

        /// <summary>
        /// Follows the shared pattern. With no entity the value reads as null.
        /// </summary>
        public string PosId
        {
            get { return Entity?.PosId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => PosId);
                }
            }
        }

        /// <summary>
        /// The setter only stores the value, marks dirty on change and notifies for this property.
        /// It raises no other property and calls no action.
        /// </summary>
        public bool? DefectWorkOrderLinked
        {
            get { return Entity?.DefectWorkOrderLinked; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectWorkOrderLinked, value))
                    {
                        Entity.DefectWorkOrderLinked = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<bool?>(() => DefectWorkOrderLinked);
                }
            }
        }

        /// <summary>
        /// Follows the shared pattern. The reason text is stored regardless of whether any order
        /// lines exist.
        /// </summary>
        public string OrderLinesNotFromCatalogReason
        {
            get { return Entity?.OrderLinesNotFromCatalogReason; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderLinesNotFromCatalogReason, value))
                    {
                        Entity.OrderLinesNotFromCatalogReason = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => OrderLinesNotFromCatalogReason);
                }
            }
        }

        /// <summary>
        /// This and OrderCopiedFromOrderNumber are set independently, so code recording a copy
        /// source must assign both.
        /// </summary>
        public string OrderCopiedFromCoyId
        {
            get { return Entity?.OrderCopiedFromCoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderCopiedFromCoyId, value))
                    {
                        Entity.OrderCopiedFromCoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => OrderCopiedFromCoyId);
                }
            }
        }

        /// <summary>
        /// Follows the shared pattern. With no entity the value reads as null.
        /// </summary>
        public string OrderCopiedFromOrderNumber
        {
            get { return Entity?.OrderCopiedFromOrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderCopiedFromOrderNumber, value))
                    {
                        Entity.OrderCopiedFromOrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => OrderCopiedFromOrderNumber);
                }
            }
        }

        /// <summary>
        /// Nullable, so null and 0 are different values. Changing a stored null to 0 counts as a
        /// change and marks the wrapper dirty.
        /// </summary>
        public int? NumberOfMarketPlaceOfferAvailable
        {
            get { return Entity?.NumberOfMarketPlaceOfferAvailable; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfMarketPlaceOfferAvailable, value))
                    {
                        Entity.NumberOfMarketPlaceOfferAvailable = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<int?>(() => NumberOfMarketPlaceOfferAvailable);
                }
            }
        }

        /// <summary>
        /// Reads false when no entity is wrapped. It is not derived from
        /// NumberOfMarketPlaceOfferAvailable, and callers keep the two consistent themselves.
        /// </summary>
        public bool IsMarketPlaceCatalogAvailable
        {
            get { return Entity?.IsMarketPlaceCatalogAvailable ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsMarketPlaceCatalogAvailable, value))
                    {
                        Entity.IsMarketPlaceCatalogAvailable = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<bool>(() => IsMarketPlaceCatalogAvailable);
                }
            }
        }
    }
}
