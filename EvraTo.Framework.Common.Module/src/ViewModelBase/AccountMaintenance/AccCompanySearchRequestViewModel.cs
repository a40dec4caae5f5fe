/*
 * Exposes the fields of an AccCompanySearchRequest entity as bindable properties. Each property
 * reads through to the Entity held by BaseEntityWrapper and writes back to it. A write calls
 * AddConditionalIsDirty only when the new value differs, and raises a change notification on every
 * write while an entity is present. When Entity is null, getters fall back to null or false and
 * setters discard the value. Constructors either wrap a caller's entity or create a new one, and
 * all but the parameterless one pass isStartMarkingDirty through to the base.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    using System; 
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel; 
    using EvraTo.Framework.Common.Model.Finance;


    public class AccCompanySearchRequestViewModel : BaseEntityWrapper<AccCompanySearchRequest>
    {
        /// <summary>
        /// The dirty check and the notification both sit inside the null guard. The comparison is
        /// case-sensitive string equality, so "ab" replacing "AB" counts as a change, and so does
        /// the empty string replacing null.
        /// </summary>
        public string AccCmpId
        {
            get
            {
                return Entity != null ? Entity.AccCmpId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccCmpId, value))
                    {
                        Entity.AccCmpId = value;
                        this.AddConditionalIsDirty();
                    }
                    // This is raised even when the value was unchanged, so listeners hear about
                    // every assignment made to a non-null entity.
                    RaisePropertyChanged(() => AccCmpId);
                }
            }
        }
        public string VessName
        {
            get
            {
                return Entity != null ? Entity.VessName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VessName, value))
                    {
                        Entity.VessName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VessName);
                }
            }
        }
        public string AccCmpName
        {
            get
            {
                return Entity != null ? Entity.AccCmpName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccCmpName, value))
                    {
                        Entity.AccCmpName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccCmpName);
                }
            }
        }
        public bool IsQuckSer
        {
            get
            {
                return Entity != null ? Entity.IsQuckSer : false;
            }
            set
            {
                if (Entity != null)
                {
                    // Both operands box to bool, so object.Equals compares values: setting true
                    // over true skips the dirty call but still raises the notification below.
                    if (!object.Equals(Entity.IsQuckSer, value))
                    {
                        Entity.IsQuckSer = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsQuckSer);
                }
            }
        }
        public bool FetInActvCoy
        {
            get
            {
                return Entity != null ? Entity.FetInActvCoy : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FetInActvCoy, value))
                    {
                        Entity.FetInActvCoy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FetInActvCoy);
                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true. The chained overload passes false as the base's
        /// third argument because the entity comes from the caller.
        /// </summary>
        public AccCompanySearchRequestViewModel(AccCompanySearchRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }
        public AccCompanySearchRequestViewModel(AccCompanySearchRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            
        }
         
        public AccCompanySearchRequestViewModel(INavigationContext context) : this(context, true)
        {
            
        }
        /// <summary>
        /// Differs from the entity-taking overload in two ways: it builds a new
        /// AccCompanySearchRequest itself, and it passes true rather than false as the base's third
        /// argument.
        /// </summary>
        public AccCompanySearchRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new AccCompanySearchRequest(), context, true, isStartMarkingDirty)
        {
          
        }

        public AccCompanySearchRequestViewModel()
        { }
    }
}
