/*
 * Wraps a VesselAccomodationAndCategory entity for data binding with three string properties that
 * read and write through to the entity. They mark the view model dirty only on a real change and
 * raise property-changed. MaxCabins and MaxBerths are kept on the view model itself, not on the
 * entity. Each constructor that takes a navigation context finishes with OnInitialised, which sets
 * the max values before creating validations.
 */
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselAccomodationAndCategoryViewModel : BaseEntityWrapper<VesselAccomodationAndCategory>
    {

        #region Property Fields
        #endregion

        #region Properties

        public string VacId
        {
            get
            {
                // With no entity wrapped, this returns null instead of throwing, so reads never
                // fail while Entity is null.
                return Entity != null ? Entity.VacId : default(string);
            }
            set
            {
                // A set while Entity is null is dropped: nothing is stored and no notification is
                // raised.
                if (Entity != null)
                {
                    // Dirty marking needs a real change: setting "A" over "A" skips the write and
                    // AddConditionalIsDirty, while setting null over "A" counts as a change.
                    if (!Equals(Entity.VacId, value))
                    {
                        Entity.VacId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the equality check, so listeners are notified even when an
                    // equal value was set and nothing changed.
                    RaisePropertyChanged(() => VacId);
                }
            }
        }

        public string VamId
        {
            get
            {
                return Entity != null ? Entity.VamId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VamId, value))
                    {
                        Entity.VamId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VamId);
                }
            }
        }

        public string AccomodationCategory
        {
            get
            {
                return Entity != null ? Entity.AccomodationCategory : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccomodationCategory, value))
                    {
                        Entity.AccomodationCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccomodationCategory);
                }
            }
        }

        #endregion

        #region Constructor

        public VesselAccomodationAndCategoryViewModel(VesselAccomodationAndCategory entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, against true in the overloads that create their
        /// own entity.
        /// </summary>
        public VesselAccomodationAndCategoryViewModel(VesselAccomodationAndCategory entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public VesselAccomodationAndCategoryViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        public VesselAccomodationAndCategoryViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselAccomodationAndCategory(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// OnInitialised is not called here, so max values and validations are not set up on this
        /// path.
        /// </summary>
        public VesselAccomodationAndCategoryViewModel()
            : base()
        {
        }

        #endregion

        #region Private Methods
        private void OnInitialised()
        {
            SetMaxValues();
            CreateValidations();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Stored in a view-model field through Set rather than on Entity, so it keeps its value
        /// when Entity is null and does not pass through AddConditionalIsDirty in this class.
        /// </summary>
        public int MaxCabins
        {
            get
            { return _maxCabins; }
            set
            { Set(() => MaxCabins, ref _maxCabins, value); }
        }

        public int MaxBerths
        {
            get
            { return _maxBerths; }
            set
            { Set(() => MaxBerths, ref _maxBerths, value); }
        }

        #endregion
        #region Validation
        #endregion
    }
}
