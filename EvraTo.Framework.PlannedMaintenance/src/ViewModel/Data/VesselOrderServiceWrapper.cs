/*
 * Extends the vessel order service view model with an IsSelected flag that raises change
 * notification through Set. It implements IDragData by using the service name as the drag title.
 * The parameterless constructor passes no entity or navigation context to the base.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
	using GalaSoft.MvvmLight;
	using EvraTo.DataServices.Shared.Contracts.Purchasing;
	using EvraTo.Framework.Common.Model.Purchasing;
	using EvraTo.Framework.Common.Module.ViewModelBase;
	using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.ViewModel;

	public class VesselOrderServiceWrapper : VesselOrderServiceViewModel, IDragData
	{
		private bool _isSelected;
		public string DragTitle { get => this.ServiceName; }
		public bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				Set(() => IsSelected, ref _isSelected, value);
			}
		}
		public VesselOrderServiceWrapper(VesselOrderService entity, INavigationContext context) : base(entity, context)
		{
		}
		public VesselOrderServiceWrapper()
		{
		}
	}
}
