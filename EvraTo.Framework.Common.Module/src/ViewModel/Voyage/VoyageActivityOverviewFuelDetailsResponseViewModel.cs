/*
 * Exposes a new VoyageActivityOverviewFuelDetailsResponse as three bindable properties: the fuel
 * type id, the fuel type name and a consumption value, each mapped onto a lowercase entity member.
 * In every setter the Changing hook may first rewrite the value by reference, and an equality test
 * then skips unchanged values. A real change is written, passed to AddConditionalIsDirty and
 * reported through the Changed hook, and PropertyChanged is raised either way. With no entity,
 * reads return null or 0 and writes are ignored.
 */
using System;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class VoyageActivityOverviewFuelDetailsResponseViewModel : BaseEntityWrapper<VoyageActivityOverviewFuelDetailsResponse>
    {
        #region Constructors
        /// <summary>
        /// The caller only chooses isStartMarkingDirty; the entity is always a new, empty response.
        /// </summary>
        public VoyageActivityOverviewFuelDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VoyageActivityOverviewFuelDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            OnInitialised();
        }
        #endregion

        #region Properties


        public string PlkIdFuelType
        {
            get
            {
                return Entity == null ? null : Entity.plkIdFuelType;
            }
            set
            {
                if (Entity != null)
                {
                    OnplkIdFuelTypeChanging(ref value);
                    if (!Object.Equals(Entity.plkIdFuelType, value))
                    {
                        Entity.plkIdFuelType = value;
                        AddConditionalIsDirty();
                        OnplkIdFuelTypeChanged();
                    }
                    RaisePropertyChanged(() => PlkIdFuelType);
                }
            }
        }

        public string FuelTypeName
        {
            get
            {
                return Entity == null ? null : Entity.fuelTypeName;
            }
            set
            {
                if (Entity != null)
                {
                    OnfuelTypeNameChanging(ref value);
                    if (!Object.Equals(Entity.fuelTypeName, value))
                    {
                        Entity.fuelTypeName = value;
                        AddConditionalIsDirty();
                        OnfuelTypeNameChanged();
                    }
                    RaisePropertyChanged(() => FuelTypeName);
                }
            }
        }

        public float ConsumptionValue
        {
            get
            {
                // default(float) is 0, so a missing entity reads the same as a recorded
                // consumption of zero.
                return Entity == null ? default(float) : Entity.consumptionValue;
            }
            set
            {
                if (Entity != null)
                {
                    OnconsumptionValueChanging(ref value);
                    // Both floats are boxed and compared with Single.Equals, which counts NaN as
                    // equal to NaN, so assigning NaN over NaN is treated as unchanged and marks
                    // nothing dirty.
                    if (!Object.Equals(Entity.consumptionValue, value))
                    {
                        Entity.consumptionValue = value;
                        AddConditionalIsDirty();
                        OnconsumptionValueChanged();

                    }
                    RaisePropertyChanged(() => ConsumptionValue);
                }
            }
        }

        #endregion
        partial void OnplkIdFuelTypeChanging(ref string value);
        partial void OnplkIdFuelTypeChanged();
        partial void OnfuelTypeNameChanging(ref string value);
        partial void OnfuelTypeNameChanged();
        partial void OnconsumptionValueChanging(ref float value);
        partial void OnconsumptionValueChanged();
    }
}
