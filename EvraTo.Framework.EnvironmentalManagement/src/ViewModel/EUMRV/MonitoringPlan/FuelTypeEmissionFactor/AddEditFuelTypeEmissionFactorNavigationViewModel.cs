/*
 * Backs the popup that adds or edits one fuel type emission factor record for a vessel.
 * RefreshAsync loads three lookup sets in parallel: fuel types, density methods, and fuel origins
 * with factor references. It then builds FuelType from the entity passed in (edit) or as a new
 * record for the vessel (add), and wires the density method checkboxes to it. The checkboxes are
 * set from FuelType.DensityMethodValue when editing, and their checked BitValues are folded back
 * into that value on save. Save is enabled only while the navigation context is dirty, and a
 * successful save broadcasts a refresh message and closes. Cleanup detaches the handlers that
 * RefreshAsync attached and releases the lists.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using FuelType = EvraTo.DataServices.Shared.Enumerations.VoyageReporting.FuelType;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan.FuelTypeEmissionFactor
{
	/// <summary xml:space="preserve">
	/// This view model serves the purpose of holding and passing information
	/// to and from the AddEditFuelTypeEmissionFactorPopupView.xaml file.
	/// 
	/// Created: 13/03/2019
	/// </summary>
	public class AddEditFuelTypeEmissionFactorNavigationViewModel : BaseNavigationViewModel
	{
		#region Fields
		/// <summary>
		/// Count of checked density method items, recomputed in DensityMethod_PropertyChanged; it
		/// is separate from DensityMethodList.SelectedItemCount, which the selection command and
		/// SetEditData maintain.
		/// </summary>
		private int _densityMethodCount;
		private SpecialisedObservableCollection<LookupViewModel> _fuelOriginList;
		private SpecialisedObservableCollection<LookupViewModel> _factorReferenceList;
		private List<SeempAttributeLookup> _fuelTypeList;
		private FuelTypeEmissionFactorViewModel _fuelType;
		private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> _densityMethodList;
		private RelayCommand _saveCommand;
		private RelayCommand _densityMethodSelectionCommand;
		#endregion
		#region Public Properties

		/// <summary>
		/// This property contains the number of item
		/// being selected off the list
		/// </summary>
		public int DensityMethodCount
		{
			get => _densityMethodCount;
			set => Set(() => DensityMethodCount, ref _densityMethodCount, value);
		}

		public SpecialisedObservableCollection<LookupViewModel> FuelOriginList
		{
			get => _fuelOriginList;
			set => Set(() => FuelOriginList, ref _fuelOriginList, value);
		}

		public SpecialisedObservableCollection<LookupViewModel> FactorReferenceList
		{
			get => _factorReferenceList;
			set => Set(() => FactorReferenceList, ref _factorReferenceList, value);
		}

		public List<SeempAttributeLookup> FuelTypeList
		{
			get => _fuelTypeList;
			set => Set(() => FuelTypeList, ref _fuelTypeList, value);
		}

		public FuelTypeEmissionFactorViewModel FuelType
		{
			get => _fuelType;
			set => Set(() => FuelType, ref _fuelType, value);
		}

		public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> DensityMethodList
		{
			get => _densityMethodList;
			set => Set(() => DensityMethodList, ref _densityMethodList, value);
		}

		/// <summary>
		/// Created on first access; its CanExecute (CanSave) is re-evaluated through
		/// RaiseCommandChanges whenever FuelType or a density item raises PropertyChanged.
		/// </summary>
		public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

		/// <summary>
		/// Only refreshes DensityMethodList.SelectedItemCount; it does not touch
		/// DensityMethodCount.
		/// </summary>
		public RelayCommand DensityMethodSelectionCommand => _densityMethodSelectionCommand ?? (_densityMethodSelectionCommand = new RelayCommand(DensityMethodSelectionChanged));
		#endregion
		#region Constructors

		/// <summary>
		/// Empty constructor used only by the VS designer so the preview window would display
		/// </summary>
		public AddEditFuelTypeEmissionFactorNavigationViewModel() : base("", "", null)
		{
			// Outside the designer this constructor sets nothing, so every list and FuelType stay
			// null until RefreshAsync runs.
			if (IsInDesignMode)
			{
				FuelOriginList = new SpecialisedObservableCollection<LookupViewModel>() { new LookupViewModel(NavigationContext) { Identifier = "1", Description = "Tank" } };
				FuelTypeList = new List<SeempAttributeLookup>() { new SeempAttributeLookup() { SalDescription = "LNG", SalId = "1" } };
				FactorReferenceList = new SpecialisedObservableCollection<LookupViewModel>() { new LookupViewModel(NavigationContext) { Description = "Test", Identifier = "1" } };
				// FirstOrDefault cannot return null here because each list was just created with
				// exactly one item.
				FuelType = new FuelTypeEmissionFactorViewModel(NavigationContext)
				{
					FuelOriginId = FuelOriginList.FirstOrDefault().Identifier,
					FuelTypeId = FuelTypeList.FirstOrDefault().SalId,
					OtherFuelType = "Test fuel type.",
					FactorReferenceId = FactorReferenceList.FirstOrDefault().Identifier,
					Factor = 10.25m,
					Methodologies = "Test 1 \n Test 2 \n Test 3"
				};

				List<TableAttribute> tabList = new List<TableAttribute>
				{
					new TableAttribute { AttributeDescription = "Emission Sources" } ,
					new TableAttribute { AttributeDescription = "Exhaust Gas Duct" } ,
					new TableAttribute { AttributeDescription = "Fuel Line" }
				};

				// Uses the design-time navigation context rather than NavigationContext, unlike
				// GetDensityMethod.
				DensityMethodList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(tabList.Select(x => new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel> { Entity = new MultiSelectDropDownViewModel(x, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false) }).ToList());
			}
		}
		#endregion
		#region Overrides

		/// <summary>
		/// Loads the lookup data and the fuel type being added or edited
		/// </summary>
		/// <param name="parameter"></param>
		public async override Task RefreshAsync(object parameter)
		{
			// The previous token is released before a new one is created, and all three loads
			// below share the new token.
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();

			// Each loader catches OperationCanceledException, so WhenAll still completes on
			// cancellation; a cancelled loader leaves its list as it was (null on the first
			// refresh). DensityMethodList must be loaded before SetData or SetEditData, because
			// both attach handlers to its items.
			await Task.WhenAll(GetFuelType(token), GetDensityMethod(token), GetFuelOriginAndFactorReference(token));

			// When parameter is not an EumrvNavParameter, no FuelType is built, no handlers are
			// attached and the title is left unchanged.
			if (parameter is EumrvNavParameter refreshParameter)
			{
				// Edit mode only when the entity is a FuelTypeEmissionFactor with a non-blank
				// EetId; a null entity, another type, or a blank id all fall to add mode.
				if (refreshParameter.Entity is EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.FuelTypeEmissionFactor refreshEntity && !string.IsNullOrWhiteSpace(refreshEntity.EetId))
				{
					Description = Title = "Edit Fuel Type and Emission Factor";
					FuelType = new FuelTypeEmissionFactorViewModel(refreshEntity, NavigationContext);
					SetEditData();
				}
				else
				{
					Description = Title = "Add Fuel Type and Emission Factor";
					FuelType = new FuelTypeEmissionFactorViewModel(NavigationContext, false) { VesId = refreshParameter.VesselId };

					SetData();
				}

				if (FuelType != null)
				{
					// Handlers are attached to the instance just created; Cleanup removes the same
					// two.
					FuelType.SetStartMarkDirty();
					FuelType.PropertyChanged += FuelType_PropertyChanged;
					FuelType.SaveExecuted += FuelType_SaveExecuted;
				}
			}
		}

		public override void RaiseCommandChanges()
		{
			// SaveCommand is refreshed before the base class refreshes its own commands.
			SaveCommand?.RaiseCanExecuteChanged();

			base.RaiseCommandChanges();
		}
		#endregion
		#region Methods
		private void DensityMethodSelectionChanged()
		{
			if (DensityMethodList != null)
			{
				// Entries with a null Entity are skipped rather than counted.
				DensityMethodList.SelectedItemCount = DensityMethodList.Count(x => x.Entity != null && x.Entity.IsChecked);
			}
		}

		private async Task GetFuelOriginAndFactorReference(CancellationToken token)
		{
			List<EumrvAttributeLookup> result = null;

			AddIsBusy();
			try
			{
				// Both lookup codes are fetched in one call and split below by EalLookupCode.
				result = await VMService.DataService.VesselEUMRVService.GetEUMRVAttributeLookup(new List<EumrvAttributeEnum>() { EumrvAttributeEnum.FuelOrigin, EumrvAttributeEnum.FuelReference }, token);
			}
			catch (OperationCanceledException)
			{
				//do not throw OperationCanceledException, indicator to caller this method has been canceled prematurely
			}
			finally
			{
				RemoveIsBusy();
			}

			// An empty, null or cancelled result leaves both lists unchanged; otherwise both are
			// rebuilt from scratch. Entries with a blank lookup code, or a code matching neither
			// enum key, are dropped.
			if (result != null && result.Any())
			{
				FuelOriginList = new SpecialisedObservableCollection<LookupViewModel>();
				FactorReferenceList = new SpecialisedObservableCollection<LookupViewModel>();

				foreach (EumrvAttributeLookup attribute in result)
				{
					if(!string.IsNullOrWhiteSpace(attribute.EalLookupCode))
					{
						if(attribute.EalLookupCode.Equals(EumrvAttributeEnum.FuelOrigin.GetKeyValue()))
						{
							FuelOriginList.Add(new LookupViewModel(new Lookup { Identifier = attribute.EalId, Description = attribute.EALName }, NavigationContext));
						}
						else if (attribute.EalLookupCode.Equals(EumrvAttributeEnum.FuelReference.GetKeyValue()))
						{
							FactorReferenceList.Add(new LookupViewModel(new Lookup { Identifier = attribute.EalId, Description = attribute.EALName }, NavigationContext));
						}
					}
				}
			}
		}
		/// <summary>
		/// Add mode: each density item gets the change handler and a dirty-tracking start point,
		/// while its checked state is left as created.
		/// </summary>
		private void SetData()
		{
			if (DensityMethodList != null && DensityMethodList.Any())
			{
				DensityMethodList.ToList().ForEach(x =>
				{
					x.Entity.PropertyChanged += DensityMethod_PropertyChanged;

					x.Entity.SetStartMarkDirty();
				});
            }
        }

		private void SetEditData()
		{
			if (DensityMethodList != null && DensityMethodList.Any())
			{
				List<long> values = null;
                if (FuelType.DensityMethodValue.HasValue)
				{
					// StaticMethods splits the stored value into a list of bit values; when the
					// value is null, no item is checked.
					values = StaticMethods.GetBinaryValuesFromActualValue(FuelType.DensityMethodValue.Value);
				}

				DensityMethodList.ToList().ForEach(x =>
				{
					x.Entity.PropertyChanged += DensityMethod_PropertyChanged;

					// An item is checked only if its BitValue is in that list; for example, if the
					// list holds 1 and 4, only items with BitValue 1 or 4 end up checked. The
					// handler is attached first, so if setting IsChecked raises PropertyChanged,
					// DensityMethodCount is updated as each item changes.
					x.Entity.IsChecked = values != null && values.Any() ? values.Contains(x.Entity.BitValue) : false;

					x.Entity.SetStartMarkDirty();
				});

				// Set once after all items are updated, so it reflects the final checked state.
				DensityMethodList.SelectedItemCount = DensityMethodList.Count(x => x.Entity != null && x.Entity.IsChecked);
			}
		}

		private void DensityMethod_PropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
		{
            if (DensityMethodList != null)
			{
				// A change to any property of any density item triggers a full recount, not only a
				// change to IsChecked.
				DensityMethodCount = DensityMethodList.Count(y => y.Entity != null && y.Entity.IsChecked);
			}

			RaiseCommandChanges();
		}

		private async Task GetFuelType(CancellationToken token)
		{
			AddIsBusy();
			try
			{
				// Assigned directly from the service; on cancellation the property keeps its
				// previous value.
				FuelTypeList = await VMService.DataService.VesselSEEMPService.GetSeempAttributeLookup(new List<SeempAttrbuteLookupCode>() { SeempAttrbuteLookupCode.FuelType }, token);
			}
			catch (OperationCanceledException)
			{
				//do not throw OperationCanceledException, indicator to caller this method has been canceled prematurely
			}
			finally
			{
				RemoveIsBusy();
			}
		}

		private async Task GetDensityMethod(CancellationToken token)
		{
			List<TableAttribute> result = null;

			AddIsBusy();
			try
			{
				// Density methods come from the shared table attributes registered under the
				// EumrvFuelMethod key.
				result = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(AttributeDefKeyName.EumrvFuelMethod.GetKeyValue(), token);
			}
			catch (OperationCanceledException)
			{
				//do not throw OperationCanceledException, indicator to caller this method has been canceled prematurely
			}
			finally
			{
				RemoveIsBusy();
			}

			if (result != null && result.Any())
			{
				// Each attribute is wrapped as a dropdown item bound to NavigationContext; the
				// list is replaced only when the result is non-empty.
				DensityMethodList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(NavigationContext, result.Select(x => new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel> { Entity = new MultiSelectDropDownViewModel(x, NavigationContext, false) }).ToList());
			}
		}

		private bool CanSave()
		{
			// A null navigation context disables saving.
			return NavigationContext != null && NavigationContext.IsDirty;
		}

		private void Save()
		{
            if(FuelType != null)
			{
				if (DensityMethodList != null && DensityMethodList.Any())
				{
					// The BitValues of the checked items are combined by StaticMethods and cast to
					// int. If the list is null or empty, DensityMethodValue is left as it was.
					FuelType.DensityMethodValue = (int)StaticMethods.GetActualValueFromBinaryValues(DensityMethodList.Where(y => y.Entity.IsChecked).Select(x => x.Entity.BitValue).ToList());
				}

				// The save is started without awaiting; its outcome returns through SaveExecuted,
				// handled in FuelType_SaveExecuted.
				_ = SaveAsync();
			}
		}

		private async Task SaveAsync()
		{
			// The busy indicator is cleared whether or not Save throws.
			AddIsBusy();
			try
			{
				await FuelType.Save();
			}
			finally
			{
				RemoveIsBusy();
			}
		}

		private void FuelType_PropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
		{
			RaiseCommandChanges();
		}

		private void FuelType_SaveExecuted(object sender, EventArgs<bool> eventOccurred)
		{
			// Only a true result refreshes and closes; a false result or null args leave the popup
			// open.
			if (eventOccurred != null && eventOccurred.Data)
			{
				// The token string must match the one the receiving tab registers with, or no
				// refresh happens.
				Messenger.Default.Send(true, "RefreshFuelTypeAndEmmissionFactorTab");

				CloseAfterSave();
			}
		}
		#endregion
		#region Cleanup

		/// <summary>
		/// Override method to clean up resources and handlers
		/// </summary>
		public override void Cleanup()
		{
			// The commands are dropped so that a later access recreates them instead of reusing
			// the old instances.
			if (_densityMethodSelectionCommand != null)
				_densityMethodSelectionCommand = null;

			if (_saveCommand != null)
				_saveCommand = null;

            if (FuelType != null)
			{
				// Handlers are removed before FuelType.Cleanup so that no event raised during
				// cleanup reaches this view model.
				FuelType.PropertyChanged -= FuelType_PropertyChanged;
				FuelType.SaveExecuted -= FuelType_SaveExecuted;
				FuelType.Cleanup();
				FuelType = null;
			}

			if (FuelTypeList != null)
			{
				FuelTypeList.Clear();
				FuelTypeList = null;
			}

			if (DensityMethodList != null)
			{
				if (DensityMethodList.Any())
				{
					// Each item's handler is detached before any item is cleaned up, and the
					// collection's own Cleanup runs after that.
					DensityMethodList.ToList().ForEach(x => x.Entity.PropertyChanged -= DensityMethod_PropertyChanged);
					DensityMethodList.ToList().ForEach(x => x.Entity.Cleanup());
				}

				DensityMethodList.Cleanup();
				DensityMethodList = null;
			}

			if (FuelOriginList != null)
			{
				FuelOriginList.Clear();
				FuelOriginList = null;
			}

			if (FactorReferenceList != null)
			{
				FactorReferenceList.Clear();
				FactorReferenceList = null;
			}

			//call last
			base.Cleanup();
		}
		#endregion
	}
}
