/*
 * Wraps an OrderDetails entity for binding. One group of properties reads and writes straight
 * through to the wrapped Entity. A second group lives only in fields of this view model: the
 * auxiliary identifiers, order name, delivery date, selected order type and the auxiliary flag
 * set. Entity-backed setters write and call AddConditionalIsDirty only when the value actually
 * changes, and do nothing while Entity is null. AddValidationRules registers checks keyed by
 * property name, and the auxiliary identifier checks consult ApplicableAuxFlags, so which fields
 * are required depends on that flag object. Cleanup clears the flag set and the selected order
 * type, then hands off to the base class.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OrderDetailsViewModel : BaseEntityWrapper<OrderDetails>
    {
        #region BackingFields

        /// <summary>
        /// Flag set consulted by the auxiliary validation rules; while it is null, none of those
        /// identifiers is required.
        /// </summary>
        private ApplicableAccountAuxiliaries _applicableAuxFlags;

        /// <summary>
        /// This and the identifier fields below are held on the view model, not on the entity, so
        /// writing them never marks the wrapper dirty.
        /// </summary>
        private string _claimsIdentifier;

        private string _seasonalIdentifier;

        private string _nationalityIdentifier;

        private string _vesselManagementIdentifier;

        private string _crewRankIdentifier;

        private string _general1Identifier;

        private string _general3Identifier;

        private string _orderName;

        private DateTime? _deliveryDate;

        /// <summary>
        /// Nullable so that "nothing chosen yet" is distinct from the enum's default value; the
        /// order type rule relies on that null.
        /// </summary>
        private PurchaseOrderType? _selectedOrderType;

        #endregion BackingFields

        #region Ui Models

        /// <summary>
        /// Every Entity-backed property follows this pattern: the getter yields null when there is
        /// no Entity, and the setter does nothing without one, raising no notification either.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // assigning the same text again skips the write and the dirty mark; setting
                    // "A" when VesselId is already "A" leaves the entity untouched.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Only reached on a real change, so repeated identical assignments never
                        // flag the wrapper.
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, as long as an Entity exists, so
                    // bindings are refreshed on every assignment.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity?.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string OrderId
        {
            get
            {
                return Entity?.OrderId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderId);
                }
            }
        }

        public string OrderNumber
        {
            get
            {
                return Entity?.OrderNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public string OrderTitle
        {
            get
            {
                return Entity?.OrderTitle;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }

        public string AccountingCompanyId
        {
            get
            {
                return Entity?.AccountingCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public string AccountCode
        {
            get
            {
                return Entity?.AccountCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        public string AccountCodeDescription
        {
            get
            {
                return Entity?.AccountCodeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCodeDescription, value))
                    {
                        Entity.AccountCodeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountCodeDescription);
                }
            }
        }

        public PurchaseOrderStatus OrderStatus
        {
            get
            {
                // Value-type properties cannot return null, so with no Entity the enum's default
                // (its zero value) is reported instead.
                return Entity != null ? Entity.OrderStatus : default(PurchaseOrderStatus);
            }
            set
            {
                if (Entity != null)
                {
                    // Enums are boxed for object.Equals and compared by value, so reassigning the
                    // current status changes nothing except raising the notification.
                    if (!object.Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderStatus);
                }
            }
        }

        public PurchaseOrderType OrderType
        {
            get
            {
                return Entity != null ? Entity.OrderType : default(PurchaseOrderType);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderType, value))
                    {
                        Entity.OrderType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderType);
                }
            }
        }

        public PurchaseOrderStage OrderStage
        {
            get
            {
                return Entity != null ? Entity.OrderStage : default(PurchaseOrderStage);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderStage, value))
                    {
                        Entity.OrderStage = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderStage);
                }
            }
        }

        public AuxiliaryDetail Auxiliaries
        {
            get
            {
                return Entity?.Auxiliaries;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals defers to AuxiliaryDetail's own Equals, so whether a different
                    // instance with the same contents counts as a change depends on that type.
                    if (!object.Equals(Entity.Auxiliaries, value))
                    {
                        Entity.Auxiliaries = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Auxiliaries);
                }
            }
        }

        public string ProjectId
        {
            get
            {
                return Entity?.ProjectId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectId, value))
                    {
                        Entity.ProjectId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProjectId);
                }
            }
        }

        public string ProjectName
        {
            get
            {
                return Entity?.ProjectName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectName, value))
                    {
                        Entity.ProjectName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProjectName);
                }
            }
        }

        public string SparePartTypeId
        {
            get
            {
                return Entity?.SparePartTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SparePartTypeId, value))
                    {
                        Entity.SparePartTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SparePartTypeId);
                }
            }
        }

        public bool? IsApplicableForDryDock
        {
            get
            {
                // Null-conditional access already yields bool?, so a missing Entity reads as null
                // rather than false.
                return Entity?.IsApplicableForDryDock;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals(null, null) is true, so clearing an already-null flag is not
                    // treated as a change.
                    if (!object.Equals(Entity.IsApplicableForDryDock, value))
                    {
                        Entity.IsApplicableForDryDock = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsApplicableForDryDock);
                }
            }
        }

        #endregion Ui Models

        #region Validation Rules
        
        /// <summary>
        /// The delivery date asked for the order; it is required before the order is raised.
        /// </summary>
        public DateTime? DeliveryDate
        {
            get { return _deliveryDate; }
            set
            {
                // Stored only in the view model field: the entity is not touched and no dirty mark
                // is made. It is assigned unconditionally, so setting the same date raises the
                // notification again.
                _deliveryDate = value;
                RaisePropertyChanged(() => DeliveryDate);
            }
        }

        /// <summary>
        /// Registers one check per property name; each check returns an error message when the
        /// property is invalid and null when it passes. Every check reads the property's value at
        /// the time it is evaluated, not at registration.
        /// </summary>
        private void AddValidationRules()
        {
            // GetPropertyName turns the lambda into the string "DeliveryDate", so the key stays in
            // step with the property name if the property is renamed.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => DeliveryDate), () =>
            {
                return DeliveryDate == null ? "Delivery date is mandatory." : null;
            });

            // Keyed on OrderName, the view model field, not on the entity's OrderTitle, even
            // though the message refers to the order title.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => OrderName), () =>
            {
                // IsNullOrWhiteSpace rejects null, empty and blank input alike, so a name of three
                // spaces fails.
                return string.IsNullOrWhiteSpace(OrderName) ? "Order title is mandatory." : null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => SelectedOrderType), () =>
            {
                // Checks the nullable SelectedOrderType, not the entity-backed OrderType; only
                // null fails, so a selection equal to the enum's default still passes.
                return SelectedOrderType == null ? "Order type is mandatory." : null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => VesselId), () =>
            {
                // VesselId reads through Entity, so with no Entity wrapped it is null and this
                // rule fails.
                if (string.IsNullOrWhiteSpace(VesselId))
                {
                    return "Vessel is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => AccountCode), () =>
            {
                // As with VesselId, a blank code and a missing Entity both produce the message.
                if (string.IsNullOrWhiteSpace(AccountCode))
                {
                    return "Account code is mandatory.";
                }
                return null;
            });

            // From here on, each auxiliary rule fails only when both conditions hold: the matching
            // flag is true and the identifier is blank.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => ClaimsIdentifier), () =>
            {
                // The ?. yields bool?, and == true is false for both false and null. For example,
                // AuxClaims true with ClaimsIdentifier "" returns the message, while AuxClaims
                // false or ApplicableAuxFlags null returns null whatever the identifier holds.
                if (ApplicableAuxFlags?.AuxClaims == true && string.IsNullOrWhiteSpace(ClaimsIdentifier))
                {
                    return "Insurance claim is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => SeasonalIdentifier), () =>
            {
                // Same flag-and-blank pattern: AuxSeasonal true with SeasonalIdentifier null gives
                // the message.
                if (ApplicableAuxFlags?.AuxSeasonal == true && string.IsNullOrWhiteSpace(SeasonalIdentifier))
                {
                    return "Seasonal is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => NationalityIdentifier), () =>
            {
                if (ApplicableAuxFlags?.AuxNationality == true && string.IsNullOrWhiteSpace(NationalityIdentifier))
                {
                    return "Nationality is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => CrewRankIdentifier), () =>
            {
                if (ApplicableAuxFlags?.AuxRank == true && string.IsNullOrWhiteSpace(CrewRankIdentifier))
                {
                    return "Rank is mandatory.";
                }
                return null;
            });

            // The Vessel auxiliary flag guards VesselManagementIdentifier, which is separate from
            // the entity-backed VesselId checked earlier.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => VesselManagementIdentifier), () =>
            {
                if (ApplicableAuxFlags?.AuxVessel == true && string.IsNullOrWhiteSpace(VesselManagementIdentifier))
                {
                    return "Vessel aux is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => General1Identifier), () =>
            {
                if (ApplicableAuxFlags?.AuxGeneral1 == true && string.IsNullOrWhiteSpace(General1Identifier))
                {
                    return "General 1 is mandatory.";
                }
                return null;
            });

            // Last rule. A new auxiliary identifier would need its own field, property and a
            // matching rule here, following the same flag-and-blank pattern.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => General3Identifier), () =>
            {
                if (ApplicableAuxFlags?.AuxGeneral3 == true && string.IsNullOrWhiteSpace(General3Identifier))
                {
                    return "General 3 is mandatory.";
                }
                return null;
            });
        }

        #endregion Validation Rules

        #region Cleanup

        /// <summary>
        /// Clears the two view-model-only values that drive validation, then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // The null checks mean the setters, and their PropertyChanged events, run only for
            // values that are actually set.
            if (ApplicableAuxFlags != null)
            {
                ApplicableAuxFlags = null;
            }
            if (SelectedOrderType != null)
            {
                SelectedOrderType = null;
            }
            // Called last, after the local values have been cleared and their notifications
            // raised.
            base.Cleanup();
        }

        #endregion Cleanup

        /// <summary>
        /// The setter notifies only under the ApplicableAuxFlags name, not under the identifier
        /// names whose rules depend on it.
        /// </summary>
        public ApplicableAccountAuxiliaries ApplicableAuxFlags
        {
            get { return _applicableAuxFlags; }
            set
            {
                _applicableAuxFlags = value;
                RaisePropertyChanged(() => ApplicableAuxFlags);
            }
        }

        /// <summary>
        /// Like the other identifier setters below, this assigns and notifies every time, with no
        /// equality check and no dirty mark.
        /// </summary>
        public string ClaimsIdentifier
        {
            get { return _claimsIdentifier; }
            set
            {
                _claimsIdentifier = value;
                RaisePropertyChanged(() => ClaimsIdentifier);
            }
        }

        public string SeasonalIdentifier
        {
            get { return _seasonalIdentifier; }
            set
            {
                _seasonalIdentifier = value;
                RaisePropertyChanged(() => SeasonalIdentifier);
            }
        }

        public string NationalityIdentifier
        {
            get { return _nationalityIdentifier; }
            set
            {
                _nationalityIdentifier = value;
                RaisePropertyChanged(() => NationalityIdentifier);
            }
        }

        public string VesselManagementIdentifier
        {
            get { return _vesselManagementIdentifier; }
            set
            {
                _vesselManagementIdentifier = value;
                RaisePropertyChanged(() => VesselManagementIdentifier);
            }
        }

        /// <summary>
        /// Required only when AuxRank is true in ApplicableAuxFlags.
        /// </summary>
        public string CrewRankIdentifier
        {
            get { return _crewRankIdentifier; }
            set
            {
                _crewRankIdentifier = value;
                RaisePropertyChanged(() => CrewRankIdentifier);
            }
        }

        public string General1Identifier
        {
            get { return _general1Identifier; }
            set
            {
                _general1Identifier = value;
                RaisePropertyChanged(() => General1Identifier);
            }
        }

        /// <summary>
        /// Required only when AuxGeneral3 is true in ApplicableAuxFlags.
        /// </summary>
        public string General3Identifier
        {
            get { return _general3Identifier; }
            set
            {
                _general3Identifier = value;
                RaisePropertyChanged(() => General3Identifier);
            }
        }

        /// <summary>
        /// Stored on the view model; setting it does not change Entity.OrderTitle.
        /// </summary>
        public string OrderName
        {
            get { return _orderName; }
            set
            {
                _orderName = value;
                RaisePropertyChanged(() => OrderName);
            }
        }

        /// <summary>
        /// Null means no type has been chosen, and Cleanup resets it to null; setting it does not
        /// change the entity's OrderType.
        /// </summary>
        public PurchaseOrderType? SelectedOrderType
        {
            get { return _selectedOrderType; }
            set
            {
                _selectedOrderType = value;
                RaisePropertyChanged(() => SelectedOrderType);
            }
        }
    }
}
