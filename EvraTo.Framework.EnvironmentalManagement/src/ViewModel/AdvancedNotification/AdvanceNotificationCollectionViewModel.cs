/*
 * Manages the editable waste-detail rows of an advance notification, each an
 * AdvancedNotificationWasteDetailsViewModel whose events are subscribed when the row is created or
 * loaded here. Row events flow back into this collection. WasteTypeId changes fill a row's maximum
 * capacity from a lazily fetched tank-capacity map. MarPol changes fill its discharge-type list
 * from a per-annex cache filled by the vessel service, and quantity changes re-raise the matching
 * totals. Rows are soft-deleted by flag, so totals, counts and save lists filter on IsDeleted. The
 * _isInitializeMergeWasteRecords flag brackets loading and lookup setup, making lookups share one
 * cancellation token and suppressing automatic capacity fill.
 */
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls.GridView;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using static EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Model.Icons;
using System.Collections.Generic;
using System.ComponentModel;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AdvancedNotification
{
	public class AdvanceNotificationCollectionViewModel : BaseEditableCollection<AdvancedNotificationWasteDetailsViewModel>
	{
		/// <summary>
		/// Owner callback, invoked whenever any subscribed row raises PropertyChanged and whenever
		/// the busy state changes; Cleanup sets it to null.
		/// </summary>
		public Action RaiseOnMarpolEntityPropertyChange;
		private List<Lookup> _annexTypesDescriptionByMarpolId;
		/// <summary>
		/// Keyed by row ID; each inner map holds "PlannedArrivalId" and "ROBMaxCapacityId", the
		/// EndIds of the discharge and retained records merged into that row. While it is null,
		/// GetSplitedWasteRecordsForSaveEntity drops deleted rows instead of sending them.
		/// </summary>
		private Dictionary<string, Dictionary<string, string>> _wasteRecordByGuidByWasteTypeId = null;
		private int _actualItemsCount;
		private RelayCommand _removeCommand;
		/// <summary>
		/// While true, GetCancellationToken reuses the current token instead of replacing it, and
		/// SetMaxCapacity does nothing.
		/// </summary>
		private bool _isInitializeMergeWasteRecords = false;
		private string _vesselId = null;
		/// <summary>
		/// Cache of discharge types per annex type, filled one key at a time by
		/// GetDichargeTypesAsyncIfNotFetchAlready.
		/// </summary>
		private Dictionary<EnvironmentCategoriesType, List<CategoriesDetail>> _dischargeTypeListByMarpolType = null;
		/// <summary>
		/// Maps a waste type key to its tank capacity; stays null until a non-null capacity
		/// response arrives.
		/// </summary>
		private Dictionary<string, float> _maxCapacityByWasteTypeId = null;

		public List<Lookup> AnnexTypesDescriptionByMarpolId
		{
			get { return _annexTypesDescriptionByMarpolId; }
			set { Set(() => AnnexTypesDescriptionByMarpolId, ref _annexTypesDescriptionByMarpolId, value); }
		}

		public bool IsFooterVisible
		{
			get
			{
				// True while at least one row is not soft-deleted; rows flagged IsDeleted stay in
				// the collection but are hidden from the footer.
				return this.Any(obj => !obj.IsDeleted);
			}
		}

		public decimal? TotalArrivalDischargeVolume
		{
			get
			{
				// LINQ Sum over decimal? skips nulls and yields 0 for an empty sequence, so with
				// rows present but all deleted this is 0, not null.
				return (this.Any() ? this.Where(obj => !obj.IsDeleted).Sum(obj => obj.ArrivalDischargeVol) : new decimal?(0));
			}
		}

		public decimal? TotalPlannedDischargeVolume
		{
			get
			{
				return (this.Any() ? this.Where(obj => !obj.IsDeleted).Sum(obj => obj.PlannedQty) : new decimal?(0));
			}
		}

		public decimal? TotalMaximumCapacity
		{
			get
			{
				return (this.Any() ? this.Where(obj => !obj.IsDeleted).Sum(obj => obj.MaximumCapacity) : new decimal?(0));
			}
		}

		public decimal? TotalDischargedRetained
		{
			get
			{
				return (this.Any() ? this.Where(obj => !obj.IsDeleted).Sum(obj => obj.DischargedRetained) : new decimal?(0));
			}
		}

		public bool IsDischargeMode { get; private set; }

		public int ActualItemsCount
		{
			get { return _actualItemsCount; }
			set { Set(() => ActualItemsCount, ref _actualItemsCount, value); }
		}

		public RelayCommand RemoveCommand
		{
			// Created lazily on first access; RaiseCommandChanges only refreshes CanExecute once
			// it exists.
			get { return _removeCommand ?? (_removeCommand = new RelayCommand(RemoveAdvanceNotification, CanRemoveAdvanceNotification)); }
		}

		public AdvanceNotificationCollectionViewModel(string vesselId, bool isDischargeMode, INavigationContext context) : base(context)
		{
			IsDischargeMode = isDischargeMode;
			_vesselId = vesselId;
			// Adding or removing rows refreshes footer visibility and the live count. Soft deletes
			// do not raise this event, so RemoveAdvanceNotification refreshes them itself.
			CollectionChanged += AddAdvanceCollectionViewModelCollectionChanged;
		}

		public AdvanceNotificationCollectionViewModel(List<AdvancedNotificationWasteDetails> items, string vesselId, bool isDischargeMode, INavigationContext context) : base(context)
		{
			IsDischargeMode = isDischargeMode;
			_vesselId = vesselId;
			CollectionChanged += AddAdvanceCollectionViewModelCollectionChanged;
			// The flag is raised while rows are loaded. Setting MarPol on each loaded row triggers
			// a discharge-type fetch, and all of them share the current token instead of each one
			// getting a new one.
			_isInitializeMergeWasteRecords = true;
			InitialiseWasteRecords(items);
			_isInitializeMergeWasteRecords = false;
		}

		/// <summary>
		/// Design-time constructor; it adds one sample row only when IsInDesignMode is true, so at
		/// run time the collection starts empty.
		/// </summary>
		public AdvanceNotificationCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
		{
			var defaultPlannedQty = 10;
			var defaultArrivalDischargeVol = 20;
			var defaultMaximumCapacity = 150;

			if (IsInDesignMode)
			{
				AddRange(new List<AdvancedNotificationWasteDetailsViewModel>
				{
					new AdvancedNotificationWasteDetailsViewModel(NavigationContext)
					{
						MarPol = EnumsHelper.GetKeyValue(EnvironmentCategoriesType.AnnexSix),
						WasteTypeId = "ADV00001",
						WasteType = EnumsHelper.GetDescription(AnnexIDischargeTypes.SlopstoShoreFacility),
						PlannedQty = defaultPlannedQty,
						ArrivalDischargeVol = defaultArrivalDischargeVol,
						MaximumCapacity = defaultMaximumCapacity,
						DischargeTypeItems = new List<CategoriesDetail>()
						{
							new CategoriesDetail()
							{
								EncId = "ADV00001",
								EncDescription = EnumsHelper.GetDescription(AnnexIDischargeTypes.SlopstoShoreFacility)
							}
						}
					}
				});
			}
		}

		public override Task RefreshItems(CancellationToken token)
		{
			// Nothing is reloaded; the collection only changes through the constructors, Create
			// and soft deletes.
			return Task.FromResult<AdvancedNotificationWasteDetailsViewModel>(null);
		}

		public override object Create()
		{
			// The collection is marked dirty before the row exists. The new row's DischargeToPort
			// follows the mode this collection was built with.
			AddIsDirty();

			AdvancedNotificationWasteDetailsViewModel addAdvancedNotificationWasteDetailsViewModel = new AdvancedNotificationWasteDetailsViewModel(NavigationContext, false)
			{
				DischargeToPort = IsDischargeMode
			};
			addAdvancedNotificationWasteDetailsViewModel.SetStartMarkDirty();
			addAdvancedNotificationWasteDetailsViewModel.IsDuplicateWasteIdExist += CheckForDuplicateWasteIdExistInCollection;
			addAdvancedNotificationWasteDetailsViewModel.PropertyChanged += MarpolEntityPropertyChanged;
			addAdvancedNotificationWasteDetailsViewModel.ArrivalDischargeVolChanged += MarpolEntityArrivalDischargeVolChanged;
			addAdvancedNotificationWasteDetailsViewModel.MaximumCapacityChanged += MarpolEntityMaximumCapacityChanged;
			addAdvancedNotificationWasteDetailsViewModel.DischargedRetainedChanged += MarpolEntityDischargedRetainedChanged;
			addAdvancedNotificationWasteDetailsViewModel.PlannedQtyChanged += MarpolEntityPlannedQtyChanged;
			addAdvancedNotificationWasteDetailsViewModel.MarPolChanged += MarpolEntityMarPolChanged;
			addAdvancedNotificationWasteDetailsViewModel.WasteTypeIdChanged += MarpolEntityWasteTypeIdChanged;
			// The row gets the same handlers as loaded rows and becomes SelectedItem; this method
			// does not add it to the collection.
			SelectedItem = addAdvancedNotificationWasteDetailsViewModel;
			return addAdvancedNotificationWasteDetailsViewModel;
		}

		protected override bool ValidateItem(AdvancedNotificationWasteDetailsViewModel item, IDictionary<string, object> oldValues)
		{
			// Validation is left entirely to the row; oldValues is not consulted.
			return item.Validate();
		}

		protected override List<MenuItem> InitialiseContextMenu()
		{
			return new List<MenuItem>()
			   {
					new MenuItem() { Label = "Remove", Command = RemoveCommand, Icon = new ResourceIcon("RemoveGeometry") }
			   };
		}

		protected override void RaiseCommandChanges()
		{
			if (_removeCommand != null)
			{
				// The command is only notified if it has been created, so no command is built just
				// to raise this.
				_removeCommand.RaiseCanExecuteChanged();
			}

			base.RaiseCommandChanges();
		}

		protected override void OnIsBusyChanged()
		{
			base.OnIsBusyChanged();
			// Busy changes are forwarded to the owner as well, so it can re-evaluate its own state
			// while lookups load.
			RaiseMarpolEntityPropertyChange();
		}

		protected override void UpdateItem(AdvancedNotificationWasteDetailsViewModel item)
		{
			UpdateActualItemsCount();
		}

		protected override void Cancel(AdvancedNotificationWasteDetailsViewModel item, IDictionary<string, object> oldValues)
		{
			// Only a row that is not in the collection is cleaned up on cancel; a cancelled edit
			// of an existing row leaves it and its subscriptions intact.
			if (item != null && !Contains(item))
			{
				item.Cleanup();
			}
		}

		private void InitializeAndMergeWasteRecords(List<AdvancedNotificationWasteDetails> wasteRecords)
		{
			// Records are grouped by WasteTypeId, and only groups of two or more become a row.
			// That row takes PlannedQty and ArrivalDischargeVol from the first record with
			// DischargeToPort true, and DischargedRetained and MaximumCapacity from the first with
			// it false. Both EndIds are remembered by row ID.
			if (wasteRecords != null && wasteRecords.Any())
			{
				_wasteRecordByGuidByWasteTypeId = new Dictionary<string, Dictionary<string, string>>();

				var wasteRecordByWasteTypeName = wasteRecords.GroupBy(obj => obj.WasteTypeId).ToDictionary(obj => obj.Key, obj => obj.ToList());
				var uniqueIds = wasteRecordByWasteTypeName.Keys.ToList();
				foreach (var wasteTypeId in uniqueIds)
				{
					if (!(wasteRecordByWasteTypeName[wasteTypeId].Count >= 2))
					{
						continue;
					}

					var wastRecordViewType = wasteRecordByWasteTypeName[wasteTypeId].FirstOrDefault(obj => obj.DischargeToPort);
					var wasteRecordRobType = wasteRecordByWasteTypeName[wasteTypeId].FirstOrDefault(obj => !obj.DischargeToPort);

					var newViewModel = new AdvancedNotificationWasteDetailsViewModel(NavigationContext, false);
					newViewModel.IsDuplicateWasteIdExist += CheckForDuplicateWasteIdExistInCollection;
					newViewModel.PropertyChanged += MarpolEntityPropertyChanged;
					newViewModel.ArrivalDischargeVolChanged += MarpolEntityArrivalDischargeVolChanged;
					newViewModel.MaximumCapacityChanged += MarpolEntityMaximumCapacityChanged;
					newViewModel.DischargedRetainedChanged += MarpolEntityDischargedRetainedChanged;
					newViewModel.PlannedQtyChanged += MarpolEntityPlannedQtyChanged;
					newViewModel.MarPolChanged += MarpolEntityMarPolChanged;
					newViewModel.WasteTypeIdChanged += MarpolEntityWasteTypeIdChanged;
					// MarPol and WasteTypeId prefer the discharge record and fall back to the
					// retained one; with neither present they are null.
					newViewModel.MarPol = wastRecordViewType != null ? wastRecordViewType.MarPol : wasteRecordRobType != null ? wasteRecordRobType.MarPol : null;
					newViewModel.WasteTypeId = wastRecordViewType != null ? wastRecordViewType.WasteTypeId : wasteRecordRobType != null ? wasteRecordRobType.WasteTypeId : null;
					newViewModel.PlannedQty = wastRecordViewType?.PlannedQty;
					newViewModel.ArrivalDischargeVol = wastRecordViewType?.ArrivalDischargeVol;
					newViewModel.DischargedRetained = wasteRecordRobType?.DischargedRetained;
					newViewModel.MaximumCapacity = wasteRecordRobType?.MaximumCapacity;
					newViewModel.SetStartMarkDirty();

					// The row ID is the key, so the split save can give each half back its stored
					// EndId even after the row is soft-deleted.
					_wasteRecordByGuidByWasteTypeId[newViewModel.ID] = new Dictionary<string, string>();
					_wasteRecordByGuidByWasteTypeId[newViewModel.ID]["PlannedArrivalId"] = wastRecordViewType?.EndId;
					_wasteRecordByGuidByWasteTypeId[newViewModel.ID]["ROBMaxCapacityId"] = wasteRecordRobType?.EndId;

					Add(newViewModel);
				}
			}

			UpdateActualItemsCount();
		}

		private void InitialiseWasteRecords(List<AdvancedNotificationWasteDetails> wasteRecords)
		{
			// One row is created per stored record, with no merging. Values are assigned after the
			// handlers are attached, so MarPol and WasteTypeId changes fire their handlers during
			// load. The rows are added in a single AddRange.
			if (wasteRecords != null && wasteRecords.Any())
			{
				List<AdvancedNotificationWasteDetailsViewModel> items = new List<AdvancedNotificationWasteDetailsViewModel>();

				foreach (var wasteRecord in wasteRecords)
				{
					var newViewModel = new AdvancedNotificationWasteDetailsViewModel(NavigationContext, false);
					newViewModel.IsDuplicateWasteIdExist += CheckForDuplicateWasteIdExistInCollection;
					newViewModel.PropertyChanged += MarpolEntityPropertyChanged;
					newViewModel.ArrivalDischargeVolChanged += MarpolEntityArrivalDischargeVolChanged;
					newViewModel.MaximumCapacityChanged += MarpolEntityMaximumCapacityChanged;
					newViewModel.DischargedRetainedChanged += MarpolEntityDischargedRetainedChanged;
					newViewModel.PlannedQtyChanged += MarpolEntityPlannedQtyChanged;
					newViewModel.MarPolChanged += MarpolEntityMarPolChanged;
					newViewModel.WasteTypeIdChanged += MarpolEntityWasteTypeIdChanged;
					newViewModel.EndId = wasteRecord.EndId;
					newViewModel.MarPol = wasteRecord.MarPol;
					newViewModel.WasteTypeId = wasteRecord.WasteTypeId;
					newViewModel.PlannedQty = wasteRecord.PlannedQty;
					newViewModel.ArrivalDischargeVol = wasteRecord.ArrivalDischargeVol;
					newViewModel.DischargedRetained = wasteRecord.DischargedRetained;
					newViewModel.MaximumCapacity = wasteRecord.MaximumCapacity;
					newViewModel.DischargeToPort = wasteRecord.DischargeToPort;
					// SetStartMarkDirty runs after all values are set, so the loaded values count
					// as the starting state and not as edits.
					newViewModel.SetStartMarkDirty();

					items.Add(newViewModel);
				}

				AddRange(items);
			}

			UpdateActualItemsCount();
		}

		public List<AdvancedNotificationWasteDetails> GetSplitedWasteRecordsForSaveEntity()
		{
			List<AdvancedNotificationWasteDetails> wasteRecords = new List<AdvancedNotificationWasteDetails>();

			// With no merge map, every live row becomes two new records, a discharge one
			// (DischargeToPort true) and a retained one (false). Deleted rows are dropped, and no
			// EndId is sent. For example, 3 live rows give 6 records, the 3 discharge records
			// first.
			if (_wasteRecordByGuidByWasteTypeId == null)
			{
				wasteRecords.AddRange(Items.Where(obj => !obj.IsDeleted)
							.Select(obj => new AdvancedNotificationWasteDetails()
							{
								MarPol = obj.MarPol,
								WasteTypeId = obj.WasteTypeId,
								ArrivalDischargeVol = obj.ArrivalDischargeVol,
								PlannedQty = obj.PlannedQty,
								DischargeToPort = true
							}).ToList()
				);

				wasteRecords.AddRange(Items.Where(obj => !obj.IsDeleted)
							.Select(obj => new AdvancedNotificationWasteDetails()
							{
								MarPol = obj.MarPol,
								WasteTypeId = obj.WasteTypeId,
								DischargedRetained = obj.DischargedRetained,
								MaximumCapacity = obj.MaximumCapacity,
								DischargeToPort = false
							}).ToList()
				);
			}
			else
			{
				// Merged rows are kept even when deleted, carrying IsDeleted and the EndId stored
				// for that half. Rows added later have no entry, get a null EndId and are sent
				// only while not deleted.
				wasteRecords.AddRange(Items.Where(obj => _wasteRecordByGuidByWasteTypeId.ContainsKey(obj.ID) || !obj.IsDeleted)
							.Select(obj => new AdvancedNotificationWasteDetails()
							{
								EndId = _wasteRecordByGuidByWasteTypeId.ContainsKey(obj.ID) ? _wasteRecordByGuidByWasteTypeId[obj.ID]["PlannedArrivalId"] : null,
								MarPol = obj.MarPol,
								WasteTypeId = obj.WasteTypeId,
								DischargeToPort = true,
								IsDeleted = obj.IsDeleted,
								ArrivalDischargeVol = obj.ArrivalDischargeVol,
								PlannedQty = obj.PlannedQty
							}).ToList()
				);

				wasteRecords.AddRange(Items.Where(obj => _wasteRecordByGuidByWasteTypeId.ContainsKey(obj.ID) || !obj.IsDeleted)
							.Select(obj => new AdvancedNotificationWasteDetails()
							{
								EndId = _wasteRecordByGuidByWasteTypeId.ContainsKey(obj.ID) ? _wasteRecordByGuidByWasteTypeId[obj.ID]["ROBMaxCapacityId"] : null,
								MarPol = obj.MarPol,
								WasteTypeId = obj.WasteTypeId,
								DischargeToPort = false,
								IsDeleted = obj.IsDeleted,
								DischargedRetained = obj.DischargedRetained,
								MaximumCapacity = obj.MaximumCapacity
							}).ToList()
				);
			}

			return wasteRecords;
		}

		public List<AdvancedNotificationWasteDetails> GetWasteRecordsForSaveEntity()
		{
			// The condition reduces to IsDirty || has EndId || !IsDeleted. The only rows excluded
			// are deleted, clean rows that never had an EndId. Deleted rows with an EndId are
			// still returned.
			return this.Where(obj => !(!obj.IsDirty && (!string.IsNullOrWhiteSpace(obj.EndId) || obj.IsDeleted)) || !string.IsNullOrWhiteSpace(obj.EndId)).Select(obj => obj.Entity).ToList();
		}

		public async Task InitialiseLookupsIfNotAsync()
		{
			// The flag makes both lookups below share the current cancellation token. Each lookup
			// is fetched only if still null, so a cancelled fetch is retried on the next call.
			_isInitializeMergeWasteRecords = true;
			var token = GetCancellationToken();

			if (AnnexTypesDescriptionByMarpolId == null)
			{
				await SetAnnexTypeListAsync(token);
			}

			if (_maxCapacityByWasteTypeId == null)
			{
				await SetDischargeTanksCapacityAsync(_vesselId, token);
			}

			_isInitializeMergeWasteRecords = false;
		}

		private async Task SetAnnexTypeListAsync(CancellationToken token)
		{
			AddIsBusy();
			try
			{
				// A cancellation is swallowed, and the property then stays null.
				AnnexTypesDescriptionByMarpolId = await VMService.DataService.VesselServiceCoreAPI.GetAnnexureType(token);
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}
		}

		private void UpdateActualItemsCount()
		{
			// Soft-deleted rows are excluded; for 5 rows with 2 deleted, ActualItemsCount is 3.
			ActualItemsCount = this.Count(obj => !obj.IsDeleted);
		}

		private void AddAdvanceCollectionViewModelCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			RaisePropertyChanged(() => IsFooterVisible);
			UpdateActualItemsCount();
		}

		private void MarpolEntityPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaiseMarpolEntityPropertyChange();
		}

		private void MarpolEntityWasteTypeIdChanged(object sender, EventArgs e)
		{
			// sender is cast with "as", so a sender of another type reaches SetMaxCapacity as
			// null, which it ignores.
			var viewModel = sender as AdvancedNotificationWasteDetailsViewModel;
			SetMaxCapacity(viewModel);
		}

		private void MarpolEntityMarPolChanged(object sender, EventArgs e)
		{
			var viewModel = sender as AdvancedNotificationWasteDetailsViewModel;
			SetDischargeTypeItems(viewModel);
		}


		private void MarpolEntityPlannedQtyChanged(object sender, EventArgs e)
		{
			RaisePropertyChanged(() => TotalPlannedDischargeVolume);
		}

		private void MarpolEntityDischargedRetainedChanged(object sender, EventArgs e)
		{
			RaisePropertyChanged(() => TotalDischargedRetained);
		}

		private void MarpolEntityMaximumCapacityChanged(object sender, EventArgs e)
		{
			RaisePropertyChanged(() => TotalMaximumCapacity);
		}

		private void MarpolEntityArrivalDischargeVolChanged(object sender, EventArgs e)
		{
			RaisePropertyChanged(() => TotalArrivalDischargeVolume);
		}

		public void SetDischargeTypeItems(AdvancedNotificationWasteDetailsViewModel item)
		{
			if (item != null && !string.IsNullOrWhiteSpace(item.MarPol))
			{
				// The MarPol key is mapped to an enum member name and parsed; a name that
				// Enum.Parse cannot match throws here.
				EnvironmentCategoriesType annexType = (EnvironmentCategoriesType)Enum.Parse(typeof(EnvironmentCategoriesType), EnumsHelper.GetEnumItemFromKeyValue(typeof(EnvironmentCategoriesType), item.MarPol));
				GetDichargeTypesAsyncIfNotFetchAlready(annexType, () =>
				{
					// Each row gets its own copy of the cached list, so editing one row's list
					// does not change the cache or other rows.
					item.DischargeTypeItems = new List<CategoriesDetail>(_dischargeTypeListByMarpolType[annexType]);
				});
			}
		}

		private void GetDichargeTypesAsyncIfNotFetchAlready(EnvironmentCategoriesType annexTypes, Action onCompleted)
		{
			if (_dischargeTypeListByMarpolType == null)
			{
				_dischargeTypeListByMarpolType = new Dictionary<EnvironmentCategoriesType, List<CategoriesDetail>>();
			}

			// On a cache miss, the fetch is started without being awaited, and the callback runs
			// when it completes. On a hit, the callback runs at once.
			if (!_dischargeTypeListByMarpolType.ContainsKey(annexTypes))
			{
				CancellationToken token = GetCancellationToken();
				var getDichargeTypes = GetWasteDischargeTypesAsync(annexTypes, token, response =>
				{
					_dischargeTypeListByMarpolType[annexTypes] = response;
					onCompleted?.Invoke();
				});
			}
			else
			{
				onCompleted?.Invoke();
			}
		}

		private async Task GetWasteDischargeTypesAsync(EnvironmentCategoriesType type, CancellationToken token, Action<List<CategoriesDetail>> onCompleted)
		{
			AddIsBusy();
			List<CategoriesDetail> response = null;

			try
			{
				var request = new EnvironmentCategoryRequest()
				{
					CategoriesTypeEnum = new List<EnvironmentCategoriesType>() { type },
				};
				response = await VMService.DataService.VesselServiceCoreAPI.GetEnvironmentalCategories(request, token);
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}
			// After a cancellation or a null response, no callback runs and the cache gets no
			// entry, so the next request for this annex type fetches again.
			if (onCompleted != null && response != null)
			{
				onCompleted(response);
			}
		}

		private async Task SetDischargeTanksCapacityAsync(string vesselId, CancellationToken token)
		{
			AddIsBusy();

			DischargeTanksCapacity response = null;

			try
			{
				response = await VMService.DataService.VesselServiceCoreAPI.GetDischargeTanksCapacity(vesselId, token);
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}

			if (response != null)
			{
				// Five waste type keys are mapped to three capacities: two share BilgeCapacity and
				// two share SludgeCapacity.
				_maxCapacityByWasteTypeId = new Dictionary<string, float>
				{ //waste type id, capacity
					{ EnumsHelper.GetKeyValue(AnnexIDischargeTypes.SlopstoShoreFacility), response.SlopCapacity },
					{ EnumsHelper.GetKeyValue(AnnexIDischargeTypes.OilFuelTankWashing), response.BilgeCapacity },
					{ EnumsHelper.GetKeyValue(AnnexIDischargeTypes.ObstructedOverboardFlow), response.SludgeCapacity },
					{ EnumsHelper.GetKeyValue(AnnexIDischargeTypes.UnobstructedOverboardFlow), response.BilgeCapacity },
					{ EnumsHelper.GetKeyValue(AnnexIDischargeTypes.IncineratorAshDisposal), response.SludgeCapacity }
				};
			}
		}

		private void SetMaxCapacity(AdvancedNotificationWasteDetailsViewModel item)
		{
			// Capacity is filled in only outside loading, only in retained (non-discharge) mode,
			// and only for rows whose maximum capacity is read-only; other rows keep what the user
			// entered.
			if (!_isInitializeMergeWasteRecords && !IsDischargeMode && item != null && item.IsMaxCapacityReadOnly)
			{
				if (!string.IsNullOrWhiteSpace(item.WasteTypeId) && _maxCapacityByWasteTypeId != null && _maxCapacityByWasteTypeId.ContainsKey(item.WasteTypeId))
				{
					// The float capacity becomes a decimal; Convert.ToDecimal(float) keeps about 7
					// significant digits, so 12.5f becomes 12.5m.
					item.MaximumCapacity = Convert.ToDecimal(_maxCapacityByWasteTypeId[item.WasteTypeId]);
				}
			}
		}

		private bool CheckForDuplicateWasteIdExistInCollection(AdvancedNotificationWasteDetailsViewModel item)
		{
			// The row itself (by Equals) and deleted rows are ignored, so a deleted row's waste
			// type can be reused. Two rows with null WasteTypeId also count as duplicates.
			return this.Any(obj => !Equals(obj, item) && !obj.IsDeleted && obj.WasteTypeId == item.WasteTypeId);
		}

		private CancellationToken GetCancellationToken()
		{
			if (_isInitializeMergeWasteRecords)
			{
				// During initialisation, calls share the current token. Otherwise the current
				// token is released and a new one is created for each request.
				return base.GetCurrentCancellationToken();
			}
			else
			{
				base.ReleaseCurrentCancelationToken();
				return base.CreateCurrentCancelationToken();
			}
		}

		private void RemoveAdvanceNotification()
		{
			if (CanRemoveAdvanceNotification())
			{
				VMService.DialogService.Confirm("Are you sure you want to delete selected record?", canDelete =>
				{
					if (canDelete.HasValue && canDelete.Value)
					{
						// The row is only flagged, not removed, so it still reaches the save
						// lists. Since CollectionChanged does not fire, the totals, footer and
						// count are raised by hand.
						SelectedItem.IsDeleted = true;
						SelectedItem = null;
						RaisePropertyChanged(() => TotalArrivalDischargeVolume);
						RaisePropertyChanged(() => TotalMaximumCapacity);
						RaisePropertyChanged(() => TotalDischargedRetained);
						RaisePropertyChanged(() => TotalPlannedDischargeVolume);
						RaisePropertyChanged(() => IsFooterVisible);
						UpdateActualItemsCount();
					}
				});
			}
		}

		private bool CanRemoveAdvanceNotification()
		{
			// Removal needs a selection and is blocked while busy or while a row is being edited.
			return !IsBusy && !IsInEditMode && SelectedItem != null;
		}

		public void ClearAllIsDirty()
		{
			foreach (var item in this)
			{
				item.ClearIsDirty();
			}
		}

		private void RaiseMarpolEntityPropertyChange()
		{
			if (RaiseOnMarpolEntityPropertyChange != null)
			{
				RaiseOnMarpolEntityPropertyChange();
			}
		}

		public override void Cleanup()
		{
			// The owner callback is dropped first, so no notification reaches the owner during
			// teardown.
			RaiseOnMarpolEntityPropertyChange = null;

			if (_wasteRecordByGuidByWasteTypeId != null)
			{
				foreach (var id in _wasteRecordByGuidByWasteTypeId.Keys.ToList())
				{
					_wasteRecordByGuidByWasteTypeId[id].Clear();
				}
				_wasteRecordByGuidByWasteTypeId.Clear();
				_wasteRecordByGuidByWasteTypeId = null;
			}

			if (_dischargeTypeListByMarpolType != null)
			{
				_dischargeTypeListByMarpolType.Clear();
				_dischargeTypeListByMarpolType = null;
			}

			if (_maxCapacityByWasteTypeId != null)
			{
				_maxCapacityByWasteTypeId.Clear();
				_maxCapacityByWasteTypeId = null;
			}

			if (AnnexTypesDescriptionByMarpolId != null)
			{
				AnnexTypesDescriptionByMarpolId.Clear();
				AnnexTypesDescriptionByMarpolId = null;
			}

			_removeCommand = null;
			// The per-property handlers are detached from every row in a snapshot list. The
			// IsDuplicateWasteIdExist handler is not detached here. base.Cleanup runs last.
			this.ToList().ForEach(entity =>
			{
				entity.PropertyChanged -= MarpolEntityPropertyChanged;
				entity.ArrivalDischargeVolChanged -= MarpolEntityArrivalDischargeVolChanged;
				entity.MaximumCapacityChanged -= MarpolEntityMaximumCapacityChanged;
				entity.DischargedRetainedChanged -= MarpolEntityDischargedRetainedChanged;
				entity.PlannedQtyChanged -= MarpolEntityPlannedQtyChanged;
				entity.MarPolChanged -= MarpolEntityMarPolChanged;
				entity.WasteTypeIdChanged -= MarpolEntityWasteTypeIdChanged;
			});

			base.Cleanup();
		}
	}
}
