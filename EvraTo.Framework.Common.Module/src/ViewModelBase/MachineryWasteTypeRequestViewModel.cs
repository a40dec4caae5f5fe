/*
 * Lets a view edit the discharge method, discharge type and IsOws flag of a
 * MachineryWasteTypeRequest through properties that forward to the wrapped Entity. Reads fall back
 * to the type's default value when there is no entity, so each enum property yields its zero value
 * and IsOws yields false. Writes follow a fixed order: drop the write without an entity, update
 * and call AddConditionalIsDirty only on a real change, then notify.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MachineryWasteTypeRequestViewModel : BaseEntityWrapper<MachineryWasteTypeRequest>
    {
        public DischargeMethod DischargeMethod
        {
            get { return Entity != null ? Entity.DischargeMethod : default; }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed before comparison, and boxed enums compare by value, so
                    // assigning the current DischargeMethod again does not mark the wrapper dirty.
                    if (!object.Equals(Entity.DischargeMethod, value))
                    {
                        Entity.DischargeMethod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeMethod);
                }
            }
        }
        public DischargeType DischargeType
        {
            get { return Entity != null ? Entity.DischargeType : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeType, value))
                    {
                        Entity.DischargeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeType);
                }
            }
        }
        public bool IsOws
        {
            // Returns false when Entity is null, which a binding cannot tell apart from an entity
            // whose IsOws is false.
            get { return Entity != null ? Entity.IsOws : default; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOws, value))
                    {
                        Entity.IsOws = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOws);
                }
            }
        }
        
        #region Constructors

        public MachineryWasteTypeRequestViewModel(MachineryWasteTypeRequest entity, INavigationContext context)
            : this(entity, context, true) { }

        public MachineryWasteTypeRequestViewModel(MachineryWasteTypeRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public MachineryWasteTypeRequestViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// Creates a new MachineryWasteTypeRequest for the base and passes true as the third
        /// argument, where the wrap-existing constructor passes false.
        /// </summary>
        public MachineryWasteTypeRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MachineryWasteTypeRequest(), context, true, isStartMarkingDirty, true) { }

        public MachineryWasteTypeRequestViewModel()
        {

        }

        #endregion
    }
}
