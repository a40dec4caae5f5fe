/*
 * Wraps a BkAccReq entity and exposes its single BankAccNo field as a bindable property. Reads
 * fall back to null when no entity is held. Writes update the entity, call AddConditionalIsDirty
 * only for a changed value, and notify on each write while an entity exists. The constructors
 * default isStartMarkingDirty to true.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    using System; 
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel; 
    using EvraTo.Framework.Common.Model.Finance;


    public partial class BkAccReqViewModel : BaseEntityWrapper<BkAccReq>
    {
        public string BankAccNo
        {
            get
            {
                return Entity != null ? Entity.BankAccNo : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankAccNo, value))
                    {
                        Entity.BankAccNo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankAccNo);
                }
            }
        }

        public BkAccReqViewModel(BkAccReq entity, INavigationContext context) : this(entity, context, true)
        {
        }
        public BkAccReqViewModel(BkAccReq entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            
        }
         
        public BkAccReqViewModel(INavigationContext context) : this(context, true)
        {
            
        }
        /// <summary>
        /// Creates the request entity here and passes true as the base's third argument, where the
        /// caller-supplied overloads pass false.
        /// </summary>
        public BkAccReqViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new BkAccReq(), context, true, isStartMarkingDirty)
        {
          
        }

        public BkAccReqViewModel()
        { }
    }
}
