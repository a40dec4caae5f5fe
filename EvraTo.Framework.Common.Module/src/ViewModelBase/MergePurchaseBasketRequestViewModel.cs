/*
 * Wraps a MergePurchaseBasketRequest entity for binding. VesselId and ComponentId read through to
 * the entity and mark the wrapper dirty on a real change. SelectedComponentIds lives only on the
 * view model and is never written to the entity by this class.
 */
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Marketplace;
using EvraTo.Contracts.Custom.PlannedMaintenance;



using EvraTo.DataServices.Shared.Contracts.Belvito;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds the vessel and component for a basket merge request. Both properties read null with no
    /// entity, and their setters do nothing then.
    /// </summary>
    public class MergePurchaseBasketRequestViewModel : BaseEntityWrapper<MergePurchaseBasketRequest>
    {
        /// <summary>
        /// Leaves Entity unset, so VesselId and ComponentId read null and ignore sets.
        /// </summary>
        public MergePurchaseBasketRequestViewModel()
        {
        }

        /// <summary>
        /// Wraps a new request entity and passes true as the third base argument, the same value
        /// BelvitoSupplierDetailViewModel passes when it creates its own entity.
        /// </summary>
        public MergePurchaseBasketRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new MergePurchaseBasketRequest(), context, true)
        {
        }

        public string VesselId
        {
            get
            {
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    // Dirty only on a real change, but PropertyChanged is raised on every set.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string ComponentId
        {
            get
            {
                return Entity == null ? null : Entity.ComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        /// <summary>
        /// Holds the selected component ids on the view model only, not on the request entity.
        /// </summary>
        private System.Collections.Generic.List<string> _selectedComponentIds;

        public System.Collections.Generic.List<string> SelectedComponentIds
        {
            get { return _selectedComponentIds; }
            // Only assigning a new list goes through Set; adding to or removing from the same List
            // raises no notification from this property.
            set { Set(() => SelectedComponentIds, ref _selectedComponentIds, value); }
        }
    }
}
