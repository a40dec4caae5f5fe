/*
 * Gives a vessel position view model a combined country and port label for display.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
	using EvraTo.DataServices.Shared.Contracts.Vessel;
	using EvraTo.Framework.Common.Model.Common;
	using EvraTo.Framework.Common.Module.ViewModelBase;
	using EvraTo.Framework.Common.Services;
	public class VesselPositionWrapperViewModel : VesselPositionViewModel
	{
		/// <summary>
		/// Joins CountryCode and FromPort with a dash; CountryCode "NO" and FromPort "Bergen" give
		/// "NO - Bergen".
		/// </summary>
		public string CountryPortName { get => $"{CountryCode} - {FromPort}"; }
		public VesselPositionWrapperViewModel(VesselPosition entity, INavigationContext context)
			: base(entity, context)
		{

		}
	}
}
