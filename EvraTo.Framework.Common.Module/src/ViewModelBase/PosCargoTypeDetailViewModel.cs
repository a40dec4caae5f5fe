/*
 * Wraps a cargo type detail for editing and saving. ExecuteSave passes the entity and the
 * cancellation token to VesselServiceCoreAPI.SaveCargoType and returns its update response.
 * CreateValidation rejects a cargo type that is null, empty or only whitespace.
 */
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PosCargoTypeDetailViewModel : BaseEntityWrapper<PosCargoTypeDetail>
    {
        #region Public Methods

        protected override Task<UpdateResponse<PosCargoTypeDetail>> ExecuteSave(PosCargoTypeDetail entity, CancellationToken token)
        {
            return VMService.DataService.VesselServiceCoreAPI.SaveCargoType(entity, false, token);
        }

        #endregion Public Methods

        #region Validation

        private void CreateValidation()
        {
            // An empty string means the value passes.
            AddPropertyValidation(() => CargoType, () =>
                string.IsNullOrWhiteSpace(CargoType) ? "Cargo type cannot be blank." : string.Empty);
        }

        #endregion Validation
    }
}
