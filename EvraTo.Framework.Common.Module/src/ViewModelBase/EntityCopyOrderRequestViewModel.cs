/*
 * Exposes the fields of a wrapped EntityCopyOrderRequest as bindable properties for a view. Apart
 * from one private field, the class keeps no state of its own; the values live in the entity held
 * by BaseEntityWrapper. Every property follows one pattern. The getter reads straight from Entity
 * and yields null or a default when no entity is wrapped. The setter writes through to the entity
 * only when the value differs, calls AddConditionalIsDirty on a real change, and raises a change
 * notification either way. The class declares no constructor, so it is built through the implicit
 * parameterless one and relies on the base for how Entity gets assigned.
 */
using System;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntityCopyOrderRequestViewModel : BaseEntityWrapper<EntityCopyOrderRequest>
    {
        private string _accountDescription;

        /// <summary>
        /// This setter shows the pattern every property below repeats. With no entity, a write is
        /// dropped silently and no notification is raised, so a view bound before an entity exists
        /// sees nothing happen.
        /// </summary>
        public string SopId
        {
            get => Entity?.SopId;
            set
            {
                if (Entity == null) return;
                // The comparison uses the static object.Equals, so two null strings count as
                // equal. Writing the same text again skips AddConditionalIsDirty but still reaches
                // the notification.
                if (!Equals(Entity.SopId, value))
                {
                    Entity.SopId = value;
                    AddConditionalIsDirty();
                }
                // The notification is raised even when the value was unchanged, so bound controls
                // refresh on every accepted assignment. Moving it inside the if block would stop
                // notifications on equal writes.
                RaisePropertyChanged(() => SopId);
            }
        }
        public string SourceAccountingCompanyId
        {
            get => Entity?.SourceAccountingCompanyId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.SourceAccountingCompanyId, value))
                {
                    Entity.SourceAccountingCompanyId = value;
                    AddConditionalIsDirty();
                }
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
        public string OrderType
        {
            get => Entity?.OrderType;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OrderType, value))
                {
                    Entity.OrderType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderType);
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
        /// <summary>
        /// Unlike the string properties, this getter cannot return null. With no entity it reports
        /// default(DateTime), midnight of year 1, and a view cannot tell that apart from a real
        /// date.
        /// </summary>
        public DateTime ExpectedDeliveryDate
        {
            get => Entity?.ExpectedDeliveryDate ?? default(DateTime);
            set
            {
                if (Entity == null) return;
                // The DateTime values are boxed and compared by ticks alone. A value that differs
                // only in its Kind therefore counts as equal and does not mark the request dirty.
                if (!Equals(Entity.ExpectedDeliveryDate, value))
                {
                    Entity.ExpectedDeliveryDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ExpectedDeliveryDate);
            }
        }
        public AuxiliaryDetail AuxiliaryDetail
        {
            get => Entity?.AuxiliaryDetail;
            set
            {
                if (Entity == null) return;
                // Equality here falls to AuxiliaryDetail's own Equals. Unless that type overrides
                // it, assigning a fresh object with the same contents counts as a change and marks
                // the request dirty.
                if (!Equals(Entity.AuxiliaryDetail, value))
                {
                    Entity.AuxiliaryDetail = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AuxiliaryDetail);
            }
        }
        public string CatalogueId
        {
            get => Entity?.CatalogueId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CatalogueId, value))
                {
                    Entity.CatalogueId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatalogueId);
            }
        }
    }
}
