/*
 * Drives a dialog that adds or edits a vessel survey-and-services record. RefreshAsync reads the
 * navigation parameter and loads the vessel header and the maintenance-type lookup together. It
 * then loads the existing record by id, or starts a blank one, and sets up the port and yard
 * lookups, whose callbacks copy each selection back into the record. Saving runs Validate, expands
 * the record into a list with one extra entry per ticked service box, checks that the chosen yard
 * is mapped to the chosen port, and only then posts the list. The fields _surveyAndServiceDetails,
 * _surveyAndServicesList and _isMappingAvailable carry state from one of these steps to the next.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Port;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.ViewModel;
using VesselResource = EvraTo.Framework.Resource.Module.ViewModel.Vessel.VesselResourceManager;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonAddSurveyAndServices
{
    public partial class AddEditSurveyAndServicesDetailsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback taken from the parameter, invoked only after a save that returns a response,
        /// and nulled in Cleanup.
        /// </summary>
        private Action OnSaveComplete;
        private string _vdiId;
        private string _vesselId;
        /// <summary>
        /// Rebuilt by SetDetailsForSave on each save and posted as the request's dto by
        /// SaveSurveyAndServicesAsync.
        /// </summary>
        private List<VesselDryDockIwsdetail> _surveyAndServicesList;
        /// <summary>
        /// Records already saved for the vessel, supplied by the caller; Validate compares the
        /// edited record against them to reject a duplicate type and date range.
        /// </summary>
        private List<VesselDrydockIwsResponse> _savedSurveyAndServices;
        /// <summary>
        /// Set by CheckMappingPresentInCompanyPortsAsync; SaveAsync posts the list only when it is
        /// true. Starts false.
        /// </summary>
        private bool _isMappingAvailable;
        private VesselDryDockIwsdetailViewModel _surveyAndServiceDetails;
        private string _selectedPortName;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private bool _isViewMode;
        private YardLookupControlViewModel _yardLookup;
        private List<Lookup> _dryDockTypeList;
        private bool _isEditMode;
        private PortLookupControlViewModel _portLookupControl;
        /// <summary>
        /// Each of the four service flags adds one extra entry to the save list when ticked.
        /// </summary>
        private bool _isHullCleaning;
        private bool _isPropellerPolish;
        private bool _isHullInspection;
        private bool _isWaterSurvey;
        /// <summary>
        /// Created lazily by SaveCommand and dropped in Cleanup, so reading SaveCommand afterwards
        /// would build a new command.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;

        /// <summary>
        /// Enabled by CanSave and re-evaluated through RaiseCommandChanges whenever the detail
        /// raises PropertyChanged.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
         
        public override async Task RefreshAsync(object parameter)
        {
            // Parameters and title must be set first because the loads below read _vesselId and
            // _vdiId.
            ExtractParameters(parameter);
            SetTitle();

            AddIsBusy();
            // Drops the earlier token before creating the one shared by the loads below.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            try
            {
                // Header and maintenance-type lookup load concurrently; a cancellation ends the
                // wait silently and the busy count is still released in finally.
                await Task.WhenAll(new Task[]
                {
                       GetVesselHeaderDetails(),
                       GetDryDockTypeList(token)
                    });
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // With an id the stored record is fetched; without one a new blank detail is created,
            // which is the add case.
            if (!string.IsNullOrWhiteSpace(_vdiId))
            {
                await GetSurveyAndServiceDetails(token);
            }
            else
            {
                SurveyAndServiceDetails = new VesselDryDockIwsdetailViewModel(NavigationContext);
            }

            // The detail stays null if the fetch was cancelled or returned nothing.
            // SetStartMarkDirty is called before the handler is attached, so only changes made
            // afterwards reach OnPropertyChanged.
            if (SurveyAndServiceDetails != null)
            {
                SurveyAndServiceDetails.SetStartMarkDirty();
                SurveyAndServiceDetails.PropertyChanged += OnPropertyChanged;
            }

            // The returned task is not awaited, so RefreshAsync completes before the lookups have
            // preselected the stored port and yard.
            var res = InitialisePortLookupControl();
        }

        /// <summary>
        /// Re-evaluates SaveCommand before the base class refreshes its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            // Field validation runs unconditionally first, so its errors appear even when the
            // duplicate check below also fails.
            bool valid = SurveyAndServiceDetails.Validate(); 
            // A saved record counts as a duplicate only when type, start date and end date all
            // match and none of them is null; for example, a saved entry of one type dated 1 to 5
            // March rejects a new entry of that type with the same dates, while an entry with a
            // null To Date never matches.
            if (_savedSurveyAndServices != null && _savedSurveyAndServices.Any(x => x.VesselMaintenanceTypeId == _surveyAndServiceDetails.VlkIdType
            && x.StartDate != null && _surveyAndServiceDetails.VdiFromDate != null && x.StartDate == _surveyAndServiceDetails.VdiFromDate
             && x.EndDate != null && _surveyAndServiceDetails.VdiToDate != null && x.EndDate == _surveyAndServiceDetails.VdiToDate))
            {
                valid = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Same From Date, To Date, Type survey & service details already present.");
            }
            // Because of &&, base.Validate is skipped once either check above has failed.
            return valid && base.Validate();
        }

        private void ExtractParameters(object parameter)
        {
            // Only a VesselListParameter is read; any other parameter leaves the previous field
            // values in place.
            if (parameter is VesselListParameter vesselListParameter)
            {
                _vdiId = vesselListParameter.VdiId;
                _vesselId = vesselListParameter.VesselId;
                OnSaveComplete = vesselListParameter.OnSaveRefresh;
                IsEditMode = vesselListParameter.IsEditMode;
                // View mode requires an id to be present with IsEditMode false, so a new record is
                // never in view mode.
                IsViewMode = !string.IsNullOrWhiteSpace(_vdiId) && !IsEditMode;
                _savedSurveyAndServices = vesselListParameter.SurveyServicesList;
            }
        }

        /// <summary>
        /// Runs after ExtractParameters and overwrites _isEditMode from the id alone, so any record
        /// with an id is treated as edit mode. The field is set directly, which skips the setter's
        /// notification, hence the explicit raise below.
        /// </summary>
        private void SetTitle()
        {
            if (!string.IsNullOrWhiteSpace(_vdiId))
            {
                Title = "Edit Survey and Services";
                _isEditMode = true;
            }
            else
            {
                Title = "Add Survey and Services";
                _isEditMode = false;
            }

            RaisePropertyChanged(() => IsEditMode);
        }

        /// <summary>
        /// Reuses the header view model across refreshes and only swaps its vessel id before
        /// reloading.
        /// </summary>
        private async Task GetVesselHeaderDetails()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Loads the maintenance-type options; on cancellation DryDockTypeList keeps its earlier
        /// value.
        /// </summary>
        private async Task GetDryDockTypeList(CancellationToken cancelToken)
        {
            AddIsBusy();

            try
            {
                DryDockTypeList = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(
                    VesselAttributeLookup.MaintenanceType, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Replaces SurveyAndServiceDetails only when the fetch returns a record; a cancelled or
        /// empty result leaves the property as it was.
        /// </summary>
        private async Task GetSurveyAndServiceDetails(CancellationToken token)
        {
            VesselDryDockIwsdetail result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vdiId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetSurveyAndServiceDetailsById(_vdiId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                SurveyAndServiceDetails = new VesselDryDockIwsdetailViewModel(result, NavigationContext, false);
            }
        }
         
        /// <summary>
        /// Creates the port and yard lookups once and, for a record that already has an id,
        /// preselects its stored port and yard.
        /// </summary>
        private async Task InitialisePortLookupControl()
        {
            if (_portLookupControl == null)
            {
                PortLookupControl = new PortLookupControlViewModel(NavigationContext, null, null,
                    OnPortSelectedItemChanged);

            }

            if (_yardLookup == null)
            {
                // The yard lookup lists only shipyards and ship repairers, the same two company
                // types GetRequest sends for the mapping check.
                ShipyardLookupParameters param = new ShipyardLookupParameters
                {
                    CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Shipyard, CompanyTypeEnum.ShipRepairer }
                };

                YardLookup = new YardLookupControlViewModel(NavigationContext, param, OnSelectedYardChanged);
            } if (_surveyAndServiceDetails != null && !string.IsNullOrWhiteSpace(_surveyAndServiceDetails.VdiId))
            {
                // The port is resolved from its id through the lookup, and only when a port id is
                // stored.
                if (PortLookupControl != null && !string.IsNullOrWhiteSpace(_surveyAndServiceDetails.PrtId))
                {
                    await PortLookupControl.UpdateSelectionFromId(_surveyAndServiceDetails.PrtId);
                }

                if (YardLookup != null)
                {
                    // The yard is preselected from fields already on the record, without a lookup
                    // call.
                    YardLookup.SelectedItem = new BaseScrollItem<ShipyardCompanyDetailResponse>
                    {
                        Entity = new ShipyardCompanyDetailResponse
                        {
                            CompanyId = _surveyAndServiceDetails.CmpIdYard,
                            CompanyName = _surveyAndServiceDetails.YardCompanyName,
                            CountryId = _surveyAndServiceDetails.CountryId
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Copies the chosen yard's company id onto the record; a null item or a missing record is
        /// ignored, so clearing the selection keeps the previous id.
        /// </summary>
        private void OnSelectedYardChanged(BaseScrollItem<ShipyardCompanyDetailResponse> item)
        {
            if (item != null && item.Entity != null && _surveyAndServiceDetails != null)
            {
                SurveyAndServiceDetails.CmpIdYard = item.Entity.CompanyId;
            }
        }

        /// <summary>
        /// Besides the port id, keeps the port name, which the yard-mapping alert text uses.
        /// </summary>
        private void OnPortSelectedItemChanged(PortLookupWrapper selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && _surveyAndServiceDetails != null)
            {
                SurveyAndServiceDetails.PrtId = selectedItem.Entity.PortIdentifier;
                SelectedPortName = selectedItem.Entity.PortName;
            }
        }


        /// <summary>
        /// Save is enabled when either the record or this dialog reports unsaved changes.
        /// </summary>
        private bool CanSave()
        {
            return (SurveyAndServiceDetails != null && SurveyAndServiceDetails.IsDirty) || IsDirty;
        }

        /// <summary>
        /// Nothing is built or sent unless Validate passes; the async save is started without being
        /// awaited, so Save returns at once.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                SetDetailsForSave();
                _ = SaveAsync();
            }
        }

        /// <summary>
        /// Close handler set in GetDialogParameters: only an explicit true saves the mapping and
        /// then the records, while false or null does nothing.
        /// </summary>
        private async void SavePortAndYardMapping(bool? value)
        {
            if (value.HasValue && value.Value)
            {
                await SavePortAndYardMappingAsync();
                await SaveSurveyAndServicesAsync();
            }
        }

        /// <summary>
        /// Posts the current port and yard as a new mapping. Any exception from the service,
        /// cancellation included, is caught by the inner handler and reported as a failed mapping.
        /// </summary>
        private async Task SavePortAndYardMappingAsync()
        {
            AddIsBusy();

            YardDetail request = new YardDetail();
            request.PrtId = _surveyAndServiceDetails != null ? _surveyAndServiceDetails.PrtId : null;
            request.CmpId = _surveyAndServiceDetails != null ? _surveyAndServiceDetails.CmpIdYard : null;

            try
            {
                if (request != null)
                {
                    UpdateResponse<YardDetail> result = null;
                    try
                    {
                        result = await VMService.DataService.MaintainerService.SaveYardDetail(request, GetCurrentCancellationToken());
                    }
                    catch(Exception)
                    {
                    }

                    if (result != null && result.OperationSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Mapping saved successfully");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save mapping");
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Starts a new list with the edited record, then appends one entry per ticked service box.
        /// For example, with Hull Cleaning and Water Survey ticked the list holds three entries:
        /// the edited record plus two new ones typed HullCleaning and WaterSurvey.
        /// </summary>
        private void SetDetailsForSave()
        {
            _surveyAndServicesList = new List<VesselDryDockIwsdetail>();
            if (_surveyAndServiceDetails != null)
            {
                // The vessel id from the parameter is stamped on the edited record as well as on
                // each added entry.
                _surveyAndServiceDetails.VesId = _vesselId;
                _surveyAndServicesList.Add(SurveyAndServiceDetails.Entity);
            }
            // Only the type differs between the added entries; every other field is copied from
            // the edited record.
            if (IsHullCleaning)
            {
                VesselDryDockIwsdetail hullCleaningDetail = new VesselDryDockIwsdetail();
                hullCleaningDetail.VlkIdType = EnumsHelper.GetKeyValue(VesselMaintenanceType.HullCleaning);
                hullCleaningDetail.VdiFromDate = _surveyAndServiceDetails.VdiFromDate;
                hullCleaningDetail.VdiToDate = _surveyAndServiceDetails.VdiToDate;
                hullCleaningDetail.VdiRemark = _surveyAndServiceDetails.VdiRemark;
                hullCleaningDetail.PrtId = _surveyAndServiceDetails.PrtId;
                hullCleaningDetail.CmpIdYard = _surveyAndServiceDetails.CmpIdYard;
                hullCleaningDetail.VesId = _vesselId;
                _surveyAndServicesList.Add(hullCleaningDetail);
            }

            if (IsHullInspection)
            {
                VesselDryDockIwsdetail hullInspectionDetail = new VesselDryDockIwsdetail();
                hullInspectionDetail.VlkIdType = EnumsHelper.GetKeyValue(VesselMaintenanceType.HullInspection);
                hullInspectionDetail.VdiFromDate = _surveyAndServiceDetails.VdiFromDate;
                hullInspectionDetail.VdiToDate = _surveyAndServiceDetails.VdiToDate;
                hullInspectionDetail.VdiRemark = _surveyAndServiceDetails.VdiRemark;
                hullInspectionDetail.PrtId = _surveyAndServiceDetails.PrtId;
                hullInspectionDetail.CmpIdYard = _surveyAndServiceDetails.CmpIdYard;
                hullInspectionDetail.VesId = _vesselId;
                _surveyAndServicesList.Add(hullInspectionDetail);
            }

            if (IsWaterSurvey)
            {
                VesselDryDockIwsdetail waterSurveyDetail = new VesselDryDockIwsdetail();
                waterSurveyDetail.VlkIdType = EnumsHelper.GetKeyValue(VesselMaintenanceType.WaterSurvey);
                waterSurveyDetail.VdiFromDate = _surveyAndServiceDetails.VdiFromDate;
                waterSurveyDetail.VdiToDate = _surveyAndServiceDetails.VdiToDate;
                waterSurveyDetail.VdiRemark = _surveyAndServiceDetails.VdiRemark;
                waterSurveyDetail.PrtId = _surveyAndServiceDetails.PrtId;
                waterSurveyDetail.CmpIdYard = _surveyAndServiceDetails.CmpIdYard;
                waterSurveyDetail.VesId = _vesselId;
                _surveyAndServicesList.Add(waterSurveyDetail);
            }


            if (IsPropellerPolish)
            {
                VesselDryDockIwsdetail propellerPolishDetail = new VesselDryDockIwsdetail();
                propellerPolishDetail.VlkIdType = EnumsHelper.GetKeyValue(VesselMaintenanceType.Propeller_Polishing);
                propellerPolishDetail.VdiFromDate = _surveyAndServiceDetails.VdiFromDate;
                propellerPolishDetail.VdiToDate = _surveyAndServiceDetails.VdiToDate;
                propellerPolishDetail.VdiRemark = _surveyAndServiceDetails.VdiRemark;
                propellerPolishDetail.PrtId = _surveyAndServiceDetails.PrtId;
                propellerPolishDetail.CmpIdYard = _surveyAndServiceDetails.CmpIdYard;
                propellerPolishDetail.VesId = _vesselId;
                _surveyAndServicesList.Add(propellerPolishDetail);
            }
        }

        /// <summary>
        /// Posts the whole list with the vessel id and refetchAfterSave set. Any non-null response
        /// counts as success, while a cancellation leaves it null and reports failure. The dialog
        /// closes either way.
        /// </summary>
        private async Task SaveSurveyAndServicesAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<List<VesselDryDockIwsdetail>> response = null;
            VesselDryDockIwsdetailRequest request = new VesselDryDockIwsdetailRequest()
            {
                dto = _surveyAndServicesList,
                VesselId = _vesselId,
                refetchAfterSave = true
            };

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.SaveVesselDryDockIwsdetail(request, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "IWS/Dry Dock details saved successfully.");
                // The caller's refresh runs only on success.
                OnSaveComplete?.Invoke();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "IWS/Dry Dock details save failed.");
            }
            CloseAfterSave();
        }
         
        /// <summary>
        /// The mapping check runs only when both a port and a yard are chosen. Otherwise
        /// _isMappingAvailable keeps its last value, which is false until a check has passed, so
        /// the alert below is shown.
        /// </summary>
        private async Task SaveAsync()
        {
            if (!string.IsNullOrWhiteSpace(SurveyAndServiceDetails.PrtId) && !string.IsNullOrWhiteSpace(SurveyAndServiceDetails.CmpIdYard))
            {
                await CheckMappingPresentInCompanyPortsAsync();
            }
            if (!_isMappingAvailable)
            {
                // The alert only informs the user; nothing is saved on this path.
                VMService.DialogService.Alert(GetDialogParametersForValidation());
            }
            else
            {
                await SaveSurveyAndServicesAsync();
            }
        }

        private DialogParameters GetDialogParameters()
        {
            DialogParameters dialogParameters = null;

            dialogParameters = new DialogParameters()
            {
                OkButtonContent = "Yes",
                CancelButtonContent = "No",
                Content = "Selected port and yard mapping is not present.Do you want to continue?",
                Closed = new Action<bool?>(SavePortAndYardMapping)
            };

            return dialogParameters;
        }

        /// <summary>
        /// Names the port from SelectedPortName, which OnPortSelectedItemChanged fills.
        /// </summary>
        private DialogParameters GetDialogParametersForValidation()
        {
            DialogParameters dialogParameters = null;

            dialogParameters = new DialogParameters()
            {
                OkButtonContent = "OK",
                Content = $"Selected yard is unavailable for the chosen port ({SelectedPortName}).",
            };

            return dialogParameters;
        }


        /// <summary>
        /// Asks for the companies of the allowed types mapped to the chosen port, and sets
        /// _isMappingAvailable only if the chosen yard's company id is among them. For example, a
        /// port mapped to companies A and B with yard B gives true; yard C, an empty result or a
        /// cancelled call gives false.
        /// </summary>
        private async Task CheckMappingPresentInCompanyPortsAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            List<CompanyPortMapResponse> mapCompanies = null;
            try
            {
                if (_surveyAndServiceDetails != null && !string.IsNullOrWhiteSpace(_surveyAndServiceDetails.PrtId))
                {
                    mapCompanies = await VMService.DataService.MaintainerService.GetMappedCompanyDetailByport(GetRequest(), token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (mapCompanies != null && mapCompanies.Any(x => x.CmpId == _surveyAndServiceDetails.CmpIdYard))
            {
                _isMappingAvailable = true;
            }
            else
            {
                _isMappingAvailable = false;
            }
        }

        /// <summary>
        /// Company types are sent as their EnumsHelper key values, matching the yard lookup's
        /// filter.
        /// </summary>
        private CompanyPortMapRequest GetRequest()
        {
            return new CompanyPortMapRequest
            {
                PortId = _surveyAndServiceDetails.PrtId,
                CompTypeList = new List<string>() { EnumsHelper.GetKeyValue(CompanyTypeEnum.Shipyard), EnumsHelper.GetKeyValue(CompanyTypeEnum.ShipRepairer) }
            };
        }

        /// <summary>
        /// Detaches OnPropertyChanged before cleaning up the detail, so the detail stops calling
        /// RaiseCommandChanges. Then releases each child view model and the lists before the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_surveyAndServiceDetails != null)
            {
                _surveyAndServiceDetails.PropertyChanged -= OnPropertyChanged;
                _surveyAndServiceDetails.Cleanup();
                _surveyAndServiceDetails = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_portLookupControl != null)
            {
                _portLookupControl.Cleanup();
                _portLookupControl = null;
            }

            if (_yardLookup != null)
            {
                _yardLookup.Cleanup();
                _yardLookup = null;
            }
            if (_dryDockTypeList != null)
            {
                _dryDockTypeList = null;
            }
            if (OnSaveComplete != null)
            {
                OnSaveComplete = null;
            }
            if (_surveyAndServicesList != null)
            {
                _surveyAndServicesList = null; 
            }
            _savedSurveyAndServices = null;
            _saveCommand = null;
            base.Cleanup(); 
        }



        /// <summary>
        /// Reads and writes the same field ExtractParameters fills, which SetDetailsForSave stamps
        /// on every entry.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Assigning a new detail does not move the PropertyChanged subscription; RefreshAsync
        /// attaches the handler after its final assignment.
        /// </summary>
        public VesselDryDockIwsdetailViewModel SurveyAndServiceDetails
        {
            get { return _surveyAndServiceDetails; }
            set
            {
                _surveyAndServiceDetails = value;
                RaisePropertyChanged(() => SurveyAndServiceDetails);
            }
        }

        /// <summary>
        /// Filled from the port lookup and read only for the mapping alert text.
        /// </summary>
        public string SelectedPortName
        {
            get { return _selectedPortName; }
            set
            {
                _selectedPortName = value;
                RaisePropertyChanged(() => SelectedPortName);
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                _vesselHeaderDetail = value;
                RaisePropertyChanged(() => VesselHeaderDetail);
            }
        }

        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                _isViewMode = value;
                RaisePropertyChanged(() => IsViewMode);
            }
        }

        public YardLookupControlViewModel YardLookup
        {
            get { return _yardLookup; }
            set
            {
                _yardLookup = value;
                RaisePropertyChanged(() => YardLookup);
            }
        }

        public List<Lookup> DryDockTypeList
        {
            get { return _dryDockTypeList; }
            set
            {
                _dryDockTypeList = value;
                RaisePropertyChanged(() => DryDockTypeList);
            }
        }

        public bool IsEditMode
        {
            get { return _isEditMode; }
            set
            {
                _isEditMode = value;
                RaisePropertyChanged(() => IsEditMode);
            }
        }

        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            set
            {
                _portLookupControl = value;
                RaisePropertyChanged(() => PortLookupControl);
            }
        }

        /// <summary>
        /// When true, SetDetailsForSave adds a HullCleaning entry; the other three flags below work
        /// the same way with their own type.
        /// </summary>
        public bool IsHullCleaning
        {
            get { return _isHullCleaning; }
            set
            {
                _isHullCleaning = value;
                RaisePropertyChanged(() => IsHullCleaning);
            }
        }

        /// <summary>
        /// Adds an entry of type Propeller_Polishing when true.
        /// </summary>
        public bool IsPropellerPolish
        {
            get { return _isPropellerPolish; }
            set
            {
                _isPropellerPolish = value;
                RaisePropertyChanged(() => IsPropellerPolish);
            }
        }

        public bool IsHullInspection
        {
            get { return _isHullInspection; }
            set
            {
                _isHullInspection = value;
                RaisePropertyChanged(() => IsHullInspection);
            }
        }

        public bool IsWaterSurvey
        {
            get { return _isWaterSurvey; }
            set
            {
                _isWaterSurvey = value;
                RaisePropertyChanged(() => IsWaterSurvey);
            }
        }

        /// <summary>
        /// An edit to the detail refreshes whether it can be saved.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
    }
}
