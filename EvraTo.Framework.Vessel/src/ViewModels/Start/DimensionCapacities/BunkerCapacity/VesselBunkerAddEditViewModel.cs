/*
 * Drives the add/edit screen for one oil type's bunker tanks of a vessel. Refresh reads the
 * vessel, parent and oil type from a navigation dictionary and builds a
 * VesselBunkerCollectionViewModel for them. For the freshwater-service and gas-oil-bunker types it
 * also shows a type selector and loads its lookup list in the background. The collection's
 * RaiseExternalCommandChanges and the context's IsDirtyChanged both lead into RaiseCommandChanges,
 * so the Save button re-checks CanSave as rows change. After a successful save the new totals go
 * to the parent through the MvvmLight messenger and the screen closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.BunkerCapacity
{
	public class VesselBunkerAddEditViewModel : BaseNavigationViewModel
	{

		/// <summary>
		/// Oil type key and display name are taken from the navigation parameters in Refresh; the
		/// key is also sent back with the totals after a save.
		/// </summary>
		private string _oilType;
		private string _oilTypeName;

		private VesselBunkerCollectionViewModel _items;
		public VesselBunkerCollectionViewModel Items
		{
			get
			{
				return _items;
			}
			set
			{
				Set(() => Items, ref _items, value);
			}
		}

		/// <summary>
		/// Messenger token taken from the navigation parameters; only recipients registered with
		/// this token receive the totals after a save.
		/// </summary>
		string _parentId;


		private bool _hasRights;
		public bool HasRights
		{
			get
			{
				return _hasRights;
			}
			set
			{
				Set(() => HasRights, ref _hasRights, value);
			}
		}
		private bool _isFreshWaterTypeVisible;

		public bool IsFreshWaterTypeVisible
		{
			get { return _isFreshWaterTypeVisible; }
			set
			{
				Set(() => IsFreshWaterTypeVisible, ref _isFreshWaterTypeVisible, value);
			}
		}

		private bool _isTypeVisible;

		public bool IsTypeVisible
		{
			get { return _isTypeVisible; }
			set
			{
				Set(() => IsTypeVisible, ref _isTypeVisible, value);
			}
		}

		private List<Lookup> _freshWaterTypeList;

		public List<Lookup> FreshWaterTypeList
		{
			get { return _freshWaterTypeList; }
			set
			{
				Set(() => FreshWaterTypeList, ref _freshWaterTypeList, value);
			}
		}

		// Edit Save Command
		private RelayCommand _saveCommand;
		public RelayCommand SaveCommand
		{
			get
			{
				return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
			}
		}
		public VesselBunkerAddEditViewModel()
			: base("Bunker Capacity", "Bunker Capacity")
		{
			if (IsInDesignMode == true)
			{
				Items = new VesselBunkerCollectionViewModel();
			}

			// Written to the field rather than through the property, so no change notification is
			// raised here.
			_hasRights = VMService.ModuleService.GetSecurityKey("Vessel", "623DFB68-C6F5-4116-A13D-0D7066DA972D").Permission;
		}

		// Set up all of my Notifications.
		protected override void Initialise()
		{
			// I Like to always call my base class notifications.
			base.Initialise();
			if (NavigationContext != null)
			{
				// Unsubscribed again in Cleanup, which checks NavigationContext the same way.
				this.NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
			}
		}

		protected override void Refresh(object parameter)
		{
			// Any other parameter type skips the setup and leaves Items as it was; a dictionary
			// missing one of the four keys throws on lookup, and a non-string value throws on the
			// cast.
			var passing = parameter as Dictionary<string, object>;
			if (passing != null)
			{
				var vesselId = (string)passing["VesselId"];
				_parentId = (string)passing["ParentId"];
				_oilType = (string)passing["OilType"];
				_oilTypeName = (string)passing["OilTypeName"];

				Items = new VesselBunkerCollectionViewModel(NavigationContext, vesselId, _oilType);

				Title = _oilTypeName;

				// Only these two oil types show a selector; both fill FreshWaterTypeList, each
				// with its own lookup code. The returned task is not awaited, so Refresh carries
				// on while the list loads.
				if (_oilType == EnumsHelper.GetKeyValue(BunkerFuelType.FreshwaterService))
				{
					IsFreshWaterTypeVisible = true;
					var task = GetFreshwaterTypeDropDown(VesselAttributeLookup.vessel_channelindcode);
				}
				if (_oilType == EnumsHelper.GetKeyValue(BunkerFuelType.GasoilBunker))
				{
					IsTypeVisible = true;
					var task = GetFreshwaterTypeDropDown(VesselAttributeLookup.vessel_gobvarientcode);
				}

				// Lets row changes inside the collection re-check SaveCommand; removed again in
				// Cleanup.
				Items.RaiseExternalCommandChanges += RaiseCommandChanges;
			}
			base.Refresh(parameter);
		}
		/// <summary>
		/// Loads lookup entries into FreshWaterTypeList while the busy indicator shows; a cancelled
		/// request leaves the list unchanged, and RemoveIsBusy runs on every exit path.
		/// </summary>
		private async Task GetFreshwaterTypeDropDown(VesselAttributeLookup attributeLookupCode)
		{
			AddIsBusy();

			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();

			try
			{
				FreshWaterTypeList = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(attributeLookupCode, token);
			}
			catch (OperationCanceledException)
			{
				// Do nothing if cancelled.
			}
			finally
			{
				RemoveIsBusy();
			}
		}
		public override bool CanClose()
		{
			// Closing is refused before Refresh has built Items and while the collection is busy.
			return (Items != null) && (!Items.IsBusy);
		}

		public override void RaiseCommandChanges()
		{
			if (SaveCommand != null)
			{
				SaveCommand.RaiseCanExecuteChanged();
			}

			base.RaiseCommandChanges();
		}
		private void NavigationContext_IsDirtyChanged(object sender, EventArgs eventArgs)
		{
			RaiseCommandChanges();
		}

		private bool CanSave()
		{
			// Save is enabled only when at least one row is new or dirty, and stays disabled
			// before Items exists.
			return Items != null && Items.Any(x => x.IsNew || x.IsDirty);
		}
		private void Save()
		{
			// Global awaited Task handling that cannot be handled during these event briefings. (Not a System.Action)
			var task = SaveBunkerOil();
		}
		private async Task SaveBunkerOil()
		{
			// Items.Save returns false when the request is cancelled, and the screen then stays
			// open with no message.
			var result = await Items.Save();

			if (result == true)
			{
				// Totals are read after the save from the collection's aggregates over non-deleted
				// rows; these keys, including the "OliSubType" spelling, are what the parent's
				// recipient receives.
				var total = new Dictionary<string, object>();
				total.Add("OliSubType", _oilType);
				total.Add("TotalVolume", Items.TotalCapacity);
				total.Add("TotalWeight", Items.TotalWeight);
				Messenger.Default.Send(total, _parentId);

				CloseAfterSave();
			}
		}
		/// <summary>
		/// Detaches both event subscriptions before releasing Items, so neither the context nor the
		/// collection keeps calling into this instance.
		/// </summary>
		public override void Cleanup()
		{
			if (FreshWaterTypeList != null)
			{
				FreshWaterTypeList.Clear();
				FreshWaterTypeList = null;
			}
			if (this.NavigationContext != null)
			{
				this.NavigationContext.IsDirtyChanged -= NavigationContext_IsDirtyChanged;
			}
			if (Items != null)
			{
				Items.RaiseExternalCommandChanges -= RaiseCommandChanges;
				Items.Cleanup();
				Items = null;
			}
			if (_saveCommand != null)
			{
				_saveCommand = null;
			}
			base.Cleanup();

		}
	}
}
