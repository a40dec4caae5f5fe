/*
 * Backs a tab that shows one vessel's dimension detail, its tank and fuel capacities and its ODS
 * equipment detail, and saves edits to the dimension detail. Refresh stores the selected vessel
 * and starts three concurrent service loads under one fresh cancellation token; each load replaces
 * its own view-model properties when data arrives. Tanks and the ODS setup are edited on other
 * screens: this class navigates there and takes updated totals back through Messenger messages,
 * keyed by the tab ID or by the "BunkerFuelTypesAdded" token, and through a refresh delegate. Save
 * and Cancel are enabled only while the dimension detail or one of its two wrappers is dirty. A
 * successful save clears every dirty flag and broadcasts an update for the vessel. Cleanup undoes
 * the message registrations and event subscriptions and drops the loaded view models and commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;
using VesselProfileType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselProfileType;

namespace EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities
{
    /// <summary>
    /// Tab view model whose Parameter is the selected vessel preview. Parameter.Entity.Id is the
    /// vessel id used by the navigation, fuel setup and delete calls below.
    /// </summary>
    public class DimensionCapacitiesTabViewModel : TabItemViewModel<VesselPreviewViewModel>
    {
        #region "Fields"
        /// <summary>
        /// Delegate to RefreshOdsEquipmentSetup. EditOds hands it to the ODS setup screen so that
        /// screen can trigger a reload here. Cleared in Cleanup.
        /// </summary>
        private Action _refreshOds;
        /// <summary>
        /// Last non-null vessel given to Refresh. RefreshBunkeringDetails and
        /// RefreshOdsEquipmentSetup reload against this field rather than against Parameter.
        /// </summary>
        private VesselPreviewViewModel _selectedVessel;
        private bool _isSewageTreatmentApproved;
        private decimal? _mcrBhp;
        private decimal? _mcrRpm;
        private decimal? _ncrBhp;
        private decimal? _ncrRpm;
        /// <summary>
        /// Loaded dimension detail. It and its two wrappers hold the dirty state that gates
        /// SaveCommand and CancelCommand.
        /// </summary>
        private VesselDetailViewModel _vesselEntityDimensionInfo;
        /// <summary>
        /// Bunker and lub oil rows: every loaded capacity whose BunkerOilType is not fresh water,
        /// ballast, sludge, bilge, sewage holding or sewage tank.
        /// </summary>
        private SpecialisedObservableCollection<VesselOilCapacityViewModel> _bunkerLubOilTypes;	
        private VesselOilCapacityViewModel _ballastTank;
        private VesselOilCapacityViewModel _freshWater;
        private VesselEquipmentContainingODSDetailViewModel _ods;
        /// <summary>
        /// Rows for the sludge, bilge and sewage holding tank types.
        /// </summary>
        private SpecialisedObservableCollection<VesselOilCapacityViewModel> _marpolTanksTypes;
        /// <summary>
        /// Set once in the constructor from the Permission of a module security key, and not
        /// re-read later.
        /// </summary>
        private bool _hasRights;
        private List<Lookup> _vesselProfileTypeData;
        /// <summary>
        /// Becomes true only when GetDimensionDetails finds a build date after its cutoff.
        /// </summary>
        private bool _canEditEEDI;
        private string _certificateLabel;

        #endregion "Fields"
        
        #region "Properties"

        public bool IsSewageTreatmentApproved
        {
            get
            {
                return _isSewageTreatmentApproved;
            }
            set
            {
                // Set stores the value and raises PropertyChanged. The value is then forwarded
                // through UpdateVlkBitValue to whichever dimension view model is current. While
                // none is loaded, the value is only kept here.
                Set(() => IsSewageTreatmentApproved, ref _isSewageTreatmentApproved, value);
                if(_vesselEntityDimensionInfo != null)
                {
                    _vesselEntityDimensionInfo.UpdateVlkBitValue(_isSewageTreatmentApproved);
                }
            }
        }

        public decimal? McrBhp
        {
            get
            {
                return _mcrBhp;
            }

            set
            {
                Set(() => McrBhp, ref _mcrBhp, value);
            }
        }

        public decimal? McrRpm
        {
            get
            {
                return _mcrRpm;
            }

            set
            {
                Set(() => McrRpm, ref _mcrRpm, value);
            }
        }

        public decimal? NcrBhp
        {
            get
            {
                return _ncrBhp;
            }

            set
            {
                Set(() => NcrBhp, ref _ncrBhp, value);
            }
        }

        public decimal? NcrRpm
        {
            get
            {
                return _ncrRpm;
            }

            set
            {
                Set(() => NcrRpm, ref _ncrRpm, value);
            }
        }
        public VesselDetailViewModel VesselEntityDimensionInfo
        {
            get
            {
                return _vesselEntityDimensionInfo;
            }
            set
            {
                // Set returns true only when the reference actually changes. Save and Cancel then
                // re-evaluate, because both depend on this instance and its dirty flags.
                if(Set(() => VesselEntityDimensionInfo, ref _vesselEntityDimensionInfo, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public SpecialisedObservableCollection<VesselOilCapacityViewModel> BunkerLubOilTypes
        {
            get
            {
                return _bunkerLubOilTypes;
            }

            set
            {
                Set(() => BunkerLubOilTypes, ref _bunkerLubOilTypes, value);
            }
        }

        public VesselOilCapacityViewModel BallastTank
        {
            get
            {
                return _ballastTank;
            }

            set
            {
                Set(() => BallastTank, ref _ballastTank, value);
            }
        }

        public VesselOilCapacityViewModel FreshWater
        {
            get
            {
                return _freshWater;
            }

            set
            {
                Set(() => FreshWater, ref _freshWater, value);
            }
        }

        public VesselEquipmentContainingODSDetailViewModel Ods
        {
            get
            {
                return _ods;
            }

            set
            {
                Set(() => Ods, ref _ods, value);
            }
        }

        public SpecialisedObservableCollection<VesselOilCapacityViewModel> MarpolTanksTypes
        {
            get
            {
                return _marpolTanksTypes;
            }

            set
            {
                Set(() => MarpolTanksTypes, ref _marpolTanksTypes, value);
            }
        }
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

        public List<Lookup> VesselProfileTypeData
        {
            get
            {
                return _vesselProfileTypeData;
            }

            set
            {
                Set(() => VesselProfileTypeData, ref _vesselProfileTypeData, value);
            }
        }
        public bool CanEditEEDI
        {
            get { return _canEditEEDI; }
            set { Set(() => CanEditEEDI, ref _canEditEEDI, value); }
        }
        public string CertificateLabel
        {
            get { return _certificateLabel; }
            set { Set(() => CertificateLabel, ref _certificateLabel, value); }
        }
        #endregion

        #region "Commands"

        private RelayCommand<VesselOilCapacityViewModel> _editCapacityCommand;
        public RelayCommand<VesselOilCapacityViewModel> EditCapacityCommand
        {
            get
            {
                // Created on first access. CanEditCapacity keeps it disabled for a null row
                // parameter.
                return _editCapacityCommand ?? (_editCapacityCommand = new RelayCommand<VesselOilCapacityViewModel>(EditCapacity, CanEditCapacity));
            }
        }
        
        private RelayCommand _editOdsCommand;
        public RelayCommand EditOdsCommand
        {
            get
            {
                // CanEditOds keeps it disabled until GetOdsCapacityDetails has assigned Ods. That
                // method raises CanExecuteChanged afterwards.
                return _editOdsCommand ?? (_editOdsCommand = new RelayCommand(EditOds, CanEditOds));
            }
        }
        
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave and CanCancel are re-queried through RaiseCommandChanges whenever the
                // dimension detail or one of its wrappers reports a property change.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }
        
        private RelayCommand _fuelSetupCommand;
        public RelayCommand FuelSetupCommand
        {
            get
            {
                // Has no CanExecute predicate, so it is always enabled.
                return _fuelSetupCommand ?? (_fuelSetupCommand = new RelayCommand(FuelSetup));
            }
        }
        private RelayCommand<VesselOilCapacityViewModel> _deleteFuelCommand;
        public RelayCommand<VesselOilCapacityViewModel> DeleteFuelCommand
        {
            get
            {
                // Always enabled. DeleteFuel asks the user to confirm before anything is removed.
                return _deleteFuelCommand ?? (_deleteFuelCommand = new RelayCommand<VesselOilCapacityViewModel>(DeleteFuel));
            }
        }
        #endregion

        /// <summary>
        /// The title goes to the tab base. No data is loaded here: loading starts when Refresh
        /// receives a vessel.
        /// </summary>
        public DimensionCapacitiesTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "DIMENSIONS & CAPACITIES", false)
        {

            // Registered with this tab's ID as the token, so only messages sent under that ID
            // reach RefreshDetails. The edit screens opened by EditCapacity receive the same ID.
            Messenger.Default.Register<Dictionary<string, object>>(this, ID, RefreshDetails);

            // A shared token. DeleteFuelTypeAndAttributesAsync sends true on it after a delete,
            // and a true from any other sender triggers the same bunker reload.
            Messenger.Default.Register<bool>(this, "BunkerFuelTypesAdded", RefreshBunkeringDetails);
            _refreshOds = RefreshOdsEquipmentSetup;
            _hasRights = VMService.ModuleService.GetSecurityKey("Vessel", "623DFB68-C6F5-4116-A13D-0D7066DA972D").Permission;
            // Fills the field directly rather than through the property, so no PropertyChanged is
            // raised for VesselProfileTypeData.
            GetVesselProfileType();
        }
        
        /// <summary>
        /// Parameterless constructor for the designer. It uses a design navigation context and an
        /// empty title, and registers no messages.
        /// </summary>
        public DimensionCapacitiesTabViewModel()
            : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "", false)
        {

            // Outside design mode this constructor leaves every property at its default: no
            // profile lookups and no data.
            if(IsInDesignMode)
            {
                GetVesselProfileType();
                // Sample values for the designer preview only.
                VesselDetail dimensionDetail = new VesselDetail() { VesselExtraInfo = new VesselExtraInfoDetails() { VesKeelMasthead = 110f, VesKeelHatchcover = 50f }, VesselCharacteristic = new VesselCharacteristicDetails() { VcsVesProfileType = "TN" }, VesLoa = 50, VesLbp = 45, VesBreadthMoulded = 100, VesBreadthExtreme = 80, VesDepthExtreme = 75, VesIntGrossTon = 52, VesIntNetTon = 60, VesSuezGrossTon = 45, VesSuezNetTon = 50, VesPanamaGrossTon = 75, VesPanamaNetTon = 80, VesWintDraft = 85, VesSumDraft = 45, VesTropDraft = 85, VesLightweight = 75, VesNormalDraft = 15, VesWintDwt = 45, VesSumDwt = 35, VesTropDwt = 87, VesNormalDwt = 88, VesWintDisplacement = 76, VesSumDisplacement = 65, VesTropDisplacement = 43, VesLightDisplacement = 68, VesNormalDisplacement = 74 };
                VesselEntityDimensionInfo = new VesselDetailViewModel(dimensionDetail, Framework.Common.Services.Default.NavigationContext.DesignContext());
                VesselEntityDimensionInfo.InitialiseVesselCharacteristicsDetails();

                // Sample rows set only labels, volumes and weights. None sets BunkerOilType, so
                // the key-based lookups in RefreshDetails would not match them.
                BunkerLubOilTypes = new SpecialisedObservableCollection<VesselOilCapacityViewModel>();

                BunkerLubOilTypes.Add(new VesselOilCapacityViewModel(new VesselOilCapacity() { BunkerOilLabelType = "Fuel Oil", Volume = 19603920000.0000M, Weight = 19603920000.0000M }, Framework.Common.Services.Default.NavigationContext.DesignContext()));
                BunkerLubOilTypes.Add(new VesselOilCapacityViewModel(new VesselOilCapacity() { BunkerOilLabelType = "Diesel Oil", Volume = 300, Weight = 200 }, Framework.Common.Services.Default.NavigationContext.DesignContext()));
                BunkerLubOilTypes.Add(new VesselOilCapacityViewModel(new VesselOilCapacity() { BunkerOilLabelType = "Gas Oil", Volume = 109, Weight = 500 }, Framework.Common.Services.Default.NavigationContext.DesignContext()));
                BunkerLubOilTypes.Add(new VesselOilCapacityViewModel(new VesselOilCapacity() { BunkerOilLabelType = "Lub Oil", Volume = 900, Weight = 100 }, Framework.Common.Services.Default.NavigationContext.DesignContext()));
                BunkerLubOilTypes.Add(new VesselOilCapacityViewModel(new VesselOilCapacity() { BunkerOilLabelType = "Low Sulphur Fuel Oil", Volume = 700, Weight = 400 }, Framework.Common.Services.Default.NavigationContext.DesignContext()));
                BunkerLubOilTypes.Add(new VesselOilCapacityViewModel(new VesselOilCapacity() { BunkerOilLabelType = "Liquefied Natural Gas", Volume = 7909, Weight = 8700 }, Framework.Common.Services.Default.NavigationContext.DesignContext()));
                BunkerLubOilTypes.Add(new VesselOilCapacityViewModel(new VesselOilCapacity() { BunkerOilLabelType = "Fresh Water", Volume = 123, Weight = 456 }, Framework.Common.Services.Default.NavigationContext.DesignContext()));

                MarpolTanksTypes = new SpecialisedObservableCollection<VesselOilCapacityViewModel>();

                MarpolTanksTypes.Add(new VesselOilCapacityViewModel(new VesselOilCapacity() { BunkerOilLabelType = "Bilge Tanks", Volume = 100, Weight = 98 }, Framework.Common.Services.Default.NavigationContext.DesignContext()));
                MarpolTanksTypes.Add(new VesselOilCapacityViewModel(new VesselOilCapacity() { BunkerOilLabelType = "Sludge Oil", Volume = 300, Weight = 294 }, Framework.Common.Services.Default.NavigationContext.DesignContext()));

                BallastTank = new VesselOilCapacityViewModel(new VesselOilCapacity() { BunkerOilLabelType = "Ballast", Volume = 300, Weight = 294 }, Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
        }
        
        /// <summary>
        /// A null parameter is ignored, which keeps the previous vessel and data. The load task is
        /// not awaited, so any failure other than cancellation stays in the discarded task instead
        /// of surfacing here.
        /// </summary>
        public override void Refresh(VesselPreviewViewModel parameter)
        {
            if(parameter != null)
            {
                _selectedVessel = parameter;
                Task task= RefreshVesselDimension(parameter);
            }
        }
        /// <summary>
        /// Handler for messages sent under this tab's ID. The dictionary must hold OliSubType or
        /// OliType (OliSubType wins if both are present), plus TotalVolume and TotalWeight as boxed
        /// decimals. Unboxing throws InvalidCastException for any other boxed type, such as a
        /// double. A value that matches no branch, or a row absent from its list, changes nothing.
        /// </summary>
        private void RefreshDetails(Dictionary<string, object> selectedTank)
        {
            // The incoming totals are applied as loaded values. The tab's and the navigation
            // context's dirty flags are cleared first, and each updated row clears its own flag
            // afterwards.
            ClearIsDirty();
            if (NavigationContext.IsDirty)
                NavigationContext.ClearIsDirty();
            // Subtype messages update a BunkerLubOilTypes row found by its BunkerOilType key. Lub
            // oil is the exception and is matched by label text. Fresh water goes to FreshWater.
            if (selectedTank.ContainsKey("OliSubType"))
            {
                // Lub oil is compared against the enum description, and its row is found by
                // BunkerOilLabelType rather than by key.
                if ((string)selectedTank["OliSubType"] == VesselBunkerOilType.LubOil.GetDescription())
                {
                    VesselOilCapacityViewModel selectedBilgeOil = BunkerLubOilTypes.Where(x => x.BunkerOilLabelType == VesselBunkerOilType.LubOil.GetDescription()).FirstOrDefault();
                    if (selectedBilgeOil != null)
                    {
                        // Example: TotalVolume 900m and TotalWeight 100m overwrite the row's
                        // Volume and Weight. ClearIsDirty then drops the dirty mark that those
                        // assignments may have set.
                        selectedBilgeOil.Volume = (decimal)selectedTank["TotalVolume"];
                        selectedBilgeOil.Weight = (decimal)selectedTank["TotalWeight"];
                        selectedBilgeOil.ClearIsDirty();
                    }
                }
                else if ((string)selectedTank["OliSubType"] == BunkerFuelType.FO.GetKeyValue())
                {
                    VesselOilCapacityViewModel selectedBilgeOil = BunkerLubOilTypes.Where(x => x.BunkerOilType == BunkerFuelType.FO.GetKeyValue()).FirstOrDefault();
                    if (selectedBilgeOil != null)
                    {
                        selectedBilgeOil.Volume = (decimal)selectedTank["TotalVolume"];
                        selectedBilgeOil.Weight = (decimal)selectedTank["TotalWeight"];
                        selectedBilgeOil.ClearIsDirty();
                    }
                }
                else if ((string)selectedTank["OliSubType"] == BunkerFuelType.DO.GetKeyValue())
                {
                    VesselOilCapacityViewModel selectedBilgeOil = BunkerLubOilTypes.Where(x => x.BunkerOilType == BunkerFuelType.DO.GetKeyValue()).FirstOrDefault();
                    if (selectedBilgeOil != null)
                    {
                        selectedBilgeOil.Volume = (decimal)selectedTank["TotalVolume"];
                        selectedBilgeOil.Weight = (decimal)selectedTank["TotalWeight"];
                        selectedBilgeOil.ClearIsDirty();
                    }
                }
                else if ((string)selectedTank["OliSubType"] == BunkerFuelType.GO.GetKeyValue())
                {
                    VesselOilCapacityViewModel selectedBilgeOil = BunkerLubOilTypes.Where(x => x.BunkerOilType == BunkerFuelType.GO.GetKeyValue()).FirstOrDefault();
                    if (selectedBilgeOil != null)
                    {
                        selectedBilgeOil.Volume = (decimal)selectedTank["TotalVolume"];
                        selectedBilgeOil.Weight = (decimal)selectedTank["TotalWeight"];
                        selectedBilgeOil.ClearIsDirty();
                    }
                }
                else if ((string)selectedTank["OliSubType"] == BunkerFuelType.LO.GetKeyValue())
                {
                    VesselOilCapacityViewModel selectedBilgeOil = BunkerLubOilTypes.Where(x => x.BunkerOilType == BunkerFuelType.LO.GetKeyValue()).FirstOrDefault();
                    if (selectedBilgeOil != null)
                    {
                        selectedBilgeOil.Volume = (decimal)selectedTank["TotalVolume"];
                        selectedBilgeOil.Weight = (decimal)selectedTank["TotalWeight"];
                        selectedBilgeOil.ClearIsDirty();
                    }
                }
                else if ((string)selectedTank["OliSubType"] == BunkerFuelType.LSFO.GetKeyValue())
                {
                    VesselOilCapacityViewModel selectedBilgeOil = BunkerLubOilTypes.Where(x => x.BunkerOilType == BunkerFuelType.LSFO.GetKeyValue()).FirstOrDefault();
                    if (selectedBilgeOil != null)
                    {
                        selectedBilgeOil.Volume = (decimal)selectedTank["TotalVolume"];
                        selectedBilgeOil.Weight = (decimal)selectedTank["TotalWeight"];
                        selectedBilgeOil.ClearIsDirty();
                    }
                }
                else if ((string)selectedTank["OliSubType"] == BunkerFuelType.FW.GetKeyValue())
                {
                    // FreshWater is a single property, not a list row, so there is no lookup
                    // before the update.
                    FreshWater.Volume = (decimal)selectedTank["TotalVolume"];
                    FreshWater.Weight = (decimal)selectedTank["TotalWeight"];
                    FreshWater.ClearIsDirty();
                }
                else if ((string)selectedTank["OliSubType"] == BunkerFuelType.LNG.GetKeyValue())
                {
                    VesselOilCapacityViewModel selectedBilgeOil = BunkerLubOilTypes.Where(x => x.BunkerOilType == BunkerFuelType.LNG.GetKeyValue()).FirstOrDefault();
                    if (selectedBilgeOil != null)
                    {
                        selectedBilgeOil.Volume = (decimal)selectedTank["TotalVolume"];
                        selectedBilgeOil.Weight = (decimal)selectedTank["TotalWeight"];
                        selectedBilgeOil.ClearIsDirty();
                    }
                }
                else if ((string)selectedTank["OliSubType"] == BunkerFuelType.BILGE.GetKeyValue())
                {
                    // Bilge, sludge and sewage subtypes are looked up in BunkerLubOilTypes. Only
                    // the OliType branch below searches MarpolTanksTypes.
                    VesselOilCapacityViewModel selectedBilgeOil = BunkerLubOilTypes.Where(x => x.BunkerOilType == BunkerFuelType.BILGE.GetKeyValue()).FirstOrDefault();
                    if (selectedBilgeOil != null)
                    {
                        selectedBilgeOil.Volume = (decimal)selectedTank["TotalVolume"];
                        selectedBilgeOil.Weight = (decimal)selectedTank["TotalWeight"];
                        selectedBilgeOil.ClearIsDirty();
                    }
                }
                else if ((string)selectedTank["OliSubType"] == BunkerFuelType.SLUDGE.GetKeyValue())
                {
                    VesselOilCapacityViewModel selectedBilgeOil = BunkerLubOilTypes.Where(x => x.BunkerOilType == BunkerFuelType.SLUDGE.GetKeyValue()).FirstOrDefault();
                    if (selectedBilgeOil != null)
                    {
                        selectedBilgeOil.Volume = (decimal)selectedTank["TotalVolume"];
                        selectedBilgeOil.Weight = (decimal)selectedTank["TotalWeight"];
                        selectedBilgeOil.ClearIsDirty();
                    }
                }
                else if ((string)selectedTank["OliSubType"] == BunkerFuelType.GO_Sulfur.GetKeyValue())
                {
                    VesselOilCapacityViewModel selectedBilgeOil = BunkerLubOilTypes.Where(x => x.BunkerOilType == BunkerFuelType.GO_Sulfur.GetKeyValue()).FirstOrDefault();
                    if (selectedBilgeOil != null)
                    {
                        selectedBilgeOil.Volume = (decimal)selectedTank["TotalVolume"];
                        selectedBilgeOil.Weight = (decimal)selectedTank["TotalWeight"];
                        selectedBilgeOil.ClearIsDirty();
                    }
                }
                else if ((string)selectedTank["OliSubType"] == BunkerFuelType.SEWAGE.GetKeyValue())
                {
                    VesselOilCapacityViewModel selectedBilgeOil = BunkerLubOilTypes.Where(x => x.BunkerOilType == BunkerFuelType.SEWAGE.GetKeyValue()).FirstOrDefault();
                    if (selectedBilgeOil != null)
                    {
                        selectedBilgeOil.Volume = (decimal)selectedTank["TotalVolume"];
                        selectedBilgeOil.Weight = (decimal)selectedTank["TotalWeight"];
                        selectedBilgeOil.ClearIsDirty();
                    }
                }
                else if ((string)selectedTank["OliSubType"] == BunkerFuelType.MethanolOSV.GetKeyValue())
                {
                    VesselOilCapacityViewModel selectedBilgeOil = BunkerLubOilTypes.Where(x => x.BunkerOilType == BunkerFuelType.MethanolOSV.GetKeyValue()).FirstOrDefault();
                    if (selectedBilgeOil != null)
                    {
                        selectedBilgeOil.Volume = (decimal)selectedTank["TotalVolume"];
                        selectedBilgeOil.Weight = (decimal)selectedTank["TotalWeight"];
                        selectedBilgeOil.ClearIsDirty();
                    }
                }
            }
            else if (selectedTank.ContainsKey("OliType"))
            {
                if ((string)selectedTank["OliType"] == VesselBunkerOilType.Ballast.GetDescription())
                {
                    BallastTank.Volume = (decimal)selectedTank["TotalVolume"];
                    BallastTank.Weight = (decimal)selectedTank["TotalWeight"];
                    BallastTank.ClearIsDirty();
                }
                else if ((string)selectedTank["OliType"] == VesselBunkerOilType.BilgeTank.GetDescription())
                {
                    // Matched by BunkerOilLabelType text, not by the BunkerOilType key used in
                    // most subtype branches.
                    VesselOilCapacityViewModel selectedBilgeOil = MarpolTanksTypes.Where(x => x.BunkerOilLabelType == VesselBunkerOilType.BilgeTank.GetDescription()).FirstOrDefault();
                    if (selectedBilgeOil != null)
                    {
                        selectedBilgeOil.Volume = (decimal)selectedTank["TotalVolume"];
                        selectedBilgeOil.Weight = (decimal)selectedTank["TotalWeight"];
                        selectedBilgeOil.ClearIsDirty();
                    }
                }
                else if ((string)selectedTank["OliType"] == VesselBunkerOilType.SludgeTank.GetDescription())
                {
                    VesselOilCapacityViewModel selectedBilgeOil = MarpolTanksTypes.Where(x => x.BunkerOilLabelType == VesselBunkerOilType.SludgeTank.GetDescription()).FirstOrDefault();
                    if (selectedBilgeOil != null)
                    {
                        selectedBilgeOil.Volume = (decimal)selectedTank["TotalVolume"];
                        selectedBilgeOil.Weight = (decimal)selectedTank["TotalWeight"];
                        selectedBilgeOil.ClearIsDirty();
                    }
                }
                else if ((string)selectedTank["OliType"] == VesselBunkerOilType.SewageHoldingTank.GetDescription())
                {
                    VesselOilCapacityViewModel selectedBilgeOil = MarpolTanksTypes.Where(x => x.BunkerOilLabelType == VesselBunkerOilType.SewageHoldingTank.GetDescription()).FirstOrDefault();
                    if (selectedBilgeOil != null)
                    {
                        selectedBilgeOil.Volume = (decimal)selectedTank["TotalVolume"];
                        selectedBilgeOil.Weight = (decimal)selectedTank["TotalWeight"];
                        selectedBilgeOil.ClearIsDirty();
                    }
                }
            }                                                       
        }
        /// <summary>
        /// Enables EditCapacityCommand only for a non-null row parameter.
        /// </summary>
        private bool CanEditCapacity(VesselOilCapacityViewModel entity)
        {
            return entity != null;
        }

        /// <summary>
        /// Picks the edit screen from the row's label. Lub oil, ballast, bilge, sludge and sewage
        /// holding each have their own screen; any other label opens the generic bunker capacity
        /// screen with the row's type key and label. Every screen gets the vessel id and this tab's
        /// ID, which is the token RefreshDetails listens on.
        /// </summary>
        private void EditCapacity(VesselOilCapacityViewModel selectedTank)
        {

            string selectedTankLabel = selectedTank.BunkerOilLabelType;
            if (selectedTankLabel == VesselBunkerOilType.LubOil.GetDescription())
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateAddEditLubOil(NavigationContext, Parameter.Entity.Id, ID);
            }
            else if (selectedTankLabel == VesselBunkerOilType.Ballast.GetDescription())
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateAddEditBallastTank(NavigationContext, Parameter.Entity.Id, ID);
            }
            else if (selectedTankLabel == VesselBunkerOilType.BilgeTank.GetDescription())
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateAddEditBilgeTanks(NavigationContext, Parameter.Entity.Id, ID);
            }
            else if (selectedTankLabel == VesselBunkerOilType.SludgeTank.GetDescription())
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateAddEditSludgeOil(NavigationContext, Parameter.Entity.Id, ID);
            }
            else if (selectedTankLabel == VesselBunkerOilType.SewageHoldingTank.GetDescription())
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateAddEditSewageHoldingTanks(NavigationContext, Parameter.Entity.Id, ID);
            }
            else
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateAddEditBunkerCapacity(NavigationContext, Parameter.Entity.Id, selectedTank.BunkerOilType, selectedTank.BunkerOilLabelType, ID);
            }
        }

        /// <summary>
        /// Enables EditOdsCommand once an ODS view model has been loaded.
        /// </summary>
        private bool CanEditOds()
        {
            return Ods != null;
        }

        /// <summary>
        /// Checks CanEditOds again before navigating. Passes the vessel id under VesId and the
        /// _refreshOds delegate under RefreshOdsEquipmentSetup, so the setup screen can call back
        /// into this tab.
        /// </summary>
        private void EditOds()
        {
            if(CanEditOds())
            {
                Dictionary<string, object> parameter = new Dictionary<string, object> { { "VesId", Parameter.Entity.Id},{"RefreshOdsEquipmentSetup", _refreshOds } };
                VMService.ModuleNavigationService.Vessel.NavigateVesselOdsSetup(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// True when a dimension detail is loaded and either the detail, its extra-info wrapper or
        /// its characteristics wrapper is dirty. A missing wrapper counts as clean.
        /// </summary>
        private bool CanCancel()
        {
            return VesselEntityDimensionInfo != null && (VesselEntityDimensionInfo.IsDirty || (VesselEntityDimensionInfo.VesselExtraInfoEntityWrapper != null && VesselEntityDimensionInfo.VesselExtraInfoEntityWrapper.IsDirty) || (VesselEntityDimensionInfo.VesselCharacteristicsEntityWrapper != null && VesselEntityDimensionInfo.VesselCharacteristicsEntityWrapper.IsDirty));
        }

        /// <summary>
        /// Discards edits by clearing the dirty flags and reloading everything through Refresh. The
        /// reload replaces VesselEntityDimensionInfo with a new instance rather than rolling back
        /// the edited one.
        /// </summary>
        private void Cancel()
        {
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            Refresh(Parameter);
        }

        /// <summary>
        /// The same condition as CanCancel, so the Save and Cancel commands are enabled and
        /// disabled together.
        /// </summary>
        private bool CanSave()
        {
            return VesselEntityDimensionInfo != null && (VesselEntityDimensionInfo.IsDirty || (VesselEntityDimensionInfo.VesselExtraInfoEntityWrapper != null && VesselEntityDimensionInfo.VesselExtraInfoEntityWrapper.IsDirty) || (VesselEntityDimensionInfo.VesselCharacteristicsEntityWrapper != null && VesselEntityDimensionInfo.VesselCharacteristicsEntityWrapper.IsDirty));
        }

        /// <summary>
        /// The returned task is discarded, so nothing here observes its completion or failure. A
        /// completed save reports back through the SaveExecuted event.
        /// </summary>
        private void Save()
        {
            Task task= SaveVesselDimension();
        }

        /// <summary>
        /// Ignores a vessel without an entity. The three loads run concurrently and each assigns
        /// only its own properties, so they can finish in any order. Cancellation is swallowed
        /// here; any other exception from a load propagates out of WhenAll.
        /// </summary>
        private async Task RefreshVesselDimension(VesselPreviewViewModel SelectedVessel)
        {
            if (SelectedVessel != null && SelectedVessel.Entity != null)
            {                
                ReleaseCurrentCancelationToken();
                // All three loads share this one new token, created after the previous one is
                // released.
                var token = CreateCurrentCancelationToken();
                try
                {
                    await Task.WhenAll(GetDimensionDetails(SelectedVessel, token),
                            GetOilCapacityDetails(SelectedVessel, token),
                            GetOdsCapacityDetails(SelectedVessel, token));
                }
                catch (OperationCanceledException operationCanceled)
                {
                    //-- pass to avoid the irregular behavior
                }
            }
        }

        /// <summary>
        /// The busy count is taken before the call and released in finally on every path, including
        /// failure. A non-cancellation exception leaves through finally and skips the assignments
        /// below.
        /// </summary>
        private async Task GetOdsCapacityDetails(VesselPreviewViewModel selectedVessel, CancellationToken token)
        {
            AddIsBusy();
            // Starts as an empty detail. After a cancellation, Ods is rebuilt from this empty
            // detail rather than left unchanged.
            VesselEquipmentContainingODSDetail odsDetail = new VesselEquipmentContainingODSDetail();
            try
            {
                odsDetail = await VMService.DataService.VesselEnvManService.GetEquipmentContainingODSDetailByVessel(selectedVessel.Entity.Id, token);
            }
            catch (OperationCanceledException operationCanceled)
            {
                //-- pass to avoid the irregular behavior
            }
            finally
            {
                RemoveIsBusy();
            }
            if (odsDetail != null)
            {
                // A null result from the service instead produces a blank view model through the
                // context-only constructor.
                Ods = new VesselEquipmentContainingODSDetailViewModel(odsDetail, NavigationContext);
            }
            else
            {
                Ods = new VesselEquipmentContainingODSDetailViewModel(NavigationContext);
            }

            // Ods is what CanEditOds checks, so the command is re-queried after every assignment.
            if (EditOdsCommand != null)
            {
                EditOdsCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Loads every capacity row for the vessel and splits the rows by BunkerOilType into four
        /// targets: the bunker list, MarpolTanksTypes, BallastTank and FreshWater. Cancellation
        /// leaves oilCapacities as the initial empty list, so nothing is replaced. A null or empty
        /// result also keeps the previous rows.
        /// </summary>
        private async Task GetOilCapacityDetails(VesselPreviewViewModel selectedVessel, CancellationToken token)
        {
            AddIsBusy();
            List<VesselOilCapacity> oilCapacities = new List<VesselOilCapacity>();
            try
            {
                oilCapacities = await VMService.DataService.VesselServiceCoreAPI.GetVesselCapacityById(selectedVessel.Entity.Id, token);
            }
            catch (OperationCanceledException operationCanceled)
            {
                //-- pass to avoid the irregular behavior
            }
            catch (Exception)
            {
                RemoveIsBusy();
                throw;
            }
            if (oilCapacities != null && oilCapacities.Any())
            {                
                // Example: rows of types BunkerFuelType.FO, VesselBunkerOilType.BilgeTank and
                // BunkerFuelType.FW give one bunker row, one MarpolTanksTypes row and a FreshWater
                // value. A SewageTank row is excluded here but is not among the three
                // MarpolTanksTypes keys either, so it appears in no collection.
                IEnumerable<VesselOilCapacity> oilTypes = oilCapacities.Where(x => (x.BunkerOilType != BunkerFuelType.FW.GetKeyValue()
                                                                    && x.BunkerOilType != VesselBunkerOilType.Ballast.GetKeyValue()
                                                                    && x.BunkerOilType != VesselBunkerOilType.SludgeTank.GetKeyValue()
                                                                    && x.BunkerOilType != VesselBunkerOilType.BilgeTank.GetKeyValue()
                                                                    && x.BunkerOilType != VesselBunkerOilType.SewageHoldingTank.GetKeyValue()
                                                                    && x.BunkerOilType != VesselBunkerOilType.SewageTank.GetKeyValue()));

                // FirstOrDefault: if several rows share the ballast or fresh water key, only the
                // first one is used.
                VesselOilCapacity ballType = oilCapacities.FirstOrDefault(x => x.BunkerOilType == VesselBunkerOilType.Ballast.GetKeyValue());
                VesselOilCapacity freshWaterType = oilCapacities.FirstOrDefault(x => x.BunkerOilType == BunkerFuelType.FW.GetKeyValue());

                List<VesselOilCapacity> marpolTanks = oilCapacities.Where(x => x.BunkerOilType == VesselBunkerOilType.SludgeTank.GetKeyValue()
                                                                        || x.BunkerOilType == VesselBunkerOilType.BilgeTank.GetKeyValue()
                                                                        || x.BunkerOilType == VesselBunkerOilType.SewageHoldingTank.GetKeyValue()).ToList();

                // Each row is wrapped in a new view model, so earlier row instances are replaced
                // rather than updated.
                if (oilTypes != null && oilTypes.Any())
                    BunkerLubOilTypes = new SpecialisedObservableCollection<VesselOilCapacityViewModel>(oilTypes.Select(x => new VesselOilCapacityViewModel(x, NavigationContext)).ToList());
                else
                    BunkerLubOilTypes = new SpecialisedObservableCollection<VesselOilCapacityViewModel>();

                if (marpolTanks != null && marpolTanks.Any())
                    MarpolTanksTypes = new SpecialisedObservableCollection<VesselOilCapacityViewModel>(marpolTanks.Select(x => new VesselOilCapacityViewModel(x, NavigationContext)).ToList());
                else
                    MarpolTanksTypes = new SpecialisedObservableCollection<VesselOilCapacityViewModel>();

                // A missing ballast or fresh water row still yields a blank view model. After any
                // load that returned rows, these two properties are non-null.
                if (ballType != null)
                    BallastTank = new VesselOilCapacityViewModel(ballType, NavigationContext);
                else
                    BallastTank = new VesselOilCapacityViewModel(NavigationContext);

                if (freshWaterType != null)
                    FreshWater = new VesselOilCapacityViewModel(freshWaterType, NavigationContext);
                else
                    FreshWater = new VesselOilCapacityViewModel(NavigationContext);

                // Re-queries the edit command now that the rows it is bound against have been
                // replaced.
                if (EditCapacityCommand != null)
                {
                    EditCapacityCommand.RaiseCanExecuteChanged();
                }
            }

            // A non-cancellation exception from the service releases the busy count in its catch
            // and is rethrown.
            RemoveIsBusy();
        }

        /// <summary>
        /// Loads the dimension detail and wraps it in a new VesselDetailViewModel. Then it wires
        /// that model up: validations, the SaveExecuted handler, property-change handlers on the
        /// detail and both wrappers, a default profile type, and the EEDI and certificate flags.
        /// Cancellation or a null result leaves the previous view model and flags in place.
        /// </summary>
        private async Task GetDimensionDetails(VesselPreviewViewModel selectedVessel, CancellationToken token)
        {
            AddIsBusy();
            VesselDetail vesselDimensionDetails = null;
            try
            {
                vesselDimensionDetails = await VMService.DataService.SSMarineAPI.GetVesselDimensionById(selectedVessel.Entity.Id, token);
            }
            catch (OperationCanceledException operationCanceled)
            {
                //-- pass to avoid the irregular behavior
            }
            catch (Exception)
            {
                RemoveIsBusy();
                throw;
            }
            if (vesselDimensionDetails != null)
            {
                // A null VlkBitValue is read as false.
                IsSewageTreatmentApproved = vesselDimensionDetails.VlkBitValue ?? false;
                VesselEntityDimensionInfo = new VesselDetailViewModel(vesselDimensionDetails, NavigationContext);
                VesselEntityDimensionInfo.GenerateDimensionCapacityValidations();
                // This is how a completed Save reports back; see
                // VesselEntityDimensionInfo_SaveExecuted.
                VesselEntityDimensionInfo.SaveExecuted += VesselEntityDimensionInfo_SaveExecuted;
                VesselEntityDimensionInfo.PropertyChanged += DimensionInfo_PropertyChanged;

                // The wrappers are initialised before the subscriptions and null checks below read
                // them.
                VesselEntityDimensionInfo.InitialiseVesselExtaInfoDetails();
                VesselEntityDimensionInfo.InitialiseVesselCharacteristicsDetails();
                if (VesselEntityDimensionInfo.VesselExtraInfoEntityWrapper != null)
                {
                    VesselEntityDimensionInfo.VesselExtraInfoEntityWrapper.PropertyChanged += DimensionInfo_PropertyChanged;                
                }
                if (VesselEntityDimensionInfo.VesselCharacteristicsEntityWrapper != null)
                {
                    VesselEntityDimensionInfo.VesselCharacteristicsEntityWrapper.PropertyChanged += DimensionInfo_PropertyChanged;
                    // A blank or whitespace profile type is set to the Tonnage key before
                    // SetStartMarkDirty is called on the wrapper.
                    if (string.IsNullOrWhiteSpace(VesselEntityDimensionInfo.VesselCharacteristicsEntityWrapper.VcsVesProfileType))
                    {
                        VesselEntityDimensionInfo.VesselCharacteristicsEntityWrapper.VcsVesProfileType = VesselProfileType.Tonnage.GetKeyValue();
                    }
                    VesselEntityDimensionInfo.VesselCharacteristicsEntityWrapper.SetStartMarkDirty();
                }

                VesselEntityDimensionInfo.VesselExtraInfoEntityWrapper.GenerateValidationRules();
                // Only a build date strictly after this cutoff enables EEDI editing. A date equal
                // to the cutoff, an earlier date or no date leaves CanEditEEDI as it was, because
                // nothing here sets it back to false.
                DateTime dt = new DateTime(2015, 7, 1);
                if (VesselEntityDimensionInfo != null && VesselEntityDimensionInfo.VesDateBuilt.HasValue)
                {
                    DateTime builtDate = VesselEntityDimensionInfo.VesDateBuilt.Value;
                    if (builtDate > dt)
                    {
                        CanEditEEDI = true;
                    }
                }

                // Example: a CertificateName of ABC gives the label "Please enter value as per
                // ABC". A blank name leaves the previous label.
                if (VesselEntityDimensionInfo != null && !string.IsNullOrWhiteSpace(VesselEntityDimensionInfo.CertificateName))
                {
                    CertificateLabel = "Please enter value as per " + VesselEntityDimensionInfo.CertificateName;
                }
            }
            // Same as GetOilCapacityDetails: a non-cancellation failure releases the busy count
            // in its catch and is rethrown.
            RemoveIsBusy();
        }

        private void VesselCharacteristic_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Shared handler for the detail and both wrappers. Any property change re-queries Save and
        /// Cancel, which read the dirty flags.
        /// </summary>
        private void DimensionInfo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Runs when the detail's Save reports back. Only a non-null argument whose Data is true
        /// counts as success; otherwise every dirty flag stays set and Save and Cancel stay
        /// enabled. On success it clears the navigation context, the detail, both wrappers and this
        /// tab, then raises an Updated change message.
        /// </summary>
        private void VesselEntityDimensionInfo_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
                if (VesselEntityDimensionInfo != null)
                {
                    // Each flag is cleared only when set, using the same three checks as CanSave.
                    if (VesselEntityDimensionInfo.IsDirty)
                    {
                        VesselEntityDimensionInfo.ClearIsDirty();
                    }
                    if (VesselEntityDimensionInfo.VesselExtraInfoEntityWrapper != null && VesselEntityDimensionInfo.VesselExtraInfoEntityWrapper.IsDirty)
                    {
                        VesselEntityDimensionInfo.VesselExtraInfoEntityWrapper.ClearIsDirty();
                    }
                    if (VesselEntityDimensionInfo.VesselCharacteristicsEntityWrapper != null && VesselEntityDimensionInfo.VesselCharacteristicsEntityWrapper.IsDirty)
                    {
                        VesselEntityDimensionInfo.VesselCharacteristicsEntityWrapper.ClearIsDirty();
                    }
                }
                ClearIsDirty();

                // Broadcasts the Updated change for the vessel preview held in Parameter.
                Parameter.RaiseEntityChangeMessage(ChangeTypes.Updated);
            }
        }

        /// <summary>
        /// Asks bound controls to re-query CanSave and CanCancel. The getters create the commands
        /// on first access, so this call can create them.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if(SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if(CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Save - Updates VesselInformation
        /// </summary>
        private async Task SaveVesselDimension()
        {
            // If the profile type was cleared after loading, it is set back to the Tonnage key
            // before the save runs.
            AddIsBusy();
            if (VesselEntityDimensionInfo != null)
            {
                if(VesselEntityDimensionInfo.VesselCharacteristicsEntityWrapper != null && string.IsNullOrWhiteSpace(VesselEntityDimensionInfo.VesselCharacteristicsEntityWrapper.VcsVesProfileType))
                {
                    VesselEntityDimensionInfo.VesselCharacteristicsEntityWrapper.VcsVesProfileType = VesselProfileType.Tonnage.GetKeyValue();
                }
                // Flags the save as coming from this tab before Save is awaited.
                VesselEntityDimensionInfo.IsDimensionCapacitiesTab = true;
                await VesselEntityDimensionInfo.Save();  
            }
            // Reached only when Save completes without throwing; it releases the busy count taken
            // at the start.
            RemoveIsBusy();            
        }

        /// <summary>
        /// Get Vessel Profile Type
        /// </summary>        
        private void GetVesselProfileType()
        {
            // One Lookup per VesselProfileType value, in the ascending numeric order returned by
            // Enum.GetValues. Each pairs the value's key as Identifier with its description.
            _vesselProfileTypeData = new List<Lookup>();

            foreach (Framework.Common.Module.ViewModel.Data.Enumerations.VesselProfileType vesselProfile in Enum.GetValues(typeof(Framework.Common.Module.ViewModel.Data.Enumerations.VesselProfileType)))
            {
                _vesselProfileTypeData.Add(new Lookup()
                {
                    Identifier = vesselProfile.GetKeyValue(),
                    Description = vesselProfile.GetDescription()
                });
            }
        }

        /// <summary>
        /// Opens the fuel type dialog with the vessel id under VesselId and the BunkerOilType keys
        /// already in BunkerLubOilTypes under SelectedList. A null or empty list sends an empty
        /// selection.
        /// </summary>
        private void FuelSetup()
        {
            List<string> selectedFuels = new List<string>();
            if(BunkerLubOilTypes != null && BunkerLubOilTypes.Any())
            {
                selectedFuels.AddRange(BunkerLubOilTypes.Select(x => x.BunkerOilType).ToList());
            }
            Dictionary<string, object> parameter = new Dictionary<string, object> { { "VesselId", Parameter.Entity.Id },{ "SelectedList", selectedFuels } };
            VMService.ModuleNavigationService.Vessel.NavigateToBunkerFuelOilTypesDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// A Messenger handler, hence async void: an exception from the reload is not returned to
        /// the sender. Only a true message reloads. The reload clears dirty flags, takes a new
        /// token and reloads the oil capacities alone, for the vessel last passed to Refresh.
        /// Before any Refresh, nothing is reloaded.
        /// </summary>
        private async void RefreshBunkeringDetails(bool bunkerFuelTypesAdded)
        {
            if(bunkerFuelTypesAdded)
            {
                this.ClearIsDirty();
                if (NavigationContext.IsDirty)
                    NavigationContext.ClearIsDirty();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                if (_selectedVessel != null)
                    await GetOilCapacityDetails(_selectedVessel, token);
            }
        }

        /// <summary>
        /// The dialog result is a nullable bool, and deletion runs only when it is exactly true.
        /// Null or false does nothing. The delete task starts inside the callback and is not
        /// awaited.
        /// </summary>
        private void DeleteFuel(VesselOilCapacityViewModel fuelType)
        {
            VMService.DialogService.Confirm("Are you sure you want to remove this fuel?", obj =>
            {
                if (obj != null && obj.Value == true)
                {
                    Task _task = DeleteFuelTypeAndAttributesAsync(fuelType);
                }
            });
        }

        /// <summary>
        /// Builds a delete request from the vessel id and the row's BunkerOilType key. The service
        /// is called only when both are non-blank, so a null row or a missing vessel skips the
        /// call. The busy count is released in finally, so it stays balanced even when the service
        /// throws.
        /// </summary>
        private async Task DeleteFuelTypeAndAttributesAsync(VesselOilCapacityViewModel fuelType)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            VesselSpecificAttribute request = null;
            if(fuelType !=null)
                request = new VesselSpecificAttribute
                {
                    VesId = Parameter != null && Parameter.Entity != null ? Parameter.Entity.Id : null,
                    VlkIdLookupCode = fuelType.BunkerOilType
                };
            UpdateResponse<bool> response = null;
            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.VesId) && !string.IsNullOrWhiteSpace(request.VlkIdLookupCode))
                {
                    response = await VMService.DataService.SSMarineAPI.DeleteBunkeringFuel(request, token);
                }
            }
            catch (OperationCanceledException operationCanceled)
            {
                //-- pass to avoid the irregular behavior
            }
            finally
            {
                RemoveIsBusy();
            }
            // Only a true Result gives feedback. A false Result, a cancellation or a skipped call
            // shows nothing and leaves the lists as they were.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.CONFIRMATION, "Bunkering Fuel type deleted Successfully.");
                // This tab listens on the same token, so RefreshBunkeringDetails reloads the
                // capacity lists without the deleted fuel.
                Messenger.Default.Send<bool>(true, "BunkerFuelTypesAdded");
                ClearIsDirty();
            }
        }

        /// <summary>
        /// Invoked through _refreshOds by the ODS setup screen. Reloads only the ODS detail for
        /// _selectedVessel under a new token. The task is not awaited, so its completion and errors
        /// are not observed here.
        /// </summary>
        private void RefreshOdsEquipmentSetup()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            GetOdsCapacityDetails(_selectedVessel, token);
        }
        
        /// <summary>
        /// Unregisters both Messenger handlers first, so no message reaches RefreshDetails or
        /// RefreshBunkeringDetails during teardown. Then it detaches the property-change handlers,
        /// cleans up and releases the detail, and drops the cached commands and lookups. Finally it
        /// calls CleanupOilTypes and the base Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<Dictionary<string, object>>(this, ID, RefreshDetails);
            Messenger.Default.Unregister<bool>(this, "BunkerFuelTypesAdded", RefreshBunkeringDetails);
            if (VesselEntityDimensionInfo != null)
            {                
                VesselEntityDimensionInfo.PropertyChanged -= DimensionInfo_PropertyChanged;                
                if (VesselEntityDimensionInfo.VesselExtraInfo != null)
                {
                    VesselEntityDimensionInfo.VesselExtraInfoEntityWrapper.PropertyChanged -= DimensionInfo_PropertyChanged;
                }
                if (VesselEntityDimensionInfo.VesselCharacteristic != null)
                {
                    VesselEntityDimensionInfo.VesselCharacteristicsEntityWrapper.PropertyChanged -= DimensionInfo_PropertyChanged;
                }
                VesselEntityDimensionInfo.Cleanup();
                // Setting the property to null runs the setter's RaiseCommandChanges, which goes
                // through the lazy command getters. The command fields are nulled after this, so
                // any command recreated by that call is dropped as well.
                VesselEntityDimensionInfo = null;
            }
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_cancelCommand != null)
            {
                _cancelCommand = null;
            }

            if (_vesselProfileTypeData != null)
            {
                _vesselProfileTypeData = null;
            }
            
            _fuelSetupCommand = null;
            _deleteFuelCommand = null;
            _refreshOds = null;
            CleanupOilTypes();
            base.Cleanup();
        }

        /// <summary>
        /// Each collection cleans up its items, is cleared, then cleans itself up and is released.
        /// The single-value tanks are cleaned up and released. Nulling through the properties
        /// raises PropertyChanged for each one.
        /// </summary>
        private void CleanupOilTypes()
        {
            if (BunkerLubOilTypes != null)
            {
                BunkerLubOilTypes.CleanupItems();
                BunkerLubOilTypes.Clear();
                BunkerLubOilTypes.Cleanup();
                BunkerLubOilTypes = null;
            }
            if (MarpolTanksTypes != null)
            {
                MarpolTanksTypes.CleanupItems();
                MarpolTanksTypes.Clear();
                MarpolTanksTypes.Cleanup();
                MarpolTanksTypes = null;
            }
            if (BallastTank != null)
            {
                BallastTank.Cleanup();
                BallastTank = null;
            }
            if (FreshWater != null)
            {
                FreshWater.Cleanup();
                FreshWater = null;
            }

            // EditCapacityCommand is created again the next time anything reads it after this.
            if (_editCapacityCommand != null)
            {
                _editCapacityCommand = null;
            }
        }
    }
}
