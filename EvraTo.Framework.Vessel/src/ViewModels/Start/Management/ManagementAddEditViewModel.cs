/*
 * Add/edit view model over a VesselManagementDetailEntity that adds no checks of its own, so all
 * save behaviour comes from BaseAddEditViewModel.
 */
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
	public class ManagementAddEditViewModel: BaseAddEditViewModel<VesselManagementDetailEntity>

    {
		#region Constructors
        /// <summary>
        /// Takes an existing entity; the overload below passes no entity to the base.
        /// </summary>
        public ManagementAddEditViewModel(INavigationContext navigationContext, VesselManagementDetailEntity entity)
			: base(navigationContext, entity, false)
		{
			
			
		}
		public ManagementAddEditViewModel(INavigationContext navigationContext)
			: base(navigationContext, false)
		{
			
			
		}
		#endregion

		#region Methods
		/// <summary>
		/// Both overrides return true unconditionally, so this class never blocks saving or
		/// validation.
		/// </summary>
		public override bool CanSave()
		{
			return true;
		}
		public override bool Validate()
		{
			return true;
		}

        #endregion
    }
}
