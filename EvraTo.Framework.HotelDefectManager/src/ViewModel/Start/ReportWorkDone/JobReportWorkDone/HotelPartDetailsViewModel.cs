/*
 * Loads the work-order spare part detail for a hotel defect component spare from the vessel
 * service and exposes it with a barcode text and a list of alternative part numbers. Refresh
 * fetches the detail by the entity's VivId, keeps the view marked busy during the call, and then
 * rebuilds the three exposed properties. Reset and Cleanup release the nested detail view model.
 * The parameterless constructor fills the same properties with sample data in design mode.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.ViewModel;
#endregion


namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportWorkDone.JobReportWorkDone
{
	public class HotelPartDetailsViewModel : BaseDetailsViewModel<global::EvraTo.Contracts.Custom.HotelDefectManager.HotelDefectComponentSpares>
	{

		#region private members

		private string _componentId;

		#endregion

		#region public Property

		private WorkOrderSparePartDetailViewModel _sparePartDetails;
		public WorkOrderSparePartDetailViewModel SparePartDetails
		{
			get { return _sparePartDetails; }
			set { this.Set(() => this.SparePartDetails, ref _sparePartDetails, value); }
		}

		private string _barcodeText;
		public string BarcodeText
		{
			get { return _barcodeText; }
			set { this.Set(() => this.BarcodeText, ref _barcodeText, value); }
		}

		private SpecialisedObservableCollection<AlternativePartNumberViewModel> _alternativePartNumbers;
		public SpecialisedObservableCollection<AlternativePartNumberViewModel> AlternativePartNumbers
		{
			get
			{
				return this._alternativePartNumbers;
			}
			set
			{
				this.Set(() => this.AlternativePartNumbers, ref this._alternativePartNumbers, value);
			}
		}
		#endregion

		#region constructor

		/// <summary>
		/// Only stores the arguments; no data is loaded until Refresh runs for an entity.
		/// </summary>
		public HotelPartDetailsViewModel(INavigationContext context, bool isDetailVisible, string componentId)
			: base(context)
		{
			_componentId = componentId;
			IsVisible = isDetailVisible;
		}

		/// <summary>
		/// Outside design mode this constructor leaves every exposed property null.
		/// </summary>
		public HotelPartDetailsViewModel()
			: base(NavigationContext.DesignContext())
		{
			if (this.IsInDesignMode)
			{
				this.IsVisible = true;
				this.SparePartDetails = new WorkOrderSparePartDetailViewModel(new WorkOrderSparePartDetail
				{
					VesselInventoryDetail = new VesselInventoryDetail
					{
						VivId = "GLAS00084658",
						VesselInventoryName = "O ring",
						IsCritical = true,
						UnitDescription = "Cube",
						MinimumStock = 2,
						RecommendedRob = 3,
						TechnicalMinimumStock = 3,
						OperationalMinimumStock = 4
					},
					PendingOrderCount = 10,
					RequiredInNext30Days = 20,
					MappedComponent = new List<string>() { "ME Alpha Lubricator Booster Pump No.1 & El.Motor", "Main Engine", "Dishwaher", "ME Cyliner" },
					AlternativePartNumber = new List<AlternativePartNumber>
					{
						new AlternativePartNumber{MlaName = "NATO", ApnValue = "N11"},
						new AlternativePartNumber{MlaName = "SKU", ApnValue = "S11"}
					}
				}, NavigationContext.DesignContext());
				// Same barcode rule as in Refresh: "SP-" plus the VivId, so the sample
				// "GLAS00084658" becomes "SP-GLAS00084658".
				if (this.SparePartDetails != null && this.SparePartDetails.VesselInventoryDetail != null && !string.IsNullOrWhiteSpace(this.SparePartDetails.VesselInventoryDetail.VivId))
				{
					this.BarcodeText = "SP-" + this.SparePartDetails.VesselInventoryDetail.VivId;
				}
				if (SparePartDetails != null && SparePartDetails.Entity.AlternativePartNumber != null && SparePartDetails.Entity.AlternativePartNumber.Any())
					this.AlternativePartNumbers = new SpecialisedObservableCollection<AlternativePartNumberViewModel>(this.NavigationContext, SparePartDetails.Entity.AlternativePartNumber.Select(x => new AlternativePartNumberViewModel(x, NavigationContext, false)));
			}
		}

		#endregion

		#region private methods

		/// <summary>
		/// Only the nested detail is dropped here; BarcodeText and AlternativePartNumbers keep
		/// their last values until the next Refresh.
		/// </summary>
		protected override void Reset()
		{
			if (this.SparePartDetails != null)
			{
				this.SparePartDetails.Cleanup();
				this.SparePartDetails = null;
			}
		}

		/// <summary>
		/// A null entity or null VivId skips the service call, and a cancelled call is swallowed,
		/// so both leave sparePartDetail null and fall through to the empty branch below. Any other
		/// exception propagates, but only after the finally block has removed the busy mark.
		/// </summary>
		protected override async Task Refresh(global::EvraTo.Contracts.Custom.HotelDefectManager.HotelDefectComponentSpares entity, CancellationToken token)
		{
			WorkOrderSparePartDetail sparePartDetail = null;
			this.AddIsBusy();
			try
			{
				if (entity != null && entity.VivId != null)
				{
					sparePartDetail = await VMService.DataService.VesselServiceCoreAPI.GetWOSparePartDetail(entity.VivId, token);
				}
			}
			catch (OperationCanceledException) { }
			finally
			{
				this.RemoveIsBusy();
			}
			// Cleared first so a list from a previously shown entity does not survive when the new
			// detail has no alternative numbers.
			this.AlternativePartNumbers = null;
			if (sparePartDetail != null)
			{
				this.SparePartDetails = new WorkOrderSparePartDetailViewModel(sparePartDetail, this.NavigationContext);
				// The alternative-number list is filled only when the service returns at least
				// one entry.
				if (sparePartDetail.AlternativePartNumber != null && sparePartDetail.AlternativePartNumber.Any())
					this.AlternativePartNumbers = new SpecialisedObservableCollection<AlternativePartNumberViewModel>(this.NavigationContext, sparePartDetail.AlternativePartNumber.Select(x => new AlternativePartNumberViewModel(x, NavigationContext, false)));
			}
			else
			{
				// An empty detail view model is used instead of null when the lookup was skipped,
				// cancelled or returned nothing.
				this.SparePartDetails = new WorkOrderSparePartDetailViewModel(this.NavigationContext);
			}
			// The barcode is cleared when there is no usable VivId, for example after a cancelled
			// load, so it never shows the previous entity's code.
			if (this.SparePartDetails != null && this.SparePartDetails.VesselInventoryDetail != null && !string.IsNullOrWhiteSpace(this.SparePartDetails.VesselInventoryDetail.VivId))
			{
				this.BarcodeText = "SP-" + this.SparePartDetails.VesselInventoryDetail.VivId;
			}
			else
			{
				this.BarcodeText = null;
			}
		}


		/// <summary>
		/// The nested detail is cleaned up before the base cleanup runs, mirroring Reset.
		/// </summary>
		public override void Cleanup()
		{
			if (this.SparePartDetails != null)
			{
				this.SparePartDetails.Cleanup();
				this.SparePartDetails = null;
			}
			base.Cleanup();
		}

		#endregion
	}
}
