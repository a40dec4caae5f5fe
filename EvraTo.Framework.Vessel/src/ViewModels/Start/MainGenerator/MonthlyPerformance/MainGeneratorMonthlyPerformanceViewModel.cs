/*
 * Drives a page for entering or viewing one main generator monthly performance record for a
 * vessel. RefreshAsync reads navigation data, either as a stored address string or as a
 * dictionary, then loads an existing record by its VmpId or starts a blank one. It wraps the
 * record in a VesselPerformanceViewModel and hands that same wrapper to every tab. Vessel header
 * details and the next position then load in parallel, and the page address is rewritten with the
 * keys needed to rebuild it. Save validates every tab, saves the wrapper and closes; a successful
 * save event uploads pending attachments and broadcasts the record id on a refresh-list token,
 * while Cancel reloads from the kept navigation parameters.
 */
namespace EvraTo.Framework.Vessel.ViewModels.Start.MainGenerator.MonthlyPerformance
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common.Helpers;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModel.Vessel;
    using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
    using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using VesselPerformance = EvraTo.Contracts.DtoClasses.VesselPerformance;
    using VesselPerformanceViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance.VesselPerformanceViewModel;
    using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

    public class MainGeneratorMonthlyPerformanceViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The editable performance record that every tab is refreshed with; its PropertyChanged
        /// and SaveExecuted events drive command state and post-save work, and Cleanup detaches
        /// them.
        /// </summary>
        private VesselPerformanceViewModel _entityWrapper;

        /// <summary>
        /// Id of the vessel taken from the request's preview entity; used for the header, the
        /// attachments tab and the saved record.
        /// </summary>
        public string _vesselId;
        /// <summary>
        /// Request describing what to show: vessel preview, parent id, entity, view mode and the
        /// VmpId of an existing record, which is null for a new one.
        /// </summary>
        private MainGeneratorPerformanceResponseViewModel _parameter;
        /// <summary>
        /// Kept apart from Items so CanSave, CanCancel and UploadAttachments can inspect pending
        /// attachments directly.
        /// </summary>
        private MainGeneratorMonthlyPerformanceCommentsAndAttachmentsSubTabViewModel _attachmentsTab;
        private string _parentId;

        /// <summary>
        /// Navigation data from the last refresh; Cancel passes it back to RefreshAsync to reload
        /// the page.
        /// </summary>
        private Dictionary<string, object> _navigationParameters;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private TabCollectionViewModel _items;

        private VesselPostionViewModel _vesselNextPosition;
        private MainGeneratorMonthlyPerformanceDetailsTabViewModel _mainGeneratorDetails;
        private bool _isViewMode;

        private RelayCommand _cancelCommand;
        private RelayCommand _saveCommand;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Rebuilt on every load, with tabs in this order: details, the optional analysis tab, then
        /// attachments.
        /// </summary>
        public TabCollectionViewModel Items
        {
            get { return _items; }
            private set
            {
                Set(() => Items, ref _items, value);
            }
        }

        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set
            {
                Set(() => VesselNextPosition, ref _vesselNextPosition, value);
            }
        }

        public MainGeneratorMonthlyPerformanceDetailsTabViewModel MainGeneratorDetails
        {
            get { return _mainGeneratorDetails; }
            set
            {
                Set(() => MainGeneratorDetails, ref _mainGeneratorDetails, value);
            }
        }

        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        #region Commands

        /// <summary>
        /// Cancel Command
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand
                    ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }

        /// <summary>
        /// Save Command
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion Commands

        /// <summary>
        /// The constructor argument is not used; loading happens in RefreshAsync, which receives
        /// its own parameter.
        /// </summary>
        public MainGeneratorMonthlyPerformanceViewModel(object parameter)
            : base("Main Generator - Monthly Performance", "Main Generator - Monthly Performance", new ResourceIcon("ReportGeometry"))
        {
        }

        /// <summary>
        /// Takes the vessel's current positions, picks the one with the earliest DateOfArrival and
        /// wraps it for display. If the service returns no positions, FirstOrDefault yields null
        /// and a placeholder built from the vessel id and name is shown. If the call is cancelled,
        /// the empty VesselPosition created first is kept, so the entity constructor is used with
        /// it. A null preview leaves the position untouched.
        /// </summary>
        private async Task RefreshHeaderDetails(VesselPreviewViewModel parameter, CancellationToken token)
        {
            VesselPosition vessselPositionEntity = new VesselPosition();

            if (parameter != null)
            {
                try
                {
                    vessselPositionEntity = (await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new[] { parameter.Id }, token))
                        .OrderBy(x => x.DateOfArrival).FirstOrDefault();
                }
                catch (OperationCanceledException) { }

                VesselNextPosition = vessselPositionEntity != null ? new VesselPostionViewModel(vessselPositionEntity, NavigationContext) : new VesselPostionViewModel(NavigationContext, parameter.Id, parameter.Name);
            }
        }

        /// <summary>
        /// Creates the header model once and reuses it on later refreshes, changing only its vessel
        /// id. The busy counter is raised around the refresh so CanClose reports false meanwhile.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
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

        #region Overrides

        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Paired with the RemoveIsBusy at the end, which runs whether or not a usable
            // parameter arrived.
            AddIsBusy();

            ClearIsDirty();
            // The previous parameter is released before a new one is read, so a reload always
            // rebuilds from the incoming navigation data.
            CleanUpPrameter();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            // if there's parameter
            if (parameter != null)
            {
                // A string is a stored page address in the form written by SetURLImplementation.
                // Its five keys are read with the indexer, so each must be present or a
                // KeyNotFoundException is thrown.
                if (parameter is string)
                {
                    _navigationParameters = ContextDataHelper.GetAllSourceParameters(new Dictionary<string, object>(), (parameter as string)) as Dictionary<string, object>;
                    if (_navigationParameters != null)
                    {
                        var viewModeId = _navigationParameters["IsViewMode"].ToString();
                        IsViewMode = Convert.ToBoolean(viewModeId);

                        _parameter = new MainGeneratorPerformanceResponseViewModel(NavigationContext, false);

                        var vesselHeaderEntityString = _navigationParameters["VesselHeaderEntity"].ToString();
                        _parameter.VesselPreviewEntity = JsonConvert.DeserializeObject<VesselPreviewViewModel>(vesselHeaderEntityString);

                        var parentId = _navigationParameters["ParentId"].ToString();
                        _parameter.ParentId = parentId;

                        var vmpId = _navigationParameters["VmpId"].ToString();
                        _parameter.VmpId = vmpId;

                        var entityString = _navigationParameters["Entity"].ToString();
                        _parameter.Entity = JsonConvert.DeserializeObject<MainGeneratorPerformanceResponse>(entityString);
                        // The rebuilt request is stored under SelectedRequest so that a later
                        // Cancel, which passes this dictionary back in, takes the dictionary
                        // branch and finds it there.
                        _navigationParameters["SelectedRequest"] = _parameter;
                    }
                }
                else
                {
                    // A dictionary comes from direct navigation or from Cancel. A missing
                    // IsViewMode means edit mode. A missing SelectedRequest leaves _parameter
                    // null, so nothing below loads and only the busy flag and command state are
                    // updated.
                    _navigationParameters = parameter as Dictionary<string, object>;
                    if (_navigationParameters != null)
                    {
                        IsViewMode = _navigationParameters.ContainsKey("IsViewMode") ? Convert.ToBoolean(_navigationParameters["IsViewMode"]) : false;
                        _parameter = _navigationParameters.ContainsKey("SelectedRequest") ? _navigationParameters["SelectedRequest"] as MainGeneratorPerformanceResponseViewModel : null;
                    }
                }
            }

            if (_parameter != null && _parameter.VesselPreviewEntity != null)
            {
                _vesselId = _parameter.VesselPreviewEntity.Id;
                _parentId = _parameter.ParentId;
                // The view mode on the parameter object takes precedence over the value read from
                // the navigation keys above, except for a parameter rebuilt from the stored address.
                IsViewMode = parameter is string ? IsViewMode : _parameter.IsViewMode;
                // The previous position is cleaned up and the current cancellation token replaced;
                // the new token is passed to the position lookup below.
                CleanupVesselNextPosition();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // Any non-null VmpId, even an empty string, means an existing record is fetched
                // and edited; without one, a blank wrapper and the same tab set are built here.
                if (_parameter.VmpId != null)
                {
                    await GetMonthlyPerformanceDetails();
                }
                else
                {
                    CreateEntityWrapper(null);

                    if (NavigationContext != null)
                    {
                        _attachmentsTab = new MainGeneratorMonthlyPerformanceCommentsAndAttachmentsSubTabViewModel(NavigationContext, _vesselId, _entityWrapper, IsViewMode)
                        {
                            RaiseCommandChanged = RaiseCommandChanges
                        };

                        MainGeneratorDetails = new MainGeneratorMonthlyPerformanceDetailsTabViewModel(NavigationContext, _parameter.VesselPreviewEntity.Id, IsViewMode)
                        {
                            ValuesChanged = RaiseCommandChanges
                        };

                        Items = new TabCollectionViewModel(NavigationContext,
                                                           true,
                                                           MainGeneratorDetails);

                        // The analysis tab is added only when the user holds this module security
                        // key; otherwise the collection has just the details and attachments tabs.
                        if (VMService.ModuleService.GetSecurityKey("Vessel", "F82E202C-4890-40E1-A640-7BDE4DEDB68B").Permission)
                            Items.Add(new MainGeneratorMonthlyPerformanceAnalysisTabViewModel(NavigationContext, IsViewMode));
                        Items.Add(_attachmentsTab);


                        MainGeneratorDetails.IsSelected = true;
                    }

                    if (Items != null)
                    {
                        // Every tab receives the same wrapper, so edits made in any tab land on
                        // the one record that Save writes.
                        foreach (var tabItem in Items)
                            tabItem.Refresh(_entityWrapper);
                    }
                }

                // Header details and next position load concurrently, and the address is set only
                // after both finish.
                await Task.WhenAll(GetVesselHeaderDetail(_vesselId), RefreshHeaderDetails(_parameter.VesselPreviewEntity, token));

                SetURLImplementation();
            }

            RemoveIsBusy();

            RaiseCommandChanges();
        }

        /// <summary>
        /// Implements set url tags and navigation parameters using page source parameters
        /// </summary>
        private void SetURLImplementation()
        {
            var tagParameters = new { VesselId = _vesselId, Id = _parameter != null ? _parameter.VmpId : string.Empty };

            // These key names must match what the string branch of RefreshAsync reads back:
            // IsViewMode, Entity, VesselHeaderEntity, ParentId and VmpId.
            Dictionary<string, object> navigationParameters = new Dictionary<string, object>();

            if (_parameter != null)
            {
                navigationParameters.Add("IsViewMode", IsViewMode);
                navigationParameters.Add("Entity", _parameter.Entity);
                navigationParameters.Add("VesselHeaderEntity", _parameter.VesselPreviewEntity);
                navigationParameters.Add("ParentId", _parameter.ParentId);
                navigationParameters.Add("VmpId", _parameter.VmpId);
            }

            // The address combines tags generated from the request with the module and view to
            // reopen, so the page can later be rebuilt from a string parameter.
            SetURL(new PageSourceParameters()
            {
                PageTags = ContextDataHelper.GenerateSourceTags(_parameter),
                NavigationDetails = new PageSourceNavigationDetails()
                {
                    ModuleName = "Vessel",
                    ViewName = "MainGeneratorMonthlyPerformanceView",
                    Param = navigationParameters
                }
            });
        }

        /// <summary>
        /// Loads the stored record by VmpId for editing, then builds the same tab set as the
        /// new-record path in RefreshAsync.
        /// </summary>
        private async Task GetMonthlyPerformanceDetails()
        {
            VesselPerformance response = null;

            var token = CreateCurrentCancelationToken();

            if (_parameter != null)
            {
                try
                {
                    response = await VMService.DataService.SSMarineVesselPerformanceAPI.GetPerformanceDetailForEdit(_parameter.VmpId, token);
                }
                catch (OperationCanceledException) { }
            }

            // When the call is cancelled or returns null, no new wrapper is made, and the tabs
            // below receive whatever _entityWrapper already held, which is null on a first load.
            if (response != null)
                CreateEntityWrapper(response);

            if (NavigationContext != null)
            {
                _attachmentsTab = new MainGeneratorMonthlyPerformanceCommentsAndAttachmentsSubTabViewModel(NavigationContext, _vesselId, _entityWrapper, IsViewMode)
                {
                    RaiseCommandChanged = RaiseCommandChanges
                };

                MainGeneratorDetails = new MainGeneratorMonthlyPerformanceDetailsTabViewModel(NavigationContext, _parameter.VesselPreviewEntity.Id, IsViewMode)
                {
                    ValuesChanged = RaiseCommandChanges
                };
                Items = new TabCollectionViewModel(NavigationContext,
                                                           true,
                                                           MainGeneratorDetails);
                if (VMService.ModuleService.GetSecurityKey("Vessel", "F82E202C-4890-40E1-A640-7BDE4DEDB68B").Permission)
                    Items.Add(new MainGeneratorMonthlyPerformanceAnalysisTabViewModel(NavigationContext, IsViewMode));
                Items.Add(_attachmentsTab);


                MainGeneratorDetails.IsSelected = true;
            }

            if (Items != null)
            {
                foreach (var tabItem in Items)
                    tabItem.Refresh(_entityWrapper);
            }

        }

        /// <summary>
        /// A non-null entity is wrapped for editing, while null gives an empty record. Both get the
        /// monthly main generator validation rules, and the subscriptions made here are removed in
        /// Cleanup.
        /// </summary>
        private void CreateEntityWrapper(VesselPerformance entity)
        {
            if (entity != null)
            {
                _entityWrapper = new VesselPerformanceViewModel(entity, NavigationContext);
            }
            else
            {
                _entityWrapper = new VesselPerformanceViewModel(NavigationContext);
            }

            _entityWrapper.PropertyChanged += _entityWrapper_PropertyChanged;
            _entityWrapper.SaveExecuted += EntityWrapper_SaveExecuted;
            _entityWrapper.CreateMainGeneratorMonthlyValidations();
        }

        /// <summary>
        /// Any change on the record re-evaluates whether Save and Cancel are available.
        /// </summary>
        private void _entityWrapper_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Acts only when the save reports success (Data true). The attachment upload is started
        /// but not awaited, so dirty flags are cleared and the refresh message is sent before it
        /// finishes.
        /// </summary>
        private void EntityWrapper_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                var task = UploadAttachments();

                ClearIsDirty();

                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }

                // Listeners registered on this token receive the saved record's id.
                Messenger.Default.Send(_entityWrapper.PerformanceId, "MainGeneratorMonthlyRefreshListToken");
            }
        }

        private async Task UploadAttachments()
        {
            // Uploads only when at least one attachment has no EttId or has unsaved changes, and
            // only once the saved record has a PerformanceId to attach them to.
            if (_attachmentsTab != null && _attachmentsTab.Items != null && _attachmentsTab.Items.Any() && _attachmentsTab.Items.Any(x => string.IsNullOrWhiteSpace(x.EttId) || x.IsDirty))
            {
                if (!string.IsNullOrWhiteSpace(_entityWrapper.Entity.PerformanceId))
                {
                    bool response = false;

                    AddIsBusy();

                    try
                    {
                        // Attachments are filed under the vessel and the record's id in the vessel
                        // performance document category.
                        response = await _attachmentsTab.Items.UploadAttachments(_vesselId, _entityWrapper.Entity.PerformanceId, DocumentCategory.VESSELPERFORMANCE, null);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // The page is closed through CloseAfterSave only when the upload reports
                    // success.
                    if (response)
                    {
                        RemoveIsBusy();
                        CloseAfterSave();
                    }
                }
            }
        }

        /// <summary>
        /// Cleans up and forgets the current request; Cancel sets the field to null directly
        /// instead of calling this.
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
        /// Cleaned before each load so the next position lookup starts from nothing.
        /// </summary>
        private void CleanupVesselNextPosition()
        {
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
        }

        #endregion Overrides

        #region Save and Close

        /// <summary>
        /// Closing is refused while any load, save or upload holds the busy counter.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        private void Save()
        {
            var isValid = true;

            if (Items != null && Items.Any())
            {
                foreach (TabItemViewModel tabItem in Items)
                {
                    // Validate is placed left of && so it runs on every tab even after an earlier
                    // tab failed, letting each tab show its own errors. With tab A invalid and tab
                    // B valid, isValid turns false at A, and B is still validated.
                    isValid = tabItem.IsValid && isValid;
                    isValid = tabItem.Validate() && isValid;
                }

                if (isValid)
                {
                    foreach (var tabItem in Items)
                    {
                        // Exact type match: only the details tab is prepared with SetSave before
                        // the save starts.
                        if (tabItem.GetType() == typeof(MainGeneratorMonthlyPerformanceDetailsTabViewModel))
                        {
                            ((MainGeneratorMonthlyPerformanceDetailsTabViewModel)tabItem).SetSave();
                        }
                    }

                    // Started without awaiting; the busy counter inside blocks closing until it
                    // finishes.
                    var task = SaveMonthlyPerformance();
                }
            }
        }
        /// <summary>
        /// Enabled outside view mode when any tab is dirty, any attachment is new or dirty, or the
        /// record itself is dirty; in view mode always disabled.
        /// </summary>
        private bool CanSave()
        {
            var dirty = false;

            if (Items != null && Items.Count > 0)
            {
                foreach (var tabItem in Items)
                {
                    if (tabItem.IsDirty)
                    {
                        dirty = true;
                        break;
                    }
                }
            }

            dirty = ((_attachmentsTab != null && _attachmentsTab.Items != null && _attachmentsTab.Items.Any(x => x.IsNew || x.IsDirty)) || dirty);

            return !IsViewMode && (dirty || (_entityWrapper != null && _entityWrapper.IsDirty));
        }

        /// <summary>
        /// The vessel id is copied onto the record just before saving. Close runs after the save
        /// completes or is cancelled, while attachment upload and the list refresh are handled by
        /// the SaveExecuted handler.
        /// </summary>
        private async Task SaveMonthlyPerformance()
        {
            AddIsBusy();

            _entityWrapper.VesselId = _vesselId;

            try
            {
                await _entityWrapper.Save();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            Close();
        }

        /// <summary>
        /// Same rule as CanSave, so Cancel is available exactly when there is something to discard.
        /// </summary>
        private bool CanCancel()
        {
            var dirty = false;

            if (Items != null && Items.Count > 0)
            {
                foreach (var tabItem in Items)
                {
                    if (tabItem.IsDirty)
                    {
                        dirty = true;
                        break;
                    }
                }
            }

            dirty = ((_attachmentsTab != null && _attachmentsTab.Items != null && _attachmentsTab.Items.Any(x => x.IsNew || x.IsDirty)) || dirty);

            return !IsViewMode && (dirty || (_entityWrapper != null && _entityWrapper.IsDirty));
        }

        private void Cancel()
        {
            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            // Cancel discards edits by reloading from the stored navigation parameters rather than
            // reverting fields one by one. The current parameter is held in those parameters, so
            // it is detached without cleanup and read back by the reload.
            _parameter = null;
            // The reload is not awaited; RefreshAsync raises the busy counter itself.
            var task = RefreshAsync(_navigationParameters);
        }

        #endregion Save and Close

        #region RaiseCommands And Cleanup

        /// <summary>
        /// Called on record changes and from tab callbacks so Save and Cancel re-check their
        /// CanExecute methods; the getters create the commands on first use.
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
        /// Tabs are cleaned before the collection is cleared so each one releases its own
        /// resources. Wrapper events are unhooked before the wrapper is cleaned so its handlers no
        /// longer reach this page. The command fields are reset so the getters create fresh
        /// commands if the page is used again.
        /// </summary>
        public override void Cleanup()
        {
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

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            _cancelCommand = null;
            _saveCommand = null;

            base.Cleanup();
        }

        #endregion RaiseCommands And Cleanup
    }
}
