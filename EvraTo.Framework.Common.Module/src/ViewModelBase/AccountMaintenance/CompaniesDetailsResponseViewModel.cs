/*
 * Wraps a CompanyDetailForVatReport entity and exposes its two list fields, AccountDetails and
 * CoyAndCurrDet, as bindable properties. Reads yield null when no entity is held. A write replaces
 * the whole list on the entity and calls AddConditionalIsDirty when a different list instance
 * arrives. Listeners are notified on each write while an entity exists. Constructors either wrap a
 * given entity or build a new one.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel; 
    using System; 
    using System.Collections.Generic; 
    using System.Linq;
    using EvraTo.DataServices.Shared.Contracts.Common;


    public class CompaniesDetailsResponseViewModel : BaseEntityWrapper<CompanyDetailForVatReport>
    {
        public List<Lookup> AccountDetails
        {
            get
            {
                return Entity != null ? Entity.AccountDetails : default(List<Lookup>);
            }
            set
            {
                if (Entity != null)
                {
                    // List<T> does not override Equals, so this is a reference test. Assigning a
                    // new list with identical items marks the wrapper dirty. Adding items to the
                    // current list and assigning it back skips the dirty call but still notifies.
                    if (!object.Equals(Entity.AccountDetails, value))
                    {
                        Entity.AccountDetails = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountDetails);
                }
            }
        }
        public List<CoyDetailForVatReport> CoyAndCurrDet
        {
            get
            {
                return Entity != null ? Entity.CoyAndCurrDet : default(List<CoyDetailForVatReport>);
            }
            set
            {
                if (Entity != null)
                {
                    // The same reference comparison applies here, so changes made inside the
                    // existing CoyAndCurrDet list never reach AddConditionalIsDirty through this
                    // setter.
                    if (!object.Equals(Entity.CoyAndCurrDet, value))
                    {
                        Entity.CoyAndCurrDet = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyAndCurrDet);
                }
            }
        }

        public CompaniesDetailsResponseViewModel(CompanyDetailForVatReport entity, INavigationContext context) : this(entity, context, true)
        {
        }
        public CompaniesDetailsResponseViewModel(CompanyDetailForVatReport entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            
        }
         
        public CompaniesDetailsResponseViewModel(INavigationContext context) : this(context, true)
        {
            
        }
        public CompaniesDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CompanyDetailForVatReport(), context, true, isStartMarkingDirty)
        {
          
        }

        public CompaniesDetailsResponseViewModel()
        { }
    }
}
