/*
 * Wraps a CrewServiceTypeResponse so its description, id and two flags can be bound. Each property
 * reads straight from the attached entity, and a write reaches the entity only when one is
 * attached. A changed value is stored and AddConditionalIsDirty is called before PropertyChanged
 * is raised. The other part of this class builds the Yes/No and Y/N labels from the same two
 * flags.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    using System; 
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel; 
    using EvraTo.Framework.Common.Model.Finance;


    /// <summary>
    /// Wrapper for a crew service type. It adds read-only text forms of its two flags for display.
    /// </summary>
    public partial class CrewServiceTypeResponseViewModel : BaseEntityWrapper<CrewServiceTypeResponse>
    {
        public string FcsDescription
        {
            get
            {
                // Returns null when no entity is attached, the same result as an entity whose
                // description is null.
                return Entity != null ? Entity.FcsDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by value here, so writing an empty string over null counts
                    // as a change: it is stored and AddConditionalIsDirty is called.
                    if (!object.Equals(Entity.FcsDescription, value))
                    {
                        Entity.FcsDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FcsDescription);
                }
            }
        }
        public string FcsId
        {
            get
            {
                return Entity != null ? Entity.FcsId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FcsId, value))
                    {
                        Entity.FcsId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FcsId);
                }
            }
        }
        public bool IsActive
        {
            get
            {
                // With no entity this reads false, while the text forms below read "".
                return Entity != null ? Entity.IsActive : false;
            }
            set
            {
                if (Entity != null)
                {
                    // The bools are boxed and compared by value, so setting false on a flag that
                    // is already false stores nothing and only raises PropertyChanged.
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        public bool IsHOB
        {
            get
            {
                return Entity != null ? Entity.IsHOB : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsHOB, value))
                    {
                        Entity.IsHOB = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHOB);
                }
            }
        }
        /// <summary>
        /// The two-argument overloads default isStartMarkingDirty to true.
        /// </summary>
        public CrewServiceTypeResponseViewModel(CrewServiceTypeResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }
        /// <summary>
        /// Unlike the other wrappers in this folder, these constructors pass only four arguments to
        /// the base constructor.
        /// </summary>
        public CrewServiceTypeResponseViewModel(CrewServiceTypeResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            
        }
         
        public CrewServiceTypeResponseViewModel(INavigationContext context) : this(context, true)
        {
            
        }
        /// <summary>
        /// Creates a new CrewServiceTypeResponse and passes true where the entity-taking overload
        /// passes false.
        /// </summary>
        public CrewServiceTypeResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewServiceTypeResponse(), context, true, isStartMarkingDirty)
        {
          
        }

        /// <summary>
        /// With no entity attached, the two strings read null, both flags read false, and every set
        /// does nothing.
        /// </summary>
        public CrewServiceTypeResponseViewModel()
        { }
    }
}
