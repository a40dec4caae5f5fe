/*
 * Exposes the user menu filter and name held by a PcInventoryRequest as bindable properties that
 * read through to the wrapped entity and return defaults when none is held. Setters store the
 * value and call AddConditionalIsDirty only when it differs, and notify whenever an entity exists.
 * Constructors wrap either a given entity or a newly created one.
 */
using EvraTo.Contracts.Custom.PcInventory;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PcInventoryRequestViewModel : BaseEntityWrapper<PcInventoryRequest>
    {

        #region Public Properties
public UserMenuItem UserMenuFilter
        {
            get
            {
                return Entity != null ? Entity.UserMenuFilter : default;
            }
            set
            {
                if (Entity != null)
                {
                    // For UserMenuFilter, Equals uses the type's own equality; if that type does
                    // not override it, two distinct instances with equal contents still count as a
                    // change.
                    if (!Equals(Entity.UserMenuFilter, value))
                    {
                        Entity.UserMenuFilter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserMenuFilter);
                }
            }
        }public string PciName
        {
            get
            {
                return Entity != null ? Entity.PciName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PciName, value))
                    {
                        Entity.PciName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PciName);
                }
            }
        }
        #endregion

        #region Constructors
/// <summary>
/// Starts marking dirty by forwarding true for isStartMarkingDirty.
/// </summary>
public PcInventoryRequestViewModel(PcInventoryRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public PcInventoryRequestViewModel(PcInventoryRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public PcInventoryRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh PcInventoryRequest, so the wrapper holds an entity and the setters take
        /// effect.
        /// </summary>
        public PcInventoryRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PcInventoryRequest(), context, true, isStartMarkingDirty)
        {
        }

        public PcInventoryRequestViewModel()
        {
        }

        #endregion
    }
}
