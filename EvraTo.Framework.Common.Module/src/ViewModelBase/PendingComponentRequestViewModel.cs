/*
 * Wraps a PendingComponentRequest so its vessel id and the pending and history flags can be bound
 * and edited. Reads go straight to the entity and default to null or false when none is held.
 * Writes change the entity and call AddConditionalIsDirty only when the value differs, then raise
 * a notification. Constructors wrap either a supplied entity or a new one.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PendingComponentRequestViewModel : BaseEntityWrapper<PendingComponentRequest>
    {

        #region Public Properties
public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }public bool IsPendingRequest
        {
            get
            {
                // Returns false, not an error, when no entity is held, and a binding cannot tell
                // this apart from a stored false.
                return Entity != null ? Entity.IsPendingRequest : default;
            }
            set
            {
                if (Entity != null)
                {
                    // The two flags have independent setters; nothing here stops them from being
                    // both true or both false.
                    if (!Equals(Entity.IsPendingRequest, value))
                    {
                        Entity.IsPendingRequest = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPendingRequest);
                }
            }
        }public bool IsHistoryRequest
        {
            get
            {
                return Entity != null ? Entity.IsHistoryRequest : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsHistoryRequest, value))
                    {
                        Entity.IsHistoryRequest = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHistoryRequest);
                }
            }
        }
        #endregion

        #region Constructors
public PendingComponentRequestViewModel(PendingComponentRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public PendingComponentRequestViewModel(PendingComponentRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public PendingComponentRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Passes true as the base's third argument together with the entity created here, while
        /// the entity-taking overload passes false.
        /// </summary>
        public PendingComponentRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PendingComponentRequest(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Creates no entity, so if the base leaves Entity null the getters return defaults and the
        /// setters are ignored.
        /// </summary>
        public PendingComponentRequestViewModel()
        {
        }

        #endregion
    }
}
