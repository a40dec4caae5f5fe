//Module : EnvironmentalManagement

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Threading.Tasks;

using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Models;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement
{
    public partial class RENTEVIATankDetailViewModel : BaseEntityWrapper<RENTEVIATankDetail>
    {
        /// <summary>
        /// Reads and writes through to the wrapped entity: with no entity the getter gives null and
        /// the setter does nothing. The entity is marked dirty only when the value really changes,
        /// but change notification is raised on every set while an entity exists.
        /// </summary>
        public decimal? FromQuantity
        {
            get { return Entity == null ? default(decimal?) : Entity.FromQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromQuantity, value))
                    {
                        Entity.FromQuantity = value;
                        AddConditionalIsDirty(); 
                    }
                    RaisePropertyChanged(() => FromQuantity); 
                }
            }
        }
        
        
        /// <summary>
        /// Works the same way as FromQuantity, but for the entity's ToQuantity.
        /// </summary>
        public decimal? ToQuantity
        {
            get { return Entity == null ? default(decimal?) : Entity.ToQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToQuantity, value))
                    {
                        Entity.ToQuantity = value;
                        AddConditionalIsDirty(); 
                    }
                    RaisePropertyChanged(() => ToQuantity); 
                }
            }
        }
        

        private string _fromGrdSpec = null;
        private string _toGrdSpec = null;
        /// <summary>
        /// Holds the last capacity list that loaded successfully; a failed or cancelled load leaves
        /// it as it was.
        /// </summary>
        private List<RenteviaTankCapacityDetail> _tankCapacityList = null;
        private string _vesselId = null;
        private decimal? _fromCapacityToValidate = null;
        private decimal? _toCapacityToValidate = null;
        private decimal? _tankHSFOCapacity = null;
        private decimal? _tankLSFOCapacity = null;

        private async Task OnVesselIdChanged()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            List<RenteviaTankCapacityDetail> tempList = null;
            AddIsBusy();
            // The busy count is removed in finally, so it is released on success, on cancellation
            // and on any other exception. Cancellation is swallowed and leaves tempList null,
            // while other exceptions still propagate.
            try
            {
                tempList = await VMService.DataService.VesselServiceCoreAPI.GetRenteviaTankCapacityDetail(_vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null result keeps the previous list and both capacities unchanged.
            if (tempList != null)
            {
                _tankCapacityList = tempList;

                //FilterTank Capacity based on GrdSpec
                TankHSFOCapacity = FromGrdSpec == null || !_tankCapacityList.Any(x => x.GrdType == FromGrdSpec) ? default(decimal?) : _tankCapacityList.Where(x => x.GrdType == FromGrdSpec).FirstOrDefault().Capacity;
                // Each capacity is taken from the first entry whose GrdType equals the matching
                // spec, or null when the spec is null or has no match. For example, with ToGrdSpec
                // "B" and entries B→500 and B→700, TankLSFOCapacity becomes 500.
                TankLSFOCapacity = ToGrdSpec == null || !_tankCapacityList.Any(x => x.GrdType == ToGrdSpec) ? default(decimal?) : _tankCapacityList.Where(x => x.GrdType == ToGrdSpec).FirstOrDefault().Capacity;
            } 
        }

        /// <summary>
        /// Registers one rule per quantity; each rule returns an error message, or null when the
        /// value is valid.
        /// </summary>
        public void OnInitialised()
        {

            AddPropertyValidation(() => FromQuantity, () =>
            {
                // GetValueOrDefault treats null and 0 alike, so a level of exactly 0 is rejected
                // as blank.
                if (FromQuantity.GetValueOrDefault() == 0)
                    return "Tank level cannot be blank.";

                // The upper limit applies only once a capacity is known. With a capacity of 500, a
                // level of 500 passes and 500.5 fails.
                if (TankHSFOCapacity.HasValue && FromQuantity > TankHSFOCapacity)
                    return "Tank level cannot be greater than required tank capacity.";

                return null;
            });

            AddPropertyValidation(() => ToQuantity, () =>
            {
                if (ToQuantity.GetValueOrDefault() == 0)
                    return "Tank level cannot be blank.";

                // Same check as above, against TankLSFOCapacity.
                if (TankLSFOCapacity.HasValue && ToQuantity > TankLSFOCapacity)
                    return "Tank level cannot be greater than required tank capacity.";

                return null;
            });
        }
    }
}
