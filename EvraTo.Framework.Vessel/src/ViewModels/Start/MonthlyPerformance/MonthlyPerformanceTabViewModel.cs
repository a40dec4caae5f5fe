/*
 * Runs an edit screen for one vessel's monthly performance record. RefreshAsync decodes navigation
 * input, loads the record, its ISO-corrected data, the vessel header, the engine list and the next
 * position, then builds the tabs: performance details first, one tab per engine, and comments and
 * attachments last. Save validates every tab and saves the wrapper. The wrapper's SaveExecuted
 * event then uploads attachments, saves the ISO-corrected data, clears dirty flags, broadcasts a
 * refresh and closes the view. A "CalculateSlip" message makes the view recompute slip from the
 * engine distances. Cleanup unregisters the messenger and tears everything down.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs;
using EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs.EngineDetailsSubTabViewModel;
using VesselPerformance = EvraTo.Contracts.DtoClasses.VesselPerformance;

namespace EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance
{
    public class MonthlyPerformanceTabViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private string _parentId;
        /// <summary>
        /// Engine list loaded by GetEngineDetailsList; each entry becomes one engine tab in
        /// InitialiseTabs. RefreshAsync does not reset it, so a cancelled load leaves the previous
        /// list in place, and Cleanup sets it to null.
        /// </summary>
        private List<VesselEngineDetailResponse> _engineDetailList;
        /// <summary>
        /// Rebuilt on each RefreshAsync. It supplies the vessel header, parent id and performance
        /// id used for loading, and SetURLImplementation reads it. Save reads its
        /// VesselHeaderEntity.Id, so it must be set before Save runs.
        /// </summary>
        private MainEngineMonthlyPerformancePreviewViewModel _parameter;
        public MainGeneratorAnalysisViewModel _mainGeneratorAnalysis;
        private SpecialisedObservableCollection<MainGeneratorTabViewModel> _mainGeneratorDetailList;
        /// <summary>
        /// New or dirty items in this tab count as unsaved changes in CanSave and CanCancel, even
        /// when no other tab is dirty.
        /// </summary>
        private MonthlyPerformanceCommentsAndAttachmentsSubTabViewModel _attachmentsTab;
        /// <summary>
        /// Kept so that Cancel can re-run RefreshAsync with the same input. In the string branch of
        /// RefreshAsync, the rebuilt _parameter is also stored here under "SelectedRequest".
        /// </summary>
        private Dictionary<string, object> _navigationParameters;
        /// <summary>
        /// Replaced only when the fetch returns a value, then handed to every engine tab that
        /// InitialiseTabs creates.
        /// </summary>
        private MonthlyPerformanceISOCorrectedResponse _monthlyPerformanceISOCorrectedResponse;
        /// <summary>
        /// First tab, selected by default. It receives the engine list, its PropellerPitch is
        /// passed to each engine tab, and CalculateSlip writes Slip into its MonthlyPerformance.
        /// </summary>
        private PerformanceDetailsViewModel _performanceTab;

        #region Life Cycle

        public MonthlyPerformanceTabViewModel(object parameter) : base("Monthly Performance", "Monthly Performance", new ResourceIcon("ReportGeometry"))
        {
            // The string payload of the message is ignored; only the "CalculateSlip" token
            // matters. Cleanup removes this registration.
            Messenger.Default.Register<string>(this, "CalculateSlip", CalculateSlip);
        }

        #endregion

        #region Commands

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                // Created lazily on first access. Cleanup sets the field to null, so a later
                // access builds a new command.
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region Public Properties        
        private EvraTo.Framework.Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Sets and gets the VesselHeaderDetail property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel VesselHeaderDetail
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

        private TabCollectionViewModel _items;
        /// <summary>
        /// Sets and gets the Items property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public TabCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            // Private setter: the collection is built only by InitialiseTabs and released in
            // Cleanup.
            private set
            {
                Set(() => Items, ref _items, value);
            }
        }

        private VesselPostionViewModel _vesselNextPosition;
        /// <summary>
        /// Gets and sets the VesselNextPosition property.
        /// </summary>
        public VesselPostionViewModel VesselNextPosition
        {
            get
            {
                return _vesselNextPosition;
            }
            set
            {
                Set(() => VesselNextPosition, ref _vesselNextPosition, value);
            }
        }

        private VesselPerformanceViewModel _entityWrapper;
        public VesselPerformanceViewModel EntityWrapper
        {
            get
            {
                return _entityWrapper;
            }
            set
            {
                Set(() => EntityWrapper, ref _entityWrapper, value);
            }
        }

        private bool _isViewMode;

        /// <summary>
        /// To check whether it is view mode
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        #endregion

        #region Click Implementation

        /// <summary>
        /// Validation runs in full before anything is saved, so every tab shows its errors at once.
        /// Then SetSave is called on the engine tabs and the performance tab, and the wrapper is
        /// saved. The follow-up steps run from the wrapper's SaveExecuted event, not here.
        /// </summary>
        private async void Save()
        {
            bool result = true;

            foreach (var eachTabItem in Items)
            {
                bool engineValidation = true;

                if (eachTabItem.GetType() == typeof(EngineDetailsViewModel))
                    engineValidation = engineValidation && (eachTabItem as EngineDetailsViewModel).Validate();

                // Validate() is evaluated before the accumulated flag, so it still runs for every
                // tab after an earlier tab has failed.
                result = eachTabItem.Validate() && engineValidation && result;
            }

            // At least one engine tab must report IsEngineEnabled. Otherwise a warning is shown
            // and the final check below blocks the save.
            var isEngineEnabled = Items.Any(x => x is EngineDetailsViewModel && (x as EngineDetailsViewModel).IsEngineEnabled);
            var validGridData = true;
            var validIndicativePower = true;

            if (isEngineEnabled)
            {
                Items.ForEach(x =>
                {
                    if (x is EngineDetailsViewModel)
                    {
                        // Each check is evaluated before the && with the running flag, so every
                        // engine tab runs both checks, not just the tabs up to the first failure.
                        validGridData = (x as EngineDetailsViewModel).ValidateGrids() && validGridData;
                        validIndicativePower = (x as EngineDetailsViewModel).ValidateIndicativePowers() && validIndicativePower;
                    }
                });
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "At least one engine is required.");
            }

            // Shown when any engine tab's indicative-power check failed, in addition to any
            // messages the tabs show themselves.
            if (!validIndicativePower)
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Total indicative power can be upto 120% of MCR kW.");

            // All five conditions must hold. If any fails, nothing is saved and the view stays
            // open.
            if (_entityWrapper.Validate() && result && validGridData && validIndicativePower && isEngineEnabled)
            {
                AddIsBusy();
                // Every engine tab and the performance tab get SetSave before the wrapper's Save
                // is awaited.
                foreach (TabItemViewModel item in Items)
                {
                    if (item.GetType() == typeof(EngineDetailsViewModel))
                    {
                        EngineDetailsViewModel engineDetails = (EngineDetailsViewModel)item;
                        engineDetails.SetSave();
                    }
                }
                if (_performanceTab != null)
                {
                    _performanceTab.SetSave();
                }
                // The vessel id is taken from the header entity of the navigation parameter.
                _entityWrapper.VesselId = _parameter.VesselHeaderEntity.Id;

                try
                {
                    // A cancelled save is swallowed and busy is still removed in finally. Close
                    // then runs even when the save was cancelled, while other exceptions skip it.
                    await _entityWrapper.Save();
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                Close();
            }
        }

        /// <summary>
        /// Returns false while there is no wrapper. Otherwise it returns true when the wrapper, any
        /// tab, or any attachment item (new or dirty) has changes. CanCancel uses the same rule, so
        /// the two buttons enable together.
        /// </summary>
        private bool CanSave()
        {
            bool entityDirty = false;
            if (Items != null && Items.Count > 0)
            {
                foreach (var eachTabItem in Items)
                {
                    if (eachTabItem.IsDirty)
                    {
                        entityDirty = true;
                        break;
                    }
                }
            }

            entityDirty = (_attachmentsTab != null && _attachmentsTab.Items != null && _attachmentsTab.Items.Any(x => x.IsNew || x.IsDirty)) || entityDirty;

            bool enabled = _entityWrapper != null && (_entityWrapper.IsDirty || entityDirty);
            return enabled;
        }

        private void Cancel()
        {
            // Reloads from the stored parameters and discards edits; the task is not awaited. If
            // no parameters were stored, RefreshAsync only clears the state and reloads nothing.
            var _ = RefreshAsync(_navigationParameters);
        }

        public bool CanCancel()
        {
            bool entityDirty = false;
            if (Items != null && Items.Count > 0)
            {
                foreach (var eachTabItem in Items)
                {
                    if (eachTabItem.IsDirty)
                    {
                        entityDirty = true;
                        break;
                    }
                }
            }

            entityDirty = (_attachmentsTab != null && _attachmentsTab.Items != null && _attachmentsTab.Items.Any(x => x.IsNew || x.IsDirty)) || entityDirty;

            bool enabled = _entityWrapper != null && (_entityWrapper.IsDirty || entityDirty);
            return enabled;
        }

        /// <summary>
        /// Averages EngineDistance over every engine sub-tab, then sets Slip from that average, the
        /// speed over ground (null counts as 0) and a measuring period. Sub-tabs without a distance
        /// still add to the count. Example: two sub-tabs with 100 and no value give 100 / 2 = 50.
        /// </summary>
        private void CalculateSlip(string message)
        {
            if (Items != null)
            {
                int count = 0;
                decimal distance = new decimal(0);
                decimal measuringPeriod = new decimal(0);
                foreach (var eachTabItem in Items)
                {
                    // Exact type comparison, so types derived from this one are skipped.
                    if (eachTabItem.GetType() == typeof(EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs.EngineDetailsViewModel))
                    {

                        foreach (var item in (eachTabItem as EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance.SubTabs.EngineDetailsViewModel).Items)
                        {
                            if (item.GetType() == typeof(EngineDetailSubTabViewModel))
                            {
                                if ((item as EngineDetailSubTabViewModel).EngineDistance.HasValue)
                                {
                                    distance += (item as EngineDetailSubTabViewModel).EngineDistance ?? new decimal(0);
                                }
                                count++;

                                // Overwritten for each sub-tab, so the last sub-tab visited
                                // supplies the measuring period.
                                measuringPeriod = (item as EngineDetailSubTabViewModel).MeasuringPeriod ?? new decimal(0);
                            }
                        }
                    }
                }
                // Guards against division by zero. With no sub-tabs the distance stays 0, and the
                // check below then leaves Slip unchanged.
                distance = distance / (count > 0 ? count : 1);
                if (_performanceTab != null)
                {
                    if (_performanceTab.MonthlyPerformance != null)
                    {
                        if (distance > new decimal(0))
                        {
                            _performanceTab.MonthlyPerformance.Slip = StaticMethods.Calculate_Slip(distance, _performanceTab.MonthlyPerformance.SpeedOverGround ?? new decimal(0), measuringPeriod);
                        }
                    }
                }
            }

        }

        #endregion

        #region Data Refresh

        /// <summary>
        /// Does nothing when no vessel id is set. A cancelled request leaves _engineDetailList as
        /// it was.
        /// </summary>
        private async Task GetEngineDetailsList(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                ComponentParameterValueRequest request = new ComponentParameterValueRequest() { VesselId = _vesselId };
                try
                {
                    _engineDetailList = await VMService.DataService.SSMarineVesselPerformanceAPI.GetVesselSystemAreaParamDetl(request, token);
                }
                catch (OperationCanceledException)
                {
                }
            }

        }

        /// <summary>
        /// Does nothing without a NavigationContext. Tab order is performance details, then engine
        /// tabs numbered from 1, then attachments. The attachments tab gets RaiseCommandChanges so
        /// its edits refresh the Save and Cancel state.
        /// </summary>
        private void InitialiseTabs()
        {
            if (NavigationContext != null)
            {
                _performanceTab = new PerformanceDetailsViewModel(NavigationContext, IsViewMode);
                _attachmentsTab = new MonthlyPerformanceCommentsAndAttachmentsSubTabViewModel(NavigationContext, _vesselId, _entityWrapper, IsViewMode)
                {
                    RaiseCommandChanged = new Action(RaiseCommandChanges)
                };

                this.Items = new TabCollectionViewModel(NavigationContext, true, new TabItemViewModel[]
                {
                    _performanceTab
                });


                // Engine tabs are only added for a non-empty list. Without them, Save's engine
                // check always fails.
                if (_engineDetailList != null && _engineDetailList.Any())
                {
                    if (_performanceTab != null)
                    {
                        _performanceTab.EngineDetailsList = _engineDetailList;
                    }
                    int engineCount = 1;
                    foreach (VesselEngineDetailResponse each in _engineDetailList)
                    {
                        // engineCount gives each tab a 1-based position. The propeller pitch is
                        // read from the performance tab created above.
                        EngineDetailsViewModel engineDetailTab = new EngineDetailsViewModel(NavigationContext, engineCount, each, _entityWrapper, _monthlyPerformanceISOCorrectedResponse, _performanceTab.PropellerPitch, _vesselId, IsViewMode);
                        // Engine edits refresh the CanExecute state of Save and Cancel.
                        engineDetailTab.ValuesChanged += RaiseCommandChanges;
                        Items.Add(engineDetailTab);
                        engineCount++;
                    }
                }

                Items.Add(_attachmentsTab);

                // Selecting the performance tab makes it the visible tab after every rebuild.
                _performanceTab.IsSelected = true;
            }
        }

        /// <summary>
        /// Picks the current position with the earliest DateOfArrival. If the call returns no
        /// positions, FirstOrDefault gives null and a placeholder is built from the vessel id and
        /// name. If the call is cancelled, the empty VesselPosition created first is wrapped
        /// instead.
        /// </summary>
        private async Task RefreshHeaderDetails(EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel parameter, CancellationToken token)
        {
            VesselPosition vessselPositionEntity = new VesselPosition();
            if (parameter != null)
            {
                try
                {
                    vessselPositionEntity = (await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { parameter.Id }, token)).OrderBy(x => x.DateOfArrival).FirstOrDefault();
                }
                catch (OperationCanceledException)
                {
                }
                VesselNextPosition = vessselPositionEntity != null ? new VesselPostionViewModel(vessselPositionEntity, NavigationContext) : new VesselPostionViewModel(NavigationContext, parameter.Id, parameter.Name);
            }
        }

        /// <summary>
        /// Reuses an existing header view model and only updates its vessel id before refreshing.
        /// Busy is added and removed around the call, and no cancellation token is passed.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new EvraTo.Framework.Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel(NavigationContext, this.ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Retrieve

        /// <summary>
        /// Loads the stored record by performance id for editing. When the call is cancelled or
        /// returns null, no wrapper is created here.
        /// </summary>
        private async Task GetMonthlyPerformanceDetails(CancellationToken token)
        {
            VesselPerformance entity = null;

            if (_parameter != null)
            {
                try
                {
                    entity = await VMService.DataService.SSMarineVesselPerformanceAPI.GetPerformanceDetailForEdit(_parameter.PerformanceId, token);
                }
                catch (OperationCanceledException)
                {
                }
            }
            if (entity != null)
            {
                CreateEntityWrapper(entity);
            }
        }

        /// <summary>
        /// A null entity gives a blank wrapper, which is how a new record starts. Both event
        /// handlers are removed again in Cleanup. CreateMonthlyValidations is called on every new
        /// wrapper.
        /// </summary>
        private void CreateEntityWrapper(VesselPerformance entity)
        {
            if (entity != null)
            {
                EntityWrapper = new VesselPerformanceViewModel(entity, NavigationContext);
            }
            else
            {
                EntityWrapper = new VesselPerformanceViewModel(NavigationContext);
            }
            EntityWrapper.PropertyChanged += _entityWrapper_PropertyChanged;
            EntityWrapper.SaveExecuted += EntityWrapper_SaveExecuted;
            _entityWrapper.CreateMonthlyValidations();
        }

        /// <summary>
        /// Starts the post-save sequence only when the event reports success. The task is not
        /// awaited.
        /// </summary>
        private void EntityWrapper_SaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                var _ = SaveExecutedAsync();
            }
        }

        /// <summary>
        /// Uploads when any attachment has no EttId or is dirty, and only when the saved entity
        /// already has a PerformanceId to attach to.
        /// </summary>
        private async Task UploadAttachments()
        {
            if (_attachmentsTab != null && _attachmentsTab.Items != null && _attachmentsTab.Items.Any() && _attachmentsTab.Items.Any(x => string.IsNullOrWhiteSpace(x.EttId) || x.IsDirty))
            {
                if (!string.IsNullOrWhiteSpace(_entityWrapper.Entity.PerformanceId))
                {
                    bool response = false;
                    AddIsBusy();
                    try
                    {
                        response = await _attachmentsTab.Items.UploadAttachments(_vesselId, _entityWrapper.Entity.PerformanceId, DocumentCategory.VesselMonthlyPerformance);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
        }

        private void _entityWrapper_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Skipped when there is no performance id, which is the case for a new record. A cancelled
        /// or null result keeps the previous response.
        /// </summary>
        private async Task GetMonthlyPerformanceISOCorrectedResponse(CancellationToken token)
        {
            if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.PerformanceId))
            {
                MonthlyPerformanceISOCorrectedResponse entity = null;
                try
                {
                    entity = await VMService.DataService.SSMarineVesselPerformanceAPI.GetMonthlyPerformanceISOCorrected(_parameter.PerformanceId, token);
                }
                catch (OperationCanceledException)
                {
                }
                if (entity != null)
                {
                    _monthlyPerformanceISOCorrectedResponse = entity;
                }
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Runs only after a successful wrapper save, because the attachment upload and the
        /// ISO-corrected save both need the saved PerformanceId. Dirty flags are then cleared on
        /// this view and its context. The performance id is broadcast on
        /// "RefreshMonthlyPerformanceToken" so other listeners can reload, and the view closes.
        /// </summary>
        private async Task SaveExecutedAsync()
        {
            await UploadAttachments();
            await SaveMonthlyPerformanceISOCorrected();
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            Messenger.Default.Send(_entityWrapper.PerformanceId, "RefreshMonthlyPerformanceToken");
            CloseAfterSave();
        }

        /// <summary>
        /// Uses the current cancellation token. The success alert appears only when the response
        /// reports OperationSuccess; cancellation or failure shows nothing.
        /// </summary>
        private async Task SaveMonthlyPerformanceISOCorrected()
        {
            if (!string.IsNullOrWhiteSpace(_entityWrapper.Entity.PerformanceId))
            {
                UpdateResponse<bool> response = null;
                AddIsBusy();
                CancellationToken token = GetCurrentCancellationToken();
                try
                {
                    response = await VMService.DataService.SSMarineVesselPerformanceAPI.SaveMonthlyPerformanceISOCorrected(_entityWrapper.PerformanceId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Monthly Performance ISO Corrected saved successfully.");
                }
            }
        }

        #endregion

        #region SetURL

        /// <summary>
        /// Tags hold the vessel and performance ids, or empty strings when there is no parameter.
        /// The parameter dictionary holds exactly the keys that RefreshAsync's string branch reads
        /// back, which lets a stored URL rebuild this view.
        /// </summary>
        private void SetURLImplementation()
        {
            var navigationTags = new
            {
                VesselId = _parameter == null ? string.Empty : _parameter.VesselId,
                PerformanceId = _parameter == null ? string.Empty : _parameter.PerformanceId,
            };

            Dictionary<string, object> dicParams = new Dictionary<string, object>();
            dicParams.Add("IsViewMode", this.IsViewMode);
            dicParams.Add("Entity", _parameter.Entity);
            dicParams.Add("VesselHeaderEntity", _parameter.VesselHeaderEntity);
            dicParams.Add("ParentId", _parameter.ParentId);
            dicParams.Add("PerformanceId", _parameter.PerformanceId);

            SetURL(new PageSourceParameters()
            {
                PageTags = ContextDataHelper.GenerateSourceTags(navigationTags),
                NavigationDetails = new PageSourceNavigationDetails
                {
                    ModuleName = "Vessel",
                    ViewName = "MonthlyPerformanceTabView",
                    Param = dicParams
                }
            });
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Blocks closing while this view or any of its tabs is busy.
        /// </summary>
        public override bool CanClose()
        {
            bool result = true;

            if (Items != null && Items.Count > 0)
            {
                foreach (var eachTabItem in Items)
                {
                    result = result && eachTabItem.IsBusy == false;

                    if (!result)
                    {
                        break;
                    }
                }
            }
            return IsBusy == false && result;
        }

        #endregion

        #region Refresh

        /// <summary>
        /// Accepts either an encoded string, whose values are JSON-deserialized, or a dictionary
        /// that already holds a "SelectedRequest". State is cleared first. Loading needs a
        /// parameter with a VesselHeaderEntity. Busy is removed in finally before the command state
        /// is refreshed.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            AddIsBusy();
            try
            {
            ClearIsDirty();
            CleanUpPrameter();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            if (parameter != null)
            {
                // This handles the navigation when this view is called from any other view
                if (parameter is string)
                {
                    // The string branch reads each key with the indexer, so a missing key throws
                    // KeyNotFoundException. The exception passes through finally, which still
                    // removes busy.
                    _navigationParameters = ContextDataHelper.GetAllSourceParameters(new Dictionary<string, object>(), (string)parameter) as Dictionary<string, object>;
                    if (_navigationParameters != null)
                    {
                        string isActiveJson = _navigationParameters["IsViewMode"].ToString();
                        this.IsViewMode = System.Convert.ToBoolean(isActiveJson);
                        // Parameter
                        _parameter = new MainEngineMonthlyPerformancePreviewViewModel(NavigationContext, false);

                        string vesselHeaderDetail = _navigationParameters["VesselHeaderEntity"].ToString();
                        _parameter.VesselHeaderEntity = JsonConvert.DeserializeObject<EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel>(vesselHeaderDetail);
                        string parentId = _navigationParameters["ParentId"].ToString();
                        _parameter.ParentId = parentId;

                        string performanceId = _navigationParameters["PerformanceId"].ToString();
                        _parameter.PerformanceId = performanceId;

                        string entity = _navigationParameters["Entity"].ToString();
                        _parameter.Entity = JsonConvert.DeserializeObject<MainEngineMonthlyPerformancePreview>(entity);
                        _navigationParameters["SelectedRequest"] = _parameter;
                    }
                }
                else
                {
                    _navigationParameters = parameter as Dictionary<string, object>;
                    if (_navigationParameters != null)
                    {
                        // A missing "IsViewMode" defaults to false. A missing "SelectedRequest"
                        // leaves _parameter null, so nothing is loaded.
                        IsViewMode = _navigationParameters.ContainsKey("IsViewMode") ? System.Convert.ToBoolean(_navigationParameters["IsViewMode"]) : false;
                        _parameter = _navigationParameters.ContainsKey("SelectedRequest") ? _navigationParameters["SelectedRequest"] as MainEngineMonthlyPerformancePreviewViewModel : null;
                    }
                }

                if (_parameter != null && _parameter.VesselHeaderEntity != null)
                {
                    _vesselId = _parameter.VesselHeaderEntity.Id;
                    _parentId = _parameter.ParentId;
                    _parameter.VesselId = _vesselId;
                    CleanupVesselNextPosition();

                    CancellationToken token = GetCurrentCancellationToken();
                    // A null PerformanceId starts a new record with a blank wrapper; an empty
                    // string still takes the fetch path. For an existing record, the entity and
                    // the ISO-corrected data load in parallel.
                    if (_parameter.PerformanceId == null)
                    {
                        CreateEntityWrapper(null);
                    }
                    else
                    {
                        await Task.WhenAll(GetMonthlyPerformanceDetails(token), GetMonthlyPerformanceISOCorrectedResponse(token));
                    }

                    // The header, engine list and position load in parallel, after the wrapper
                    // exists.
                    await Task.WhenAll(GetVesselHeaderDetail(), GetEngineDetailsList(token), RefreshHeaderDetails(_parameter.VesselHeaderEntity, token));

                    // Tabs are built only after both loading stages, because they need the
                    // wrapper, the engine list and the ISO-corrected response.
                    InitialiseTabs();

                    if (Items != null)
                    {
                        Items.Refresh(_entityWrapper);
                    }
                    SetURLImplementation();
                }
            }
            }
            finally
            {
                // Busy is removed even when no usable parameter arrives or an exception is thrown
                // above.
                RemoveIsBusy();
            }
            // Called after busy is removed, so Save and Cancel reflect the freshly cleared dirty
            // state.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Both commands are created on first access here if they do not exist yet, so the null
        /// checks always pass.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Unregisters the message first, then releases the position, commands, tabs, wrapper
        /// handlers, engine list, performance tab and header. Items and the wrapper are set to
        /// null, so RefreshAsync must rebuild them before reuse.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, "CalculateSlip", CalculateSlip);
            CleanupVesselNextPosition();

            _cancelCommand = null;
            _saveCommand = null;

            if (Items != null)
            {
                Items.CleanupItems();
                Items.Clear();
                Items.Cleanup();
                Items = null;
            }

            if (_entityWrapper != null)
            {
                _entityWrapper.PropertyChanged -= _entityWrapper_PropertyChanged;
                _entityWrapper.SaveExecuted -= EntityWrapper_SaveExecuted;
                _entityWrapper.Cleanup();
                _entityWrapper = null;
            }

            if (_engineDetailList != null)
            {
                _engineDetailList.Clear();
                _engineDetailList = null;
            }

            if (_performanceTab != null)
            {
                _performanceTab.Cleanup();
                _performanceTab = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Cleans up the previous parameter and sets it to null. RefreshAsync calls this before
        /// reading new parameters.
        /// </summary>
        private void CleanUpPrameter()
        {
            if (_parameter != null)
            {
                _parameter.Cleanup();
                _parameter = null;
            }
        }

        /// <summary>
        /// Cleans up the current position view model and sets it to null, so a new one can be
        /// assigned without leaving the old one behind.
        /// </summary>
        private void CleanupVesselNextPosition()
        {
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
        }
        #endregion

    }
}
