namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    using System; 
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel; 
    using EvraTo.Framework.Common.Model.Finance;


    /// <summary>
    /// Wrapper for a bank account request over a date range: an account number plus optional start
    /// and end dates. A missing entity reads as null for all three.
    /// </summary>
    public class BkAccReqViewModel : BaseEntityWrapper<BkAccReq>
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
        public DateTime? StartDate
        {
            get
            {
                return Entity != null ? Entity.StartDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind. The same clock time
                    // re-entered as Local over a stored Utc value is therefore no change.
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        public DateTime? EndDate
        {
            get
            {
                return Entity != null ? Entity.EndDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// The two-argument overloads default isStartMarkingDirty to true.
        /// </summary>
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
        /// Supplies a new BkAccReq rather than taking one from the caller.
        /// </summary>
        public BkAccReqViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new BkAccReq(), context, true, isStartMarkingDirty)
        {
          
        }

        public BkAccReqViewModel()
        { }
    }
}
