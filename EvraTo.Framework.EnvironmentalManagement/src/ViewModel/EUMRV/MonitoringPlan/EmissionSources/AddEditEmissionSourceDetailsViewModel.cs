/*
 * A dialog view model for adding or editing one emission source of a vessel's monitoring plan.
 * RefreshAsync reads the navigation parameters, wraps the passed or a new EmissionSourceDetails,
 * and runs five lookup loads in parallel. It then restores the saved checkbox, dropdown and year
 * selections and marks the result as the clean baseline. Property setters only flag the form dirty
 * after that load, and the dirty flag is what enables AddCommand. Add copies the checked options
 * and selections back onto the entity, broadcasts it through the MVVM Light messenger and closes
 * the dialog.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselEUMRV;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan.EmissionSources
{
    public class AddEditEmissionSourceDetailsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the "VesselId" parameter; it scopes the measuring-equipment query and is
        /// stamped on every MeasuringEquipmentSource row built in Add.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Stays false until RefreshAsync has finished restoring state, so the selection setters
        /// run during design-time setup or loading do not call AddIsDirty.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// True only when the "IsNew" parameter is present and converts to true; Add copies it onto
        /// the details before sending them.
        /// </summary>
        private bool _isNewRecord;

        #region Properties

        #region Private

        private DateTime? _selectedYear;
        private EmissionSourceDetailsViewModel _selectedEmissionSourceDetails;
        private List<EumrvAttributeLookup> _emissionSourceTypeList;
        private EumrvAttributeLookup _selectedEmissionSourceType;
        private List<EumrvAttributeLookup> _levelOfUncertaintyList;
        private EumrvAttributeLookup _selectedLevelOfUncertainty;
        /// <summary>
        /// The measuring-equipment options live on this view model, while the fuel-type and
        /// monitoring-method options are held on SelectedEmissionSourceDetails.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> _additionalColumnsMeasuringEquipment;
        /// <summary>
        /// Written only by MeasuringEquipmentPropertyChanged, which counts the checked equipment
        /// entries that have a non-null Entity.
        /// </summary>
        private int _measuringEquipmentCount;
        private bool _isInEditMode;

        private RelayCommand _addCommand;
        private RelayCommand _additionalColumnCheckUnchecked;

        #endregion Private

        #region public

        public DateTime? SelectedYear
        {
            get => _selectedYear;
            set 
            {
                // Set returns true only when the value actually changes, so re-selecting the same
                // year neither dirties the form nor requeries Add. Unlike the other two selection
                // setters, this one also calls RaiseCommandChanges itself.
                if (Set(() => SelectedYear, ref _selectedYear, value) && _isInitialLoad)
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public EmissionSourceDetailsViewModel SelectedEmissionSourceDetails 
        { 
            get => _selectedEmissionSourceDetails;
            set => Set(() => SelectedEmissionSourceDetails, ref _selectedEmissionSourceDetails, value); 
        }

        public List<EumrvAttributeLookup> EmissionSourceTypeList 
        { 
            get => _emissionSourceTypeList; 
            set => Set(() => EmissionSourceTypeList, ref _emissionSourceTypeList, value); 
        }

        public EumrvAttributeLookup SelectedEmissionSourceType 
        { 
            get => _selectedEmissionSourceType; 
            set 
            {
                // As with the year, the change counts as a user edit only after the initial load
                // has completed.
                if (Set(() => SelectedEmissionSourceType, ref _selectedEmissionSourceType, value) && _isInitialLoad)
                {
                    AddIsDirty();
                }
            } 
        }

        public List<EumrvAttributeLookup> LevelOfUncertaintyList
        { 
            get => _levelOfUncertaintyList; 
            set => Set(() => LevelOfUncertaintyList, ref _levelOfUncertaintyList, value); 
        }

        public EumrvAttributeLookup SelectedLevelOfUncertainty
        { 
            get => _selectedLevelOfUncertainty; 
            set
            {
                if (Set(() => SelectedLevelOfUncertainty, ref _selectedLevelOfUncertainty, value) && _isInitialLoad)
                {
                    AddIsDirty();
                }
            }         
        }

		/// <summary>
		/// Rebuilt by GetMeasuringEquipment on each refresh. RefreshAsync and Cleanup attach and
		/// detach MeasuringEquipmentPropertyChanged on every entry's Entity.
		/// </summary>
		public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> AdditionalColumnsMeasuringEquipment
        {
            get => _additionalColumnsMeasuringEquipment;
            set => Set(() => AdditionalColumnsMeasuringEquipment, ref _additionalColumnsMeasuringEquipment, value);
        }

        public int MeasuringEquipmentCount
        {
            get => _measuringEquipmentCount;
            set
            {
                Set(() => MeasuringEquipmentCount, ref _measuringEquipmentCount, value);
            }
        }

        public bool IsInEditMode
        {
            get => _isInEditMode;
            set => Set(() => IsInEditMode, ref _isInEditMode, value);
        }

        #endregion public

        #region Commands

        /// <summary>
        /// Created lazily on first access. CanAdd is re-evaluated whenever RaiseCommandChanges is
        /// called.
        /// </summary>
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd));

        /// <summary>
        /// Bound to the checkbox toggles; it recomputes the SelectedItemCount shown for each of the
        /// three multi-select lists.
        /// </summary>
        public RelayCommand AdditionalColumnCheckUnchecked => _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));

        #endregion Commands

        #endregion Properties

        #region Constructor

        public AddEditEmissionSourceDetailsViewModel()
            : base("Add Emission Source", "Add Emission Source", null)
        {
            // Sample data for the designer only. At run time nothing is populated until
            // RefreshAsync is called.
            if (IsInDesignMode)
            {
                SelectedYear = DateTime.Now;
                SelectedEmissionSourceDetails = new EmissionSourceDetailsViewModel(
                    new EmissionSourceDetails
                    {
                        SourceName = "Sounding Tape",
                        LevelOfUncertainityValue = new decimal(25),
                        IdentificationNumber = "GS0000004",
                        RatingPower = new decimal(30),
                        Sfoc = new decimal(60),
                        TechnicalDescription = "Test"
                    }, NavigationContext.DesignContext());


                EmissionSourceTypeList = new List<EumrvAttributeLookup> { new EumrvAttributeLookup { EALName = "Boiler" } };
                SelectedEmissionSourceType = EmissionSourceTypeList.FirstOrDefault();
                LevelOfUncertaintyList = new List<EumrvAttributeLookup> { new EumrvAttributeLookup { EALName = "Default Value" } };
                SelectedLevelOfUncertainty = LevelOfUncertaintyList.FirstOrDefault();

                var potentialFuelTypesOptionList = new List<TableAttribute>{ new TableAttribute { AttributeDescription = "Diesel Oil (MDO)" },
                                                                     new TableAttribute { AttributeDescription = "Ethanol (ETHANOL)" },
                                                                     new TableAttribute { AttributeDescription = "Gas Oil (MGO)" },
                };

                SelectedEmissionSourceDetails.AdditionalColumnsPotentialFuelTypes = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(potentialFuelTypesOptionList.Select(x => new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel> { Entity = new MultiSelectDropDownViewModel(x, NavigationContext.DesignContext(), false) }).ToList());
                // In design mode SelectedItemCount is set by hand to match the sample, since no
                // checkbox events occur there.
                SelectedEmissionSourceDetails.AdditionalColumnsPotentialFuelTypes.SelectedItemCount = 2;

                var monitoringMethodOptionList = new List<TableAttribute>{ new TableAttribute { AttributeDescription = "Method A: BDN and period stock takes of fuel tanks" },
                                                                     new TableAttribute { AttributeDescription = "Method B: BDN and period stock takes of fuel tanks" },
                                                                     new TableAttribute { AttributeDescription = "Method C: Flow meters for applicable combustion processes" },
                };

                SelectedEmissionSourceDetails.AdditionalColumnsMonitoringMethod = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(monitoringMethodOptionList.Select(x => new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel> { Entity = new MultiSelectDropDownViewModel(x, NavigationContext.DesignContext(), false) }).ToList());
                SelectedEmissionSourceDetails.AdditionalColumnsMonitoringMethod.SelectedItemCount = 1;

                var measuringEquipmentOptionList = new List<TableAttribute>{ new TableAttribute { AttributeDescription = "Sounding Tape" }};

                AdditionalColumnsMeasuringEquipment = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(measuringEquipmentOptionList.Select(x => new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel> { Entity = new MultiSelectDropDownViewModel(x, NavigationContext.DesignContext(), false) }).ToList());
                AdditionalColumnsMeasuringEquipment.SelectedItemCount = 1;
            }
        }
        #endregion Constructor

        #region Methods

        #region Private

        private void SelectedEmissionSourceDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArg)
        {
            // Any property change on the details re-evaluates whether Add can run.
            RaiseCommandChanges();
        }

        private async Task GetEmissionSourceType(CancellationToken canceltoken)
        {
            // Each loader pairs AddIsBusy with RemoveIsBusy in finally, so the busy marker is
            // released on success, cancellation or any other exception.
            AddIsBusy();

            try
            {
                // A cancellation is swallowed and leaves the list unchanged; other exceptions
                // leave through finally and surface from Task.WhenAll in RefreshAsync.
                EmissionSourceTypeList = await VMService
                                .DataService
                                .VesselEUMRVService
                                .GetEUMRVAttributeLookup(new List<EumrvAttributeEnum> { EumrvAttributeEnum.MonitoringSource }, canceltoken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetPotentialFuelTypes(CancellationToken canceltoken)
        {
            List<TableAttribute> potentialFuelTypesList = null;
            AddIsBusy();

            try
            {
                potentialFuelTypesList = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(AttributeDefKeyName.GlobalConstraint.ToString(), canceltoken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The option collection is replaced only when details exist and the query returned at
            // least one row. A cancelled or empty result keeps whatever collection was there
            // before. RefreshAsync assigns the details before starting the loads, so the first
            // condition holds in that path.
            if (SelectedEmissionSourceDetails != null && potentialFuelTypesList != null && potentialFuelTypesList.Any())
            {
                SelectedEmissionSourceDetails.AdditionalColumnsPotentialFuelTypes = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(potentialFuelTypesList.Select(x => new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel> { Entity = new MultiSelectDropDownViewModel(x, NavigationContext, false) }).ToList());
            }
        }

        private async Task GetMonitoringMethods(CancellationToken canceltoken)
        {
			List<TableAttribute> monitoringMethodList = null;
			AddIsBusy();

            try
            {
                // Same pattern as the fuel types, keyed by a different attribute definition name.
                monitoringMethodList = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(AttributeDefKeyName.Methodology.ToString(), canceltoken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (SelectedEmissionSourceDetails != null && monitoringMethodList != null && monitoringMethodList.Any())
            {
                SelectedEmissionSourceDetails.AdditionalColumnsMonitoringMethod = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(monitoringMethodList.Select(x => new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel> { Entity = new MultiSelectDropDownViewModel(x, NavigationContext, false) }).ToList());
            }
        }

        private async Task GetMeasuringEquipment(CancellationToken canceltoken)
        {
            // Fully qualified, presumably to tell this contract type apart from another type of
            // the same simple name in the imported namespaces.
            List<EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.MeasuringEquipment> measuringEquipmentList = null;

            AddIsBusy();

            try
            {
                measuringEquipmentList = await VMService.DataService.VesselEUMRVService.GetMeasuringEquipmentBySource(new GetMeasuringEquipmentBySourceRequest
                {
                    VesselId = _vesselId,
                    Source = MeauringEquipmentSource.Vessel
                }, canceltoken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (measuringEquipmentList != null && measuringEquipmentList.Any())
            {
                // Equipment rows are fitted into TableAttribute: EquipmentName goes to
                // AttributeName and EmeId to TableName. Add reads those two fields back as
                // MeasuringEquipment and MeasuringEquipmentId.
                var measuringEquipmentAttributeList = new List<TableAttribute>(measuringEquipmentList.Select(x => new TableAttribute
                {
                    AttributeName = x.EquipmentName,
                    TableName = x.EmeId,
                }));

                // The collection is assigned a brand-new instance. Handlers and checked states are
                // applied afterwards, in RefreshAsync, once all loads are done.
                AdditionalColumnsMeasuringEquipment = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(measuringEquipmentAttributeList.Select(x => new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel> { Entity = new MultiSelectDropDownViewModel(x, NavigationContext, false) }).ToList());
            }
        }

        private async Task GetLevelOfUncertainty(CancellationToken canceltoken)
        {
            AddIsBusy();

            try
            {
                // The lookup result is assigned directly, with no empty check, unlike the
                // option-list loaders.
                LevelOfUncertaintyList = await VMService.DataService.VesselEUMRVService.GetEUMRVAttributeLookup(new List<EumrvAttributeEnum> { EumrvAttributeEnum.LevelOfUncertainity }, canceltoken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void SetSelectedColumnsNumber()
        {
            if (SelectedEmissionSourceDetails.AdditionalColumnsPotentialFuelTypes != null)
            {
                // Each count is taken straight from the entries' IsChecked flags, so it stays
                // correct however many boxes were toggled.
                SelectedEmissionSourceDetails.AdditionalColumnsPotentialFuelTypes.SelectedItemCount = SelectedEmissionSourceDetails.AdditionalColumnsPotentialFuelTypes.Count(x => x.Entity.IsChecked);
            }
            if (SelectedEmissionSourceDetails.AdditionalColumnsMonitoringMethod != null)
            {
                SelectedEmissionSourceDetails.AdditionalColumnsMonitoringMethod.SelectedItemCount = SelectedEmissionSourceDetails.AdditionalColumnsMonitoringMethod.Count(x => x.Entity.IsChecked);
            }
            if (AdditionalColumnsMeasuringEquipment != null)
            {
                AdditionalColumnsMeasuringEquipment.SelectedItemCount = AdditionalColumnsMeasuringEquipment.Count(x => x.Entity.IsChecked);
            }
        }

        private void MeasuringEquipmentPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            // Fires on any property change of any equipment entry, not only IsChecked, and
            // recounts the whole collection each time.
            MeasuringEquipmentCount = AdditionalColumnsMeasuringEquipment.Count(y => y.Entity != null && y.Entity.IsChecked);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Enabled only after some tracked change has marked the navigation context dirty. The form
        /// checks are deferred to Add itself.
        /// </summary>
        private bool CanAdd() => NavigationContext != null && NavigationContext.IsDirty;

        private void Add()
        {
            // Add is silently skipped unless the details validate, both fuel-type and
            // monitoring-method option lists loaded with at least one option, and an uncertainty
            // level and a source type are chosen; checked counts are not required here.
            if (SelectedEmissionSourceDetails != null && SelectedEmissionSourceDetails.Entity != null && SelectedEmissionSourceDetails.Validate()
                && SelectedEmissionSourceDetails.AdditionalColumnsPotentialFuelTypes != null && SelectedEmissionSourceDetails.AdditionalColumnsPotentialFuelTypes.Any()
                && SelectedEmissionSourceDetails.AdditionalColumnsMonitoringMethod != null && SelectedEmissionSourceDetails.AdditionalColumnsMonitoringMethod.Any()
                && SelectedLevelOfUncertainty != null && SelectedEmissionSourceType != null)
            {
                // The checked options' BitValue entries are merged into one number by the shared
                // helper and stored as an int. If none are checked, the helper receives an empty
                // list.
                SelectedEmissionSourceDetails.PotentialFuleTypeFactor = Convert.ToInt32(StaticMethods.GetActualValueFromBinaryValues(SelectedEmissionSourceDetails.AdditionalColumnsPotentialFuelTypes.Where(y => y.Entity.IsChecked).Select(x => x.Entity.BitValue).ToList()));
                // The entity list is created on demand, then cleared and refilled, so saving again
                // replaces the names instead of appending duplicates.
                if(SelectedEmissionSourceDetails.Entity.PotentialFuleTypes == null)
                {
                    SelectedEmissionSourceDetails.Entity.PotentialFuleTypes = new List<string>();
                }
                SelectedEmissionSourceDetails.Entity.PotentialFuleTypes.Clear();
                // Only the AttributeName of the checked options is stored on the entity, alongside
                // the combined factor.
                SelectedEmissionSourceDetails.Entity.PotentialFuleTypes.AddRange(SelectedEmissionSourceDetails.AdditionalColumnsPotentialFuelTypes.Where(y => y.Entity.IsChecked).Select(x => x.Entity.AttributeName).ToList());

                SelectedEmissionSourceDetails.MonitoringMethodsFactor = Convert.ToInt32(StaticMethods.GetActualValueFromBinaryValues(SelectedEmissionSourceDetails.AdditionalColumnsMonitoringMethod.Where(y => y.Entity.IsChecked).Select(x => x.Entity.BitValue).ToList()));
                if(SelectedEmissionSourceDetails.Entity.MonitoringMethods == null)
                {
                    SelectedEmissionSourceDetails.Entity.MonitoringMethods = new List<string>();
                }
                SelectedEmissionSourceDetails.Entity.MonitoringMethods.Clear();
                SelectedEmissionSourceDetails.Entity.MonitoringMethods.AddRange(SelectedEmissionSourceDetails.AdditionalColumnsMonitoringMethod.Where(y => y.Entity.IsChecked).Select(x => x.Entity.AttributeName).ToList());

                // Same replace-not-append rule for equipment. Here, though, rows are rebuilt from
                // the dropdown state, not from names.
                if(SelectedEmissionSourceDetails.Entity.MeasuringEquipment == null)
                {
                    SelectedEmissionSourceDetails.Entity.MeasuringEquipment = new List<MeasuringEquipmentSource>();
                }
                SelectedEmissionSourceDetails.Entity.MeasuringEquipment.Clear();
                // AttributeDescription holds the EmmId of an equipment link loaded from the saved
                // record (see RefreshAsync). A row is emitted when it is checked or already
                // linked. Example: a new checked entry gives EmmId null and IsDeleted false. A
                // linked entry left checked gives its stored EmmId and IsDeleted false. A linked
                // entry now unchecked gives its EmmId and IsDeleted true. An unchecked, unlinked
                // entry is omitted.
                SelectedEmissionSourceDetails.Entity.MeasuringEquipment.AddRange(
                       AdditionalColumnsMeasuringEquipment != null && AdditionalColumnsMeasuringEquipment.Any()
                       ? AdditionalColumnsMeasuringEquipment.Where(y => y.Entity.IsChecked || !string.IsNullOrWhiteSpace(y.Entity.AttributeDescription))
                                                   .Select(x => new MeasuringEquipmentSource
                                                   {
                                                       EmmId = x.Entity.AttributeDescription,
                                                       MeasuringEquipmentId = x.Entity.TableName,
                                                       MeasuringEquipment = x.Entity.AttributeName,
                                                       IsDeleted = !string.IsNullOrWhiteSpace(x.Entity.AttributeDescription)
                                                                       ? !x.Entity.IsChecked
                                                                       : false,
                                                       VesselId = _vesselId
                                                   }).ToList()
                        : new List<MeasuringEquipmentSource>()
                       );
                // SelectedEmissionSourceType is known to be set here, since the guard above
                // requires a chosen source type.
                SelectedEmissionSourceDetails.SourceTypeDescription = SelectedEmissionSourceType.EALName;
                // Both selections are copied by display name (EALName), not by id.
                SelectedEmissionSourceDetails.LevelOfUncertainitySource = SelectedLevelOfUncertainty.EALName;

                // Only the year part is kept. A selected date of 1 January 2015, or any other day
                // in 2015, stores 2015. With no year selected, the previous value stays untouched.
                if(SelectedYear != null)
                {
                    SelectedEmissionSourceDetails.YearOfInstallation = SelectedYear.GetValueOrDefault().Year;
                }

                SelectedEmissionSourceDetails.IsExistingRecord = _isNewRecord;

                // Recipients registered for EmissionSourceDetailsViewModel with the
                // "AddEditEmissionSourceDetails" token receive this object. The dialog closes
                // right after, without waiting on them.
                Messenger.Default.Send(SelectedEmissionSourceDetails, "AddEditEmissionSourceDetails");
                CloseAfterSave();
            }
        }
        #endregion Private

        #region Public
        /// <summary>
        /// A null parameter does nothing. Otherwise the parameter is read as a string-keyed
        /// dictionary whose optional keys are VesselId, IsInEditMode, IsNew and EmissionSource.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> refreshParamter = parameter as Dictionary<string, object>;

                _vesselId = refreshParamter.ContainsKey("VesselId") ? Convert.ToString(refreshParamter["VesselId"]) : null;

                // Missing keys fall back to false. The title is chosen from edit mode alone.
                IsInEditMode = refreshParamter.ContainsKey("IsInEditMode") ? Convert.ToBoolean(refreshParamter["IsInEditMode"]) : false;
                _isNewRecord = refreshParamter.ContainsKey("IsNew") && Convert.ToBoolean(refreshParamter["IsNew"]) ? true : false;

                Title = IsInEditMode ? "Edit Emission Source" : "Add Emission Source";

                // A passed EmissionSource replaces the current details. A null MeasuringEquipment
                // list is replaced with an empty one so the matching below can enumerate it.
                EmissionSourceDetails equipment = refreshParamter.ContainsKey("EmissionSource") ? refreshParamter["EmissionSource"] as EmissionSourceDetails : null;
                if (equipment != null)
                {
                    SelectedEmissionSourceDetails = new EmissionSourceDetailsViewModel(equipment, NavigationContext);
                    if (SelectedEmissionSourceDetails.Entity.MeasuringEquipment == null)
                    {
                        SelectedEmissionSourceDetails.Entity.MeasuringEquipment = new List<MeasuringEquipmentSource>();
                    }
                }

                // Without a passed source, an existing details object from an earlier refresh is
                // kept. Otherwise a blank one is created for this vessel.
                if (SelectedEmissionSourceDetails == null)
                {
                    SelectedEmissionSourceDetails = new EmissionSourceDetailsViewModel(new EmissionSourceDetails { VesId = _vesselId, MeasuringEquipment = new List<MeasuringEquipmentSource>() }, NavigationContext);
                }

                // The previous token is released before a new one is created, and all five loads
                // share that new token.
                ReleaseCurrentCancelationToken();
                var canceltoken = CreateCurrentCancelationToken();

                // The loads run concurrently. Each one writes a separate property, so their
                // completion order does not matter.
                await Task.WhenAll(
                        GetEmissionSourceType(canceltoken),
						GetPotentialFuelTypes(canceltoken),
                        GetMonitoringMethods(canceltoken),
                        GetMeasuringEquipment(canceltoken),
                        GetLevelOfUncertainty(canceltoken)
                    );

                // Skipped when the equipment query returned nothing or was cancelled, since the
                // collection is then still null.
                if (AdditionalColumnsMeasuringEquipment != null) 
                {
                    AdditionalColumnsMeasuringEquipment.ToList().ForEach(x => 
                    { 
                        // The handler is attached before IsChecked is set, so any change
                        // notification from restoring the checks already updates
                        // MeasuringEquipmentCount.
                        x.Entity.PropertyChanged += MeasuringEquipmentPropertyChanged;
                        // Saved links are matched to options by equipment name. A match checks the
                        // box and copies that link's EmmId into AttributeDescription, which Add
                        // relies on to keep or delete the link.
                        x.Entity.IsChecked = SelectedEmissionSourceDetails.Entity.MeasuringEquipment.Any(y => y.MeasuringEquipment == x.Entity.AttributeName); 
                        x.Entity.AttributeDescription = SelectedEmissionSourceDetails.Entity.MeasuringEquipment.Any(y => y.MeasuringEquipment == x.Entity.AttributeName) ? SelectedEmissionSourceDetails.Entity.MeasuringEquipment.FirstOrDefault(y => y.MeasuringEquipment == x.Entity.AttributeName).EmmId : null; 
                        // Marked clean only after the saved state is applied, so restoring checks
                        // does not count as an edit.
                        x.Entity.SetStartMarkDirty();
                    });

                    AdditionalColumnsMeasuringEquipment.SelectedItemCount = AdditionalColumnsMeasuringEquipment.Count(y => y.Entity.IsChecked);
                }
                
                // Called after all loads, so the details can work on the freshly loaded fuel-type
                // and monitoring-method collections.
                SelectedEmissionSourceDetails.SetAdditionalColumns();

                // The dropdown is preselected only when a loaded entry's EalId matches. Otherwise
                // the selection stays as it was.
                if (EmissionSourceTypeList != null && EmissionSourceTypeList.Any(x => x.EalId == SelectedEmissionSourceDetails.SourceTypeId))
                {
                    SelectedEmissionSourceType = EmissionSourceTypeList.FirstOrDefault(x => x.EalId == SelectedEmissionSourceDetails.SourceTypeId);
                }

                if (LevelOfUncertaintyList != null && LevelOfUncertaintyList.Any(x => x.EalId == SelectedEmissionSourceDetails.SourceTypeId))
                {
                    SelectedLevelOfUncertainty = LevelOfUncertaintyList.FirstOrDefault(x => x.EalId == SelectedEmissionSourceDetails.SourceTypeId);
                }

                if(SelectedEmissionSourceDetails.YearOfInstallation != null)
                {
                    // The stored year becomes 1 January of that year; for example, 2015 becomes a
                    // 2015-01-01 date. Add reads back only the Year part.
                    SelectedYear = new DateTime((int)SelectedEmissionSourceDetails.YearOfInstallation, 1, 1);
                }

                // Subscribed after loading so that restoring values does not requery the command.
                // SetStartMarkDirty then fixes the baseline, and _isInitialLoad is set last so all
                // the setters above ran while it was still false.
                SelectedEmissionSourceDetails.PropertyChanged += SelectedEmissionSourceDetails_PropertyChanged;
                SelectedEmissionSourceDetails.SetStartMarkDirty();
                _isInitialLoad = true;
            }
        }

        public override void RaiseCommandChanges()
        {            
            // Reading AddCommand creates it if needed, so the null check only guards against a
            // null returned from the getter.
            if(AddCommand != null)
            { 
                AddCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Cleanup()
        {
            // The handler is removed before the details are cleaned up and dropped, so they no
            // longer call back into this instance.
            if (_selectedEmissionSourceDetails != null)
            {
                _selectedEmissionSourceDetails.PropertyChanged -= SelectedEmissionSourceDetails_PropertyChanged;
                _selectedEmissionSourceDetails.Cleanup();
                _selectedEmissionSourceDetails = null;
            }

            if(_emissionSourceTypeList != null)
            {
                _emissionSourceTypeList.Clear();
                _emissionSourceTypeList = null;
            }

            if (_selectedEmissionSourceType != null)
            {
                _selectedEmissionSourceType = null;
            }

            if (_levelOfUncertaintyList != null)
            {
                _levelOfUncertaintyList.Clear();
                _levelOfUncertaintyList = null;
            }

            if (_selectedLevelOfUncertainty != null)
            {
                _selectedLevelOfUncertainty = null;
            }

            // Handlers come off every entry first, then each entry and the collection are cleaned
            // up. ToList takes snapshots, so the collection is not enumerated while entries are
            // being changed.
            if (_additionalColumnsMeasuringEquipment != null)
            {
                _additionalColumnsMeasuringEquipment.ToList().ForEach(x => x.Entity.PropertyChanged -= MeasuringEquipmentPropertyChanged);
                _additionalColumnsMeasuringEquipment.ToList().ForEach(x => x.Entity.Cleanup());
                _additionalColumnsMeasuringEquipment.Cleanup();
                _additionalColumnsMeasuringEquipment = null;
            }

            // Nulling the backing fields means the lazy getters would build fresh commands if this
            // instance were used again.
            _addCommand = null;
            _additionalColumnCheckUnchecked = null;

            base.Cleanup();
        }

        #endregion Public

        #endregion Methods
    }
}
