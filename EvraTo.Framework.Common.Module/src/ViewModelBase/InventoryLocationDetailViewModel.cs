/*
 * Wraps an InventoryLocationDetail entity for editing, saves it through the vessel service API and
 * adds a rule that rejects a blank location description.
 */
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

		public partial class InventoryLocationDetailViewModel : BaseEntityWrapper<InventoryLocationDetail>
		{
		protected override async Task<UpdateResponse<InventoryLocationDetail>> ExecuteSave(InventoryLocationDetail entity, CancellationToken token)
		{
			return await VMService.DataService.VesselServiceCoreAPI.SaveVesselInventoryLocation(entity, true, token);
		}
		private void CreateValidation()
			{
			// Text that is null, empty or only whitespace, such as "  ", yields the message, and
			// any other text yields an empty string.
			AddPropertyValidation(() => LocationDescription, 
				() => string.IsNullOrWhiteSpace(LocationDescription) ? "Location cannot be blank." : string.Empty);
			}
	}
}
