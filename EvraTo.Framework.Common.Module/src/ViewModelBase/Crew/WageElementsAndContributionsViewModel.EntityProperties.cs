/*
 * Partial view model that wraps a WageElementsAndContributions entity, exposes its PswId and PsnId
 * for binding, and serves as a grid column cell through IColumnCell. Both setters write into the
 * entity only when the value differs, flag the change with AddConditionalIsDirty and always
 * notify. A missing entity makes reads return null and writes do nothing. When isStartMarkingDirty
 * is omitted, the constructors chain to the overload that passes true.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    public partial class WageElementsAndContributionsViewModel : BaseEntityWrapper<WageElementsAndContributions>, IColumnCell
    {
        #region Properties

        public string PswId
        {
            get { return Entity?.PswId; }
            set
            {
                if (Entity == null) return;
                if (object.Equals(Entity.PswId, value) == false)
                {
                    Entity.PswId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged<string>(() => PswId);
            }
        }

        public string PsnId
        {
            get { return Entity?.PsnId; }
            set
            {
                if (Entity == null) return;
                if (object.Equals(Entity.PsnId, value) == false)
                {
                    Entity.PsnId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged<string>(() => PsnId);
            }
        }

        #endregion
        #region Constructors / Destructor

        /// <summary>
        /// Example: calling this with an entity and a context forwards to the three-argument
        /// constructor with true, which passes base the entity, the context, false and true.
        /// </summary>
        public WageElementsAndContributionsViewModel(WageElementsAndContributions entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public WageElementsAndContributionsViewModel(WageElementsAndContributions entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public WageElementsAndContributionsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new entity and passes true as the third base argument, unlike the constructors
        /// that wrap a supplied entity.
        /// </summary>
        public WageElementsAndContributionsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new WageElementsAndContributions(), context, true, isStartMarkingDirty)
        {
        }

        public WageElementsAndContributionsViewModel()
            : base()
        {

        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Plain auto-property with no change notification, so setting it never touches the dirty
        /// state.
        /// </summary>
        public string ParentColumnId { get; set; }
        #endregion
    }
}
