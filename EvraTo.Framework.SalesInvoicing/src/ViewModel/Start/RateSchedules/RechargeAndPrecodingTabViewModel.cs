/*
 * Drives the recharge and precoding tab of an accounting company preview. The tab shows the
 * company's invoice rate schedules in a list, and a lower pane shows either the rate detail rows
 * or the applicable-for companies of the selected schedule. Refresh loads and caches the table
 * attribute definitions once, builds an attribute filter from the active and inactive flags, and
 * creates the schedule collection for the company. Selection changes and messenger notifications
 * rebuild the lower pane. Commands open add, edit, copy and supplier dialogs through the
 * navigation service, or confirm and call delete services and then reload the list or pane. Their
 * enablement depends on the company's active state, the current selection and a module security
 * key permission. Export queues an Excel report request and passes its id on to a download
 * messenger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.Common.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules
{
    /// <summary>
    /// Tab view model whose Parameter is the selected accounting company wrapper. Its id, chart
    /// header, base currency, display name and inactive flag feed most of the dialogs and service
    /// calls below, so most commands that use it assume Refresh has already supplied a company.
    /// </summary>
    public class RechargeAndPrecodingTabViewModel : TabItemViewModel<AccountingCompanyPreviewWrapperViewModel>
    {

        #region private data members
        /// <summary>
        /// Attribute definitions for the rate schedule table. PrepareAttribute fetches them once
        /// and caches them here for later refreshes. This stays null if that fetch was cancelled,
        /// and the attribute managers built below read from it.
        /// </summary>
        List<TableAttribute> _listOfAttribute = null;
        /// <summary>
        /// Current list filter, rebuilt from the active and inactive flags. Its
        /// CurrentAttributeValue goes to the schedule collection as a plain int bit value, and the
        /// edit dialog also receives this manager.
        /// </summary>
        AttributeManager<InvScheduleOfRateAttribute> _attributeManager = null;

        /// <summary>
        /// Copied from the company's inactive flag on the last Refresh that had a company. While it
        /// is false, the add, edit, copy, delete and supplier commands report that they cannot
        /// execute. Export does not check it.
        /// </summary>
        private bool _isCoyActive;
        /// <summary>
        /// Backing field for IsActive. The constructor sets it true and every Refresh sets it true
        /// again, so the list starts on active schedules only.
        /// </summary>
        private bool _isActive;

        private bool _isInActive;

        private InvoiceRateScheduleCollectionViewModel _rateScheduleList;

        private RateScheduleApplicableDetailViewModel _rateScheduleApplicableDetail;

        private RateScheduleDetailViewModel _rateScheduleDetailEntity;

        /// <summary>
        /// Starts true, so the lower pane shows rate details by default. False switches the pane to
        /// the applicable-for view.
        /// </summary>
        bool _isDetailsVisible = true;

        private bool _isApplicableFor;

        /// <summary>
        /// Attribute definitions for rate detail rows, supplied by whoever creates the tab. Each
        /// new detail pane and both detail dialogs receive them. Add and edit detail do nothing
        /// while this is null.
        /// </summary>
        List<TableAttribute> _attributeDefinitionsForInvSRDetails = null;

        /// <summary>
        /// Detail row to reselect when the detail pane is rebuilt. It is recorded from the
        /// messenger notifications that follow adding or updating a detail.
        /// </summary>
        private InvoiceSchRateDetailsWrapperViewModel _setSelectedDetail;

        /// <summary>
        /// Applicable-for row handed to each newly built applicable pane as its initial selection.
        /// </summary>
        private ApplicableForRateScheduleResponseViewModel _setSelectedApplicableDetail;
        private string _searchRateSchedule;
        private SpecialisedObservableCollection<MenuItem> _rateScheduleListContextMenu;
        private SpecialisedObservableCollection<MenuItem> _applicableForListContextMenu;
        private SpecialisedObservableCollection<MenuItem> _rateScheduleDetailContextMenu;
        /// <summary>
        /// Request id returned by the last export. It is kept in this field after the export
        /// finishes.
        /// </summary>
        private string _reportRequestId;

        private RelayCommand _addRateScheduleCommand;
        private RelayCommand _addRateScheduleDetailCommand;
        private RelayCommand _editRateScheduleDetailCommand;
        private RelayCommand _editRateScheduleCommand;
        private RelayCommand _copyRateScheduleCommand;
        private RelayCommand _deleteRateScheduleCommand;
        private RelayCommand<InvoiceRateScheduleMainWrapperViewModel> _detailsCommand;
        private RelayCommand<InvoiceRateScheduleMainWrapperViewModel> _applicableForCommand;
        private RelayCommand _addSupplierDetailsCommand;
        private RelayCommand _deleteApplicableRateScheduleCommand;
        private RelayCommand _rateScheduleSearchCommand;
        private RelayCommand _deleteRateDetailCommand;
        private RelayCommand _exportCommand;
        #endregion


        #region Bindable properties

        /// <summary>
        /// Gets or sets the active rate schedules flag
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                // Runs the flag handler after every assignment, even when the value is unchanged.
                // This is why IsActive = true in Refresh always rebuilds the filter and reloads
                // the list.
                Set(() => IsActive, ref _isActive, value);
                OnIsActiveInActiveFlagChanged();
            }
        }

        /// <summary>
        /// Gets or sets the inactive rate schedules flag
        /// </summary>
        public bool IsInActive
        {
            get
            {
                return _isInActive;
            }
            set
            {
                // Unlike IsActive, this setter only reacts when the stored value actually changes.
                if (Set(() => IsInActive, ref _isInActive, value))
                {
                    OnIsActiveInActiveFlagChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the collection of rate schedule
        /// </summary>
        public InvoiceRateScheduleCollectionViewModel RateScheduleList
        {
            get
            {
                return _rateScheduleList;
            }
            set
            {
                Set(() => RateScheduleList, ref _rateScheduleList, value);
            }
        }

        /// <summary>
        /// Gets or sets the applicable details for a selected rate
        /// </summary>
        public RateScheduleApplicableDetailViewModel RateScheduleApplicableDetail
        {
            get
            {
                return _rateScheduleApplicableDetail;
            }
            set
            {
                Set(() => RateScheduleApplicableDetail, ref _rateScheduleApplicableDetail, value);
            }
        }

        /// <summary>
        /// Gets or sets the rate schedule details.
        /// </summary>
        public RateScheduleDetailViewModel RateScheduleDetailEntity
        {
            get
            {
                return _rateScheduleDetailEntity;
            }

            set
            {
                Set(() => RateScheduleDetailEntity, ref _rateScheduleDetailEntity, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the details view is visible
        /// </summary>
        public bool IsDetailsVisible
        {
            get
            {
                return _isDetailsVisible;
            }
            set
            {
                // Rebuilds the lower pane only when visibility really flips. Switching from
                // details to applicable-for therefore creates the other pane for the current
                // selection.
                if (Set(ref _isDetailsVisible, value, "IsDetailsVisible"))
                {
                    OnItemSelectionChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the applicable for view is visible.
        /// </summary>
        public bool IsApplicableFor
        {
            get
            {
                return _isApplicableFor;
            }

            set
            {
                Set(() => IsApplicableFor, ref _isApplicableFor, value);
            }
        }

        public string SearchRateSchedule
        {
            get { return _searchRateSchedule; }
            set { Set(() => SearchRateSchedule, ref _searchRateSchedule, value); }
        }

        /// <summary>
        /// Gets or sets the rate schedule list context menu
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> RateScheduleListContextMenu
        {
            get
            {
                return _rateScheduleListContextMenu;
            }
            set
            {
                Set(() => RateScheduleListContextMenu, ref _rateScheduleListContextMenu, value);
            }
        }

        /// <summary>
        /// Gets or sets the applicable for list context menu
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> ApplicableForListContextMenu
        {
            get
            {
                return _applicableForListContextMenu;
            }
            set
            {
                Set(() => ApplicableForListContextMenu, ref _applicableForListContextMenu, value);
            }
        }

        /// <summary>
        /// Gets or sets the rate schedule detail context menu
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> RateScheduleDetailContextMenu
        {
            get
            {
                return _rateScheduleDetailContextMenu;
            }
            set
            {
                Set(() => RateScheduleDetailContextMenu, ref _rateScheduleDetailContextMenu, value);
            }
        }


        #region add rate schedule

        /// <summary>
        /// Each command is created lazily on first access through its property. RaiseCommandChanges
        /// skips any command that is still null, because nothing is bound to it yet.
        /// </summary>
        public RelayCommand AddRateScheduleCommand => _addRateScheduleCommand ?? (_addRateScheduleCommand = new RelayCommand(GetAddRateScheduler, CanAddRateSchedule));

        #endregion add rate schedule

        #region add rate schedule detail

        /// <summary>
        /// Adding a detail needs an active company and a selected schedule. The supplier command
        /// further down reuses the same predicate.
        /// </summary>
        public RelayCommand AddRateScheduleDetailCommand => _addRateScheduleDetailCommand ?? (_addRateScheduleDetailCommand = new RelayCommand(AddRateScheduleDetail, CanAddRateScheduleDetail));

        #endregion add rate schedule detail

        #region edit rate schedule detail

        /// <summary>
        /// Editing a detail needs the module security key permission as well as a selected detail
        /// row.
        /// </summary>
        public RelayCommand EditRateScheduleDetailCommand => _editRateScheduleDetailCommand ?? (_editRateScheduleDetailCommand = new RelayCommand(EditRateScheduleDetail, CanEditRateScheduleDetail));

        #endregion edit rate schedule detail

        #region edit rate schedule

        public RelayCommand EditRateScheduleCommand => _editRateScheduleCommand ?? (_editRateScheduleCommand = new RelayCommand(EditRateSchedule, CanEditRateSchedule));

        #endregion edit rate schedule

        #region copy rate schedule

        public RelayCommand CopyRateScheduleCommand => _copyRateScheduleCommand ?? (_copyRateScheduleCommand = new RelayCommand(GetCopyRateScheduler, CanCopyRateSchedule));

        #endregion copy rate schedule

        #region delete rate schedule

        public RelayCommand DeleteRateScheduleCommand => _deleteRateScheduleCommand ?? (_deleteRateScheduleCommand = new RelayCommand(GetDeleteRateScheduler, CanDeleteRateSchedule));

        #endregion delete rate schedule

        #region detail

        /// <summary>
        /// Detail command
        /// </summary>
        public RelayCommand<InvoiceRateScheduleMainWrapperViewModel> DetailsCommand => _detailsCommand ?? (_detailsCommand = new RelayCommand<InvoiceRateScheduleMainWrapperViewModel>(GetDetails));

        #endregion detail

        #region details

        /// <summary>
        /// Applicable for command
        /// </summary>
        public RelayCommand<InvoiceRateScheduleMainWrapperViewModel> ApplicableForCommand => _applicableForCommand ?? (_applicableForCommand = new RelayCommand<InvoiceRateScheduleMainWrapperViewModel>(GetApplicableForDetails));

        #endregion details

        #region supplier details

        /// <summary>
        /// Supplier details command
        /// </summary>

        public RelayCommand AddSupplierDetailsCommand => _addSupplierDetailsCommand ?? (_addSupplierDetailsCommand = new RelayCommand(GetSupplierDetails, CanAddRateScheduleDetail));

        #endregion supplier details

        #region delete applicable rate details

        public RelayCommand DeleteApplicableRateScheduleCommand => _deleteApplicableRateScheduleCommand ?? (_deleteApplicableRateScheduleCommand = new RelayCommand(DeleteApplicableRateDetails, CanDeleteApplicableRateDetails));

        #endregion delete applicable rate details

        #region RateScheduleSearchCommand
        /// <summary>
        /// Has no CanExecute predicate, so search is always available and RaiseCommandChanges never
        /// touches it.
        /// </summary>
        public RelayCommand RateScheduleSearchCommand => _rateScheduleSearchCommand ?? (_rateScheduleSearchCommand = new RelayCommand(GetSearchRateSchedule));

        #endregion RateScheduleSearchCommand

        #region delete rate detail

        /// <summary>
        /// Shares the edit-detail predicate. Deleting therefore needs an active company, a selected
        /// detail row and the security key permission.
        /// </summary>
        public RelayCommand DeleteRateDetailCommand => _deleteRateDetailCommand ?? (_deleteRateDetailCommand = new RelayCommand(GetDeleteRateDetails, CanEditRateScheduleDetail));

        #endregion delete rate detail

        /// <summary>
        /// Export rate schedule command.
        /// </summary>
        public RelayCommand ExportCommand { get { if (_exportCommand == null) { _exportCommand = new RelayCommand(Export, CanExport); } return _exportCommand; } }

        #endregion

        #region constructor & destructor

        /// <summary>
        /// parameterised constructor
        /// </summary>
        public RechargeAndPrecodingTabViewModel(INavigationContext context,
            List<TableAttribute> attributeDefinitionsForInvSRDetails) : base(context, "RECHARGE AND PRECODING", true)
        {
            // The context menus are built once, at construction. Building them reads the command
            // properties, which creates those commands, so later RaiseCommandChanges calls reach
            // them.
            AddRateScheduleListContextMenu();

            AddRateScheduleDetailContextMenu();


            AddApplicableForListContextMenu();

            // Setting IsActive runs the flag handler. With no attributes or list loaded yet, the
            // handler only raises command changes here.
            IsActive = true;

            IsInActive = false;

            // Kept for the lifetime of the tab. Each detail pane and detail dialog reads it, and
            // Cleanup clears it.
            _attributeDefinitionsForInvSRDetails = attributeDefinitionsForInvSRDetails;

            //register to update rate shedule list after adding/updating rate schedules
            Messenger.Default.Register<EntityChangedMessage<InvoiceRateScheduleMainWrapperViewModel>>(this, OnRateScheduleListUpdated);

            //register to update rate detail list items after adding/updating rate schedules
            Messenger.Default.Register<InvoiceSchRateDetailsWrapperViewModel>(this, "Add Update Rate Schedule Recharge and Precoding Token", OnItemSelectionChanged);
            // The same detail handler also listens under the navigation context's own ID as token.
            // Cleanup removes all three registrations using the matching tokens.
            Messenger.Default.Register<InvoiceSchRateDetailsWrapperViewModel>(this, NavigationContext.ID, OnItemSelectionChanged);
        }

        /// <summary>
        /// Design view model.
        /// </summary>
        public RechargeAndPrecodingTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "RECHARGE AND PRECODING", true)
        {
            // The parameterless constructor exists for the designer. Outside design mode it leaves
            // the list, panes and menus null apart from what the base sets.
            if (IsInDesignMode)
            {
                RateScheduleList = new InvoiceRateScheduleCollectionViewModel();
                RateScheduleList.Add(new InvoiceRateScheduleMainWrapperViewModel(new InvoiceRateScheduleMain()
                {
                    BeginDate = DateTime.Today,
                    EndDate = DateTime.Today,
                    ScheduleName = "Test schedule 1"
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null));

                // Sample attribute data, so the designer can render a detail pane without any
                // service.
                var attributes = new List<TableAttribute>()
                {
                    new TableAttribute
                    {
                        AttributeDescription = "Use rate as stated",
                        AttributeName = "UseStatedRate",
                        BitValue = 2
                    }
                };

                RateScheduleDetailEntity = new RateScheduleDetailViewModel(NavigationContext, attributes, null);
            }
        }


        #endregion

        /// <summary>
        /// async void because it overrides a void method. Callers cannot await it, so code that
        /// runs right after a Refresh call may still see the previous list while attributes are
        /// being fetched.
        /// </summary>
        public async override void Refresh(AccountingCompanyPreviewWrapperViewModel parameter)
        {
            //Refreshing schedule list
            IsActive = true;

            // Clears any search text, so the rebuilt list is not narrowed by an old search.
            SearchRateSchedule = null;

            // Must finish before the collection is built, because the collection receives the
            // filter manager and attribute list that this call prepares.
            await PrepareAttribute();

            // With no company passed, or no attribute manager built, nothing is reloaded and the
            // previous list stays in place.
            if (parameter != null && _attributeManager != null)
            {
                // Captured before RaiseCommandChanges below, so command enablement reflects the
                // newly supplied company.
                _isCoyActive = !parameter.IsInactive;
                // The last argument asks for all schedules only when both active and inactive are
                // ticked. OnItemSelectionChanged is handed in as the collection's selection
                // callback.
                RateScheduleList = new InvoiceRateScheduleCollectionViewModel(NavigationContext, parameter.AccountingCompanyId, _attributeManager, _listOfAttribute, OnItemSelectionChanged, IsActive && IsInActive);
                RateScheduleList.Refresh();
            }

            // When the company has no schedules, the pane currently in use is cleaned up so it
            // does not keep showing the previous company's rows.
            if (RateScheduleList != null && !RateScheduleList.Any())
            {
                if (IsDetailsVisible && RateScheduleDetailEntity != null)
                {
                    this.RateScheduleDetailEntity.Cleanup();
                }
                else if (this.RateScheduleApplicableDetail != null)
                {
                    this.RateScheduleApplicableDetail.Cleanup();
                }
            }
            // Re-evaluates every created command now that the company flag and list have changed.
            // Only then does the base refresh run.
            RaiseCommandChanges();
            base.Refresh(parameter);
        }

        /// <summary>
        /// On active or inactive flag value changed. It resets the attribute filter and refreshes the list.
        /// </summary>   
        private void OnIsActiveInActiveFlagChanged()
        {
            // Filter rules: active only adds IsActive and HasNoChild; inactive only, or both, adds
            // HasNoChild; neither flag adds nothing, which leaves a manager with no attributes
            // set. If the attributes are not loaded yet, the previous manager stays.
            if (_listOfAttribute != null)
            {

                _attributeManager = new AttributeManager<InvScheduleOfRateAttribute>(_listOfAttribute);

                if (IsActive && !IsInActive)
                {
                    _attributeManager.AddAttribute(InvScheduleOfRateAttribute.IsActive);
                    _attributeManager.AddAttribute(InvScheduleOfRateAttribute.HasNoChild);
                }
                else if (IsInActive && !IsActive)
                {
                    _attributeManager.AddAttribute(InvScheduleOfRateAttribute.HasNoChild);
                }
                else if (IsActive && IsInActive)
                {
                    _attributeManager.AddAttribute(InvScheduleOfRateAttribute.HasNoChild);
                }
            }

            // Pushes the flags and filter into the existing collection instead of recreating it,
            // so the collection keeps its company id and selection callback.
            if (RateScheduleList != null)
            {
                //reassign details
                this.RateScheduleList.GetAllRateSchedules = IsActive && IsInActive;
                // The collection receives the filter as an int. For example, only the HasNoChild
                // and IsActive bits are set when just active schedules are wanted.
                this.RateScheduleList.SetAttributeManager = (int)_attributeManager.CurrentAttributeValue;

                //reassign detail
                this.RateScheduleDetailEntity?.Refresh(RateScheduleList.SelectedItem);
                this.RateScheduleApplicableDetail?.Refresh(RateScheduleList.SelectedItem);

                // Both panes are refreshed with the selection held before the reload. If the
                // reloaded list turns out empty, both panes are cleaned up and cleared.
                RateScheduleList.Refresh();

                if (RateScheduleList.Count == 0)
                {
                    ResetDetails();
                }
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Handles any broadcast EntityChangedMessage for a schedule wrapper, such as after an add
        /// or copy dialog. The message content is not read: the filter is reapplied and the list
        /// reloaded.
        /// </summary>
        private void OnRateScheduleListUpdated(EntityChangedMessage<InvoiceRateScheduleMainWrapperViewModel> message)
        {
            // An added or copied schedule; the dialog has told the user.
            if (RateScheduleList != null)
            {
                OnIsActiveInActiveFlagChanged();

                RateScheduleList.Refresh();
            }
        }

        /// <summary>
        /// Fetches the attribute definitions only on first use, then always rebuilds the filter:
        /// HasNoChild always, plus IsActive when only active schedules are wanted. If the cached
        /// list is null or empty, _attributeManager keeps whatever value it had.
        /// </summary>
        private async Task PrepareAttribute()
        {
            ReleaseCurrentCancelationToken();
            // The previous token is released first, so this fetch runs under the tab's current
            // token.
            CancellationToken token = GetCurrentCancellationToken();

            if (_listOfAttribute == null)
            {
                AddIsBusy();
                try
                {
                    // A cancelled fetch is swallowed and leaves _listOfAttribute null, so the next
                    // Refresh tries again.
                    _listOfAttribute = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("invscheduleofrates", token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            if (_listOfAttribute != null && _listOfAttribute.Any())
            {
                _attributeManager = new AttributeManager<InvScheduleOfRateAttribute>(_listOfAttribute);
                _attributeManager.AddAttribute(InvScheduleOfRateAttribute.HasNoChild);
                if (IsActive && !IsInActive)
                {
                    _attributeManager.AddAttribute(InvScheduleOfRateAttribute.IsActive);
                }
            }
        }

        /// <summary>
        /// Messenger handler for added or updated detail rows. It remembers the row so the rebuilt
        /// pane can reselect it, but only when a detail pane already exists, and then rebuilds the
        /// pane.
        /// </summary>
        private void OnItemSelectionChanged(InvoiceSchRateDetailsWrapperViewModel selectedItem)
        {
            if (RateScheduleDetailEntity != null)
            {
                _setSelectedDetail = selectedItem;
            }

            OnItemSelectionChanged();
        }

        /// <summary>
        /// On selection changed of collection and we will get selected one
        /// </summary>
        private void OnItemSelectionChanged()
        {
            if (RateScheduleList != null && RateScheduleList.SelectedItem != null)
            {
                if (IsDetailsVisible)
                {
                    this.RateScheduleDetailEntity = new RateScheduleDetailViewModel(NavigationContext, _attributeDefinitionsForInvSRDetails, RaiseCommandChanges);
                    // The selection must be set before Refresh, so the pane can restore the
                    // remembered row once its data loads.
                    this.RateScheduleDetailEntity.SetSelectedItem = _setSelectedDetail;
                    this.RateScheduleDetailEntity.Refresh(RateScheduleList.SelectedItem);
                }
                else
                {
                    this.RateScheduleApplicableDetail = new RateScheduleApplicableDetailViewModel(NavigationContext, RaiseCommandChanges, true);
                    this.RateScheduleApplicableDetail.setSelectedApplicableItem = _setSelectedApplicableDetail;
                    this.RateScheduleApplicableDetail.Refresh(RateScheduleList.SelectedItem);
                }
            }
        }

        /// <summary>
        /// Adding a schedule only needs an active company; no selection is required.
        /// </summary>
        private bool CanAddRateSchedule()
        {
            return _isCoyActive;
        }

        /// <summary>
        /// It will open add dialog box so that user can enter the details 
        /// </summary>
        private void GetAddRateScheduler()
        {
            var _attributeManager = new AttributeManager<InvScheduleOfRateAttribute>(_listOfAttribute);
            _attributeManager.AddAttribute(InvScheduleOfRateAttribute.IsActive);
            _attributeManager.AddAttribute(InvScheduleOfRateAttribute.HasNoChild);

            this.VMService.ModuleNavigationService.SalesInvoicing.AddRateScheduleDialogView(
                this.NavigationContext,
                new InvoiceRateScheduleMainViewModel(new InvoiceRateScheduleMain()
                {
                    CoyId = Parameter.AccountingCompanyId,
                    BeginDate = DateTime.Today,
                    EndDate = DateTime.Today.AddDays(365),
                    Attribute = (int)_attributeManager.CurrentAttributeValue,
                }, NavigationContext),
                _attributeManager,
                _listOfAttribute);
        }

        /// <summary>
        /// It will add rate schedule detail
        /// </summary>
        private void AddRateScheduleDetail()
        {
            // Opens the detail dialog in add mode (true) with an empty detail tied to the selected
            // schedule's IsrId, together with the company's chart header, base currency and id.
            if (RateScheduleList.SelectedItem != null)
            {
                if (this.Parameter != null && _attributeDefinitionsForInvSRDetails != null)
                {
                    this.VMService.ModuleNavigationService.SalesInvoicing.AddRateScheduleDetailDialogView(this.NavigationContext, this.Parameter.ChartHeaderId, new InvoiceScheduleRateDetailsMain(),
                        this.Parameter.BaseCurrency, true, RateScheduleList.SelectedItem.IsrId, _attributeDefinitionsForInvSRDetails, this.Parameter.AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Apart from the active company and a selected detail row, this requires the module
        /// security key permission. The same key decides whether the context menus get any items at
        /// all.
        /// </summary>
        private bool CanEditRateScheduleDetail()
        {
            return _isCoyActive && RateScheduleDetailEntity != null && RateScheduleDetailEntity.SelectedRateScheduleDetail != null && this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "7B4E6C2C-E621-4CE6-A52F-0800757A8C8D").Permission;
        }

        private bool CanAddRateScheduleDetail()
        {
            // Needs an active company and a selected schedule. It is also used by the supplier
            // details command.
            return _isCoyActive && RateScheduleList != null && RateScheduleList.SelectedItem != null;
        }

        /// <summary>
        /// Edit mode (false) passes the selected row's entity and no schedule id. The predicate
        /// ensures a detail row is selected when the command runs.
        /// </summary>
        private void EditRateScheduleDetail()
        {
            if (this.Parameter != null && _attributeDefinitionsForInvSRDetails != null)
            {
                this.VMService.ModuleNavigationService.SalesInvoicing.AddRateScheduleDetailDialogView(this.NavigationContext, this.Parameter.ChartHeaderId, this.RateScheduleDetailEntity.SelectedRateScheduleDetail.Entity, this.Parameter.BaseCurrency, false, null,
                    _attributeDefinitionsForInvSRDetails, this.Parameter.AccountingCompanyId);
            }
        }

        /// <summary>
        /// Copies the selected schedule's id, company, name, dates and attribute into a new entity,
        /// so the dialog edits a separate object rather than the list row. The current list filter
        /// manager goes along with it.
        /// </summary>
        private void EditRateSchedule()
        {
            if (this.RateScheduleList != null && this.RateScheduleList.SelectedItem != null)
            {
                var rateSchedule = new InvoiceRateScheduleMainWrapperViewModel(new InvoiceRateScheduleMain(), this.NavigationContext, _listOfAttribute);
                rateSchedule.Entity.IsrId = this.RateScheduleList.SelectedItem.IsrId;
                rateSchedule.Entity.CoyId = this.RateScheduleList.SelectedItem.CoyId;

                rateSchedule.Entity.ScheduleName = this.RateScheduleList.SelectedItem.ScheduleName;
                rateSchedule.Entity.BeginDate = this.RateScheduleList.SelectedItem.BeginDate;
                rateSchedule.Entity.EndDate = this.RateScheduleList.SelectedItem.EndDate;
                rateSchedule.Entity.Attribute = this.RateScheduleList.SelectedItem.Attribute;
                this.VMService.ModuleNavigationService.SalesInvoicing.AddRateScheduleDialogView(this.NavigationContext, rateSchedule, _attributeManager,
                    _listOfAttribute);
            }
        }

        /// <summary>
        /// Copying needs an active company and a selected schedule.
        /// </summary>
        private bool CanCopyRateSchedule()
        {
            return _isCoyActive && RateScheduleList != null && RateScheduleList.SelectedItem != null;
        }

        /// <summary>
        /// The copy dialog receives the selected wrapper itself together with the cached attribute
        /// definitions.
        /// </summary>
        private void GetCopyRateScheduler()
        {
            if (this.RateScheduleList != null && this.RateScheduleList.SelectedItem != null)
            {
                this.VMService.ModuleNavigationService.SalesInvoicing.CopyRateScheduleDialogView(this.NavigationContext, this.RateScheduleList.SelectedItem,
                 this._listOfAttribute);
            }
        }


        /// <summary>
        /// OnSearch method 
        /// </summary>
        private void GetSearchRateSchedule()
        {
            // Non-empty text filters the items already loaded, in place, by case-insensitive
            // substring. Because it filters the current contents, searches narrow cumulatively:
            // with Alpha and Beta loaded, "al" leaves Alpha, and a following "be" leaves nothing.
            // Empty text reloads the full list from the service instead.
            if (!string.IsNullOrEmpty(SearchRateSchedule))
            {
                if (RateScheduleList != null && RateScheduleList.Any())
                {
                    // The matches are materialised with ToList before Clear, because Clear would
                    // otherwise empty the source of the query.
                    var filteredRateSchedule = RateScheduleList.Where(x => x.ScheduleName.ToLower().Contains(SearchRateSchedule.ToLower())).ToList();

                    RateScheduleList.Clear();

                    RateScheduleList.AddRange(filteredRateSchedule);

                    if (RateScheduleList.Any())
                    {
                        // Selects the first match, so a search that finds anything always leaves a
                        // schedule selected.
                        RateScheduleList.SelectedItem = RateScheduleList.FirstOrDefault();
                    }
                    else
                    {
                        // No match: both panes are cleared and the commands re-evaluated, so
                        // nothing still refers to a filtered-out schedule.
                        ResetDetails();
                        RaiseCommandChanges();
                    }
                }
            }
            else
            {
                if (this.Parameter != null)
                {
                    // Rebuilding with the current filter and flags undoes any earlier search
                    // narrowing, then selects the first schedule.
                    RateScheduleList = new InvoiceRateScheduleCollectionViewModel(NavigationContext, this.Parameter.AccountingCompanyId, _attributeManager, _listOfAttribute, OnItemSelectionChanged, IsActive && IsInActive);
                    RateScheduleList.Refresh();
                    RateScheduleList.SelectedItem = RateScheduleList.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Details and ApplicableFor clean up
        /// </summary>
        private void ResetDetails()
        {
            // Cleans up and nulls both panes, so nothing stale remains. The detail-dependent
            // commands turn disabled once RaiseCommandChanges runs.
            if (this.RateScheduleDetailEntity != null)
            {
                this.RateScheduleDetailEntity.Cleanup();
                this.RateScheduleDetailEntity = null;
            }

            if (this.RateScheduleApplicableDetail != null)
            {
                this.RateScheduleApplicableDetail.Cleanup();
                this.RateScheduleApplicableDetail = null;
            }
        }

        /// <summary>
        /// Gets the delete confirmation on delete menu item
        /// </summary>
        private void GetDeleteRateScheduler()
        {
            if (RateScheduleList != null && RateScheduleList.SelectedItem != null)
            {
                // The IsrId is captured before the dialog is shown. The confirmation callback runs
                // later, when the user closes the dialog.
                var isrId = RateScheduleList.SelectedItem.IsrId;
                DialogParameters parameters = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Are you sure want to delete the selected rate schedule?",
                    Closed = async (userSelection) =>
                    {
                        //If user wants to delete
                        if (userSelection.HasValue && userSelection.Value)
                        {
                            //Delete
                            AddIsBusy();
                            ReleaseCurrentCancelationToken();
                            // The delete call gets a fresh token. A cancelled call is swallowed
                            // and then reported as not deleted.
                            CancellationToken token = CreateCurrentCancelationToken();

                            var isDeleted = false;

                            try
                            {
                                isDeleted = await VMService.DataService.AccountsServiceCoreAPI.DeleteRateSchedule(RateScheduleList.SelectedItem.Entity.IsrId, token);
                            }
                            catch (OperationCanceledException)
                            {
                            }

                            RemoveIsBusy();

                            if (isDeleted)
                            {
                                //Refresh list
                                var vm = isrId != null ? new InvoiceRateScheduleMainViewModel(new InvoiceRateScheduleMain()
                                {
                                    IsrId = isrId
                                }, NavigationContext) : new InvoiceRateScheduleMainViewModel(new InvoiceRateScheduleMain(), NavigationContext);

                                // The list and both panes are refreshed with a placeholder
                                // schedule that carries only the deleted id, or an empty entity
                                // when that id was null.
                                if (RateScheduleList != null)
                                {
                                    RateScheduleList.Refresh(vm);
                                }

                                if (this.RateScheduleDetailEntity != null)
                                {
                                    this.RateScheduleDetailEntity.Refresh(vm);
                                }

                                if (this.RateScheduleApplicableDetail != null)
                                {
                                    this.RateScheduleApplicableDetail.Refresh(vm);
                                }

                                this.VMService.DialogService.AlertOnUI(MessageType.Info, "Rate schedule deleted successfully.");
                            }
                            else
                                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Rate schedule not deleted successfully.");

                        }
                    }
                };

                this.VMService.DialogService.Confirm(parameters);
            }
        }

        /// <summary>
        /// Gets the delete confirmation on delete menu item
        /// </summary>
        private void GetDeleteRateDetails()
        {
            if (RateScheduleDetailEntity.SelectedRateScheduleDetail != null && RateScheduleDetailEntity.SelectedRateScheduleDetail.Entity != null)
            {
                // A detail row is identified by schedule id, receivable account id and rank. The
                // entity is captured before the dialog opens, so the request uses the row that was
                // selected when the command ran.
                var selectedItem = RateScheduleDetailEntity.SelectedRateScheduleDetail.Entity;
                DialogParameters parameters = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Are you sure you want to delete the selected rate detail?",
                    Closed = async (userSelection) =>
                    {
                        //If user wants to delete
                        if (userSelection.HasValue && userSelection.Value)
                        {
                            //Delete
                            AddIsBusy();
                            ReleaseCurrentCancelationToken();
                            CancellationToken token = CreateCurrentCancelationToken();

                            var isDeleted = false;

                            try
                            {
                                isDeleted = await VMService.DataService.AccountsServiceCoreAPI.DeleteInvScheduleRateDetail(new DeleteInvScheduleRateDetailRequest { IsrId = selectedItem.IsrId, ArAccId = selectedItem.ArAccId, IndRank = selectedItem.IndRank }, token);
                            }
                            catch (OperationCanceledException)
                            {
                            }

                            RemoveIsBusy();

                            // After a successful delete, the detail pane reloads for the schedule
                            // still selected in the list.
                            if (isDeleted)
                            {
                                //Refresh list
                                RateScheduleDetailEntity.Refresh(new InvoiceRateScheduleMainViewModel(new InvoiceRateScheduleMain()
                                {
                                    IsrId = RateScheduleList.SelectedItem.IsrId
                                }, NavigationContext));
                                this.VMService.DialogService.AlertOnUI(MessageType.Info, "Rate schedule detail deleted successfully.");
                            }
                            else
                                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Rate schedule detail deleted unsuccessfully.");

                        }
                    }
                };

                this.VMService.DialogService.Confirm(parameters);
            }
        }

        /// <summary>
        /// Gets the detail view for selected item.
        /// </summary>
        /// <param name="selectedItem">Selected item.</param>
        /// 
        private void GetDetails(InvoiceRateScheduleMainWrapperViewModel selectedItem)
        {
            // Setting IsDetailsVisible first rebuilds the pane when it was hidden. The explicit
            // reload below only runs when the existing pane holds rows from another schedule,
            // judged by its first row's IsrId. A pane with no rows is not reloaded by this check.
            IsDetailsVisible = true;
            IsApplicableFor = false;

            RateScheduleList.SelectedItem = selectedItem;

            if (RateScheduleList != null && RateScheduleList.SelectedItem != null && RateScheduleDetailEntity != null && RateScheduleDetailEntity.RateScheduleDetailCollection != null && RateScheduleDetailEntity.RateScheduleDetailCollection.Any() && RateScheduleList.SelectedItem.IsrId != RateScheduleDetailEntity.RateScheduleDetailCollection.First().IsrId)
            {
                RateScheduleDetailEntity.Refresh(RateScheduleList.SelectedItem);
            }
        }

        /// <summary>
        /// Gets the applicable for view for selected item.
        /// </summary>
        /// <param name="selectedItem">Selected item.</param>
        /// 
        private void GetApplicableForDetails(InvoiceRateScheduleMainWrapperViewModel selectedItem)
        {
            // Mirror of GetDetails for the applicable-for view. It flips visibility off for
            // details, which rebuilds the applicable pane, and reloads it only when its first row
            // belongs to a different schedule.
            this.IsApplicableFor = true;
            IsDetailsVisible = false;

            RateScheduleList.SelectedItem = selectedItem;

            if (RateScheduleList != null && RateScheduleList.SelectedItem != null && RateScheduleApplicableDetail != null && RateScheduleApplicableDetail.RateApplicableDetialsCollection != null && RateScheduleApplicableDetail.RateApplicableDetialsCollection.Any() && RateScheduleList.SelectedItem.IsrId != RateScheduleApplicableDetail.RateApplicableDetialsCollection.First().IsrId)
            {
                RateScheduleApplicableDetail.Refresh(RateScheduleList.SelectedItem);
            }
        }


        /// <summary>
        /// Needs an active company and a selected row in the applicable pane.
        /// </summary>
        private bool CanDeleteApplicableRateDetails()
        {
            return _isCoyActive && RateScheduleApplicableDetail != null && RateScheduleApplicableDetail.SelectedRateScheduleDetailItem != null;
        }

        /// <summary>
        /// Opens the supplier details dialog for the selected rate schedule.
        /// </summary>
        private void GetSupplierDetails()
        {
            // Relies on the command predicate to guarantee a selected schedule. Parameter supplies
            // the company display name and id, and the dialog opens in its add mode (true).
            this.VMService.ModuleNavigationService.SalesInvoicing.AddSupplierDetailsDialogView(this.NavigationContext,
                true, this.Parameter.CoyAndCoyNameDisplay, this.Parameter.AccountingCompanyId, RateScheduleList.SelectedItem.Entity.IsrId);
        }

        /// <summary>
        /// Raise Command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Re-evaluates CanExecute for each command that has been created. The details,
            // applicable-for and search commands have no predicate, so they are not listed.
            if (this._addRateScheduleCommand != null)
            {
                this._addRateScheduleCommand.RaiseCanExecuteChanged();
            }

            if (this._editRateScheduleDetailCommand != null)
            {
                this._editRateScheduleDetailCommand.RaiseCanExecuteChanged();
            }

            if (this._addRateScheduleDetailCommand != null)
            {
                this._addRateScheduleDetailCommand.RaiseCanExecuteChanged();
            }

            if (this._deleteRateScheduleCommand != null)
            {
                _deleteRateScheduleCommand.RaiseCanExecuteChanged();
            }

            if (this._deleteRateDetailCommand != null)
            {
                _deleteRateDetailCommand.RaiseCanExecuteChanged();
            }

            if (this._deleteApplicableRateScheduleCommand != null)
            {
                _deleteApplicableRateScheduleCommand.RaiseCanExecuteChanged();
            }

            if (this._addSupplierDetailsCommand != null)
            {
                _addSupplierDetailsCommand.RaiseCanExecuteChanged();
            }

            if (this._copyRateScheduleCommand != null)
            {
                _copyRateScheduleCommand.RaiseCanExecuteChanged();
            }

            if (this._editRateScheduleCommand != null)
            {
                _editRateScheduleCommand.RaiseCanExecuteChanged();
            }

            if (this._exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Delete indirect invoice relation
        /// </summary>
        private void DeleteApplicableRateDetails()
        {
            if (RateScheduleApplicableDetail != null && RateScheduleApplicableDetail.SelectedRateScheduleDetailItem != null)
            {
                // A grouped row deletes each child's configuration id instead of its own, while a
                // row without children deletes just itself. A row with two children sends two ids
                // in one request. The list is built before the dialog opens.
                var listOfInvConfigId = new List<string>();

                if (RateScheduleApplicableDetail.SelectedRateScheduleDetailItem.ChildList != null && RateScheduleApplicableDetail.SelectedRateScheduleDetailItem.ChildList.Any())
                {
                    listOfInvConfigId.AddRange(RateScheduleApplicableDetail.SelectedRateScheduleDetailItem.ChildList.Select(x => x.InvConfigId).ToList());
                }
                else
                {
                    listOfInvConfigId.Add(RateScheduleApplicableDetail.SelectedRateScheduleDetailItem.InvConfigId);
                }
                
                DialogParameters parameters = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Are you sure you want to delete the selected applicable company?",
                    Closed = async (userSelection) =>
                    {
                        //If user wants to delete
                        if (userSelection.HasValue && userSelection.Value)
                        {
                            //Delete
                            AddIsBusy();
                            ReleaseCurrentCancelationToken();
                            CancellationToken token = CreateCurrentCancelationToken();

                            var isDeleted = false;

                            try
                            {
                                // One request deletes every collected relation. A cancelled call
                                // is swallowed and shown as the error alert.
                                isDeleted = await VMService.DataService.AccountsServiceCoreAPI.DeleteIndirectInvoiceRelations(new DeleteIndirectInvoiceRelationRequest
                                {
                                    ListOfInvConfigId = listOfInvConfigId
                                }, token);
                            }
                            catch (OperationCanceledException)
                            {
                            }

                            RemoveIsBusy();

                            if (isDeleted)
                            {
                                //Refresh list.
                                await RefreshApplicableDetails();
                                this.VMService.DialogService.AlertOnUI(MessageType.Info, "Applicable company deleted successfully.");
                            }
                            else
                                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Applicable company not deleted successfully.");

                        }
                    }
                };

                this.VMService.DialogService.Confirm(parameters);
            }
        }

        /// <summary>
        /// Contains no await, so it runs synchronously and the caller's await completes at once. It
        /// reloads the applicable pane for the schedule still selected in the list.
        /// </summary>
        private async Task RefreshApplicableDetails()
        {
            this.RateScheduleApplicableDetail.Refresh(new InvoiceRateScheduleMainViewModel(new InvoiceRateScheduleMain()
            {
                IsrId = RateScheduleList.SelectedItem.IsrId
            }, NavigationContext));
        }

        /// <summary>
        /// Without the security key permission this menu stays empty, so the user gets no edit,
        /// copy or delete entries. The menu items reuse the tab's commands and their predicates.
        /// </summary>
        private void AddRateScheduleListContextMenu()
        {
            this.RateScheduleListContextMenu = new SpecialisedObservableCollection<MenuItem>();
            if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "7B4E6C2C-E621-4CE6-A52F-0800757A8C8D").Permission)
            {
                this.RateScheduleListContextMenu.Add(new MenuItem("Edit", null, "EditGeometry", this.EditRateScheduleCommand));
                this.RateScheduleListContextMenu.Add(new MenuItem("Copy", null, "CopyGeometry", this.CopyRateScheduleCommand));
                this.RateScheduleListContextMenu.Add(new MenuItem("Delete", null, "DeleteGeometry", this.DeleteRateScheduleCommand));
            }
        }

        /// <summary>
        /// Same permission rule as the schedule menu; here it governs the edit and delete entries
        /// for detail rows.
        /// </summary>
        private void AddRateScheduleDetailContextMenu()
        {
            this.RateScheduleDetailContextMenu = new SpecialisedObservableCollection<MenuItem>();
            if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "7B4E6C2C-E621-4CE6-A52F-0800757A8C8D").Permission)
            {
                this.RateScheduleDetailContextMenu.Add(new MenuItem("Edit", null, "EditGeometry", this.EditRateScheduleDetailCommand));
                this.RateScheduleDetailContextMenu.Add(new MenuItem("Delete", null, "DeleteGeometry", this.DeleteRateDetailCommand));
            }
        }

        /// <summary>
        /// Same permission rule; it governs the single delete entry of the applicable-for list.
        /// </summary>
        private void AddApplicableForListContextMenu()
        {
            this.ApplicableForListContextMenu = new SpecialisedObservableCollection<MenuItem>();
            if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "7B4E6C2C-E621-4CE6-A52F-0800757A8C8D").Permission)
            {
                this.ApplicableForListContextMenu.Add(new MenuItem("Delete", null, "DeleteGeometry", this.DeleteApplicableRateScheduleCommand));
            }
        }

        /// <summary>
        /// Editing needs an active company and a selected schedule.
        /// </summary>
        private bool CanEditRateSchedule()
        {
            return _isCoyActive && RateScheduleList != null && RateScheduleList.SelectedItem != null;
        }

        /// <summary>
        /// Deleting needs an active company and a selected schedule.
        /// </summary>
        private bool CanDeleteRateSchedule()
        {
            return _isCoyActive && RateScheduleList != null && RateScheduleList.SelectedItem != null;
        }

        /// <summary>
        /// Checks whether a rate schedule is selected.
        /// </summary>
        /// <returns>returns true if a rate schedule is selected else false.</returns>
        private bool CanExport()
        {
            // Unlike the other predicates, this one ignores the company's active state, so
            // schedules of an inactive company can still be exported.
            return _rateScheduleList != null && _rateScheduleList.SelectedItem != null;
        }

        /// <summary>
        /// Export the selected rate schedule. Method calls async export method.
        /// </summary>
        private async void Export()
        {
            // async void bridge, because RelayCommand takes a plain Action while the work lives in
            // a Task-returning method.
            await ExportAsync();
        }

        /// <summary>
        /// Export the selected rate schedule.
        /// </summary>
        private async Task ExportAsync()
        {
            // Both service calls share one token. A cancelled first call leaves reportRequest null
            // and ends with the "No details found." alert.
            ReportLight reportRequest = null;

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            //Get the report light (report configration service) object by filename
            try
            {
                // The report definition is looked up by the key that the RateSchedule report enum
                // value yields.
                reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.RateSchedule.GetKeyValue(), token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            //Check if report request is not null then print report
            if (reportRequest != null)
            {

                //Changing report format to excel
                reportRequest.ReportFormat = DataServices.Shared.Enumerations.Common.ReportExportTypes.Excel;

                //Set the selected rate schedule id on the report parameter
                foreach (var reportParameter in reportRequest.ReportParameters)
                {
                    // Only parameters whose name contains the schedule-id marker receive the
                    // selected IsrId, wrapped in a one-element list. All other parameters are left
                    // as the definition sets them.
                    if (reportParameter.ParameterName.Contains("@sIsrId"))
                    {
                        reportParameter.ValueToSet = new List<object>() { RateScheduleList.SelectedItem.IsrId };
                    }
                }

                AddIsBusy();
                try
                {
                    // An empty, whitespace-only or cancelled result leaves no usable id and leads
                    // to the error alert below.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    //Send alert that file printing has been queued
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Report print request has been queued for processing.");

                    //Initiate download messenger to wait for request to process
                    SendRequestMessenger(_reportRequestId);
                }
                else
                {
                    //Send alert that request could not be placed  
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
            }
        }
        /// <summary>
        /// Sends request for messenger to open it on UI after completion
        /// </summary>
        void SendRequestMessenger(string reportRequestId)
        {
            // The download request asks for the file to be opened and a success message shown once
            // processing completes. The message carries this tab's navigation context ID alongside
            // the request.
            CustomQueueRequest customQueueRequest = new CustomQueueRequest();

            customQueueRequest.RequestId = reportRequestId;
            customQueueRequest.OpenDownloadedFile = true;
            customQueueRequest.ShowFileDownloadedMessage = true;
            customQueueRequest.SuccessMessage = "Report exported successfully.";

            //Initiate download messenger to wait for request to process
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(customQueueRequest, ChangeTypes.Custom, NavigationContext.ID));
        }

        #region cleanup

        /// <summary>
        /// Performs cleanup operations before object is destroyed.
        /// </summary>
        public override void Cleanup()
        {

            // Child view models and menus are cleaned up before their references are dropped. This
            // stops them from holding on to services or handlers after the tab goes away.
            if (this._rateScheduleList != null)
            {
                this._rateScheduleList.Cleanup();
                this._rateScheduleList = null;
            }

            if (this._rateScheduleApplicableDetail != null)
            {
                this._rateScheduleApplicableDetail.Cleanup();
                this._rateScheduleApplicableDetail = null;
            }

            if (this._rateScheduleDetailEntity != null)
            {
                this._rateScheduleDetailEntity.Cleanup();
                this._rateScheduleDetailEntity = null;
            }

            if (this._setSelectedApplicableDetail != null)
            {
                this._setSelectedApplicableDetail.Cleanup();
                this._setSelectedApplicableDetail = null;
            }

            if (this._rateScheduleListContextMenu != null)
            {
                this._rateScheduleListContextMenu.Cleanup();
                this._rateScheduleListContextMenu = null;
            }

            if (this._copyRateScheduleCommand != null)
            {
                this._copyRateScheduleCommand = null;
            }

            if (this._setSelectedDetail != null)
            {
                this._setSelectedDetail = null;
            }

            if (this._rateScheduleDetailContextMenu != null)
            {
                this._rateScheduleDetailContextMenu.Cleanup();
                this._rateScheduleDetailContextMenu = null;
            }

            // The attribute data and filter are dropped, so a later Refresh on this instance would
            // fetch attributes again.
            _attributeManager = null;
            _attributeDefinitionsForInvSRDetails = null;

            this._editRateScheduleCommand = null;
            this._addRateScheduleCommand = null;
            this._addRateScheduleDetailCommand = null;
            this._editRateScheduleDetailCommand = null;
            this._detailsCommand = null;
            this._addSupplierDetailsCommand = null;
            this._applicableForCommand = null;
            this._deleteRateScheduleCommand = null;
            this._copyRateScheduleCommand = null;
            this._deleteApplicableRateScheduleCommand = null;
            this._rateScheduleSearchCommand = null;
            this._deleteRateDetailCommand = null;
            _listOfAttribute = null;

            _exportCommand = null;

            // Unregistered with the same tokens used in the constructor, so this instance stops
            // receiving schedule and detail notifications.
            Messenger.Default.Unregister<InvoiceSchRateDetailsWrapperViewModel>(this, "Add Update Rate Schedule Recharge and Precoding Token", OnItemSelectionChanged);
            Messenger.Default.Unregister<EntityChangedMessage<InvoiceRateScheduleMainWrapperViewModel>>(this, OnRateScheduleListUpdated);
            Messenger.Default.Unregister<InvoiceSchRateDetailsWrapperViewModel>(this, NavigationContext.ID, OnItemSelectionChanged);

            // The base cleanup runs last, after all state owned here has been released.
            base.Cleanup();
        }
        #endregion cleanup
    }
}
