/*
 * Exposes a PortCrewChangeCostDetail entity's three port text fields and its decimal cost as
 * bindable properties. Reads and writes are forwarded to the entity, and AddConditionalIsDirty is
 * called only when a write changes the stored value.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PortCrewChangeCostDetailViewModel : BaseEntityWrapper<PortCrewChangeCostDetail>
    {
        #region Properties

        public string PortExtensionID
        {
            get
            {
                return Entity == null ? null : Entity.PortExtensionID;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortExtensionID, value))
                    {
                        Entity.PortExtensionID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortExtensionID);
                }
            }
        }
        public string PortID
        {
            get
            {
                return Entity == null ? null : Entity.PortID;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortID, value))
                    {
                        Entity.PortID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortID);
                }
            }
        }
        public string PortName
        {
            get
            {
                return Entity == null ? null : Entity.PortName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }
        public decimal PortCrewChangeCost
        {
            get
            {
                // Without an entity the cost reads as zero, which looks the same as an entity
                // whose cost is zero.
                return Entity == null ? decimal.Zero : Entity.PortCrewChangeCost;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value, so writing 1.00 over a stored 1.0
                    // counts as no change. The entity keeps 1.0 and the dirty call is skipped.
                    if (!Equals(Entity.PortCrewChangeCost, value))
                    {
                        Entity.PortCrewChangeCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortCrewChangeCost);
                }
            }
        }
        #endregion

        /// <summary>
        /// Passes false in the third position, where the recruitment-memo wrapper passes true only
        /// for an entity it has just created. Passes true in the fourth position, the slot that
        /// wrapper fills from isStartMarkingDirty.
        /// </summary>
        public PortCrewChangeCostDetailViewModel(PortCrewChangeCostDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Supplies no entity, so until one is present the getters return null or zero and the
        /// setters change nothing.
        /// </summary>
        public PortCrewChangeCostDetailViewModel()
        {
        }
    }
}
