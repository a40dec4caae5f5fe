/*
 * Holds the editable rows of bunker tanks for one vessel and oil type and keeps their totals.
 * Deleting a row does not remove it: the row is flagged BntDeleted, and the footer, the totals and
 * the duplicate-name check all skip flagged rows. The main constructor fixes Maximum from the oil
 * type. RefreshItems loads rows from the marine API. Save first drops flagged rows that were never
 * stored, then sends every remaining row in one request. RaiseCommandChanges forwards to the
 * RaiseExternalCommandChanges delegate so the owning screen can re-check its save command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.BunkerCapacity
{
	public class VesselBunkerCollectionViewModel : BaseEditableCollection<VesselBunkerDetailsViewModel>
	{
		private bool _isFooterVisible;

		public bool IsFooterVisible
		{
			get
			{
				return _isFooterVisible;
			}
			set
			{
				Set(() => IsFooterVisible, ref _isFooterVisible, value);
			}
		}

		private string _vesselId;
		private string _oilType;

		public string OilType
		{
			get
			{
				return _oilType;
			}
		}

		private decimal _totalCapacity;
		private decimal _totalWeight;
		private decimal _bunkerOilCount;

		public decimal TotalCapacity
		{
			get
			{
				return _totalCapacity;
			}
		}

		public decimal TotalWeight
		{
			get
			{
				return _totalWeight;
			}
		}

		public decimal BunkerOilCount
		{
			get
			{
				return _bunkerOilCount;
			}
		}

		/// <summary>
		/// Upper bound exposed for binding; oil types not matched in SetMaximumValue, such as
		/// freshwater service, keep 99999.
		/// </summary>
		private double _maximum = 99999;

		public double Maximum
		{
			get
			{
				return _maximum;
			}
		}

		/// <summary>
		/// Public delegate field that the owner adds its handler to with +=; cleared in Cleanup.
		/// </summary>
		public System.Action RaiseExternalCommandChanges;

		public VesselBunkerCollectionViewModel(INavigationContext context, string vesselId, string oilType) : base(context)
		{
			_oilType = oilType;
			_vesselId = vesselId;
			// The oil type is stored before SetMaximumValue reads it, and the maximum is set
			// before Refresh runs.
			SetMaximumValue();
			Refresh();
		}

		/// <summary>
		/// Design-time constructor; outside design mode it leaves the collection empty, with no
		/// vessel or oil type.
		/// </summary>
		public VesselBunkerCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
		{
			int capa = 500;

			if (IsInDesignMode == true)
			{
				_oilType = "Fuel Oil";

				Add(new VesselBunkerDetailsViewModel(new VesselBunkerDetails() { VesId = "GLAS000001", BntName = "Compartment 1", BntSg = 0.93M, BntCapacity = capa, BntWeight = 455.7M }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
				UpdateAggregates();
			}
		}

		// Initialize Context Menu
		protected override List<MenuItem> InitialiseContextMenu()
		{
			var gridContextMenu = new List<MenuItem>()
			{
				new MenuItem { Label = "Remove", Command = DeleteCommand, Icon = new EvraTo.Framework.Common.Model.Icons.ResourceIcon("RemoveGeometry"), EllipseSize = 16 },
			};
			return gridContextMenu;
		}

		public override object Create()
		{
			return new VesselBunkerDetailsViewModel(NavigationContext, _vesselId, _oilType);
		}

		protected override void ExecuteDelete()
		{
			if (SelectedItem != null)
			{
				// The row stays in Items so Save can send it with the flag set; IsDuplicate is
				// cleared so a deleted row no longer shows a name clash.
				SelectedItem.BntDeleted = true;
				SelectedItem.IsDuplicate = false;
				SelectedItem = null;

				SetFooterVisibility();
				UpdateAggregates();

				// Notifies the owner through RaiseExternalCommandChanges so its Save button can
				// update.
				RaiseCommandChanges();
			}
		}

		protected override void UpdateItem(VesselBunkerDetailsViewModel item)
		{
			SetFooterVisibility();
			UpdateAggregates();
		}

		protected override void Cancel(VesselBunkerDetailsViewModel item, IDictionary<string, object> oldValues)
		{
			if (item != null)
			{
				// Cancelling only clears the dirty flag; the oldValues are not written back to the
				// item.
				item.ClearIsDirty();
			}
		}

		protected override bool ValidateItem(VesselBunkerDetailsViewModel bunkerOilEntity, IDictionary<string, object> oldValues)
		{
			if (bunkerOilEntity != null && !bunkerOilEntity.BntDeleted)
			{
				if (Items != null && Items.Any())
				{
					// Flags a clash with any other non-deleted row holding the same BntName,
					// compared with case-sensitive string Equals. For example, two live rows named
					// "Compartment 1" mark the validated one duplicate, but a deleted namesake is
					// ignored. Only the validated row's flag changes, not the other row's.
					bunkerOilEntity.IsDuplicate = Items.Any(x => !x.Equals(bunkerOilEntity) && !x.BntDeleted && x.BntName != null && x.BntName.Equals(bunkerOilEntity.BntName));
				}

				return bunkerOilEntity.Validate();
			}

			// Null and deleted rows are reported invalid.
			return false;
		}

		private void SetFooterVisibility()
		{
			// The footer shows only while at least one row is not deleted: three rows with all
			// three deleted give 3 == 3, so it hides.
			if (Items != null && Items.Any() && Items.Count() != Items.Count(x => x.BntDeleted))
			{
				IsFooterVisible = true;
			}
			else
			{
				IsFooterVisible = false;
			}
		}

		private void SetMaximumValue()
		{
			// Matching is by the key string from EnumsHelper; the first equal branch wins, and any
			// other type keeps the current value.
			if (_oilType == EnumsHelper.GetKeyValue(BunkerFuelType.FueloilBunker))
			{
				_maximum = 5000;
			}
			else if (_oilType == EnumsHelper.GetKeyValue(BunkerFuelType.DieselBunker))
			{
				_maximum = 2000;
			}
			else if (_oilType == EnumsHelper.GetKeyValue(BunkerFuelType.FueloilService))
			{
				_maximum = 5000;
			}
			else if (_oilType == EnumsHelper.GetKeyValue(BunkerFuelType.DieselService))
			{
				_maximum = 2000;
			}
			else if (_oilType == EnumsHelper.GetKeyValue(BunkerFuelType.CrudeoilBunker))
			{
				_maximum = 200000;
			}
			else if (_oilType == EnumsHelper.GetKeyValue(BunkerFuelType.GasoilBunker))
			{
				_maximum = 200000;
			}

			// Raised explicitly because Maximum has no setter.
			RaisePropertyChanged(() => Maximum);
		}

		public async Task<bool> Save()
		{

			// Runs before the request is built, so rows added and then deleted without ever being
			// stored are dropped rather than sent.
			SetSave();
			AddIsBusy();

			ReleaseCurrentCancelationToken();
			var cancelToken = CreateCurrentCancelationToken();

			UpdateResponse<List<VesselBunkerDetails>> response = null;

			// Every remaining entity goes in the single request, including stored rows flagged
			// BntDeleted.
			var request = new VesselBunkerOilRequest
			{
				VesselBunkerOilDetails = Items.Select(x => x.Entity).ToList(),
				RefetchAfterSave = false
			};

			try
			{
				// A cancelled call leaves response null, so the method returns false without a
				// message; other exceptions propagate after RemoveIsBusy has run.
				response = await VMService.DataService.SSMarineAPI.SaveVesselBunkerOil(request, cancelToken);
			}
			catch (OperationCanceledException)
			{
				// Do nothing if cancelled.
			}
			finally
			{
				RemoveIsBusy();
			}
			if (response != null)
			{
				VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Tank details saved successfully.");
				return true;
			}
			return false;
		}

		private void SetSave()
		{
			// A null BntId marks a row that was never stored; ToList copies the selection so Items
			// can be changed inside the loop.
			var item = Items.Where(x => x.BntId == null && x.BntDeleted == true).ToList();

			foreach (var itm in item)
			{
				itm.Cleanup();
				Items.Remove(itm);
			}
		}


		private void UpdateAggregates()
		{
			// Note the Sums are null protected by using "GetValueOrDefault".

			if (Items != null)
			{
				// Null capacities and weights count as zero; for example, live capacities 500 and
				// null plus a deleted 300 give a total of 500.
				_totalCapacity = Convert.ToDecimal(Items.Where(x => !x.BntDeleted).Sum(y => y.BntCapacity.GetValueOrDefault()));
				_totalWeight = Convert.ToDecimal(Items.Where(x => !x.BntDeleted).Sum(y => y.BntWeight.GetValueOrDefault()));
				_bunkerOilCount = Items.Where(x => !x.BntDeleted).Count();

				// The totals have no setters, so their change notifications are raised here.
				RaisePropertyChanged(() => TotalCapacity);
				RaisePropertyChanged(() => TotalWeight);
				RaisePropertyChanged(() => BunkerOilCount);
			}
		}


		/// <summary>
		/// "RaiseExternalCommandChanges" is used to pass up (from child items of this list view)
		/// the "RaiseCommandChanges" actions. Raise the events...
		/// </summary>
		protected override void RaiseCommandChanges()
		{
			if (RaiseExternalCommandChanges != null)
			{
				RaiseExternalCommandChanges();
			}

			base.RaiseCommandChanges();
		}

		/// <summary>
		/// Refresh this Items collection using expression criteria.
		/// </summary>
		public override async Task RefreshItems(CancellationToken token)
		{
			AddIsBusy();

			// Starts empty, so a cancelled load leaves nothing to add.
			var bunkerOilList = new List<VesselBunkerDetails>();
			var request = new VesselBunkerListRequest
			{
				VesId = _vesselId,
				OilType = _oilType
			};
			try
			{
				bunkerOilList = await VMService.DataService.SSMarineAPI.GetVesselBunkerList(request, token);
			}
			catch (OperationCanceledException)
			{
				// Do nothing if cancelled.
			}
			finally
			{
				RemoveIsBusy();
			}


			if (bunkerOilList != null && bunkerOilList.Any())
			{
				// Loaded rows are appended and the first row is selected; totals and footer are
				// recomputed even when nothing loaded, which gives zero totals when Items is
				// empty.
				AddRange(bunkerOilList.Select(x => new VesselBunkerDetailsViewModel(x, NavigationContext)).ToList());

				SelectedItem = Items.FirstOrDefault();
			}
			UpdateAggregates();
			SetFooterVisibility();
		}

		public override void Cleanup()
		{
			if (RaiseExternalCommandChanges != null)
			{
				// Dropping the delegate stops later command changes from reaching the owner after
				// cleanup.
				RaiseExternalCommandChanges = null;
			}

			base.Cleanup();
		}
	}
}
