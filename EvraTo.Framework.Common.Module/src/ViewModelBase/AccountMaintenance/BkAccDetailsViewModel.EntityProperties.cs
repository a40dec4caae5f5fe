/*
 * Wraps a BkAccDetails entity so that its seven string fields can be bound as view-model
 * properties. Every property follows the same pass-through pattern, in two parts. The getter
 * returns the entity's value, or null when no entity is held. The setter acts only while an entity
 * exists: it copies a differing value into the entity, calls AddConditionalIsDirty, and then
 * raises a change notification whether or not the value differed. The class is partial, and this
 * part holds the field properties and the constructors.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    using System; 
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel; 
    using EvraTo.Framework.Common.Model.Finance;


    public partial class BkAccDetailsViewModel : BaseEntityWrapper<BkAccDetails>
    {
        /// <summary>
        /// String comparison is by value and case-sensitive. Assigning the same "12345678" again
        /// skips the dirty call, while "gb" replacing "GB" triggers it.
        /// </summary>
        public string BankAccNo
        {
            get
            {
                return Entity != null ? Entity.BankAccNo : null;
            }
            set
            {
                // With no entity, the assignment is dropped and no notification fires, so a later
                // read still returns null.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankAccNo, value))
                    {
                        Entity.BankAccNo = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notification comes after the entity is updated, so handlers that read
                    // BankAccNo in response see the new value.
                    RaisePropertyChanged(() => BankAccNo);
                }
            }
        }
        public string BankName
        {
            get
            {
                return Entity != null ? Entity.BankName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankName, value))
                    {
                        Entity.BankName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankName);
                }
            }
        }
        public string Currency
        {
            get
            {
                return Entity != null ? Entity.Currency : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }
        public string BenificiaryName
        {
            get
            {
                return Entity != null ? Entity.BenificiaryName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BenificiaryName, value))
                    {
                        Entity.BenificiaryName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BenificiaryName);
                }
            }
        }
        public string SortCode
        {
            get
            {
                return Entity != null ? Entity.SortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SortCode, value))
                    {
                        Entity.SortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortCode);
                }
            }
        }
        public string AccType
        {
            get
            {
                return Entity != null ? Entity.AccType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccType, value))
                    {
                        Entity.AccType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccType);
                }
            }
        }
        public string AccId
        {
            get
            {
                return Entity != null ? Entity.AccId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty set to true. For a
        /// caller-supplied entity the base receives false as its third argument.
        /// </summary>
        public BkAccDetailsViewModel(BkAccDetails entity, INavigationContext context) : this(entity, context, true)
        {
        }
        public BkAccDetailsViewModel(BkAccDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            
        }
         
        public BkAccDetailsViewModel(INavigationContext context) : this(context, true)
        {
            
        }
        /// <summary>
        /// Supplies a newly constructed BkAccDetails instead of a caller's entity, and passes true
        /// rather than false as the base's third argument.
        /// </summary>
        public BkAccDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new BkAccDetails(), context, true, isStartMarkingDirty)
        {
          
        }

        /// <summary>
        /// No base constructor is named, so the base's parameterless constructor runs implicitly.
        /// If Entity is left null, every getter returns null and every setter does nothing.
        /// </summary>
        public BkAccDetailsViewModel()
        { }
    }
}
