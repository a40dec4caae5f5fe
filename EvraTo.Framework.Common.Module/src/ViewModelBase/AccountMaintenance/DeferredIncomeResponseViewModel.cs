/*
 * Wraps a DefferedMappedAccount entity and exposes four of its string fields as view-model
 * properties. Getters return null when no entity is held. Setters write a differing value into the
 * entity and call AddConditionalIsDirty, and they do nothing when Entity is null. None of the
 * setters in this class calls RaisePropertyChanged.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    using System; 
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel; 
    using EvraTo.Framework.Common.Model;


    public class DeferredIncomeResponseViewModel : BaseEntityWrapper<DefferedMappedAccount>
    {
        /// <summary>
        /// Only the write and the dirty call depend on the comparison. An equal value, such as "A1"
        /// assigned over "A1", skips both.
        /// </summary>
        public string DcgId
        {
            get
            {
                return Entity != null ? Entity.DcgId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DcgId, value))
                    {
                        Entity.DcgId = value;
                        this.AddConditionalIsDirty();
                    }
                    
                }
            }
        }
        public string AccountCodeDescription
        {
            get
            {
                return Entity != null ? Entity.AccountCodeDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCodeDescription, value))
                    {
                        Entity.AccountCodeDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    
                }
            }
        }
        public string DigDescription
        {
            get
            {
                return Entity != null ? Entity.DigDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DigDescription, value))
                    {
                        Entity.DigDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    
                }
            }
        }
        public string AccountCode
        {
            get
            {
                return Entity != null ? Entity.AccountCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Case differences count as changes, because string equality here is ordinal:
                    // "acc" replacing "ACC" is written and calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        this.AddConditionalIsDirty();
                    }
                    
                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true. The chained overload passes false as the base's
        /// third argument for this caller-supplied entity.
        /// </summary>
        public DeferredIncomeResponseViewModel(DefferedMappedAccount entity, INavigationContext context) : this(entity, context, true)
        {
        }
        public DeferredIncomeResponseViewModel(DefferedMappedAccount entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            
        }
         
        public DeferredIncomeResponseViewModel(INavigationContext context) : this(context, true)
        {
            
        }
        /// <summary>
        /// Builds a new DefferedMappedAccount and passes true as the base's third argument, unlike
        /// the overloads that receive an entity.
        /// </summary>
        public DeferredIncomeResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DefferedMappedAccount(), context, true, isStartMarkingDirty)
        {
          
        }

        /// <summary>
        /// Runs the base's parameterless constructor implicitly. If Entity stays null, the null
        /// guards make reads return null and writes do nothing.
        /// </summary>
        public DeferredIncomeResponseViewModel()
        { }
    }
}
