/*
 * Wraps three entity types in view models derived from BaseEntityWrapper, each exposing the
 * wrapped Entity's fields as bindable properties. Every writable property follows one pattern:
 * reads pass through to Entity with null propagation, and writes reach Entity only when one is
 * present. A write marks the wrapper dirty only on a real change, but raises PropertyChanged on
 * any write that reaches a non-null Entity. The vessel responsibility wrapper also derives
 * read-only user and office names per role from the entity's detail list, and checks purchasing
 * dates against management dates through an alert and validation rules.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Binds a VesselResponsibleUser entity; its setters write straight into Entity, so the entity
    /// itself holds the edited values, and the role name properties below are computed on each read
    /// rather than stored.
    /// </summary>
    public class VesselResponsibleUserViewModel : BaseEntityWrapper<VesselResponsibleUser>
    {

        #region Properties

        public string AccountingCompanyId
        {
            get
            {
                return Entity?.AccountingCompanyId;
            }
            // When Entity is null the assignment is dropped silently and no notification is
            // raised, so writes made before an entity is present have no effect; the same holds
            // for every setter in this document.
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the two strings by value, so assigning the same text
                    // again leaves the dirty state untouched, while PropertyChanged below is still
                    // raised either way.
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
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
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string VesselManagementIdentifier
        {
            get
            {
                return Entity?.VesselManagementIdentifier;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselManagementIdentifier, value))
                    {
                        Entity.VesselManagementIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementIdentifier);
                }
            }
        }
        public DateTime? VesselManagementStartDate
        {
            get
            {
                return Entity?.VesselManagementStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    // For DateTime? the boxed comparison treats two nulls as equal and a null
                    // against a value as a change, so clearing a set date marks the wrapper dirty.
                    if (!Equals(Entity.VesselManagementStartDate, value))
                    {
                        Entity.VesselManagementStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementStartDate);
                }
            }
        }
        public DateTime? VesselManagementEndDate
        {
            get
            {
                return Entity?.VesselManagementEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselManagementEndDate, value))
                    {
                        Entity.VesselManagementEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementEndDate);
                }
            }
        }
        public DateTime? VesselManagementPurchaseStartDate
        {
            get
            {
                return Entity?.VesselManagementPurchaseStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselManagementPurchaseStartDate, value))
                    {
                        Entity.VesselManagementPurchaseStartDate = value;
                        AddConditionalIsDirty();
                        // Runs after Entity has been updated, so the check reads the new purchase
                        // start date through the getter; it runs only on a real change, and before
                        // this property's own PropertyChanged is raised.
                        OnVesselManagementPurchaseStartDateChanged();
                    }
                    RaisePropertyChanged(() => VesselManagementPurchaseStartDate);
                }
            }
        }

        /// <summary>
        /// Raised when vessel purchase start date changes and checks its value
        /// against vessel start date.
        /// </summary>
        private void OnVesselManagementPurchaseStartDateChanged()
        {
            // Alerts only when both dates are set and management start is strictly earlier than
            // purchase start; for example purchase start on day 10 with management start on day 1
            // gives the alert, while equal dates or a missing date give none.
            if (VesselManagementPurchaseStartDate != null && VesselManagementStartDate != null
                && VesselManagementStartDate < VesselManagementPurchaseStartDate)
            {
                // The alert only informs the user: the new value stays in Entity and the dirty
                // mark is kept. Changing VesselManagementStartDate later does not repeat this
                // check, because only the purchase start setter calls this method.
                VMService.DialogService.Alert("Purchasing start date should be less than management start date.");
            }
        }

        public DateTime? VesselManagementPurchaseEndDate
        {
            get
            {
                return Entity?.VesselManagementPurchaseEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselManagementPurchaseEndDate, value))
                    {
                        Entity.VesselManagementPurchaseEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementPurchaseEndDate);
                }
            }
        }

        public string Buyer
        {
            get
            {
                // Returns the UserName of the first detail whose type is Buyer, in list order;
                // null when Entity or the list is null, when the list is empty, or when no Buyer
                // entry exists. No code in this class raises PropertyChanged for these derived
                // names.
                return (Entity != null && Entity.UserResponsibilityDetails != null && Entity.UserResponsibilityDetails.Any()) ? (from x in Entity.UserResponsibilityDetails where (x.VesselResponsibilityType == VesselResponsibilityType.Buyer) select x.UserName).FirstOrDefault() : null;
            }
        }

        public string BuyerOfficeName
        {
            get
            {
                // Uses the same selection as Buyer, so with two Buyer entries both the name and
                // the office come from the first one.
                return (Entity != null && Entity.UserResponsibilityDetails != null && Entity.UserResponsibilityDetails.Any()) ? (from x in Entity.UserResponsibilityDetails where (x.VesselResponsibilityType == VesselResponsibilityType.Buyer) select x.OfficeName).FirstOrDefault() : null;
            }
        }

        public string Superintendent
        {
            get
            {
                // Same lookup as Buyer, filtered on the Superintendent responsibility type.
                return (Entity != null && Entity.UserResponsibilityDetails != null && Entity.UserResponsibilityDetails.Any()) ? (from x in Entity.UserResponsibilityDetails where (x.VesselResponsibilityType == VesselResponsibilityType.Superintendent) select x.UserName).FirstOrDefault() : null;
            }
        }

        public string SuperintendentOfficeName
        {
            get
            {
                return (Entity != null && Entity.UserResponsibilityDetails != null && Entity.UserResponsibilityDetails.Any()) ? (from x in Entity.UserResponsibilityDetails where (x.VesselResponsibilityType == VesselResponsibilityType.Superintendent) select x.OfficeName).FirstOrDefault() : null;
            }
        }

        public string FleetManager
        {
            get
            {
                // Same lookup as Buyer, filtered on the FleetManager responsibility type.
                return (Entity != null && Entity.UserResponsibilityDetails != null && Entity.UserResponsibilityDetails.Any()) ? (from x in Entity.UserResponsibilityDetails where (x.VesselResponsibilityType == VesselResponsibilityType.FleetManager) select x.UserName).FirstOrDefault() : null;
            }
        }

        public string FleetManagerOfficeName
        {
            get
            {
                return (Entity != null && Entity.UserResponsibilityDetails != null && Entity.UserResponsibilityDetails.Any()) ? (from x in Entity.UserResponsibilityDetails where (x.VesselResponsibilityType == VesselResponsibilityType.FleetManager) select x.OfficeName).FirstOrDefault() : null;
            }
        }

        public string TechnicalController
        {
            get
            {
                // Filters on the enumeration member Technical_Controller, spelled with an
                // underscore, unlike the property name.
                return (Entity != null && Entity.UserResponsibilityDetails != null && Entity.UserResponsibilityDetails.Any()) ? (from x in Entity.UserResponsibilityDetails where (x.VesselResponsibilityType == VesselResponsibilityType.Technical_Controller) select x.UserName).FirstOrDefault() : null;
            }
        }

        public string TechnicalControllerOfficeName
        {
            get
            {
                return (Entity != null && Entity.UserResponsibilityDetails != null && Entity.UserResponsibilityDetails.Any()) ? (from x in Entity.UserResponsibilityDetails where (x.VesselResponsibilityType == VesselResponsibilityType.Technical_Controller) select x.OfficeName).FirstOrDefault() : null;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Adds the validation rules.
        /// </summary>
        private void AddValidationRules()
        {
            // Each rule is keyed by the name GetPropertyName extracts from the lambda, tying it to
            // VesselManagementPurchaseStartDate; the lambda reads the current value each time it
            // is evaluated and returns a message for an error or null when valid.
            ValidationRules.Add(GetPropertyName(() => VesselManagementPurchaseStartDate), () =>
            {
                if (VesselManagementPurchaseStartDate == null)
                {
                    return "Purchasing start date is mandatory.";
                }
                return null;

            });
            // A single rule covers two conditions on the purchase end date and returns at most one
            // message per evaluation.
            ValidationRules.Add(GetPropertyName(() => VesselManagementPurchaseEndDate), () =>
            {
                // Checked first, so when both problems exist only this message is returned.
                // Example: management end on day 20 with purchase end on day 15 gives this
                // message; purchase end on day 20 or later, or either date missing, passes this
                // branch.
                if (VesselManagementEndDate != null && VesselManagementPurchaseEndDate != null
                    && VesselManagementEndDate > VesselManagementPurchaseEndDate)
                {
                    return "Purchasing end date should be greater than management end date.";
                }
                else if (VesselManagementPurchaseEndDate != null && VesselManagementPurchaseStartDate != null
                    && VesselManagementPurchaseEndDate < VesselManagementPurchaseStartDate)
                {
                    return "Purchasing end date should be greater than purchasing start date.";
                }
                return null;
            });
        }
        #endregion
    }
    /// <summary>
    /// Binds a BuyerVessel entity with the same pass-through setter pattern as above, with no
    /// derived properties or validation of its own.
    /// </summary>
    public class BuyerVesselViewModel : BaseEntityWrapper<Contracts.Custom.Purchasing.BuyerVessel>, IDragData
    {
        public Action RaiseCustomCommandChanges;
        #region Properties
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
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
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
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        private bool _isSelected;
        public string VesselResponsibilityId
        {
            get
            {
                return Entity?.VesselResponsibilityId;
            }
            set
            {
                if (Entity != null)
                {
                    // Identifier comparison is by string value, so rewriting the same identifier
                    // does not mark the wrapper dirty.
                    if (!Equals(Entity.VesselResponsibilityId, value))
                    {
                        Entity.VesselResponsibilityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselResponsibilityId);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Binds one order line's details with the same setter pattern; none of its properties are
    /// derived or validated here.
    /// </summary>
    public class OrderLineInfoDetailsViewModel : BaseEntityWrapper<DataServiceContracts.Custom.Purchasing.OrderLineInfoDetails>
    {
        /// <summary>
        /// Passes nothing to the base class, so whether any setter here takes effect depends on the
        /// Entity the base provides.
        /// </summary>
        public OrderLineInfoDetailsViewModel()
        {
        }

        /// <summary>
        /// Hands the entity and navigation context to the base constructor; this class does no
        /// further setup.
        /// </summary>
        public OrderLineInfoDetailsViewModel(DataServiceContracts.Custom.Purchasing.OrderLineInfoDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region Properties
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
                    if (!Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        public string AccId
        {
            get
            {
                return Entity?.AccId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        public string CoyId
        {
            get
            {
                return Entity?.CoyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string OrdOrderNo
        {
            get
            {
                return Entity?.OrdOrderNo;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdOrderNo, value))
                    {
                        Entity.OrdOrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdOrderNo);
                }
            }
        }

        public int RodLineNo
        {
            get
            {
                // Value-type properties fall back to 0 when Entity is null, so a read of 0 does
                // not tell a real zero from a missing entity.
                return Entity?.RodLineNo ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both ints and compares their values, so writing the same line
                    // number leaves the dirty state unchanged.
                    if (!Equals(Entity.RodLineNo, value))
                    {
                        Entity.RodLineNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RodLineNo);
                }
            }
        }

        public decimal UnitPrice
        {
            get
            {
                // Returns 0 rather than null when Entity is null, matching the non-nullable
                // property type.
                return Entity?.UnitPrice ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so replacing 1.0 with 1.00 counts as no
                    // change and does not mark the wrapper dirty, though PropertyChanged is still
                    // raised.
                    if (!Equals(Entity.UnitPrice, value))
                    {
                        Entity.UnitPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitPrice);
                }
            }
        }

        public decimal SubTotal
        {
            get
            {
                // The stored value is returned as is; nothing in this class recalculates the
                // subtotal from UnitPrice.
                return Entity?.SubTotal ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Setting SubTotal does not touch UnitPrice, and setting UnitPrice does not
                    // refresh SubTotal, so callers keep the two consistent themselves.
                    if (!Equals(Entity.SubTotal, value))
                    {
                        Entity.SubTotal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubTotal);
                }
            }
        }

        public string SupplierCurrency
        {
            get
            {
                return Entity?.SupplierCurrency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierCurrency, value))
                    {
                        Entity.SupplierCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierCurrency);
                }
            }
        }

        public EvraTo.Framework.Common.Model.Purchasing.VesparticularDetails Vesparticular
        {
            get
            {
                return Entity?.Vesparticular;
            }
            set
            {
                if (Entity != null)
                {
                    // For a reference type, Equals uses whatever equality the type defines, which
                    // for a class without an override is reference identity; assigning a different
                    // instance with the same content then counts as a change and marks the wrapper
                    // dirty.
                    if (!Equals(Entity.Vesparticular, value))
                    {
                        Entity.Vesparticular = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Vesparticular);
                }
            }
        }

        public DataServiceContracts.Custom.Purchasing.VesInventoryDetails VesInventory
        {
            get
            {
                return Entity?.VesInventory;
            }
            set
            {
                if (Entity != null)
                {
                    // Same identity-based comparison as Vesparticular applies here, depending on
                    // how VesInventoryDetails defines equality.
                    if (!Equals(Entity.VesInventory, value))
                    {
                        Entity.VesInventory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesInventory);
                }
            }
        }
        #endregion
    }
}
