/*
 * Exposes the fields of a work-and-rest transaction comment entity as bindable string properties.
 * Every property follows one pattern: the getter reads from Entity and returns null when none is
 * wrapped. The setter writes into Entity, calls AddConditionalIsDirty only when object.Equals
 * reports a difference, then raises PropertyChanged through an expression naming the property. The
 * constructor chain lets a caller wrap an existing comment or have a new empty one created, with
 * isStartMarkingDirty defaulting to true in both cases.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class TransactionCommentsViewModel : BaseEntityWrapper<TransactionComments>
    {

        #region properties
        /// <summary>
        /// With no Entity wrapped, assignments here are silently dropped and no notification is
        /// raised, so a view bound before the entity exists shows null and its edits go nowhere.
        /// </summary>
        public string WrcId
        {
            get
            {
                return Entity?.WrcId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WrcId, value))
                    {
                        Entity.WrcId = value;
                        // Dirty marking is gated by the equality check: assigning "A" over "A"
                        // skips this call, while "A" over null or null over "A" reaches it.
                        AddConditionalIsDirty();
                    }
                    // This is raised outside the equality check, so a notification fires on every
                    // assignment to a wrapped entity, changed or not.
                    RaisePropertyChanged(() => WrcId);
                }
            }
        }

        public string WktId
        {
            get
            {
                return Entity?.WktId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WktId, value))
                    {
                        Entity.WktId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WktId);
                }
            }
        }

        public string RnkId
        {
            get
            {
                return Entity?.RnkId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        public string TransactionComment
        {
            get
            {
                return Entity?.TransactionComment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionComment, value))
                    {
                        Entity.TransactionComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionComment);
                }
            }
        }

        /// <summary>
        /// UserName and RankShortCode are plain strings on the entity and are edited and tracked
        /// the same way as the id properties; nothing here keeps them in step with RnkId.
        /// </summary>
        public string UserName
        {
            get
            {
                return Entity?.UserName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserName);
                }
            }
        }


        public string RankShortCode
        {
            get
            {
                return Entity?.RankShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string WrkId
        {
            get
            {
                return Entity?.WrkId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WrkId, value))
                    {
                        Entity.WrkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WrkId);
                }
            }
        }

        /// <summary>
        /// VesId and RgmId follow the same write-through pattern. Any checking of an id must happen
        /// before assignment, since the setter stores whatever string it is given.
        /// </summary>
        public string VesId
        {
            get
            {
                return Entity?.VesId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string RgmId
        {
            get
            {
                return Entity?.RgmId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RgmId, value))
                    {
                        Entity.RgmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RgmId);
                }
            }
        }
        #endregion

        #region constructor
        /// <summary>
        /// The existing-entity constructors forward false as the base's third argument, while the
        /// context-only ones forward true together with a freshly constructed TransactionComments.
        /// </summary>
        public TransactionCommentsViewModel(
            TransactionComments entity,
            INavigationContext context) : this(
            entity,
            context,
            true)
        {
        }

        /// <summary>
        /// isStartMarkingDirty is passed through unchanged; only the two-argument overload fixes it
        /// to true.
        /// </summary>
        public TransactionCommentsViewModel(
            TransactionComments entity,
            INavigationContext context,
            bool isStartMarkingDirty) : base(
                entity,
                context,
                false,
                isStartMarkingDirty)
        {
        }
        
        public TransactionCommentsViewModel(
            INavigationContext context) : this(
                context,
                true)
        {
        }

        /// <summary>
        /// Hands the base a freshly created TransactionComments rather than one supplied by the
        /// caller.
        /// </summary>
        public TransactionCommentsViewModel(
            INavigationContext context,
            bool isStartMarkingDirty) : base(new TransactionComments(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// The parameterless form calls the base without an entity or a context.
        /// </summary>
        public TransactionCommentsViewModel() : base()
        {
        }
        #endregion constructor
    }
}
