using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    /// <summary>
    /// Wraps a CrewComplementDetail for editing rank, nationality, contract length and pay-scale
    /// year. All values live on the entity, and no validation rules are registered.
    /// </summary>
    public class CrewComplementDetailViewModel : BaseEntityWrapper<CrewComplementDetail>
    {
        #region WrapperProperty

        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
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

        public int? ContractLength
        {
            // Null both when there is no Entity and when the entity holds no length, so bindings
            // cannot tell the two cases apart.
            get { return Entity == null ? (int?)null : Entity.ContractLength; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLength);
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

        public CrewComplementDetailViewModel(INavigationContext context) :
            this(context, true)
        { }

        public CrewComplementDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewComplementDetail(), context, true, isStartMarkingDirty, true)
        { }

        public CrewComplementDetailViewModel() : base()
        { }
        #endregion
    }
}
