using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
	/// <summary>
	/// This view model handles details of the lube oil consumption of a vessel
	/// </summary>
	public class LubeOilConsumptionStartDetailViewModel : DetailViewModel<LubeOilSummaryDetailViewModel>
	{
		#region Data Members

		private VesselHeaderDetailViewModel _vesselHeaderDetail;

		private LubeOilSummaryDetailViewModel _selectedMontlyLubeOilSummary;

		#endregion

		#region Property

		public VesselHeaderDetailViewModel VesselHeaderDetail
		{
			get { return _vesselHeaderDetail; }
			set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
		}

		public LubeOilSummaryDetailViewModel SelectedMontlyLubeOilSummary
		{
			get { return _selectedMontlyLubeOilSummary; }
			set { Set(() => SelectedMontlyLubeOilSummary, ref _selectedMontlyLubeOilSummary, value); }
		}
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor with provided navigation context
		/// </summary>
		/// <param name="navigationContext">
		/// The <see cref="INavigationContext"/>.
		/// </param>
		public LubeOilConsumptionStartDetailViewModel(INavigationContext navigationContext)
			: base(navigationContext)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LubeOilConsumptionStartDetailViewModel"/> class.
		/// The parameterless default constructor to be used by the xsml designer only
		/// </summary>
		public LubeOilConsumptionStartDetailViewModel()
			: base(NavigationContext.DesignContext())
		{
			if (IsInDesignMode)
			{
			}
		}
		#endregion

		#region Public Method

        /// <summary>
        /// Refresh called when View becomes visble on demand load. 
        /// </summary>
        public override void Refresh(object parameter)
        {
            // Any other parameter type leaves the previous selection in place, and the header is
            // still reloaded for it.
            if (parameter is LubeOilSummaryDetailViewModel)
            {
                SelectedMontlyLubeOilSummary = parameter as LubeOilSummaryDetailViewModel;
            }
            // Not awaited, so base.Refresh and the tab refresh run while the header is still
            // loading.
            Task oTask =  GetVesselHeaderDetail();
            base.Refresh(parameter);
        }

		#endregion

		#region Tabs

		/// <summary>
		/// Initialise and Fill
		/// </summary>
		protected override INavigationChildCollection InitialiseItems()
		{
			// Tab order: the monthly summary comes first, then the log.
			var returnValue = new TabCollectionViewModel(NavigationContext, true, new LubeOilConsumptionMonthlySummaryTabViewModel(NavigationContext), new LubeOilConsumptionLogTabViewModel(NavigationContext));
			return returnValue;
		}
		#endregion

		#region Private

		/// <summary>
		/// Get the vessel header details detail
		/// </summary>
		/// <returns></returns>
		private async Task GetVesselHeaderDetail()
        {
			if (VesselHeaderDetail == null)
			{
				// Created once and reused; later refreshes only change VesselId.
				VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
			}

			// With no selected summary the header is refreshed with a null vessel id.
			VesselHeaderDetail.VesselId = SelectedMontlyLubeOilSummary == null ? null : SelectedMontlyLubeOilSummary.VesId;
			AddIsBusy();
			try
			{
				await VesselHeaderDetail.RefreshDetail();
			}
			finally
			{ RemoveIsBusy(); }
		}

		#endregion
		
		#region Cleanup

		/// <summary>
		/// Call to cleanup Memory when closing
		/// </summary>
		public override void Cleanup()
		{
			if (_vesselHeaderDetail != null)
			{
				_vesselHeaderDetail.Cleanup();
				_vesselHeaderDetail = null;
			}

			if (_selectedMontlyLubeOilSummary != null)
			{
				// The selected summary came in as a parameter, but it is cleaned up here, so it
				// must not be reused after this view closes.
				_selectedMontlyLubeOilSummary.Cleanup();
				_selectedMontlyLubeOilSummary = null;
			}
			base.Cleanup();
		}

		#endregion
	}
}
