/*
 * Loads, edits and saves one main generator performance trial, shown as a page with three
 * sub-tabs: details, cylinders, and comments and attachments. RefreshAsync takes its input either
 * as a serialized string, when the page is rebuilt from its URL, or as a dictionary holding a
 * request object. It then fetches the trial by id or creates an empty one, loads the vessel header
 * and next position in parallel, and builds the tabs around the same trial view model. Save
 * validates the trial and every tab, then asks the trial to save itself. The trial's SaveExecuted
 * event then uploads attachments, clears dirty flags, closes the page and notifies listeners keyed
 * by the parent id. Busy state is a counter, so every AddIsBusy here is paired with a
 * RemoveIsBusy, and CanClose refuses while it is nonzero.
 */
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
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using VesselPerformanceTrialViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance.VesselPerformanceTrialViewModel;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial
{
    public class MainGeneratorTrialAddEditViewModel : BaseNavigationViewModel
    {
        #region Fields

        VesselPerformanceTrial _result = null;
        /// <summary>
        /// Parent id from the request; after a save it is used as the Messenger token, so only
        /// recipients registered under that id get the notification.
        /// </summary>
        string _parentId;
        /// <summary>
        /// Kept apart from Items so UploadAttachments can reach the attachment list after a save
        /// without searching the tab collection.
        /// </summary>
        MainGeneratorCommentsAndAttachmentsSubTabViewModel _attachmentsTab;
        /// <summary>
        /// Taken from the vessel preview Id; used for the page tags and for attachment uploads, and
        /// stays null when no preview was passed.
        /// </summary>
        string _vesselId;
        /// <summary>
        /// Request for this page, holding the trial id (VptId), parent id, vessel preview and view
        /// mode; built from the URL string or taken from the dictionary.
        /// </summary>
        MainGeneratorPerformanceTrialResponseViewModel _parameter = null;
        Dictionary<string, object> _navigationParameters = null;
        VesselHeaderDetailViewModel _vesselHeaderDetail = null;
        TabCollectionViewModel _items;
        MainGeneratorDetailSubTabViewModel _mainGeneratorDetails;
        private VesselPreviewViewModel _vesselPreviewParameter;
        EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselPostionViewModel _vesselNextPosition = null;
        private VesselPerformanceTrialViewModel _vesselPerformanceTrialEntity;
        private MainGeneratorDetailSubTabViewModel _detailView;
        string _generatorTrialId;
        bool _isViewMode;

        /// <summary>
        /// Commands are created lazily on first access and nulled in Cleanup, so a later access
        /// builds fresh ones.
        /// </summary>
        RelayCommand _saveCommand;
        RelayCommand _cancelCommand;
        #endregion

        #region Constructors    
        public MainGeneratorTrialAddEditViewModel() : base("Main Generator - Trials", "Main Generator - Trials", new ResourceIcon("VesselGeometry"))
        {

        }
        #endregion
        #region Properties 

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        public MainGeneratorDetailSubTabViewModel MainGeneratorDetails
        {
            get { return _mainGeneratorDetails; }
            set { Set(() => MainGeneratorDetails, ref _mainGeneratorDetails, value); }
        }
        public TabCollectionViewModel Items
        {
            get { return _items; }
            private set { Set(() => Items, ref _items, value); }
        }
        public VesselPreviewViewModel VesselPreviewParameter
        {
            get { return _vesselPreviewParameter; }
            set { _vesselPreviewParameter = value; }
        }
        public EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselPostionViewModel VesselNextPosition
        {
            get
            {
                return _vesselNextPosition;
            }
            set
            {
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    // RemainingDaysStatus is computed from this property, so its change is raised
                    // here, and only when Set reports an actual change.
                    RaisePropertyChanged(() => RemainingDaysStatus);
                }
            }
        }

        /// <summary>
        /// RemainingDaysforArrival of 0 or below gives "Arrived", 1 gives "1 Day to go" and 5 gives
        /// "5 Days to go"; with no position or no position entity the status is an empty string.
        /// </summary>
        public string RemainingDaysStatus
        {
            get
            {
                return (this.VesselNextPosition != null && this.VesselNextPosition.Entity != null) ?
                            (this.VesselNextPosition.Entity.RemainingDaysforArrival <= 0 ?
                                "Arrived" :
                                (this.VesselNextPosition.Entity.RemainingDaysforArrival == 1 ? string.Format("{0} Day to go", this.VesselNextPosition.Entity.RemainingDaysforArrival) : string.Format("{0} Days to go", this.VesselNextPosition.Entity.RemainingDaysforArrival)))
                            : "";
            }
        }

        /// <summary>
        /// The setter raises no PropertyChanged; the value is assigned in RefreshAsync before the
        /// tabs that share it are built.
        /// </summary>
        public VesselPerformanceTrialViewModel VesselPerformanceTrialEntity
        {
            get
            {
                return this._vesselPerformanceTrialEntity;
            }
            set
            {
                this._vesselPerformanceTrialEntity = value;
            }
        }
        public MainGeneratorDetailSubTabViewModel DetailView
        {
            get
            {
                return this._detailView;
            }
            set
            {
                Set(() => this.DetailView, ref this._detailView, value);
            }
        }

        public string GeneratorTrialId
        {
            get
            {
                return this._generatorTrialId;
            }
            set
            {
                Set(() => this.GeneratorTrialId, ref this._generatorTrialId, value);
            }
        }

        public bool IsViewMode
        {
            get
            {
                return _isViewMode;
            }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }
        #endregion
        #region Commands       
        public RelayCommand SaveCommand
        {
            // CanSave is re-read only when RaiseCanExecuteChanged is called, which happens through
            // RaiseCommandChanges.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }
        #endregion
        /// <summary>
        /// The outer AddIsBusy here is balanced by the RemoveIsBusy at the end; the inner busy
        /// pairs nest inside it.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            this.AddIsBusy();

            if (parameter != null)
            {
                // A string parameter is the serialized URL form written by SetURLImplementation;
                // each key is read with the dictionary indexer, so a missing key throws
                // KeyNotFoundException.
                if (parameter is string)
                {
                    _navigationParameters = ContextDataHelper.GetAllSourceParameters(new Dictionary<string, object>(), parameter as string) as Dictionary<string, object>;
                    if (_navigationParameters != null)
                    {
                        // Convert.ToBoolean on a string accepts "True" or "False" in any case and
                        // throws FormatException for other text.
                        string isActiveJson = _navigationParameters["IsViewMode"].ToString();
                        this.IsViewMode = Convert.ToBoolean(isActiveJson);

                        this._parameter = new MainGeneratorPerformanceTrialResponseViewModel(this.NavigationContext, false);
                        string vesselHeaderDetail = _navigationParameters["VesselHeaderEntity"].ToString();
                        this._parameter.VesselPreviewEntity = JsonConvert.DeserializeObject<VesselPreviewViewModel>(vesselHeaderDetail);
                        string parentId = _navigationParameters["ParentId"].ToString();
                        this._parameter.ParentId = parentId;
                        string vptId = _navigationParameters["VptId"].ToString();
                        this._parameter.VptId = vptId;
                        string entity = _navigationParameters["Entity"].ToString();
                        this._parameter.Entity = JsonConvert.DeserializeObject<MainGeneratorPerformanceTrialResponse>(entity);
                    }
                }
                else
                {
                    // In the dictionary form, a missing IsViewMode key means edit mode, and a
                    // missing or differently typed SelectedRequest leaves the request null.
                    _navigationParameters = parameter as Dictionary<string, object>;
                    if (_navigationParameters != null)
                    {
                        this.IsViewMode = _navigationParameters.ContainsKey("IsViewMode") ? Convert.ToBoolean(_navigationParameters["IsViewMode"]) : false;
                        this._parameter = _navigationParameters.ContainsKey("SelectedRequest") ? (_navigationParameters["SelectedRequest"] as MainGeneratorPerformanceTrialResponseViewModel) : null;
                    }
                }

                //Setting up after fetching from paramter or prior navigation data
                if (this._parameter != null)
                {
                    // From here the request's own IsViewMode replaces the value read from the
                    // navigation parameters.
                    this.GeneratorTrialId = this._parameter.VptId;
                    this._parentId = this._parameter.ParentId;
                    this._vesselPreviewParameter = this._parameter.VesselPreviewEntity;
                    this.IsViewMode = this._parameter.IsViewMode;

                    if (this._vesselPreviewParameter != null)
                    {
                        this._vesselId = this._vesselPreviewParameter.Id;
                        this._parameter.VesId = this._vesselId;
                    }

                    // Called after _vesselId is set, so the page tags carry the vessel id.
                    this.SetURLImplementation();
                }
            }

            // A non-empty trial id means an existing trial is opened for edit or view; an empty id
            // means a new trial is created.
            if (!string.IsNullOrEmpty(this.GeneratorTrialId))
            {
                // Releases any earlier token before taking the current one for this fetch.
                this.ReleaseCurrentCancelationToken();
                var token = this.GetCurrentCancellationToken();
                this.AddIsBusy();

                try
                {
                    // Cancellation is swallowed, and the finally block balances the AddIsBusy just
                    // above.
                    _result = await VMService.DataService.SSMarineVesselPerformanceAPI.GetVesPerfTrialForEdit(this.GeneratorTrialId, token);
                }
                catch (OperationCanceledException)
                {
                    //eat
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (_result != null)
                {
                    this.VesselPerformanceTrialEntity = new VesselPerformanceTrialViewModel(_result, NavigationContext)
                    {
                        IsViewMode = this.IsViewMode
                    };

                }
            }
            else
            {
                // A new trial gets the vessel id from the preview, because VesselPositionDetails
                // later queries positions by the trial's VesId.
                this.VesselPerformanceTrialEntity = new VesselPerformanceTrialViewModel(this.NavigationContext);
                if (this.VesselPerformanceTrialEntity != null && this.VesselPerformanceTrialEntity.Entity != null && _vesselPreviewParameter != null)
                {
                    this.VesselPerformanceTrialEntity.Entity.VesId = _vesselPreviewParameter.Id;
                }
            }
            // Any trial property change re-evaluates Save and Cancel, and a reported save triggers
            // the closing sequence.
            this.VesselPerformanceTrialEntity.PropertyChanged += VesselPerformanceTrialEntity_PropertyChanged;
            this.VesselPerformanceTrialEntity.SaveExecuted += VesselPerformanceTrialEntity_SaveExecuted;

            if (_vesselPreviewParameter != null)
            {
                this.AddIsBusy();
                this.ReleaseCurrentCancelationToken();
                CancellationToken token = this.CreateCurrentCancelationToken();

                // The header and the position load concurrently; only the position query receives
                // the cancellation token.
                await Task.WhenAll(
                        GetVesselHeaderDetail(_vesselPreviewParameter.Id),
                        VesselPositionDetails(token)
                    );

                this.RemoveIsBusy();
            }
            else
            {
                // Clearing the position also raises RemainingDaysStatus, which then becomes an
                // empty string.
                VesselNextPosition = null;
            }

            // Tabs are built only after the trial view model is assigned, because each tab is
            // constructed with it.
            this.InitialiseTabs();

            this.RemoveIsBusy();
        }

        #region URL Implementation
        /// <summary>
        /// Records the page URL with the tags VesId and VptId, plus the five keys that the string
        /// branch of RefreshAsync reads back when the page is restored.
        /// </summary>
        private void SetURLImplementation()
        {
            // VptId falls back to an empty string when there is no request.
            var pageTags = new { VesId = _vesselId, VptId = this._parameter != null ? this._parameter.VptId : string.Empty };
            Dictionary<string, object> navigationParameters = new Dictionary<string, object>();

            if (this._parameter != null)
            {
                navigationParameters.Add("IsViewMode", this.IsViewMode);
                navigationParameters.Add("Entity", this._parameter.Entity);
                navigationParameters.Add("VesselHeaderEntity", this._parameter.VesselPreviewEntity);
                navigationParameters.Add("ParentId", this._parameter.ParentId);
                navigationParameters.Add("VptId", this._parameter.VptId);
            }

            SetURL(new PageSourceParameters
            {
                PageTags = ContextDataHelper.GenerateSourceTags(pageTags),
                NavigationDetails = new PageSourceNavigationDetails
                {
                    ModuleName = "Vessel",
                    ViewName = "MainGeneratorTrialAddEditView",
                    Param = navigationParameters
                }
            });
        }
        #endregion

        /// <summary>
        /// The header view model is created once and reused on later refreshes; only its VesselId
        /// is updated before RefreshDetail runs.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (this.VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }

            this.VesselHeaderDetail.VesselId = vesselId;
            this.AddIsBusy();
            await this.VesselHeaderDetail.RefreshDetail();
            this.RemoveIsBusy();
        }

        private void VesselPerformanceTrialEntity_PropertyChanged(object sender, PropertyChangedEventArgs eventArg)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Data true signals a completed save; the closing sequence is started without awaiting, so
        /// the event handler returns at once.
        /// </summary>
        private void VesselPerformanceTrialEntity_SaveExecuted(object sender, EventArgs<bool> saveEvent)
        {
            if (saveEvent != null && saveEvent.Data)
            {
                _ = this.ClosingMethodAsync();
            }
        }

        /// <summary>
        /// Attachments are uploaded first because they are stored against the trial's VptId, which
        /// a new trial only has once saved. Dirty flags are cleared before CloseAfterSave, and the
        /// empty-string message goes out last, under the _parentId token.
        /// </summary>
        private async Task ClosingMethodAsync()
        {
            //Upload all documents
            await UploadAttachments();

            this.ClearIsDirty();
            if (this.NavigationContext != null)
            {
                this.NavigationContext.ClearIsDirty();
            }
            this.RemoveIsBusy();
            this.CloseAfterSave();

            Messenger.Default.Send<string>(string.Empty, this._parentId);
        }

        /// <summary>
        /// Uploads only when at least one attachment has no EttId or is dirty, and only when the
        /// trial already has a VptId. Files go under the ManufacturingTestCertificate category, and
        /// a cancellation is swallowed.
        /// </summary>
        private async Task UploadAttachments()
        {
            if (_attachmentsTab != null && _attachmentsTab.Items != null && _attachmentsTab.Items.Any()
                  && _attachmentsTab.Items.Any(x => string.IsNullOrWhiteSpace(x.EttId) || x.IsDirty))
            {
                if (!string.IsNullOrWhiteSpace(this.VesselPerformanceTrialEntity.Entity.VptId))
                {
                    bool response = false;

                    this.AddIsBusy();
                    try
                    {
                        response = await _attachmentsTab.Items.UploadAttachments(_vesselId, this.VesselPerformanceTrialEntity.Entity.VptId, DocumentCategory.ManufacturingTestCertificate);
                    }
                    catch (OperationCanceledException)
                    {
                        //eat
                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }
                }
            }
        }

        /// <summary>
        /// Closing is refused while any busy count is outstanding, for example during a fetch or a
        /// save.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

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
        /// Same rule as CanSave: false in view mode, otherwise true when a tab or the trial is
        /// dirty. Example: in edit mode with a clean trial, one new attachment makes this true.
        /// </summary>
        private bool CanCancel()
        {
            bool result = false;
            if (this.Items != null && this.Items.Count > 0)
            {
                result = CheckIfTabsDirty();
            }

            if (!this.IsViewMode && (result || (this._vesselPerformanceTrialEntity != null && this._vesselPerformanceTrialEntity.IsDirty)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears the dirty flags on this page and its navigation context before Close, so the
        /// unsaved edits are discarded.
        /// </summary>
        private void Cancel()
        {
            this.ClearIsDirty();

            if (this.NavigationContext != null)
            {
                this.NavigationContext.ClearIsDirty();
            }

            this.Close();
        }

        private bool CanSave()
        {
            bool result = false;
            if (this.Items != null && this.Items.Count > 0)
            {
                result = CheckIfTabsDirty();
            }

            if (!this.IsViewMode && (result || (this._vesselPerformanceTrialEntity != null && this._vesselPerformanceTrialEntity.IsDirty)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tabs are matched by exact runtime type, so subclasses of these tab types are not
        /// checked. Because of the short-circuit in result ||, once one tab reports a change the
        /// change checks of later tabs are not called.
        /// </summary>
        private bool CheckIfTabsDirty()
        {
            bool result = false;
            foreach (var tab in Items)
            {
                if (tab != null)
                {
                    if (tab.GetType() == typeof(MainGeneratorDetailSubTabViewModel))
                    {
                        var detailView = tab as MainGeneratorDetailSubTabViewModel;
                        if (detailView != null)
                        {
                            // The details tab reports changed load points, and the cylinder tab
                            // below reports a changed cylinder list.
                            result = result || detailView.LoadPointPropertyChanged();
                        }
                    }
                    if (tab.GetType() == typeof(MainGeneratorCylinderSubTabViewModel))
                    {
                        var cylinderView = tab as MainGeneratorCylinderSubTabViewModel;
                        if (cylinderView != null)
                        {
                            result = result || cylinderView.CylinderListValueChanged();
                        }
                    }
                    if (tab.GetType() == typeof(MainGeneratorCommentsAndAttachmentsSubTabViewModel))
                    {
                        var view = tab as MainGeneratorCommentsAndAttachmentsSubTabViewModel;
                        if (view != null)
                        {
                            // An attachment counts as a change when it is new or dirty.
                            result = result || (view.Items != null && view.Items.Any(x => x.IsNew || x.IsDirty));
                        }
                    }

                }
            }
            return result;
        }

        /// <summary>
        /// Started without awaiting, so the command returns while the save continues.
        /// </summary>
        private void Save()
        {
            _ = SaveDetails();
        }

        /// <summary>
        /// The trial is validated first. In the loop, IsValid and Validate are called before the
        /// &amp;&amp; with valid, so every tab's Validate runs even after an earlier failure. When
        /// Items is null or empty, nothing is saved, even if the trial itself is valid.
        /// </summary>
        private async Task SaveDetails()
        {
            bool valid = this.VesselPerformanceTrialEntity.Validate();

            if (this.Items != null && this.Items.Any())
            {
                foreach (var item in this.Items)
                {
                    valid = item.IsValid && valid;
                    valid = item.Validate() && valid;
                }

                if (valid)
                {
                    bool canSaveDetailsTab = false;
                    foreach (var item in Items)
                    {
                        if (item.GetType() == typeof(MainGeneratorDetailSubTabViewModel))
                        {
                            // The result comes from the details tab; if it returns false, or no
                            // details tab is present, the trial is not saved.
                            canSaveDetailsTab = ((MainGeneratorDetailSubTabViewModel)item).SetDataForSave();
                        }
                    }
                    if (canSaveDetailsTab && this.VesselPerformanceTrialEntity != null)
                    {
                        this.AddIsBusy();
                        // The outcome is not read here; a successful save arrives through the
                        // SaveExecuted event, which starts ClosingMethodAsync.
                        await this.VesselPerformanceTrialEntity.Save();
                        this.RemoveIsBusy();
                    }
                }
            }
        }

        /// <summary>
        /// Picks the returned position with the earliest DateOfArrival. When none is returned, or
        /// the call is cancelled, a placeholder is built from the preview's vessel id and name.
        /// This is called only when the preview is non-null.
        /// </summary>
        private async Task VesselPositionDetails(CancellationToken token)
        {
            EvraTo.DataServices.Shared.Contracts.Vessel.VesselPosition vesselNextPosition = null;
            try
            {
                vesselNextPosition = (await this.VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { this.VesselPerformanceTrialEntity.VesId }, token))
                                          .OrderBy(x => x.DateOfArrival).FirstOrDefault();
            }
            catch (OperationCanceledException)
            {
                //eat
            }

            this.VesselNextPosition = vesselNextPosition != null ? new VesselPostionViewModel(vesselNextPosition, this.NavigationContext) : new VesselPostionViewModel(this.NavigationContext, _vesselPreviewParameter.Entity.Id, _vesselPreviewParameter.Entity.Name);
        }

        /// <summary>
        /// A previous tab collection is cleaned up before it is replaced, so repeated refreshes do
        /// not keep old tabs. Each tab receives RaiseCommandChanges as its callback, so edits
        /// inside a tab re-evaluate Save and Cancel. Tab order is details, cylinders, then comments
        /// and attachments.
        /// </summary>
        private void InitialiseTabs()
        {
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            MainGeneratorDetails = new MainGeneratorDetailSubTabViewModel(this.NavigationContext, VesselPerformanceTrialEntity)
            {
                RaiseCommandChanged = this.RaiseCommandChanges
            };

            _attachmentsTab = new MainGeneratorCommentsAndAttachmentsSubTabViewModel(this.NavigationContext, VesselPerformanceTrialEntity)
            {
                RaiseCommandChanged = this.RaiseCommandChanges
            };

            Items = new TabCollectionViewModel(this.NavigationContext, true,
                               MainGeneratorDetails,
                               new MainGeneratorCylinderSubTabViewModel(this.NavigationContext, VesselPerformanceTrialEntity) { RaiseCommandChanged = this.RaiseCommandChanges },
                               _attachmentsTab
                               );
        }
        /// <summary>
        /// Releases each child view model before nulling it, drops the cached result and the
        /// commands, and calls base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (this.DetailView != null)
            {
                this.DetailView.Cleanup();
                this.DetailView = null;
            }
            if (VesselPerformanceTrialEntity != null)
            {
                VesselPerformanceTrialEntity.Cleanup();
                VesselPerformanceTrialEntity = null;
            }

            if (this._result != null)
            {
                this._result = null;
            }

            if (Items != null)
            {
                // Each tab is cleaned up first, then the collection is emptied and cleaned up
                // itself.
                Items.CleanupItems();
                Items.Clear();
                Items.Cleanup();
                Items = null;
            }

            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            if (this.VesselHeaderDetail != null)
            {
                this.VesselHeaderDetail.Cleanup();
                this.VesselHeaderDetail = null;
            }

            _saveCommand = null;
            _cancelCommand = null;

            base.Cleanup();
        }
    }
}
