/*
 * Wraps a VesselAccomodationAndCategory row that holds cabin and berth counts for one
 * accommodation category. The counts pass through to Entity. CreateValidations registers rules
 * that keep each count within a ceiling and keep cabins at or below berths. SetMaxValues picks
 * those ceilings from VacId, so it must run before the rules check any count.
 */
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for VesselAccomodationAndCategory
    /// </summary>
    public partial class VesselAccomodationAndCategoryViewModel : BaseEntityWrapper<VesselAccomodationAndCategory>
    {
        private int _maxCabins = 0;
        private int _maxBerths = 0;

        /// <summary>
        /// Both counts are nullable, and a null count passes every validation rule because lifted
        /// comparisons with null are false.
        /// </summary>
        public int? NumberofCabins
        {
            get => Entity?.NumberofCabins;
            set
            {
                if (Entity != null)
                {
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
            get => Entity?.NumberofBerths;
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

        private void CreateValidations()
        {
            // The ceiling is checked before the cabin-berth rule, so only one message appears at a
            // time. With MaxCabins 999, 1000 cabins reports the ceiling. With 10 cabins and 8
            // berths it reports the cross-field message.
            AddPropertyValidation(() => NumberofCabins,
                () => NumberofCabins > MaxCabins ? "Number of cabins for " + AccomodationCategory + " cannot be greater than " + MaxCabins :
                NumberofCabins > NumberofBerths ? string.Format("No. of cabins for {0} cannot be greater than no. of berths.", AccomodationCategory) : string.Empty);

            // Uses the same cabins-greater-than-berths test as the cabin rule, so that one
            // condition puts an error on both fields at once.
            AddPropertyValidation(() => NumberofBerths,
                () => NumberofBerths > MaxBerths ? "Number of berths for " + AccomodationCategory + " cannot be greater than " + MaxBerths :
                NumberofCabins > NumberofBerths ? string.Format("No. of berths for {0} cannot be less than no. of cabins.", AccomodationCategory) : string.Empty);
        }

        private void SetMaxValues()
        {
            // A null VacId gets the highest ceiling, 999999999.
            if (VacId != null)
            {
                // The passenger accommodation type allows up to 9999 cabins and berths, and every
                // other non-null type allows 999.
                if (VacId == EnumsHelper.GetKeyValue<AccommodationTypes>(AccommodationTypes.Passengers))
                {
                    MaxBerths = 9999;
                    MaxCabins = 9999;

                }
                else
                {
                    MaxBerths = 999;
                    MaxCabins = 999;
                }
            }
            else
            {
                MaxBerths = 999999999;
                MaxCabins = 999999999;
            }
        }
    }
}
