using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Heirarchy;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a VesselAccomodationAndCategory for editing. It adds cabin and berth limits that live
    /// only on this wrapper. The limits and the validation rules are set up only by the
    /// constructors that call OnInitialised.
    /// </summary>
    public class VesselAccomodationAndCategoryViewModel : BaseEntityWrapper<VesselAccomodationAndCategory>
    {
        #region Property Fields
        private int _maxCabins;
        private int _maxBerths;
        #endregion

        #region Properties

        public string VacId
        {
            get
            {
                return Entity != null ? Entity.VacId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // The entity is written and marked dirty only when the value differs, but
                    // PropertyChanged is still raised on every set. With no entity the setter does
                    // nothing at all, not even a notification.
                    if (!Equals(Entity.VacId, value))
                    {
                        Entity.VacId = value;
                        AddConditionalIsDirty();
                    }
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

        public int? NumberofCabins
        {
            get
            {
                return Entity != null ? Entity.NumberofCabins : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    // Equals on two int? values compares by value. Null to null counts as
                    // unchanged, and null to 0 counts as a change.
                    if (!Equals(Entity.NumberofCabins, value))
                    {
                        Entity.NumberofCabins = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberofCabins);
                }
            }
        }

        public int? NumberofBerths
        {
            get
            {
                return Entity != null ? Entity.NumberofBerths : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberofBerths, value))
                    {
                        Entity.NumberofBerths = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberofBerths);
                }
            }
        }

        #endregion

        #region Constructor

        public VesselAccomodationAndCategoryViewModel(VesselAccomodationAndCategory entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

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
        /// This constructor skips OnInitialised, so no validation rule is registered and both
        /// limits stay at 0.
        /// </summary>
        public VesselAccomodationAndCategoryViewModel()
            : base()
        {
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// The limits are assigned before the rules are registered, so any evaluation of the rules
        /// sees them already set.
        /// </summary>
        private void OnInitialised()
        {
            SetMaxValues();
            CreateValidations();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Held on the wrapper, not the entity, so changing it never marks the record dirty.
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

        private void CreateValidations()
        {
            // The limit check wins over the cabins-versus-berths check, so only one message shows.
            // With 12 cabins, 8 berths and a limit of 999, the berths comparison message shows.
            // With 1200 cabins and the same limit, the limit message shows instead. A null
            // category leaves a blank in the message text.
            AddPropertyValidation(() => NumberofCabins, () => NumberofCabins is not null && NumberofCabins > MaxCabins ? $"Number of cabins for {AccomodationCategory} cannot be greater than {MaxCabins}":
                NumberofCabins is not null && NumberofBerths is not null && NumberofCabins > NumberofBerths ? $"No. of cabins for {AccomodationCategory} cannot be greater than no. of berths."
                    : string.Empty);

            // Mirrors the cabins rule, so a cabins/berths mismatch flags both fields at once. When
            // either count is null, no comparison is made.
            AddPropertyValidation(() => NumberofBerths, () => NumberofBerths is not null && NumberofBerths > MaxBerths ? $"Number of berths for {AccomodationCategory} cannot be greater than {MaxBerths}" :
                NumberofCabins is not null && NumberofBerths is not null && NumberofCabins > NumberofBerths ? $"No. of berths for {AccomodationCategory} cannot be less than no. of cabins." : string.Empty);
        }

        /// <summary>
        /// Runs only during construction. A later change to VacId does not recompute the limits.
        /// </summary>
        private void SetMaxValues()
        {
            if (VacId is not null)
            {
                // The limit is 9999 only when VacId matches the key of
                // AccommodationTypes.Passengers. Any other non-null VacId gets 999.
                MaxBerths = VacId == EnumsHelper.GetKeyValue<AccommodationTypes>(AccommodationTypes.Passengers) ? 9999 : 999;
                MaxCabins = VacId == EnumsHelper.GetKeyValue<AccommodationTypes>(AccommodationTypes.Passengers) ? 9999 : 999;
            }
            else
            {
                //As 9 digit validation are there so taken max value as 9 numbers to avoid invalid value entered in Accomodation Page
                MaxBerths = 999999999;
                // 999999999 is the largest nine-digit number and still fits in an int.
                MaxCabins = 999999999;
            }
        }
        #endregion
    }
}
