/*
 * Wraps a VesBudgetOrderDetail entity as a bindable view model exposing four string fields that
 * read from and write through to the entity. Writes are ignored when no entity is held. Otherwise
 * a differing value is stored and marked with AddConditionalIsDirty, and a change notification is
 * raised either way. None of the constructors runs any setup step after the base call.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class VesBudgetOrderDetailViewModel : BaseEntityWrapper<VesBudgetOrderDetail>
    {
        /// <summary>
        /// Each property uses the same pattern. A null Entity makes the getter return null and the
        /// setter a no-op. Equals compares the old and new strings, so assigning the same CoyId
        /// twice adds no dirty mark but still raises the notification.
        /// </summary>
        public string CoyId
        {
            get { return Entity?.CoyId; }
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
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        public string OrderTitle
        {
            get { return Entity?.OrderTitle; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }
        public string OrdCurId
        {
            get { return Entity?.OrdCurId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrdCurId, value))
                    {
                        Entity.OrdCurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdCurId);
                }
            }
        }

        public VesBudgetOrderDetailViewModel(VesBudgetOrderDetail entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// A supplied entity goes to the base with false as the third argument, while the overload
        /// that builds a new entity passes true; both enable validation on property change.
        /// </summary>
        public VesBudgetOrderDetailViewModel(VesBudgetOrderDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, validateOnPropertyChanged: true)
        { }

        public VesBudgetOrderDetailViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Builds a fresh VesBudgetOrderDetail so the property setters have an entity to write into
        /// from the start.
        /// </summary>
        public VesBudgetOrderDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesBudgetOrderDetail(), context, true, isStartMarkingDirty, validateOnPropertyChanged: true) { }

        /// <summary>
        /// Passes nothing to the base wrapper, so the properties rely on whatever Entity the base's
        /// parameterless constructor leaves in place.
        /// </summary>
        public VesBudgetOrderDetailViewModel()
        { }
    }
}
