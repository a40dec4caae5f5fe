/*
 * Loads, edits and saves a vessel's SEEMP parameters: fuel and design-speed consumption values,
 * cargo capacity and the selected performance categories. Refresh takes the vessel id and edit
 * flag from a dictionary and starts GetDetails. GetDetails first fetches attribute lookups, which
 * become empty parameter rows, and then fetches the vessel's saved values, which are copied into
 * those rows by ParameterId. In edit mode each row is marked start-dirty and its PropertyChanged
 * re-queries SaveCommand, which is enabled only while NavigationContext is dirty. Saving
 * validates, gathers the filled rows, the cleared rows to delete and the category choices onto the
 * loaded entity, sends it, and closes on success; Cleanup detaches the row handlers.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP
{
    /// <summary>
    /// Relies on inherited members such as NavigationContext, the busy counter, the shared
    /// cancellation token, ClearIsDirty and CloseAfterSave.
    /// </summary>
    public class SEEMPVesselParameterViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Set only by Refresh, before any load starts. It is stamped as VesId on every new
        /// parameter row and on categories that lack one, and it is the key passed to the service
        /// load.
        /// </summary>
        private string _vesselID;
        /// <summary>
        /// Read only while rows are built during a load, so change tracking is wired only if this
        /// was true at that moment; changing it afterwards does not add or remove hooks.
        /// </summary>
        private bool _isInEditMode;
        /// <summary>
        /// At runtime filled from the FuelType lookups; in design mode filled by GetFuelTypeList.
        /// </summary>
        private List<Lookup> _fuelTypeList;
        /// <summary>
        /// Rows from the FuelConsumption lookups; each pairs a value with a FuelTypeId.
        /// </summary>
        private List<SeempVesParameterViewModel> _fuelConsumptionList;
        /// <summary>
        /// Filled only with design-time sample data; GetTrimDetailsList merges saved values into it
        /// when it already holds rows.
        /// </summary>
        private List<SeempVesParameterViewModel> _trimDetailsList;
        /// <summary>
        /// Single row for the Cargo lookup; kept non-null after a lookup load that returns
        /// attributes, even when none of them is a Cargo attribute.
        /// </summary>
        private SeempVesParameterViewModel _cargoCapacity;
        /// <summary>
        /// Rows from the Consumption lookups, one per design-speed fuel consumption.
        /// </summary>
        private List<SeempVesParameterViewModel> _consumptionParametertsList;
        /// <summary>
        /// Wraps the loaded entity, which is also the object sent back on save once the rows and
        /// categories are written onto it.
        /// </summary>
        private SeempVesselParametersViewModel _seempVesselParameterDetails;
        private SpecialisedObservableCollection<SeempVesselCategoryViewModel> _performanceParameterList;
        /// <summary>
        /// Created lazily by SaveCommand; RaiseCommandChanges does nothing while this is still
        /// null.
        /// </summary>
        private RelayCommand _saveCommand;

        #endregion Private Variables

        #region Public Variables

        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            // MvvmLight's Set raises PropertyChanged only when the new value differs, so assigning
            // a new list notifies the view, but editing an existing list in place does not.
            set { Set(() => IsInEditMode, ref _isInEditMode, value); }
        }

        public List<Lookup> FuelTypeList
        {
            get { return _fuelTypeList; }
            set { Set(() => FuelTypeList, ref _fuelTypeList, value); }
        }

        public List<SeempVesParameterViewModel> FuelConsumptionList
        {
            get { return _fuelConsumptionList; }
            set { Set(() => FuelConsumptionList, ref _fuelConsumptionList, value); }
        }

        public List<SeempVesParameterViewModel> TrimDetailsList
        {
            get { return _trimDetailsList; }
            set { Set(() => TrimDetailsList, ref _trimDetailsList, value); }
        }

        public SeempVesParameterViewModel CargoCapacity
        {
            get { return _cargoCapacity; }
            set { Set(() => CargoCapacity, ref _cargoCapacity, value); }
        }

        public List<SeempVesParameterViewModel> ConsumptionParametertsList
        {
            get { return _consumptionParametertsList; }
            set { Set(() => ConsumptionParametertsList, ref _consumptionParametertsList, value); }
        }

        public SeempVesselParametersViewModel SEEMPVesselParameterDetails
        {
            get { return _seempVesselParameterDetails; }
            set { Set(() => SEEMPVesselParameterDetails, ref _seempVesselParameterDetails, value); }
        }

        public SpecialisedObservableCollection<SeempVesselCategoryViewModel> PerformanceParameterList
        {
            get { return _performanceParameterList; }
            set { Set(() => PerformanceParameterList, ref _performanceParameterList, value); }
        }

        #endregion Public Variables

        #region Commands

        public RelayCommand SaveCommand
        {
            // CanSaveVesParameter is the CanExecute check; it is re-queried whenever a hooked row
            // raises PropertyChanged.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveVesParameter, CanSaveVesParameter)); }
        }

        #endregion Commands

        #region Constructor

        /// <summary>
        /// <see cref="SEEMPVesselParameterViewModel"/> class Constructor
        /// </summary>
        public SEEMPVesselParameterViewModel()
            : base("Vessel Parameter", "Vessel Parameter", new ResourceIcon("SEEMPVesselParameterGeometry"))
        {
            // Sample values used only for the design-time rows below.
            const int fuelValue1 = 163;
            const int fuelValue2 = 193;
            // At runtime the constructor leaves every list null; they are built by Refresh through
            // GetDetails.
            if (IsInDesignMode)
            {
                // Design-time fuel types come from the hard-coded list instead of the service.
                GetFuelTypeList();
                this.FuelConsumptionList = new List<SeempVesParameterViewModel>()
                {
                    new SeempVesParameterViewModel()
                    {
                        ParameterName ="Main Engine",
                        ParameterValue = fuelValue1
                    },
                    new SeempVesParameterViewModel()
                    {
                        ParameterName = "Auxiliary Engine",
                        ParameterValue = fuelValue2
                    },
                    new SeempVesParameterViewModel()
                    {
                        ParameterName = "Auxiliary Engine 2",
                        ParameterValue = 0
                    },
                    new SeempVesParameterViewModel()
                    {
                        ParameterName = "Boiler",
                        ParameterValue = 0
                    }
                };
                this.TrimDetailsList = new List<SeempVesParameterViewModel>()
                {
                    new SeempVesParameterViewModel()
                    {
                        ParameterName = "Vessel Trim",
                        ParameterValue = fuelValue1
                    }
                };

                this.ConsumptionParametertsList = new List<SeempVesParameterViewModel>()
                {
                    new SeempVesParameterViewModel()
                    {
                        ParameterName = "HFO Cons @ design speed (mt)",
                        ParameterValue = 0
                    },
                    new SeempVesParameterViewModel()
                    {
                        ParameterName = "MDO Cons @ design speed (mt)",
                        ParameterValue = 0
                    },
                    new SeempVesParameterViewModel()
                    {
                        ParameterName = "MGO Cons @ design speed (mt)",
                        ParameterValue = 0
                    },
                    new SeempVesParameterViewModel()
                    {
                        ParameterName = "LSFO Cons @ design speed (mt)",
                        ParameterValue = 0
                    },
                    new SeempVesParameterViewModel()
                    {
                        ParameterName = "LNG Cons @ design speed (mt)",
                        ParameterValue = 0
                    }
                };

                // Design-time categories, with the first one shown as checked.
                this.PerformanceParameterList = new SpecialisedObservableCollection<SeempVesselCategoryViewModel>(NavigationContext);
                this.PerformanceParameterList.Add(new SeempVesselCategoryViewModel() { ScaId = "1", CategoryName = "EEOI", IsChecked = true });
                this.PerformanceParameterList.Add(new SeempVesselCategoryViewModel() { ScaId = "2", CategoryName = "CO2" });
                this.PerformanceParameterList.Add(new SeempVesselCategoryViewModel() { ScaId = "3", CategoryName = "Fuel Consumption" });
                this.PerformanceParameterList.Add(new SeempVesselCategoryViewModel() { ScaId = "4", CategoryName = "Cargo" });
                this.PerformanceParameterList.Add(new SeempVesselCategoryViewModel() { ScaId = "5", CategoryName = "Hull - Optimum Trim" });
                this.PerformanceParameterList.Add(new SeempVesselCategoryViewModel() { ScaId = "6", CategoryName = "Weather Routing" });
                this.PerformanceParameterList.Add(new SeempVesselCategoryViewModel() { ScaId = "7", CategoryName = "Voyage Management" });
                this.PerformanceParameterList.Add(new SeempVesselCategoryViewModel() { ScaId = "8", CategoryName = "Machinery - Main Engine" });
                this.PerformanceParameterList.Add(new SeempVesselCategoryViewModel() { ScaId = "9", CategoryName = "Electrical Power - Shaft Alternator" });
                this.PerformanceParameterList.Add(new SeempVesselCategoryViewModel() { ScaId = "10", CategoryName = "Electrical Power - Turbo Alternator" });
                this.PerformanceParameterList.Add(new SeempVesselCategoryViewModel() { ScaId = "11", CategoryName = "Auxiliary Generator Engines Running" });
                this.PerformanceParameterList.Add(new SeempVesselCategoryViewModel() { ScaId = "12", CategoryName = "Generator Electrical Loads" });
                this.PerformanceParameterList.Add(new SeempVesselCategoryViewModel() { ScaId = "13", CategoryName = "Steam Plant" });
                this.PerformanceParameterList.Add(new SeempVesselCategoryViewModel() { ScaId = "14", CategoryName = "Ship Specific" });
                this.PerformanceParameterList.Add(new SeempVesselCategoryViewModel() { ScaId = "15", CategoryName = "Human Resources" });
            }
        }

        #endregion Constructor

        #region Commands Implementation

        /// <summary>
        /// Can Save Vessel Parameter
        /// </summary>
        private bool CanSaveVesParameter()
        {
            // Save is possible only once NavigationContext reports changes; ClearIsDirty after a
            // successful save turns it off again.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Save Vessel Parameter
        /// </summary>
        private void SaveVesParameter()
        {
            // Validate shows its own warnings; when it fails, nothing is collected or sent.
            if (Validate())
            {
                List<SeempVesParameter> vesselParameters = new List<SeempVesParameter>();
                // The Any check also accepts rows with only a FuelTypeId, but only rows with a
                // value are added. Example: rows {value 5, fuel A} and {no value, fuel B} pass the
                // check, and only the first entity is sent.
                if (FuelConsumptionList != null && FuelConsumptionList.Any(x => (x.ParameterValue != null) || (x.FuelTypeId != null)))
                {
                    FuelConsumptionList.Where(y => y.ParameterValue != null).ToList().ForEach(x => vesselParameters.Add(x.Entity));
                }
                if (ConsumptionParametertsList != null && ConsumptionParametertsList.Any(x => x.ParameterValue != null))
                {
                    ConsumptionParametertsList.Where(y => y.ParameterValue != null).ToList().ForEach(x => vesselParameters.Add(x.Entity));
                }
                // A row with no value but an SvpId was saved before and has now been cleared, so
                // it is flagged IsDeleted and then its entity is added to the list. A row with
                // neither value nor SvpId is not sent at all.
                if (FuelConsumptionList != null && FuelConsumptionList.Any(x => x.ParameterValue == null && x.SvpId != null))
                {
                    FuelConsumptionList.Where(y => y.ParameterValue == null && y.SvpId != null).ToList().ForEach(x => x.IsDeleted = true);
                    FuelConsumptionList.Where(y => y.ParameterValue == null && y.SvpId != null).ToList().ForEach(x => vesselParameters.Add(x.Entity));
                }
                // Same delete rule for the design-speed consumption rows.
                if (ConsumptionParametertsList != null && ConsumptionParametertsList.Any(x => x.ParameterValue == null && x.SvpId != null))
                {
                    ConsumptionParametertsList.Where(y => y.ParameterValue == null && y.SvpId != null).ToList().ForEach(x => x.IsDeleted = true);
                    ConsumptionParametertsList.Where(y => y.ParameterValue == null && y.SvpId != null).ToList().ForEach(x => vesselParameters.Add(x.Entity));
                }
                // Cargo capacity is always sent when the row exists, whatever its value.
                if (CargoCapacity != null)
                {
                    vesselParameters.Add(CargoCapacity.Entity);
                }
                // Started without awaiting, so this method returns at once; the success message
                // and closing happen inside SaveVesParameterAsync.
                var saveTask = SaveVesParameterAsync(vesselParameters);
            }
        }

        /// <summary>
        /// Save Vessel Parameter Async
        /// </summary>
        /// <param name="vesselParameters"></param>
        private async Task SaveVesParameterAsync(List<SeempVesParameter> vesselParameters)
        {
            // Without loaded details there is no entity to send, so the save does nothing.
            if (SEEMPVesselParameterDetails != null)
            {
                // An empty list leaves the entity's VesselParameters as they were loaded.
                if (vesselParameters != null && vesselParameters.Any())
                {
                    SEEMPVesselParameterDetails.Entity.VesselParameters = vesselParameters;
                }
                if (PerformanceParameterList != null && PerformanceParameterList.Any())
                {
                    List<SeempVesselCategory> categoryLlist = new List<SeempVesselCategory>();
                    // Saved categories (with SevId) are always sent, with IsDeleted set to the
                    // inverse of IsChecked; new ones are sent only when checked. Example: saved
                    // and checked gives a kept entry, saved and unchecked a deletion, unsaved and
                    // unchecked nothing.
                    foreach (SeempVesselCategoryViewModel category in PerformanceParameterList)
                    {
                        if (category.SevId != null)
                        {
                            category.IsDeleted = !category.IsChecked;
                            categoryLlist.Add(category.Entity);
                        }
                        if (category.SevId == null && category.IsChecked)
                        {
                            categoryLlist.Add(category.Entity);
                        }
                    }
                    // Replaces the loaded category list with the one built above.
                    SEEMPVesselParameterDetails.Entity.SeempVesselCategory = categoryLlist;
                }
                DataServices.Shared.Contracts.UpdateResponse<SeempVesselParameters> response = null;
                // Releases the shared token and creates a new one, the same pair GetDetails uses
                // before loading.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // Each AddIsBusy is matched by RemoveIsBusy in the finally block, so the busy
                // count is restored even when the call throws.
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselSEEMPService.SaveSeempVesselParameters(SEEMPVesselParameterDetails.Entity, true, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Success needs both a response and its Result; clearing the dirty state also
                // makes CanSaveVesParameter false before the view closes.
                if (response != null && response.Result != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Vessel parameter details saved successfully.");
                    ClearIsDirty();
                    CloseAfterSave();
                }
            }
        }

        #endregion Commands Implementation

        #region Public Functionalities

        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            // Only a Dictionary<string, object> is acted on; any other parameter is ignored. Both
            // keys must be present, or the indexer throws KeyNotFoundException, and InEditMode
            // must hold a boxed bool, or the cast throws; a non-string VesselId becomes null
            // through as.
            if (parameter != null)
            {
                if (parameter is Dictionary<string, object> dictionaryObj)
                {
                    this._vesselID = dictionaryObj["VesselId"] as string;
                    // Must be set before GetDetails, because the row builders read it to decide
                    // whether to attach change tracking.
                    IsInEditMode = (bool)dictionaryObj["InEditMode"];
                    // Not awaited; Refresh returns while the load runs.
                    var detailsTask = GetDetails();
                }
            }
        }

        /// <summary>
        /// Validate
        /// </summary>
        public override bool Validate()
        {
            // All rules are checked, and each failing rule shows its own warning instead of
            // stopping at the first one.
            bool isValid = true;
            if (FuelConsumptionList != null && FuelConsumptionList.Any())
            {
                // At least one fuel row must have both a value and a fuel type.
                if (FuelConsumptionList != null && !FuelConsumptionList.Any(x => x.ParameterValue != null && x.FuelTypeId != null))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Any one specific fuel of consumption is mandatory.");
                    isValid = false;
                }
                foreach (var parameter in FuelConsumptionList)
                {
                    // Only half-filled rows run their own Validate; rows with both fields set or
                    // both empty are skipped. Example: a row with a fuel type but no value is
                    // validated, while a fully empty row is not.
                    if ((parameter.FuelTypeId != null && parameter.ParameterValue == null) || (parameter.FuelTypeId == null && parameter.ParameterValue != null))
                    {
                        isValid &= parameter.Validate();
                    }
                }
            }
            // At least one design-speed consumption value is required whenever that list exists.
            if (ConsumptionParametertsList != null && !ConsumptionParametertsList.Any(x => x.ParameterValue != null))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Any one fuel design speed is mandatory.");
                isValid = false;
            }
            // At least one performance category must be checked.
            if (PerformanceParameterList != null && !PerformanceParameterList.Any(x => x.IsChecked))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "At least one performance parameter must be selected.");
                isValid = false;
            }
            // The cargo check comes first in the expression, so CargoCapacity.Validate runs even
            // after earlier failures. A null CargoCapacity fails validation without a warning from
            // this method.
            isValid = (CargoCapacity != null && CargoCapacity.Validate()) && isValid;
            return isValid;
        }

        #endregion Public Functionalities

        #region Private Functionalities

        /// <summary>
        /// Get Details Async
        /// </summary>
        private async Task GetDetails()
        {
            // Reuses the same release and create pair as the save, so a load and a save share one
            // token slot.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Must run before GetVesselParameterDetails: the lookups create the rows that the
            // saved values are merged into, and each merge step does nothing when its list is
            // empty.
            await GetAllAttributeLists(token);
            await GetVesselParameterDetails(token);
        }

        /// <summary>
        /// Get Performance Parameter List
        /// </summary>
        private void GetPerformanceParameterList()
        {
            // The category list is rebuilt only when the loaded entity has categories; otherwise
            // it keeps its previous value, which is null on the first load at runtime.
            if (SEEMPVesselParameterDetails != null && SEEMPVesselParameterDetails.Entity != null && SEEMPVesselParameterDetails.Entity.SeempVesselCategory != null && SEEMPVesselParameterDetails.Entity.SeempVesselCategory.Any())
            {
                this.PerformanceParameterList = new SpecialisedObservableCollection<SeempVesselCategoryViewModel>(NavigationContext, SEEMPVesselParameterDetails.Entity.SeempVesselCategory.
                Select(x => new SeempVesselCategoryViewModel(x, NavigationContext, false)));
                foreach (var perf in PerformanceParameterList)
                {
                    // Categories without a vessel id take the current one, so they carry it when
                    // sent on save.
                    if (perf.VesId == null)
                    {
                        perf.VesId = _vesselID;
                    }
                    // A SevId means the category is already saved for this vessel, so it starts
                    // checked; others keep the state their constructor gave them.
                    if (perf.SevId != null)
                    {
                        perf.IsChecked = true;
                    }
                }
            }
            if (PerformanceParameterList != null && PerformanceParameterList.Any() && IsInEditMode)
            {
                // ToList makes a List snapshot so ForEach can be used on the observable
                // collection.
                PerformanceParameterList.ToList().ForEach(x => x.SetStartMarkDirty());
                PerformanceParameterList.ToList().ForEach(x => x.PropertyChanged += RaiseCommandChanges);
            }
        }

        /// <summary>
        /// Get Vessel Parameter Details
        /// </summary>
        /// <param name="token"></param>
        private async Task GetVesselParameterDetails(CancellationToken token)
        {
            // Starts as an empty instance; if the load is cancelled, the assignment is skipped and
            // this empty instance is kept, so the branch below still runs with no saved values. A
            // null result from the service skips that branch.
            SeempVesselParameters vesParameterDetails = new SeempVesselParameters();
            AddIsBusy();
            try
            {
                vesParameterDetails = await VMService.DataService.VesselSEEMPService.GetSeempVesselParameters(_vesselID, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (vesParameterDetails != null)
            {
                // The wrapper must be assigned before the merge steps, because each of them reads
                // SEEMPVesselParameterDetails.Entity.VesselParameters.
                SEEMPVesselParameterDetails = new SeempVesselParametersViewModel(vesParameterDetails, NavigationContext, false);
                GetFuelConsumptionList();
                GetConsumptionParameterList();
                GetPerformanceParameterList();
                GetCargoCapacity();
            }
        }

        /// <summary>
        /// Get Cargo Capacity
        /// </summary>
        private void GetCargoCapacity()
        {
            // Copies the saved value and ids from every saved parameter whose ParameterId matches
            // the cargo row; if several match, the last one wins.
            if (CargoCapacity != null && SEEMPVesselParameterDetails != null && SEEMPVesselParameterDetails.Entity != null && SEEMPVesselParameterDetails.Entity.VesselParameters != null && SEEMPVesselParameterDetails.Entity.VesselParameters.Any())
            {
                foreach (var fuel in SEEMPVesselParameterDetails.Entity.VesselParameters)
                {
                    if (CargoCapacity.ParameterId == fuel.ParameterId)
                    {
                        CargoCapacity.ParameterValue = fuel.ParameterValue;
                        CargoCapacity.SvpId = fuel.SvpId;
                        CargoCapacity.VesId = fuel.VesId;
                    }
                }
            }
            // In edit mode, cargo edits mark the view dirty and refresh SaveCommand, and its value
            // validator is replaced with one that always passes.
            if (CargoCapacity != null && IsInEditMode)
            {
                CargoCapacity.SetStartMarkDirty();
                CargoCapacity.PropertyChanged += RaiseCommandChanges;
                CargoCapacity.ValidateParameterValue = () => true;
            }
        }

        /// <summary>
        /// Get All Attribute List from api
        /// </summary>
        /// <param name="token"></param>
        private async Task GetAllAttributeLists(CancellationToken token)
        {
            // All five lookup groups are requested in one call; the results are split below by
            // comparing SalLookupCode with each enum's description text.
            List<SeempAttributeLookup> response = null;
            List<SeempAttrbuteLookupCode> lookupCodeList = new List<SeempAttrbuteLookupCode>();
            lookupCodeList.Add(SeempAttrbuteLookupCode.Consumption);
            lookupCodeList.Add(SeempAttrbuteLookupCode.FuelType);
            lookupCodeList.Add(SeempAttrbuteLookupCode.FuelConsumption);
            lookupCodeList.Add(SeempAttrbuteLookupCode.TrimDetails);
            lookupCodeList.Add(SeempAttrbuteLookupCode.Cargo);
            // Paired with RemoveIsBusy in the finally block, as in the other service calls.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselSEEMPService.GetSeempAttributeLookup(lookupCodeList, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // With a null or empty response, every list keeps its previous value, and the later
            // merge steps find nothing to fill.
            if (response != null && response.Any())
            {
                //Fuel Type List
                List<Lookup> fuelTypeList = new List<Lookup>();
                foreach (var fuelType in response.Where(x => x.SalLookupCode == EnumsHelper.GetDescription(SeempAttrbuteLookupCode.FuelType)))
                {
                    // SalId becomes the lookup Identifier and SalName the Description shown to the
                    // user.
                    fuelTypeList.Add(new Lookup
                    {
                        Identifier = fuelType.SalId,
                        Description = fuelType.SalName
                    });
                }
                FuelTypeList = fuelTypeList;

                //Consumption
                List<SeempVesParameterViewModel> consumptionParametertsList = new List<SeempVesParameterViewModel>();
                foreach (var attribute in response.Where(x => x.SalLookupCode == EnumsHelper.GetDescription(SeempAttrbuteLookupCode.Consumption)))
                {
                    // Each attribute becomes an empty row keyed by its SalId, with this vessel's
                    // id; values arrive later from GetConsumptionParameterList.
                    SeempVesParameter consumptionParameter = new SeempVesParameter() { ParameterId = attribute.SalId, VesId = _vesselID };
                    consumptionParametertsList.Add(new SeempVesParameterViewModel(consumptionParameter, NavigationContext, false) { ParameterName = attribute.SalName });
                }
                ConsumptionParametertsList = consumptionParametertsList;

                //FuelConsumption
                List<SeempVesParameterViewModel> fuelConsumptionList = new List<SeempVesParameterViewModel>();
                foreach (var attribute in response.Where(x => x.SalLookupCode == EnumsHelper.GetDescription(SeempAttrbuteLookupCode.FuelConsumption)))
                {
                    // Same empty-row pattern for fuel consumption; FuelTypeId and the value are
                    // filled by GetFuelConsumptionList.
                    SeempVesParameter fuelConsumption = new SeempVesParameter() { ParameterId = attribute.SalId, VesId = _vesselID };
                    fuelConsumptionList.Add(new SeempVesParameterViewModel(fuelConsumption, NavigationContext, false) { ParameterName = attribute.SalName });
                }
                FuelConsumptionList = fuelConsumptionList;

                //CargoCapacity
                SeempVesParameterViewModel cargoCapacity = new SeempVesParameterViewModel(new SeempVesParameter(), NavigationContext, false);
                foreach (var attribute in response.Where(x => x.SalLookupCode == EnumsHelper.GetDescription(SeempAttrbuteLookupCode.Cargo)))
                {
                    SeempVesParameter cargo = new SeempVesParameter() { ParameterId = attribute.SalId, VesId = _vesselID };
                    cargoCapacity = new SeempVesParameterViewModel(cargo, NavigationContext, false) { ParameterName = attribute.SalName };
                }
                CargoCapacity = cargoCapacity;
            }
        }

        /// <summary>
        /// Get FuelType List
        /// </summary>
        private void GetFuelTypeList()
        {
            // Design-time list only, built from fixed identifiers and descriptions.
            FuelTypeList = new List<Lookup>();
            FuelTypeList.Add(new Lookup { Identifier = "1", Description = "FO" });
            FuelTypeList.Add(new Lookup { Identifier = "2", Description = "GO" });
            FuelTypeList.Add(new Lookup { Identifier = "3", Description = "DO" });
            FuelTypeList.Add(new Lookup { Identifier = "4", Description = "LSFO" });
            FuelTypeList.Add(new Lookup { Identifier = "4", Description = "LNG" });
        }

        /// <summary>
        /// Get FuelConsumptionList
        /// </summary>
        private void GetFuelConsumptionList()
        {
            // For each saved parameter, the first row with the same ParameterId receives its
            // value, SvpId, VesId and FuelTypeId. Example: saved {ParameterId P, value 10, SvpId
            // S} fills row P with 10 and S; if the user later clears that value, the save sends it
            // with IsDeleted.
            if (FuelConsumptionList != null && FuelConsumptionList.Any() && SEEMPVesselParameterDetails != null && SEEMPVesselParameterDetails.Entity != null && SEEMPVesselParameterDetails.Entity.VesselParameters != null && SEEMPVesselParameterDetails.Entity.VesselParameters.Any())
            {
                foreach (var vesParameter in SEEMPVesselParameterDetails.Entity.VesselParameters)
                {
                    if (FuelConsumptionList.Any(x => x.ParameterId == vesParameter.ParameterId))
                    {
                        FuelConsumptionList.Where(x => x.ParameterId == vesParameter.ParameterId).FirstOrDefault().ParameterValue = vesParameter.ParameterValue;
                        FuelConsumptionList.Where(x => x.ParameterId == vesParameter.ParameterId).FirstOrDefault().SvpId = vesParameter.SvpId;
                        FuelConsumptionList.Where(x => x.ParameterId == vesParameter.ParameterId).FirstOrDefault().VesId = vesParameter.VesId;
                        FuelConsumptionList.Where(x => x.ParameterId == vesParameter.ParameterId).FirstOrDefault().FuelTypeId = vesParameter.FuelTypeId;
                    }
                }
            }
            // In edit mode, each fuel row marks the view dirty, refreshes SaveCommand on change,
            // and has both its value and fuel-type validators replaced with ones that always pass.
            if (FuelConsumptionList != null && FuelConsumptionList.Any() && IsInEditMode)
            {
                FuelConsumptionList.ForEach(x => x.SetStartMarkDirty());
                FuelConsumptionList.ForEach(x => x.PropertyChanged += RaiseCommandChanges);
                FuelConsumptionList.ForEach(x => x.ValidateParameterValue = () => true);
                FuelConsumptionList.ForEach(x => x.ValidateFuelTypeId = () => true);
            }
        }

        /// <summary>
        /// Get TrimDetailsList
        /// </summary>
        private void GetTrimDetailsList()
        {
            // Same merge as the fuel rows, without a fuel type.
            if (TrimDetailsList != null && TrimDetailsList.Any() && SEEMPVesselParameterDetails != null && SEEMPVesselParameterDetails.Entity != null && SEEMPVesselParameterDetails.Entity.VesselParameters != null && SEEMPVesselParameterDetails.Entity.VesselParameters.Any())
            {
                foreach (var vesParameter in SEEMPVesselParameterDetails.Entity.VesselParameters)
                {
                    if (TrimDetailsList.Any(x => x.ParameterId == vesParameter.ParameterId))
                    {
                        TrimDetailsList.Where(x => x.ParameterId == vesParameter.ParameterId).FirstOrDefault().ParameterValue = vesParameter.ParameterValue;
                        TrimDetailsList.Where(x => x.ParameterId == vesParameter.ParameterId).FirstOrDefault().SvpId = vesParameter.SvpId;
                        TrimDetailsList.Where(x => x.ParameterId == vesParameter.ParameterId).FirstOrDefault().VesId = vesParameter.VesId;
                    }
                }
            }
            // Edit-mode wiring for trim rows, with only the value validator replaced.
            if (TrimDetailsList != null && TrimDetailsList.Any() && IsInEditMode)
            {
                TrimDetailsList.ForEach(x => x.SetStartMarkDirty());
                TrimDetailsList.ForEach(x => x.PropertyChanged += RaiseCommandChanges);
                TrimDetailsList.ForEach(x => x.ValidateParameterValue = () => true);
            }
        }

        /// <summary>
        /// Raise Command Change
        /// </summary>
        private void RaiseCommandChanges(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Nothing needs refreshing until the view has read SaveCommand and caused it to be
            // created.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Get ConsumptionParameterList
        /// </summary>
        private void GetConsumptionParameterList()
        {
            // Same merge as the fuel rows, copying value, SvpId and VesId only.
            if (ConsumptionParametertsList != null && ConsumptionParametertsList.Any() && SEEMPVesselParameterDetails != null && SEEMPVesselParameterDetails.Entity != null && SEEMPVesselParameterDetails.Entity.VesselParameters != null && SEEMPVesselParameterDetails.Entity.VesselParameters.Any())
            {
                foreach (var vesParameter in SEEMPVesselParameterDetails.Entity.VesselParameters)
                {
                    if (ConsumptionParametertsList.Any(x => x.ParameterId == vesParameter.ParameterId))
                    {
                        ConsumptionParametertsList.Where(x => x.ParameterId == vesParameter.ParameterId).FirstOrDefault().ParameterValue = vesParameter.ParameterValue;
                        ConsumptionParametertsList.Where(x => x.ParameterId == vesParameter.ParameterId).FirstOrDefault().SvpId = vesParameter.SvpId;
                        ConsumptionParametertsList.Where(x => x.ParameterId == vesParameter.ParameterId).FirstOrDefault().VesId = vesParameter.VesId;
                    }
                }
            }
            // Edit-mode tracking for consumption rows; their own validators are left unchanged.
            if (ConsumptionParametertsList != null && ConsumptionParametertsList.Any() && IsInEditMode)
            {
                ConsumptionParametertsList.ForEach(x => x.SetStartMarkDirty());
                ConsumptionParametertsList.ForEach(x => x.PropertyChanged += RaiseCommandChanges);
            }
        }

        #endregion Private Functionalities

        #region Cleanup

        /// <summary>
        /// Free up additionally held resources.
        /// </summary>
        public override void Cleanup()
        {
            // Each block clears dirty state and detaches RaiseCommandChanges before emptying and
            // dropping its list, so the rows stop calling back into this view model.
            if (FuelTypeList != null)
            {
                FuelTypeList.Clear();
                FuelTypeList = null;
            }
            if (ConsumptionParametertsList != null)
            {
                ConsumptionParametertsList.ForEach(x => x.ClearIsDirty());
                ConsumptionParametertsList.ForEach(x => x.PropertyChanged -= RaiseCommandChanges);
                ConsumptionParametertsList.Clear();
                ConsumptionParametertsList = null;
            }
            if (FuelConsumptionList != null)
            {
                FuelConsumptionList.ForEach(x => x.ClearIsDirty());
                FuelConsumptionList.ForEach(x => x.PropertyChanged -= RaiseCommandChanges);
                // Drops the validator delegates that were assigned in edit mode.
                FuelConsumptionList.ForEach(x => x.ValidateParameterValue = null);
                FuelConsumptionList.ForEach(x => x.ValidateFuelTypeId = null);
                FuelConsumptionList.Clear();
                FuelConsumptionList = null;
            }
            if (TrimDetailsList != null)
            {
                TrimDetailsList.ForEach(x => x.ClearIsDirty());
                TrimDetailsList.ForEach(x => x.PropertyChanged -= RaiseCommandChanges);
                TrimDetailsList.ForEach(x => x.ValidateParameterValue = null);
                TrimDetailsList.Clear();
                TrimDetailsList = null;
            }
            if (PerformanceParameterList != null)
            {
                PerformanceParameterList.ToList().ForEach(x => x.ClearIsDirty());
                PerformanceParameterList.ToList().ForEach(x => x.PropertyChanged -= RaiseCommandChanges);
                // The observable collection is cleaned through its own Cleanup rather than Clear.
                PerformanceParameterList.Cleanup();
                PerformanceParameterList = null;
            }
            if (SEEMPVesselParameterDetails != null)
            {
                // The details wrapper is detached and cleaned up before the reference is dropped.
                SEEMPVesselParameterDetails.PropertyChanged -= RaiseCommandChanges;
                SEEMPVesselParameterDetails.Cleanup();
                SEEMPVesselParameterDetails = null;
            }
            if (CargoCapacity != null)
            {
                CargoCapacity.ClearIsDirty();
                CargoCapacity.PropertyChanged -= RaiseCommandChanges;
                CargoCapacity.Cleanup();
                CargoCapacity = null;
            }
            // The base cleanup runs last, after all of this view model's own state is released.
            base.Cleanup();
        }
        #endregion Cleanup
    }
}
