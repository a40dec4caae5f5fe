/*
 * Presents a ClientAccumulatorMappingDetail for binding. Every property passes through to the
 * wrapped Entity and returns null, 0 or false when there is no entity. Setters ignore assignments
 * when no entity exists. Otherwise they write and call AddConditionalIsDirty only on a value
 * change, then raise PropertyChanged after each assignment. Constructors wrap a given entity or
 * make a new one.
 */
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ClientAccumulatorMappingDetailViewModel : BaseEntityWrapper<ClientAccumulatorMappingDetail>
    {
        #region PROPERTIES

        public string PcaId
        {
            get => Entity?.PcaId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PcaId, value))
                    {
                        Entity.PcaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PcaId);
                }
            }
        }

        public string PsnId
        {
            get => Entity?.PsnId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PsnId, value))
                    {
                        Entity.PsnId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PsnId);
                }
            }
        }

        public string CliId
        {
            get => Entity?.CliId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CliId, value))
                    {
                        Entity.CliId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CliId);
                }
            }
        }

        public bool IsCancelled
        {
            // A missing entity reads as not cancelled, the same as false.
            get => Entity?.IsCancelled ?? false;
            set
            {
                if (Entity != null)
                {
                    // Assigning the value already held changes nothing and marks nothing dirty,
                    // but a notification is still raised.
                    if (!Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }

        public string PSNName
        {
            get => Entity?.PSNName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PSNName, value))
                    {
                        Entity.PSNName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PSNName);
                }
            }
        }

        public int AttributeType
        {
            // A missing entity reads as 0, which cannot be told apart from a stored AttributeType
            // of 0.
            get => Entity?.AttributeType ?? 0;
            set
            {
                if (Entity != null)
                {
                    // Boxed ints compare by value, so assigning 3 over a stored 3 skips both the
                    // write and the dirty mark.
                    if (!Equals(Entity.AttributeType, value))
                    {
                        Entity.AttributeType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeType);
                }
            }
        }
        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Wraps an existing entity with dirty marking switched on.
        /// </summary>
        public ClientAccumulatorMappingDetailViewModel(ClientAccumulatorMappingDetail entity, INavigationContext context) : this(entity, context, true) { }

        public ClientAccumulatorMappingDetailViewModel(ClientAccumulatorMappingDetail entity, INavigationContext context, bool isStartMarkingDirty) :
            base(entity, context, false, isStartMarkingDirty, true) { }

        public ClientAccumulatorMappingDetailViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Creates a new ClientAccumulatorMappingDetail so the setters have a target; the third
        /// base argument is true here, unlike the entity-taking constructor.
        /// </summary>
        public ClientAccumulatorMappingDetailViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new ClientAccumulatorMappingDetail(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Supplies nothing to the base; if no entity ends up wrapped, every setter is ignored.
        /// </summary>
        public ClientAccumulatorMappingDetailViewModel() { }

        #endregion
    }
}
