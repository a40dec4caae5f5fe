/*
 * Wraps a CrewComplementDetail so bindings can edit its rank, nationality and pay-scale year keys,
 * all read and written directly on the entity. Each setter is skipped while Entity is null.
 * Otherwise it stores the value, calls AddConditionalIsDirty only when the value differs, and then
 * raises PropertyChanged. Five constructors cover a supplied entity, a new empty entity and no
 * entity at all.
 */
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    /// <summary>
    /// Wraps a CrewComplementDetail for editing rank, nationality, contract length and pay-scale
    /// year. All values live on the entity, and no validation rules are registered.
    /// </summary>
    public partial class CrewComplementDetailViewModel : BaseEntityWrapper<CrewComplementDetail>
    {
        #region WrapperProperty

        public string RankId
        {
            // Returns null when no entity is wrapped, for example after the parameterless
            // constructor.
            get { return Entity != null ? Entity.RankId : null; }
            set
            {
                if (Entity != null)
                {
                    // String contents are compared, so setting the same text again does not mark
                    // the entity dirty.
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised for every set made while an entity is present, even when nothing
                    // changed.
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string NationalityId
        {
            get { return Entity != null ? Entity.NationalityId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityId);
                }
            }
        }

        public string PayScaleYearId
        {
            get { return Entity != null ? Entity.PayScaleYearId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayScaleYearId, value))
                    {
                        Entity.PayScaleYearId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayScaleYearId);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Shorter overloads pass isStartMarkingDirty as true. Constructors taking an entity pass
        /// false as the third base argument, while those creating a new entity pass true.
        /// </summary>
        public CrewComplementDetailViewModel(CrewComplementDetail entity, INavigationContext context) : this(entity, context, true)
        { }

        public CrewComplementDetailViewModel(CrewComplementDetail entity, INavigationContext context, bool isStartMarkingDirty): base(entity, context, false, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Chains to the new-entity constructor, so a fresh CrewComplementDetail is created on this
        /// path too.
        /// </summary>
        public CrewComplementDetailViewModel(INavigationContext context) :
            this(context, true)
        { }

        public CrewComplementDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewComplementDetail(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Leaves Entity as the base sets it, so until one is supplied the getters return null and
        /// the setters are ignored.
        /// </summary>
        public CrewComplementDetailViewModel() : base()
        { }
        #endregion
    }
}
