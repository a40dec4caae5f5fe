/*
 * Wraps a CopyOrderRequest entity in a view model that exposes each of its fields as a bindable
 * property. Every getter reads straight through to the wrapped Entity and falls back to null or
 * the type's default when no entity is set. Every setter does nothing without an entity. Otherwise
 * it writes the value and calls AddConditionalIsDirty only when the value differs, then calls
 * RaisePropertyChanged for that property whether or not it changed. The entity holds all the
 * state; the wrapper keeps no copies of its own.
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
    /// The entity comes from BaseEntityWrapper, and every property here follows the same guard,
    /// compare, write, notify sequence, so a new field should copy that sequence exactly.
    /// </summary>
    public class CopyOrderRequestViewModel : BaseEntityWrapper<CopyOrderRequest>
    {
        public string SourceAccountingCompanyId
        {
            get => Entity?.SourceAccountingCompanyId;
            set
            {
                // With no entity, the setter returns before notifying, so an assignment is dropped
                // silently and no change notification fires.
                if (Entity == null) return;
                // The static Equals(object, object) compares strings by value and treats null
                // equal to null, so assigning the same text again does not call
                // AddConditionalIsDirty.
                if (!Equals(Entity.SourceAccountingCompanyId, value))
                {
                    Entity.SourceAccountingCompanyId = value;
                    AddConditionalIsDirty();
                }
                // This runs even when the value is unchanged, so bindings still get a notification
                // for an assignment that did not modify the entity.
                RaisePropertyChanged(() => SourceAccountingCompanyId);
            }
        }

        public string SourceOrderNumber
        {
            get => Entity?.SourceOrderNumber;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.SourceOrderNumber, value))
                {
                    Entity.SourceOrderNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SourceOrderNumber);
            }
        }

        public string DestinationAccountingCompanyId
        {
            get => Entity?.DestinationAccountingCompanyId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DestinationAccountingCompanyId, value))
                {
                    Entity.DestinationAccountingCompanyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DestinationAccountingCompanyId);
            }
        }

        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string AccountId
        {
            get => Entity?.AccountId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AccountId, value))
                {
                    Entity.AccountId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountId);
            }
        }

        public string OrderNotes
        {
            get => Entity?.OrderNotes;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OrderNotes, value))
                {
                    Entity.OrderNotes = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderNotes);
            }
        }

        public string OrderName
        {
            get => Entity?.OrderName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OrderName, value))
                {
                    Entity.OrderName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderName);
            }
        }

        public PurchaseOrderType OrderType
        {
            // With no entity, the getter returns the enum value whose underlying number is zero,
            // not a missing-value marker.
            get => Entity?.OrderType ?? default;
            set
            {
                if (Entity == null) return;
                // The enum values are boxed and compared by their underlying value, so
                // re-selecting the current type does not call AddConditionalIsDirty.
                if (!Equals(Entity.OrderType, value))
                {
                    Entity.OrderType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderType);
            }
        }

        public AuxiliaryDetail Auxiliaries
        {
            get => Entity?.Auxiliaries;
            set
            {
                if (Entity == null) return;
                // The comparison uses whatever equality AuxiliaryDetail defines, and that is
                // reference equality unless the type overrides Equals. Under reference equality,
                // an equal-looking but separate instance counts as a change.
                if (!Equals(Entity.Auxiliaries, value))
                {
                    Entity.Auxiliaries = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Auxiliaries);
            }
        }

        public string ProjectId
        {
            get => Entity?.ProjectId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ProjectId, value))
                {
                    Entity.ProjectId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ProjectId);
            }
        }

        public DateTime ExpectedDeliveryDate
        {
            // With no entity, this returns DateTime.MinValue, which callers cannot tell apart from
            // a genuinely stored minimum date.
            get => Entity?.ExpectedDeliveryDate ?? default;
            set
            {
                if (Entity == null) return;
                // The boxed DateTime values are compared by their ticks and kind, so a date that
                // differs only in Kind counts as a change.
                if (!Equals(Entity.ExpectedDeliveryDate, value))
                {
                    Entity.ExpectedDeliveryDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ExpectedDeliveryDate);
            }
        }

        public string SparePartTypeId
        {
            get => Entity?.SparePartTypeId;
            set
            {
                if (Entity==null) return;
                if (!Equals(Entity.SparePartTypeId,value))
                {
                    Entity.SparePartTypeId= value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(()=>SparePartTypeId);
            }
        }

        public bool IsApplicableForDryDock
        {
            // With no entity, the flag reads as false, the same as an entity whose flag is
            // explicitly false.
            get => Entity?.IsApplicableForDryDock ?? default;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsApplicableForDryDock, value))
                {
                    Entity.IsApplicableForDryDock = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsApplicableForDryDock);
            }
        }

        public string XmlOrderDetail
        {
            get => Entity?.XmlOrderDetail;
            set
            {
                if (Entity == null) return;
                // The whole string is compared by value, so any single-character change to the
                // stored text calls AddConditionalIsDirty.
                if (!Equals(Entity.XmlOrderDetail, value))
                {
                    Entity.XmlOrderDetail = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => XmlOrderDetail);
            }
        }
    }
}
