/*
 * Wraps a BudgetBidRequestVessel so a form can edit its bid request key, vessel key, IMO number
 * and name, with every value read from and written to the entity rather than held here. Each
 * setter does nothing while Entity is null. Otherwise it writes the value and calls
 * AddConditionalIsDirty only when the value differs, then raises PropertyChanged. The constructor
 * overloads chain down to two that call the base: one wraps a supplied entity, and the other
 * creates an empty one and, once the base constructor has set Entity, calls OnInitialised to add
 * the validation rules.
 */
using EvraTo.Contracts.DtoClasses.BidRequestMainTypes;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    /// <summary>
    /// Wraps a BudgetBidRequestVessel for editing. A vessel counts as identified by either its name
    /// or its IMO number.
    /// </summary>
    public partial class BudgetBidRequestVesselViewModel : BaseEntityWrapper<BudgetBidRequestVessel>
    {
        #region Wrapper
        public string BidRequestId
        {
            // With no entity this returns null, the same value a blank key shows, so a binding
            // cannot tell the two apart.
            get { return Entity != null ? Entity.BidRequestId : null; }
            set
            {
                if (Entity != null)
                {
                    // Equals compares string contents, so setting the same text again, or null
                    // over null, leaves the dirty state untouched.
                    if (!Equals(Entity.BidRequestId, value))
                    {
                        Entity.BidRequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidRequestId);
                }
            }
        }

        public string BidRequestVesselId
        {
            get { return Entity != null ? Entity.BidRequestVesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BidRequestVesselId, value))
                    {
                        Entity.BidRequestVesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidRequestVesselId);
                }
            }
        }

        public string ImoNumber
        {
            get { return Entity != null ? Entity.ImoNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImoNumber, value))
                    {
                        Entity.ImoNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImoNumber);
                }
            }
        }

        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        #endregion

        #region Constructor

        public BudgetBidRequestVesselViewModel()
            : base()
        { }
        /// <summary>
        /// Chains to the new-entity constructor with dirty marking on, so this path also gets the
        /// validation rules.
        /// </summary>
        public BudgetBidRequestVesselViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Passes true for isStartMarkingDirty; the three-argument form lets a caller pass false
        /// instead.
        /// </summary>
        public BudgetBidRequestVesselViewModel(BudgetBidRequestVessel entity, INavigationContext context) : this(entity, context, true)
        { }

        public BudgetBidRequestVesselViewModel(BudgetBidRequestVessel entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        /// <summary>
        /// Only this constructor, which starts from a new entity, registers the validation rules.
        /// Wrappers built around an existing entity, or with no arguments, have none.
        /// </summary>
        public BudgetBidRequestVesselViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new BudgetBidRequestVessel(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        #region Private Methods
        private void OnInitialised()
        {
            AddPropertyValidation();
        }
        #endregion




    }
}
