/*
 * Builds the screen that sets up a vessel's engine log book, split into Propulsion, Generators,
 * AUX Boiler, AUX Machinery and Tanks tabs. Refresh reads a vessel id and propulsion type from the
 * navigation parameter and loads the vessel types, the vessel header, the initiated date, the tab
 * setup, the setup rows and the component lookups, in that order. It then builds one
 * SetupEngineLogBookDataViewModel that all five tab view models share. Save sends only new or
 * changed setup rows, while Submit asks the service to generate the log book once nothing is left
 * unsaved. Both commands are disabled once the log book has an initiated date.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public class SetupEngineLogBookStartViewModel : BaseNavigationViewModel
    {
        #region Properties
        /// <summary>
        /// Component entries parsed from the vessel attribute lookup XML; the engine list and each
        /// tab's component list are filtered from it by Name.
        /// </summary>
        private List<EvraTo.Framework.Common.Module.ViewModel.Marine.VesselAttributeSpecific> _componentList = new List<EvraTo.Framework.Common.Module.ViewModel.Marine.VesselAttributeSpecific>();
        /// <summary>
        /// Tab setup rows for the vessel; their EvsIds are dropped from the setup rows and the list
        /// itself is handed to SharedData.SetTabList.
        /// </summary>
        private List<EngineLogBookVesselSetupResponse> _tabSetupList;
        /// <summary>
        /// Vessel type lookup; it stays null if the first load is cancelled, and it is passed to
        /// SharedData and the AUX Boiler tab.
        /// </summary>
        private List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _vesselTypeList;
        public PropulsionViewModel PropulsionData
        {
            get
            {
                return _propulsionData;
            }
            set
            {
                Set(() => PropulsionData, ref _propulsionData, value);
            }
        }

        public GeneratorViewModel GeneratorData
        {
            get
            {
                return _generatorData;
            }
            set
            {
                Set(() => GeneratorData, ref _generatorData, value);
            }
        }

        public AUXBoilerViewModel AUXBoilerData
        {
            get
            {
                return _auxBoilerData;
            }
            set
            {
                Set(() => AUXBoilerData, ref _auxBoilerData, value);
            }
        }

        public AUXMachineryViewModel AUXMachineryData
        {
            get
            {
                return _auxMachineryData;
            }
            set
            {
                Set(() => AUXMachineryData, ref _auxMachineryData, value);
            }
        }

        public TanksViewModel TanksData
        {
            get
            {
                return _tanksData;
            }
            set
            {
                Set(() => TanksData, ref _tanksData, value);
            }
        }

        public SetupEngineLogBookDataViewModel SharedData
        {
            get
            {
                return _sharedData;
            }
            set
            {
                Set(() => SharedData, ref _sharedData, value);
            }
        }

        public List<string> TabsList
        {
            get
            {
                return _tabsList;
            }
            set
            {
                Set(() => TabsList, ref _tabsList, value);
            }
        }

        public string SelectedTab
        {
            get
            {
                return _selectedTab;
            }
            set
            {
                // Set returns false when the value is unchanged, so SetSelectedView runs only on a
                // real change.
                if (Set(() => SelectedTab, ref _selectedTab, value))
                {
                    SetSelectedView(_selectedTab);
                }
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public bool IsLogbookInitiated
        {
            get
            {
                return _isLogBookInitiated;
            }
            set
            {
                Set(() => IsLogbookInitiated, ref _isLogBookInitiated, value);
            }
        }

        public DateTime InitiatedDate
        {
            get
            {
                return _initiatedDate;
            }
            set
            {
                Set(() => InitiatedDate, ref _initiatedDate, value);
            }
        }

        public RelayCommand SubmitCommand
        {
            get
            {
                // Created on first read; Cleanup nulls the field, so a later read builds a new
                // command.
                return _submitCommand ?? (_submitCommand = new RelayCommand(Submit, CanSubmit));
            }
        }

        public RelayCommand SaveLogBookCommand
        {
            get
            {
                return _saveLogBookCommand ?? (_saveLogBookCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Only sets the title and icon; every data load happens in Refresh.
        /// </summary>
        public SetupEngineLogBookStartViewModel()
           : base("Setup Engine Log Book", "Setup Engine Log Book", new EvraTo.Framework.Common.Model.Icons.ResourceIcon("EngineLogBook"))
        {

        }
        #endregion

        #region Public functions
        /// <summary>
        /// The &amp;&amp; operators short-circuit, so for Propulsion and AUX Machinery Validate
        /// always runs but CreateValidationForDropdown runs only while the result is still true,
        /// and for AUX Boiler the dropdown check always runs first. A tab that is still null is
        /// skipped, and the base validation is combined last.
        /// </summary>
        public override bool Validate()
        {
            bool isValidModel = true;

            if (PropulsionData != null)
            {
                isValidModel = PropulsionData.Validate() && isValidModel && PropulsionData.CreateValidationForDropdown();
            }
            if (GeneratorData != null)
            {
                isValidModel = isValidModel && GeneratorData.CreateValidationForDropdown();
            }
            if (AUXBoilerData != null)
            {
                isValidModel = AUXBoilerData.CreateValidationForDropdown() && AUXBoilerData.Validate() && isValidModel;
            }
            if (AUXMachineryData != null)
            {
                isValidModel = AUXMachineryData.Validate() && isValidModel && AUXMachineryData.CreateValidationForDropdown();
            }
            return base.Validate() && isValidModel;
        }
        #endregion

        #region Protected functions
        /// <summary>
        /// Runs as async void, so an exception that is not a cancellation is not returned to the
        /// caller. The vessel header must load before SharedData is built, because the vessel id
        /// and vessel type id come from it.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            if (parameter != null && parameter is string)
            {
                Dictionary<string, object> _contextDataCollection = new Dictionary<string, object>();
                // A string parameter is replaced by the dictionary stored under it in the context
                // data. If none is found, it stays a string, the dictionary cast below yields
                // null, vesId stays empty, and the screen alerts and closes.
                if (ContextDataHelper.GetAllSourceParameters(_contextDataCollection, parameter as string) is Dictionary<string, object> valueInContext)
                {
                    parameter = valueInContext;
                }
                _contextDataCollection = null;
                valueInContext = null;
            }

            List<SearchComponentsResponse> componentsList = new List<SearchComponentsResponse>();

            // Loaded before the parameter is read, since SharedData, the selected vessel type and
            // the AUX Boiler tab all need it.
            await GetVesselTypeListAsync(GetCurrentCancellationToken());

            if (parameter != null)
            {
                var vesIdMap = parameter as Dictionary<string, object>;
                bool isVesIdMapDictionary = false;
                string vesId = "";
                EngineType? engineType = null;
                // Balanced by RemoveIsBusy in both branches below, including the branch that
                // closes the screen.
                AddIsBusy();
                if (vesIdMap != null)
                {
                    object vesIdData = null;
                    // The VesId is read only when PropulsionType is present and not null. Its text
                    // must name an EngineType member for Enum.Parse to succeed.
                    isVesIdMapDictionary = vesIdMap.TryGetValue("PropulsionType", out object engineTypeData);
                    if (isVesIdMapDictionary && engineTypeData != null)
                    {
                        engineType = (EngineType)Enum.Parse(typeof(EngineType), engineTypeData.ToString());
                        isVesIdMapDictionary = vesIdMap.TryGetValue("VesId", out vesIdData);
                        if (vesIdData != null)
                        {
                            vesId = vesIdData.ToString();
                            await GetVesselHeaderDetail(vesId);
                        }
                    }
                    engineTypeData = null;
                    vesIdData = null;
                }
                if (!string.IsNullOrWhiteSpace(vesId))
                {
                    // Each service stage takes a fresh cancellation token after releasing the
                    // previous one.
                    ReleaseCurrentCancelationToken();
                    var cancellationToken = GetCurrentCancellationToken();

                    var prerequiste = await VMService.DataService.VesselServiceCoreAPI.GetEngineLogBookInitiatedDate(vesId, cancellationToken);
                    // A missing date or default(DateTime) counts as not initiated, and Save and
                    // Submit stay enabled.
                    if (prerequiste?.InitiatedDate.HasValue == true && prerequiste.InitiatedDate.Value != default(DateTime))
                    {
                        IsLogbookInitiated = true;
                        InitiatedDate = prerequiste.InitiatedDate.Value;
                    }

                    _tabSetupList = await VMService.DataService.VesselServiceCoreAPI.GetELBTabSetupList(vesId, cancellationToken);
                }
                // Needs both a parsed engine type and a vessel id; otherwise the screen alerts and
                // closes without building SharedData.
                if (isVesIdMapDictionary && engineType.HasValue && !string.IsNullOrEmpty(vesId))
                {
                    List<EngineLogBookVesselSetupViewModel> entityCollection = null;
                    try
                    {
                        ReleaseCurrentCancelationToken();
                        var cancellationToken = GetCurrentCancellationToken();
                        var EngLogBookSetupResponse = await VMService.DataService.VesselServiceCoreAPI.GetEngineLogBookSetupDetail(vesId, cancellationToken);
                        var engLogBookSetupList = EngLogBookSetupResponse?.ToList();
                        if (EngLogBookSetupResponse != null && EngLogBookSetupResponse.Any())
                        {
                            if (_tabSetupList != null && _tabSetupList.Any(x => !string.IsNullOrWhiteSpace(x.EvsId)))
                            {
                                var tabsEvsIds = _tabSetupList.Where(x => !string.IsNullOrWhiteSpace(x.EvsId)).Select(x => x.EvsId).ToList();
                                // Rows that already belong to a tab setup are dropped. For
                                // example, tab EvsIds {A, B} and setup rows {A, C} leave only C.
                                engLogBookSetupList.RemoveAll(x => tabsEvsIds.Contains(x.EvsId));
                            }
                            entityCollection = engLogBookSetupList.Select(x => new EngineLogBookVesselSetupViewModel(x, NavigationContext)).ToList();
                        }


                        ReleaseCurrentCancelationToken();
                        cancellationToken = GetCurrentCancellationToken();
                        // Fills _componentList, which the equipment request below and all the
                        // per-tab component lists depend on.
                        await GetVesAttributeLookupAsnc(cancellationToken);

                        if (_componentList != null && _componentList.Any())
                        {
                            // The component AttributeValues act as the ids in the equipment
                            // request, which runs only when the lookup returned entries.
                            var componentList = await VMService.DataService.VesselServiceCoreAPI.GetVesselEquipmentListByPgrId(new GetVesselEquipmentListByPgrIdRequest()
                            {
                                VesselId = vesId,
                                ComponentIds = _componentList.Select(x => x.AttributeValue).ToList()
                            }, cancellationToken);
                            componentsList = componentList;
                        }
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    // The vessel Id and VtyId come from the header loaded earlier, or are null
                    // when it has no VesselDetail.
                    SharedData = new SetupEngineLogBookDataViewModel(new SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel>(), _vesselHeaderDetail?.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Id : null, _vesselHeaderDetail?.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.VtyId : null, _vesselTypeList, NavigationContext);
                    SharedData.VesselId = vesId;
                    SharedData.IsLogbookInitiated = _isLogBookInitiated;
                    // engineType.Value cannot throw here, because the branch condition checked
                    // HasValue.
                    SharedData.PropulsionType = engineType.Value;
                    SharedData.SetTabList(_tabSetupList);
                    if (entityCollection != null)
                    {
                        // Rows are ordered by EngineLogBookSetupId before they are wrapped, so
                        // tabs see a stable order.
                        entityCollection = new List<EngineLogBookVesselSetupViewModel>(entityCollection.OrderBy(x => x.EngineLogBookSetupId));
                        SharedData.EntityCollection = new SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel>(entityCollection);
                    }
                    else
                    {
                        SharedData.EntityCollection = new SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel>();
                    }

                    RemoveIsBusy();
                    entityCollection = null;
                }
                else
                {
                    RemoveIsBusy();
                    VMService.DialogService.Alert("Propulsion type not selected");
                    Close();
                    return;
                }


                // Records the page address from the resolved parameter, which by now may be the
                // dictionary rather than the original string.
                SetURL(new PageSourceParameters()
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(parameter, null, null, true),
                    NavigationDetails = new PageSourceNavigationDetails()
                    {
                        ModuleName = "EngineLogBook",
                        ViewName = "SetupEngineLogBookStartView",
                        Param = parameter
                    }
                });

                vesIdMap = null;
                vesId = null;
                engineType = null;
            }

            // Reached when the parameter was null and no earlier Refresh built SharedData.
            if (SharedData == null)
            {
                VMService.DialogService.Alert("Propulsion type not selected");
                Close();
                return;
            }

            var _vesselType = _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.VtyId : null;
            // Selects the lookup entry whose Identifier equals the header's VtyId; it is null when
            // there is no type id or no match.
            SharedData.SelectedVesselType = _vesselTypeList != null && !string.IsNullOrWhiteSpace(_vesselType) && _vesselTypeList.Any(x => x.Identifier == _vesselType) ? _vesselTypeList.FirstOrDefault(x => x.Identifier == _vesselType) : null;

            // Each tab gets its own copy via ToList, because GetComponentList appends to the list
            // it is given. Sharing one list would carry one tab's components into the next.
            var engineList = GetEngineList();
            PropulsionData = new PropulsionViewModel(NavigationContext, RaiseCommandChanges, SharedData, componentsList, GetComponentList<EngineLogbookPropulsionTab>(engineList.ToList()));
            GeneratorData = new GeneratorViewModel(NavigationContext, SharedData, componentsList, GetComponentList<EngineLogbookGeneratorTab>(engineList.ToList()));
            AUXBoilerData = new AUXBoilerViewModel(NavigationContext, RaiseCommandChanges, SharedData, componentsList, _vesselTypeList, GetComponentList<EngineLogbookAuxBoilerTab>(engineList.ToList()));
            AUXMachineryData = new AUXMachineryViewModel(NavigationContext, RaiseCommandChanges, SharedData, componentsList, GetComponentList<EngineLogbookAuxMachineryTab>(engineList.ToList()));
            TanksData = new TanksViewModel(NavigationContext, RaiseCommandChanges, SharedData, componentsList);
            // Resetting to null first makes the next assignment a real change even if the same
            // title was selected before. That way the newly built tab view models always get their
            // visibility set.
            SelectedTab = null;
            // Tab order here is the display order, and the first title, Propulsion's, becomes the
            // selected tab.
            TabsList = new List<string>() { PropulsionData.Title, GeneratorData.Title, AUXBoilerData.Title, AUXMachineryData.Title, TanksData.Title };
            SelectedTab = TabsList.FirstOrDefault();
            // Building the tabs must not count as user edits, so every dirty flag is cleared
            // before the commands are re-evaluated.
            ClearDirtyNavigaitonContext();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Collects the entries whose Name equals the key value of each EngineLogBookEngineType
        /// member, grouped in enum member order.
        /// </summary>
        List<EvraTo.Framework.Common.Module.ViewModel.Marine.VesselAttributeSpecific> GetEngineList()
        {
            List<EvraTo.Framework.Common.Module.ViewModel.Marine.VesselAttributeSpecific> engineList = new List<EvraTo.Framework.Common.Module.ViewModel.Marine.VesselAttributeSpecific>();
            foreach (EngineLogBookEngineType item in EnumsHelper.GetValues<EngineLogBookEngineType>())
            {
                engineList.AddRange(_componentList.Where(x => x.Name == EnumsHelper.GetKeyValue(item)));
            }

            return engineList;
        }

        /// <summary>
        /// Appends to the given list rather than copying it, adding every entry whose Name matches
        /// a key value of T. A null list is replaced by a new empty one.
        /// </summary>
        List<EvraTo.Framework.Common.Module.ViewModel.Marine.VesselAttributeSpecific> GetComponentList<T>(List<EvraTo.Framework.Common.Module.ViewModel.Marine.VesselAttributeSpecific> componentList) where T : struct, IConvertible
        {
            if (componentList == null)
                componentList = new List<EvraTo.Framework.Common.Module.ViewModel.Marine.VesselAttributeSpecific>();

            foreach (T item in EnumsHelper.GetValues<T>())
            {
                componentList.AddRange(_componentList.Where(x => x.Name == EnumsHelper.GetKeyValue(item)));
            }

            return componentList;
        }

        /// <summary>
        /// Replaces the contents of _componentList when the lookup returns entries. If the lookup is cancelled,
        /// the list is left as it was.
        /// </summary>
        public async Task GetVesAttributeLookupAsnc(CancellationToken token)
        {
            // Recreated if null so that the Clear and AddRange below have a list to work on.
            if (_componentList == null)
                _componentList = new List<EvraTo.Framework.Common.Module.ViewModel.Marine.VesselAttributeSpecific>();

            // Every EngineLogBookEnum key value is sent as an attribute name in a single lookup
            // request.
            List<string> enumList = new List<string>(EnumsHelper.GetValues<EngineLogBookEnum>().Select(x => EnumsHelper.GetKeyValue(x)));
            List<VesselAttributeLookupResponse> response = new List<VesselAttributeLookupResponse>();

            try
            {
                response = await VMService.DataService.SSMarineAPI.GetVesselAttributeLookup(enumList, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (response != null && response.Any())
            {
                _componentList.Clear();
                // Responses with a blank Setting are skipped. Each remaining Setting is parsed as
                // XML with a "Response" root, and its entries are appended.
                response.Where(vesAttribute => !string.IsNullOrWhiteSpace(vesAttribute.Setting)).ForEach(vesAttribute =>
                {
                    _componentList.AddRange(vesAttribute.Setting.GetObjectFromXML<EvraTo.Framework.Common.Module.ViewModel.Marine.VesselAttributeSpecific>("Response"));
                });
            }
        }

        /// <summary>
        /// The finally block balances AddIsBusy even when the call is cancelled. In that case
        /// _vesselTypeList keeps its previous value.
        /// </summary>
        async Task GetVesselTypeListAsync(System.Threading.CancellationToken cancellationToken)
        {
            AddIsBusy();

            try
            {
                _vesselTypeList = await VMService.DataService.VesselServiceCoreAPI.GetVesselType(cancellationToken);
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
        /// Reuses an existing header view model and only swaps its vessel id before reloading its
        /// detail.
        /// </summary>
        async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// All five tabs are hidden first, so exactly one is visible afterwards.
        /// </summary>
        void SetSelectedView(string viewName)
        {
            PropulsionData.IsViewVisible = false;
            GeneratorData.IsViewVisible = false;
            AUXBoilerData.IsViewVisible = false;
            AUXMachineryData.IsViewVisible = false;
            TanksData.IsViewVisible = false;

            // The case labels are matched against the tab titles placed in TabsList. A null or
            // unmatched name, Propulsion's title included, falls to default and shows Propulsion.
            switch (viewName)
            {
                case "Tanks":
                    TanksData.IsViewVisible = true;
                    break;
                case "Generators":
                    GeneratorData.IsViewVisible = true;
                    break;
                case "AUX Boiler":
                    AUXBoilerData.IsViewVisible = true;
                    break;
                case "AUX Machinery":
                    AUXMachineryData.IsViewVisible = true;
                    break;
                default:
                    PropulsionData.IsViewVisible = true;
                    break;
            }
        }

        /// <summary>
        /// Runs Validate first; invalid input does nothing here beyond what Validate itself shows.
        /// </summary>
        async void Save()
        {
            if (Validate())
            {
                SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel> entityCollection = SharedData.GetCollectionToSave();
                // Rows without an Entity or SetupAnswer are left out. Of the rest, a row is sent
                // if it is dirty or has no EvsId yet; a clean row with EvsId "X" is skipped, while
                // a clean row with a blank EvsId is sent as new.
                List<EngineLogBookVesselSetupResponse> entityCollectionToSave = new List<EngineLogBookVesselSetupResponse>(entityCollection.Where(x => x.Entity != null && x.Entity.SetupAnswer != null && (x.IsDirty || string.IsNullOrWhiteSpace(x.EvsId))).Select(item => item.Entity));

                // An empty selection makes no service call and shows only a warning.
                if (entityCollectionToSave.Any())
                {
                    ReleaseCurrentCancelationToken();
                    var token = GetCurrentCancellationToken();
                    bool result = false;

                    AddIsBusy();
                    try
                    {
                        result = await VMService.DataService.VesselServiceCoreAPI.SaveEngineLogBookSetup(entityCollectionToSave, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    RemoveIsBusy();

                    if (result)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Engine LogBook Setup Saved Successfully");
                        // The screen is marked clean and closed only after a successful save.
                        // A cancelled call leaves result false.
                        ClearDirtyNavigaitonContext();
                        Close();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Engine LogBook Setup Not Saved");
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No changes found to save.");
                }
            }
        }

        /// <summary>
        /// Saving is disabled once the log book has an initiated date; RaiseCommandChanges makes
        /// the button re-query this.
        /// </summary>
        bool CanSave()
        {
            return !_isLogBookInitiated;
        }

        /// <summary>
        /// Generation is requested only when every row to save is clean, so unsaved edits must go
        /// through Save first.
        /// </summary>
        async void Submit()
        {
            if (Validate())
            {
                var entityCollection = SharedData.GetCollectionToSave();
                if (entityCollection != null && entityCollection.Any())
                {
                    if (!entityCollection.Any(x => x.IsDirty))
                    {
                        ReleaseCurrentCancelationToken();
                        var cancellationToken = GetCurrentCancellationToken();

                        try
                        {
                            AddIsBusy();
                            // The vessel id is taken from the first row, because all rows come
                            // from the same SharedData.
                            var result = await VMService.DataService.VesselServiceCoreAPI.GenerateLogBookParameter(entityCollection.FirstOrDefault().VesselId, cancellationToken);
                            if (result)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Success, "Logbook generation request is successful. Logbook will be available after 5 minutes.");
                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, "Logbook generation request failed.");
                            }
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        // Runs after the catch, so the busy counter is restored after a
                        // cancellation too.
                        RemoveIsBusy();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save the setup before submitting.");
                    }
                }
            }
        }

        /// <summary>
        /// Same rule as CanSave: once the log book is initiated, submitting is disabled.
        /// </summary>
        bool CanSubmit()
        {
            return !_isLogBookInitiated;
        }

        void Cancel()
        {
            ClearDirtyNavigaitonContext();
            Close();
        }

        /// <summary>
        /// Clears the dirty flag on each setup row, on this view model and on the navigation
        /// context.
        /// </summary>
        void ClearDirtyNavigaitonContext()
        {
            if (SharedData.EntityCollection != null)
            {
                SharedData.EntityCollection.ToList().ForEach(x => x.ClearIsDirty());
            }
            if (IsDirty) ClearIsDirty();
            if (NavigationContext.IsDirty) NavigationContext.ClearIsDirty();
        }

        bool CanCancel()
        {
            return true;
        }
        #endregion

        #region Override functions
        /// <summary>
        /// Only commands already created are re-queried, and CancelCommand is left out because it
        /// can always run.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveLogBookCommand != null)
            {
                _saveLogBookCommand.RaiseCanExecuteChanged();
            }
            if (_submitCommand != null)
            {
                _submitCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Each child is cleaned up before its property is nulled. SharedData goes last, because
        /// the tab view models were built on it.
        /// </summary>
        public override void Cleanup()
        {
            if (PropulsionData != null)
            {
                PropulsionData.Cleanup();
                PropulsionData = null;
            }
            if (GeneratorData != null)
            {
                GeneratorData.Cleanup();
                GeneratorData = null;
            }
            if (AUXBoilerData != null)
            {
                AUXBoilerData.Cleanup();
                AUXBoilerData = null;
            }
            if (AUXMachineryData != null)
            {
                AUXMachineryData.Cleanup();
                AUXMachineryData = null;
            }
            if (TanksData != null)
            {
                TanksData.Cleanup();
                TanksData = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (SharedData != null)
            {
                SharedData.Cleanup();
                SharedData = null;
            }
            // Nulling the command fields makes the next getter build new commands.
            _submitCommand = null;
            _saveLogBookCommand = null;
            _cancelCommand = null;
            base.Cleanup();
        }
        #endregion

        private PropulsionViewModel _propulsionData;
        private GeneratorViewModel _generatorData;
        private AUXBoilerViewModel _auxBoilerData;
        private AUXMachineryViewModel _auxMachineryData;
        private TanksViewModel _tanksData;
        private SetupEngineLogBookDataViewModel _sharedData;
        private List<string> _tabsList;
        private string _selectedTab;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private bool _isLogBookInitiated;
        private DateTime _initiatedDate;
        private RelayCommand _submitCommand;
        private RelayCommand _saveLogBookCommand;
        private RelayCommand _cancelCommand;
    }
}
