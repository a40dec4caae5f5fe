/*
 * Runs the invoice issuing tab for one accounting company. It lists that company's rate schedules
 * and shows the selected schedule's standard rates, HOB rates or applicable-for companies. Refresh
 * loads two attribute tables concurrently, then builds the schedule list with an attribute manager
 * made from the first table; the Active/InActive checkboxes rebuild that manager and reload the
 * list. Changes of selection go through OnItemSelectionChanged, which rebuilds the detail view
 * model for the visible rate type. Add, edit, copy and delete actions open navigation dialogs, or
 * ask for confirmation and then call the accounts service, and afterwards refresh the affected
 * list. Dialog results arrive through messenger registrations made in the constructor and removed
 * in Cleanup, and RaiseCommandChanges re-checks command availability after each change of state.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.FormsEditors;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules
{
    /// <summary> View model for the invoice issuing tab of the rate schedules </summary>
    public partial class InvoiceIssuingTabViewModel : TabItemViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        #region Properties
        /// <summary>
        /// Set in Refresh from the company's IsInactive flag (inverted). Every CanExecute predicate
        /// except CanExport requires it, so an inactive company gets a read-only tab.
        /// </summary>
        private bool _isCoyActive;
        /// <summary>
        /// Backing fields for the two filter checkboxes. Together they decide which attributes the
        /// list filter uses and whether all schedules are requested (see
        /// OnIsActiveInActiveFlagChanged).
        /// </summary>
        private bool _isActive;
        private bool _isInActive;
        private RateScheduleApplicableDetailViewModel _rateApplicableDetails;
        private InvoiceRateScheduleCollectionViewModel _rateScheduleList;
        private bool _isApplicableFor;
        /// <summary>
        /// Handed to each new applicable-details view model as the item it should select.
        /// </summary>
        private ApplicableForRateScheduleResponseViewModel _setSelectedApplicableDetail;
        private string _searchRateSchedule;
        private SpecialisedObservableCollection<MenuItem> _rateScheduleListContextMenu;
        private SpecialisedObservableCollection<MenuItem> _applicableForListInvContextMenu;
        private SpecialisedObservableCollection<MenuItem> _rateScheduleDetailContextMenu;
        /// <summary>
        /// Set to true in Refresh when either the key read into Schedulerates or the key read into
        /// IsHOB grants permission.
        /// </summary>
        private bool _showActions;
        private bool _isHOB;
        private bool _standardRateVisible;
        private RateScheduleDetailViewModel _standardRateDetails;
        private RateScheduleDetailViewModel _hobRateDetails;
        /// <summary>
        /// Lazy-load flags for the two detail view models. ShowStandardRate and ShowHOBRate build a
        /// view model only while their flag is false, and OnItemSelectionChanged clears both flags
        /// so the next show builds a new one for the newly selected schedule.
        /// </summary>
        private bool _isHOBLoaded;
        private bool _isStandardLoaded;
        private string _descriptionList;
        /// <summary>
        /// Recomputed whenever StandardRateVisible is assigned, and read by
        /// AddRateScheduleDetailContextMenu to decide whether to add the Copy entry.
        /// </summary>
        private bool _isCopyVisible;
        /// <summary>
        /// Each command is created on first read of its property. Until then the field stays null,
        /// which is why RaiseCommandChanges checks every field before raising.
        /// </summary>
        private RelayCommand _addRateScheduleCommand;
        private RelayCommand _editRateScheduleCommand;
        private RelayCommand _copyRateScheduleCommand;
        private RelayCommand _addRateDetailScheduleCommand;
        private RelayCommand _editRateScheduleDetailCommand;
        private RelayCommand _copyRateScheduleDetailCommand;
        private RelayCommand<InvoiceRateScheduleMainWrapperViewModel> _detailsCommand;
        private RelayCommand<InvoiceRateScheduleMainWrapperViewModel> _applicableForCommand;
        private RelayCommand _addCustomerDetailsCommand;
        private RelayCommand _deleteRateScheduleCommand;
        private RelayCommand _deleteApplicableRateScheduleCommand;
        private RelayCommand _rateScheduleSearchCommand;
        private RelayCommand _deleteRateDetailCommand;
        private RelayCommand _exportCommand;
        private RelayCommand _showStandardRateCommand;
        private RelayCommand _showHOBRateCommand;
        private RelayCommand<InvoiceSchRateDetailsWrapperViewModel> _getLineDescCommand;
        /// <summary>
        /// Definitions from the "INVSRDetailDesc" attribute table, loaded on every Refresh.
        /// GetSalesInvoiceHeaderAttribute uses them to turn a rate line's description mask into
        /// readable text.
        /// </summary>
        private List<TableAttribute> _salesInvoiceHeaderAttribute = null;
        /// <summary>
        /// Definitions from the "invscheduleofrates" attribute table. PrepareAttribute fetches them
        /// only while this field is null, so they stay cached across refreshes until Cleanup clears
        /// them.
        /// </summary>
        private List<TableAttribute> _listOfAttribute = null;
        /// <summary>
        /// Filter that the schedule list uses. PrepareAttribute and OnIsActiveInActiveFlagChanged
        /// replace it with a new instance each time, rather than changing the old one.
        /// </summary>
        private AttributeManager<InvScheduleOfRateAttribute> _attributeManager = null;
        /// <summary>
        /// Rebuilt on each call to GetSalesInvoiceHeaderAttribute, starting from the clicked line's
        /// description mask.
        /// </summary>
        private AttributeManager<InvoiceScheduleRateDetailDescriptionAttribute> _attributeManagerHob = null;
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                this.Set(() => IsActive, ref _isActive, value);
                // The handler runs on every assignment, even when the value does not change. In
                // the constructor the attribute list and the schedule list are both still null, so
                // the only effect there is RaiseCommandChanges.
                OnIsActiveInActiveFlagChanged();
            }
        }

        public bool IsInActive
        {
            get { return _isInActive; }
            set
            {
                this.Set(() => IsInActive, ref _isInActive, value);
                OnIsActiveInActiveFlagChanged();
            }
        }

        public RateScheduleApplicableDetailViewModel RateApplicableDetails
        {
            get { return _rateApplicableDetails; }
            set { this.Set(() => RateApplicableDetails, ref _rateApplicableDetails, value); }
        }

        public InvoiceRateScheduleCollectionViewModel RateScheduleList
        {
            get { return _rateScheduleList; }
            set { this.Set(() => RateScheduleList, ref _rateScheduleList, value); }
        }

        private bool _isDetailsVisible = true;
        /// <summary>
        /// Starts true, so on first load the tab shows rate details rather than the applicable-for
        /// list.
        /// </summary>
        public bool IsDetailsVisible
        {
            get { return _isDetailsVisible; }
            // Set returns true only when the value really changes, so re-selecting the same mode
            // does not trigger a reload.
            set { if (Set(ref _isDetailsVisible, value, "IsDetailsVisible")) { OnItemSelectionChanged(); } }
        }

        public bool IsApplicableFor
        {
            get { return _isApplicableFor; }
            set { this.Set(() => IsApplicableFor, ref _isApplicableFor, value); }
        }

        public string SearchRateSchedule
        {
            get { return _searchRateSchedule; }
            set { this.Set(() => SearchRateSchedule, ref _searchRateSchedule, value); }
        }

        public SpecialisedObservableCollection<MenuItem> RateScheduleListContextMenu
        {
            get { return _rateScheduleListContextMenu; }
            set { this.Set(() => RateScheduleListContextMenu, ref _rateScheduleListContextMenu, value); }
        }

        public SpecialisedObservableCollection<MenuItem> ApplicableForListInvContextMenu
        {
            get { return _applicableForListInvContextMenu; }
            set { this.Set(() => ApplicableForListInvContextMenu, ref _applicableForListInvContextMenu, value); }
        }

        public SpecialisedObservableCollection<MenuItem> RateScheduleDetailContextMenu
        {
            get { return _rateScheduleDetailContextMenu; }
            set { this.Set(() => RateScheduleDetailContextMenu, ref _rateScheduleDetailContextMenu, value); }
        }

        private string _reportRequestId;
        public bool ShowActions
        {
            get { return _showActions; }
            set { this.Set(() => ShowActions, ref _showActions, value); }
        }

        public bool IsHOB
        {
            get { return _isHOB; }
            set { this.Set(() => IsHOB, ref _isHOB, value); }
        }

        /// <summary>
        /// Each assignment runs its side effects, even with an unchanged value.
        /// OnItemSelectionChanged relies on this: it clears the load flags and then assigns the
        /// same value again to force a rebuild.
        /// </summary>
        public bool StandardRateVisible
        {
            get { return _standardRateVisible; }
            set
            {
                // The field must be updated before ShowStandardRate or ShowHOBRate runs, because
                // the code they trigger, and the IsCopyVisible line below, read
                // StandardRateVisible.
                this.Set(() => StandardRateVisible, ref _standardRateVisible, value);
                if (value)
                {
                    ShowStandardRate();
                }
                else
                {
                    ShowHOBRate();
                }
                // Copy is offered only while the HOB list is shown, and only if the key read into
                // Schedulerates grants permission. It is computed before the menu rebuild because
                // AddRateScheduleDetailContextMenu reads IsCopyVisible.
                IsCopyVisible = !StandardRateVisible && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "7B4E6C2C-E621-4CE6-A52F-0800757A8C8D").Permission;
                // The menu is rebuilt on every switch, so the Copy entry appears and disappears
                // along with the HOB view.
                AddRateScheduleDetailContextMenu();
            }
        }

        public RateScheduleDetailViewModel StandardRateDetails
        {
            get { return _standardRateDetails; }
            set { this.Set(() => StandardRateDetails, ref _standardRateDetails, value); }
        }

        public RateScheduleDetailViewModel HobRateDetails
        {
            get { return _hobRateDetails; }
            set { this.Set(() => HobRateDetails, ref _hobRateDetails, value); }
        }

        public string DescriptionList
        {
            get { return _descriptionList; }
            set { this.Set(() => DescriptionList, ref _descriptionList, value); }
        }

        public bool IsCopyVisible
        {
            get { return _isCopyVisible; }
            set { this.Set(() => IsCopyVisible, ref _isCopyVisible, value); }
        }

        public RelayCommand AddRateScheduleCommand
        {
            // Adding a schedule needs only an active company; unlike edit, copy and delete, it
            // does not need a selected schedule.
            get { return _addRateScheduleCommand ?? (_addRateScheduleCommand = new RelayCommand(GetAddRateScheduler, CanAddRateSchedule)); }
        }

        public RelayCommand EditRateScheduleCommand
        {
            get { return _editRateScheduleCommand ?? (_editRateScheduleCommand = new RelayCommand(GetEditRateDetailSchedule, CanEditRateSchedule)); }
        }

        public RelayCommand CopyRateScheduleCommand
        {
            get { return _copyRateScheduleCommand ?? (_copyRateScheduleCommand = new RelayCommand(GetCopyRateScheduler, CanCopyRateSchedule)); }
        }

        public RelayCommand AddRateDetailScheduleCommand
        {
            get { return _addRateDetailScheduleCommand ?? (_addRateDetailScheduleCommand = new RelayCommand(AddRateDetailSchedule, CanAddRateScheduleDetail)); }
        }

        public RelayCommand EditRateScheduleDetailCommand
        {
            get { return _editRateScheduleDetailCommand ?? (_editRateScheduleDetailCommand = new RelayCommand(EditRateScheduleDetail, CanEditRateScheduleDetail)); }
        }

        public RelayCommand CopyRateScheduleDetailCommand
        {
            // Copy reuses the edit predicate, so it needs the same selected detail and permission
            // as Edit.
            get { return _copyRateScheduleDetailCommand ?? (_copyRateScheduleDetailCommand = new RelayCommand(CopyRateScheduleDetail, CanEditRateScheduleDetail)); }
        }

        public RelayCommand<InvoiceRateScheduleMainWrapperViewModel> DetailsCommand
        {
            get { return _detailsCommand ?? (_detailsCommand = new RelayCommand<InvoiceRateScheduleMainWrapperViewModel>(GetDetails)); }
        }

        public RelayCommand<InvoiceRateScheduleMainWrapperViewModel> ApplicableForCommand
        {
            get { return _applicableForCommand ?? (_applicableForCommand = new RelayCommand<InvoiceRateScheduleMainWrapperViewModel>(GetApplicableForDetails)); }
        }

        public RelayCommand AddCustomerDetailsCommand
        {
            // Uses the add-detail predicate, so it needs an active company, a selected schedule
            // and the key for the visible rate type.
            get { return _addCustomerDetailsCommand ?? (_addCustomerDetailsCommand = new RelayCommand(GetCustomerDetails, CanAddRateScheduleDetail)); }
        }

        public RelayCommand DeleteRateScheduleCommand
        {
            get { return _deleteRateScheduleCommand ?? (_deleteRateScheduleCommand = new RelayCommand(DeleteRateSchedule, CanDeleteRateSchedule)); }
        }

        public RelayCommand DeleteApplicableRateScheduleCommand
        {
            get { return _deleteApplicableRateScheduleCommand ?? (_deleteApplicableRateScheduleCommand = new RelayCommand(DeleteApplicableRateDetails, CanDeleteApplicableRateDetails)); }
        }

        public RelayCommand RateScheduleSearchCommand
        {
            get { return _rateScheduleSearchCommand ?? (_rateScheduleSearchCommand = new RelayCommand(GetSearchRateSchedule)); }
        }

        public RelayCommand DeleteRateDetailCommand
        {
            get { return _deleteRateDetailCommand ?? (_deleteRateDetailCommand = new RelayCommand(GetDeleteRateDetails, CanDeleteRateScheduleDetail)); }
        }

        public RelayCommand ExportCommand
        {
            get { return _exportCommand ?? (_exportCommand = new RelayCommand(Export, CanExport)); }
        }

        public RelayCommand ShowStandardRateCommand
        {
            // The command only assigns the property; loading happens in the StandardRateVisible
            // setter. OnItemSelectionChanged executes this command to reload the visible list.
            get { return _showStandardRateCommand ?? (_showStandardRateCommand = new RelayCommand(() => StandardRateVisible = true)); }
        }

        public RelayCommand ShowHOBRateCommand
        {
            get { return _showHOBRateCommand ?? (_showHOBRateCommand = new RelayCommand(() => StandardRateVisible = false)); }
        }
        public RelayCommand<InvoiceSchRateDetailsWrapperViewModel> GetLineDescCommand
        {
            // Raised for a rate line and fills DescriptionList from that line's description mask.
            get { return _getLineDescCommand ?? (_getLineDescCommand = new RelayCommand<InvoiceSchRateDetailsWrapperViewModel>(GetSalesInvoiceHeaderAttribute)); }
        }

        #endregion

        #region ctor
        /// <summary>
        /// Takes the description-attribute definitions for rate details from the caller. This
        /// instance holds the same list object, and Cleanup later empties it.
        /// </summary>
        public InvoiceIssuingTabViewModel(INavigationContext context, List<TableAttribute> attributeDefinitionsForInvSRDetails)
            : base(context, "INVOICE ISSUING", true)
        {
            // The context menus are built once here from the current security keys; only the
            // detail menu is rebuilt later, when the visible rate type changes.
            AddRateScheduleListContextMenu();
            AddApplicableForInvListContextMenu();
            // These assignments set the default filter (Active only). PrepareAttribute reads the
            // same pair when it builds its first attribute manager.
            IsActive = true;
            IsInActive = false;
            _attributeDefinitionsForInvSRDetails = attributeDefinitionsForInvSRDetails;
            // Schedule add or copy notifications from dialogs trigger a filter rebuild and a list
            // reload.
            Messenger.Default.Register<EntityChangedMessage<InvoiceRateScheduleMainWrapperViewModel>>(this, OnRateScheduleListUpdated);
            // Rate detail messages come on two tokens, the fixed string and this tab's
            // NavigationContext.ID, and both go to the overload that remembers the detail to
            // reselect. Cleanup must unregister with the same tokens.
            Messenger.Default.Register<InvoiceSchRateDetailsWrapperViewModel>(this, "Add Update Rate Schedule Detail Token", OnItemSelectionChanged);
            Messenger.Default.Register<InvoiceSchRateDetailsWrapperViewModel>(this, this.NavigationContext.ID, OnItemSelectionChanged);
        }
        /// <summary>
        /// Design-time constructor. Outside the designer it leaves every list and child view model
        /// null.
        /// </summary>
        public InvoiceIssuingTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "INVOICE ISSUING", true)
        {
            // Design mode gets one sample schedule dated today so the list has a row to show.
            if (IsInDesignMode)
            {
                RateScheduleList = new InvoiceRateScheduleCollectionViewModel();
                RateScheduleList.Add(new InvoiceRateScheduleMainWrapperViewModel(new InvoiceRateScheduleMain { BeginDate = DateTime.Today, EndDate = DateTime.Today, ScheduleName = "Test schedule 1" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null));
                var attributeDefinitionsForInvSRDetails = new List<TableAttribute>
                {
                    new TableAttribute {AttributeDescription = "Use rate as stated", AttributeName = "UseStatedRate", BitValue = 2},
                };
            }
        }
        #endregion

        #region Methods
        private List<TableAttribute> _attributeDefinitionsForInvSRDetails;
        private InvoiceSchRateDetailsWrapperViewModel _setSelectedDetail;
        /// <summary>
        /// Refresh
        /// </summary>
        public override async void Refresh(AccountingCompanyPreviewWrapperViewModel parameter)
        {

            // These property assignments run their setters' side effects before any data loads.
            // StandardRateVisible can try to show standard rates for the list that is still on
            // screen, and IsActive re-runs the filter handler.
            StandardRateVisible = true;
            IsActive = true;
            SearchRateSchedule = null;
            // Any request still running from a previous refresh is cancelled before a new token is
            // taken for this refresh.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // Both attribute tables are fetched concurrently. Each task swallows cancellation, so
            // after the await either list may be null.
            var taskList = new Task[] { PrepareAttribute(token), GetSalesInvoiceHeaderAttributeList(token) };
            await Task.WhenAll(taskList);
            // A null parameter skips the list rebuild, and the existing RateScheduleList, if there
            // is one, stays in place.
            if (parameter != null)
            {
                _isCoyActive = !parameter.IsInactive;
                // A fresh collection for the company, given the current attribute manager, the
                // attribute definitions, OnItemSelectionChanged as its selection callback, and the
                // all-schedules flag (true only when both checkboxes are ticked).
                RateScheduleList = new InvoiceRateScheduleCollectionViewModel(NavigationContext, parameter.AccountingCompanyId, _attributeManager, _listOfAttribute, OnItemSelectionChanged, IsActive && IsInActive);
                RateScheduleList.Refresh();

                // FirstOrDefault gives null for a company with no schedules, which disables every
                // command that needs a selection.
                RateScheduleList.SelectedItem = RateScheduleList.FirstOrDefault();
            }

            // Detail view models are cleaned up only when the list has rows. Their references are
            // kept, and they are replaced once a new selection reloads them.
            if (RateScheduleList != null && RateScheduleList.Any())
            {
                if (IsDetailsVisible && StandardRateDetails != null)
                {
                    StandardRateDetails.Cleanup();
                }

                // The else applies only to this second test. The applicable view model is cleaned
                // up when details are hidden, or when there is no HOB view model.
                if (IsDetailsVisible && HobRateDetails != null)
                {
                    HobRateDetails.Cleanup();
                }
                else if (RateApplicableDetails != null)
                {
                    RateApplicableDetails.Cleanup();
                }
            }

            // Schedulerates and IsHOB hold the permissions of the two SalesInvoicing security keys
            // used throughout this class. The first gates standard-rate actions and the menus; the
            // second gates HOB-rate actions.
            bool Schedulerates = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "7B4E6C2C-E621-4CE6-A52F-0800757A8C8D").Permission;
            IsHOB = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "55EA40F5-5D94-474E-AD87-F1090352B2B9").Permission;
            // Example: a user with only the HOB key still gets ShowActions = true. Nothing in this
            // method sets it back to false.
            if (Schedulerates || IsHOB)
            {
                ShowActions = true;
            }
            // Commands are re-evaluated only after _isCoyActive and the new list are in place,
            // because their predicates read them.
            RaiseCommandChanges();
            base.Refresh(parameter);
        }
        /// <summary>
        /// Builds the schedule filter: the attribute definitions are fetched once and cached, and a
        /// new AttributeManager is created on every call.
        /// </summary>
        private async Task PrepareAttribute(CancellationToken token)
        {
            // Only the first refresh, or the first one after Cleanup, calls the service; later
            // refreshes reuse the cached list.
            if (_listOfAttribute == null)
            {
                AddIsBusy();
                try
                {
                    _listOfAttribute = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("invscheduleofrates", token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Stays null after a cancelled first fetch, in which case the previous attribute
            // manager is kept.
            if (_listOfAttribute != null)
            {
                // Internal is always added. External is added only for Active-without-InActive,
                // which gives Internal|External, matching the first case in
                // OnIsActiveInActiveFlagChanged.
                _attributeManager = new AttributeManager<InvScheduleOfRateAttribute>(_listOfAttribute);
                _attributeManager.AddAttribute(InvScheduleOfRateAttribute.Internal);
                if (IsActive && !IsInActive)
                {
                    _attributeManager.AddAttribute(InvScheduleOfRateAttribute.External);
                }
            }
        }

        /// <summary>
        /// On IsActiveInActive CheckBox Clicked
        /// </summary>
        private void OnIsActiveInActiveFlagChanged()
        {
            // Maps the two checkboxes to filter attributes and reloads the list with them. The
            // attribute manager is rebuilt only when the definitions are loaded.
            if (_listOfAttribute != null)
            {
                _attributeManager = new AttributeManager<InvScheduleOfRateAttribute>(_listOfAttribute);
                // Cases: Active only gives External and Internal; InActive only gives Internal;
                // both give Internal; neither adds no attribute, which leaves the manager at its
                // starting value.
                if (IsActive && !IsInActive)
                {
                    _attributeManager.AddAttribute(InvScheduleOfRateAttribute.External);
                    _attributeManager.AddAttribute(InvScheduleOfRateAttribute.Internal);
                }
                else if (IsInActive && !IsActive)
                {
                    _attributeManager.AddAttribute(InvScheduleOfRateAttribute.Internal);
                }
                else if (IsActive && IsInActive)
                {
                    _attributeManager.AddAttribute(InvScheduleOfRateAttribute.Internal);
                }
            }

            // The list is reloaded in place rather than replaced, so the view keeps the same
            // collection instance.
            if (RateScheduleList != null)
            {
                // With both boxes ticked the list asks for every schedule, whatever the attribute
                // filter is.
                RateScheduleList.GetAllRateSchedules = (IsActive && IsInActive);
                // The manager's combined value is passed as an int, the same conversion used when
                // a new schedule's Attribute is set.
                RateScheduleList.SetAttributeManager = (int)_attributeManager.CurrentAttributeValue;
                RateScheduleList.Refresh();
                // An empty result leaves nothing to select, so the detail view models are cleaned
                // up and released.
                if (RateScheduleList.Count == 0)
                {
                    ResetDetails();
                }
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Allows adding a detail when the company is active and a schedule is selected. The
        /// security key checked depends on the rate type on screen: the Schedulerates key for
        /// standard, the IsHOB key for HOB.
        /// </summary>
        private bool CanAddRateScheduleDetail()
        {
            if (StandardRateVisible)
            {
                return _isCoyActive && RateScheduleList != null && RateScheduleList.SelectedItem != null && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "7B4E6C2C-E621-4CE6-A52F-0800757A8C8D").Permission;

            }
            else
            {
                return _isCoyActive && RateScheduleList != null && RateScheduleList.SelectedItem != null && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "55EA40F5-5D94-474E-AD87-F1090352B2B9").Permission;

            }
        }

        /// <summary>
        /// OnRateScheduleListUpdated
        /// </summary>
        private void OnRateScheduleListUpdated(EntityChangedMessage<InvoiceRateScheduleMainWrapperViewModel> message)
        {
            // An added or copied schedule (the dialog has told the user): the flag handler rebuilds
            // the filter and refreshes the list, and the list is refreshed once more after that.
            if (RateScheduleList != null)
            {
                OnIsActiveInActiveFlagChanged();

                RateScheduleList.Refresh();
            }
        }

        /// <summary>        
        /// ShowStandardRate
        /// </summary>
        private void ShowStandardRate()
        {
            // Does nothing while the standard view model is already loaded for the current
            // selection, which stops repeated switches from reloading it.
            if (!_isStandardLoaded && RateScheduleList != null)
            {
                // RaiseCommandChanges is passed in so the child view model can ask for the edit,
                // copy and delete buttons to be re-evaluated when its own selection changes.
                StandardRateDetails = new RateScheduleDetailViewModel(this.NavigationContext, _attributeDefinitionsForInvSRDetails, RaiseCommandChanges);
                StandardRateDetails.SelectedRateType = ScheduleRateType.Standard;
                // The detail last reported through the messenger is handed over so the reloaded
                // list can reselect it.
                StandardRateDetails.SetSelectedItem = _setSelectedDetail;
                // Loads the details of the currently selected schedule, which may be null when the
                // list is empty.
                StandardRateDetails.Refresh(RateScheduleList.SelectedItem);
                // Set after the refresh call starts, so a second show before the next selection
                // change reuses this instance.
                _isStandardLoaded = true;
            }
        }

        /// <summary>        
        /// ShowHOBRate
        /// </summary>
        private void ShowHOBRate()
        {
            // Mirror of ShowStandardRate for the HOB list, with its own load flag, so switching
            // back and forth between the two lists keeps each one loaded.
            if (!_isHOBLoaded && RateScheduleList != null)
            {
                HobRateDetails = new RateScheduleDetailViewModel(this.NavigationContext, _attributeDefinitionsForInvSRDetails, RaiseCommandChanges);
                HobRateDetails.SelectedRateType = ScheduleRateType.HOB;
                HobRateDetails.SetSelectedItem = _setSelectedDetail;
                HobRateDetails.Refresh(RateScheduleList.SelectedItem);
                _isHOBLoaded = true;
            }
        }

        /// <summary>
        /// Method to detect the change in selected item
        /// </summary>
        private void OnItemSelectionChanged(InvoiceSchRateDetailsWrapperViewModel selectedItem)
        {
            // Messenger entry point carrying the detail that was added or updated.
            if (HobRateDetails != null || StandardRateDetails != null)
            {
                // The detail is remembered only once a detail view model exists, so a message
                // received before any details were shown leaves the previous value in place.
                _setSelectedDetail = selectedItem;
            }
            OnItemSelectionChanged();
        }

        /// <summary>
        /// Method to detect the change in selected item
        /// </summary>
        private void OnItemSelectionChanged()
        {
            // Rebuilds the visible detail pane for the selected schedule. Without a selected
            // schedule nothing happens and the old pane stays.
            if (RateScheduleList != null && RateScheduleList.SelectedItem != null)
            {
                // Applicable-for mode creates a new applicable-details view model each time rather
                // than refreshing the existing one.
                if (!IsDetailsVisible && IsApplicableFor)
                {
                    // The last argument is false for this view model; its meaning lies in
                    // RateScheduleApplicableDetailViewModel.
                    RateApplicableDetails = new RateScheduleApplicableDetailViewModel(NavigationContext, RaiseCommandChanges, false);
                    RateApplicableDetails.setSelectedApplicableItem = _setSelectedApplicableDetail;
                    RateApplicableDetails.Refresh(RateScheduleList.SelectedItem);
                }
                else
                {
                    // Clearing both flags means only the visible type reloads now; the other type
                    // reloads when the user switches to it.
                    _isStandardLoaded = false;
                    _isHOBLoaded = false;
                    // Executing the command for the current type assigns StandardRateVisible its
                    // present value, and the setter then calls ShowStandardRate or ShowHOBRate.
                    // The fields are used, so this happens only once the command's property has
                    // been read.
                    if (StandardRateVisible)
                    {
                        if (_showStandardRateCommand != null)
                            _showStandardRateCommand.Execute(null);
                    }
                    else
                    {
                        if (_showHOBRateCommand != null)
                            _showHOBRateCommand.Execute(null);
                    }
                }
            }
        }

        /// <summary>
        /// RaiseCommandChanges
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Raises CanExecuteChanged for each command created with a CanExecute predicate. The
            // Details, ApplicableFor, search, show and line-description commands have no predicate
            // and are not listed.
            if (_addRateScheduleCommand != null)
            {
                _addRateScheduleCommand.RaiseCanExecuteChanged();
            }

            if (_editRateScheduleDetailCommand != null)
            {
                _editRateScheduleDetailCommand.RaiseCanExecuteChanged();
            }

            if (_copyRateScheduleDetailCommand != null)
            {
                _copyRateScheduleDetailCommand.RaiseCanExecuteChanged();
            }

            if (_addRateDetailScheduleCommand != null)
            {
                _addRateDetailScheduleCommand.RaiseCanExecuteChanged();
            }

            if (_deleteRateDetailCommand != null)
            {
                _deleteRateDetailCommand.RaiseCanExecuteChanged();
            }

            if (_deleteApplicableRateScheduleCommand != null)
            {
                _deleteApplicableRateScheduleCommand.RaiseCanExecuteChanged();
            }

            if (_addCustomerDetailsCommand != null)
            {
                _addCustomerDetailsCommand.RaiseCanExecuteChanged();
            }

            if (_editRateScheduleCommand != null)
            {
                _editRateScheduleCommand.RaiseCanExecuteChanged();
            }

            if (_copyRateScheduleCommand != null)
            {
                _copyRateScheduleCommand.RaiseCanExecuteChanged();
            }

            if (_deleteRateScheduleCommand != null)
            {
                _deleteRateScheduleCommand.RaiseCanExecuteChanged();
            }

            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Method to get details of selected item on click of detail button
        /// </summary>
        private void GetDetails(InvoiceRateScheduleMainWrapperViewModel selectedItem)
        {
            // IsDetailsVisible is set first. When it changes from false, its setter already
            // reloads the rate details, because the applicable branch needs details to be hidden.
            IsDetailsVisible = true;
            IsApplicableFor = false;
            // Assigning the selection goes through the collection, which was built with
            // OnItemSelectionChanged as its callback.
            RateScheduleList.SelectedItem = selectedItem;
        }

        /// <summary>
        /// Method to get details of selected item on click of applicable for button
        /// </summary>
        private void GetApplicableForDetails(InvoiceRateScheduleMainWrapperViewModel selectedItem)
        {
            // IsApplicableFor must be true before IsDetailsVisible turns false, so the reload
            // triggered by that setter takes the applicable branch and builds
            // RateApplicableDetails.
            IsApplicableFor = true;
            IsDetailsVisible = false;
            RateScheduleList.SelectedItem = selectedItem;
            // An applicable view model that already exists is refreshed explicitly for the newly
            // chosen schedule.
            if (RateScheduleList != null && RateScheduleList.SelectedItem != null && RateApplicableDetails != null)
            {
                RateApplicableDetails.Refresh(RateScheduleList.SelectedItem);
            }
        }

        /// <summary>
        /// Method to check access rights for Add Schedule button
        /// </summary>
        private bool CanAddRateSchedule()
        {
            // Only the company's active state matters here. The button sits on the schedule list
            // and needs neither a selection nor a security key.
            return _isCoyActive;
        }

        /// <summary>
        /// Method to get Rate Schedule Dialog Box
        /// </summary>
        private void GetAddRateScheduler()
        {
            // The new schedule's manager always holds both External and Internal, whatever the
            // filter checkboxes say.
            AttributeManager<InvScheduleOfRateAttribute> attributeManager = new AttributeManager<InvScheduleOfRateAttribute>(_listOfAttribute);
            attributeManager.AddAttribute(InvScheduleOfRateAttribute.External);
            attributeManager.AddAttribute(InvScheduleOfRateAttribute.Internal);

            // The new schedule defaults to today through today plus 365 days; for example,
            // starting on the 1st of March it ends on the same date a year later, or the day
            // before it when a 29 February falls in between.
            VMService.ModuleNavigationService.SalesInvoicing.AddRateScheduleDialogView(this.NavigationContext, new InvoiceRateScheduleMainViewModel(new InvoiceRateScheduleMain { CoyId = Parameter.AccountingCompanyId, BeginDate = DateTime.Today, EndDate = DateTime.Today.AddDays(365), Attribute = (int)attributeManager.CurrentAttributeValue }, this.NavigationContext), attributeManager, _listOfAttribute);
        }

        /// <summary>
        /// Method to get edit schedule rate dialog box
        /// </summary>
        private void GetEditRateDetailSchedule()
        {
            // Does nothing unless a schedule is selected.
            if (RateScheduleList != null && RateScheduleList.SelectedItem != null)
            {
                // The dialog gets a new entity filled from the selected row, not the row object
                // shown in the list.
                InvoiceRateScheduleMainWrapperViewModel viewModel = new InvoiceRateScheduleMainWrapperViewModel(new InvoiceRateScheduleMain(), this.NavigationContext, _listOfAttribute);
                viewModel.Entity.IsrId = RateScheduleList.SelectedItem.IsrId;
                viewModel.Entity.CoyId = RateScheduleList.SelectedItem.CoyId;
                viewModel.Entity.ScheduleName = RateScheduleList.SelectedItem.ScheduleName;
                viewModel.Entity.BeginDate = RateScheduleList.SelectedItem.BeginDate;
                viewModel.Entity.EndDate = RateScheduleList.SelectedItem.EndDate;
                viewModel.Entity.Attribute = RateScheduleList.SelectedItem.Attribute;
                // Edit passes the filter's attribute manager, whereas add builds its own manager
                // with both attributes.
                VMService.ModuleNavigationService.SalesInvoicing.AddRateScheduleDialogView(this.NavigationContext, viewModel, _attributeManager, _listOfAttribute);
            }
        }

        /// <summary>
        /// Method to get copy schedule dialog box
        /// </summary>
        private void GetCopyRateScheduler()
        {
            if (RateScheduleList != null && RateScheduleList.SelectedItem != null)
            {
                // The selected row is passed as it is, together with the attribute definitions, to
                // the copy dialog.
                VMService.ModuleNavigationService.SalesInvoicing.CopyRateScheduleDialogView(this.NavigationContext, RateScheduleList.SelectedItem, _listOfAttribute);
            }
        }

        /// <summary>
        /// Method to get search rate schedule
        /// </summary>
        private void GetSearchRateSchedule()
        {
            // A non-empty search filters the rows already loaded; an empty search reloads the full
            // list from the service.
            if (!String.IsNullOrEmpty(SearchRateSchedule))
            {
                if (RateScheduleList != null && RateScheduleList.Any())
                {
                    // Case-insensitive substring match on ScheduleName. Because it filters the
                    // current rows, searches narrow step by step: after "al" keeps only "Alpha", a
                    // search for "be" finds nothing, even if "Beta" exists, until the box is
                    // cleared.
                    List<InvoiceRateScheduleMainWrapperViewModel> list = RateScheduleList.Where(x => x.ScheduleName.ToLower().Contains(SearchRateSchedule.ToLower())).ToList();
                    // The collection is cleared and refilled in place, which keeps its selection
                    // callback and its filter settings.
                    RateScheduleList.Clear();
                    RateScheduleList.AddRange(list);
                    if (RateScheduleList.Any())
                    {
                        RateScheduleList.SelectedItem = RateScheduleList.FirstOrDefault();
                    }
                    else
                    {
                        // No match leaves nothing to show, so the detail panes are released and
                        // the command states are refreshed.
                        ResetDetails();
                        RaiseCommandChanges();
                    }
                }
            }
            else
            {
                // Clearing the search rebuilds the collection exactly as Refresh does and selects
                // its first row.
                if (Parameter != null)
                {
                    RateScheduleList = new InvoiceRateScheduleCollectionViewModel(NavigationContext, Parameter.AccountingCompanyId, _attributeManager, _listOfAttribute, OnItemSelectionChanged, IsActive && IsInActive);
                    RateScheduleList.Refresh();
                    RateScheduleList.SelectedItem = RateScheduleList.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Method to reset standard and hob rate
        /// </summary>
        private void ResetDetails()
        {
            // Cleans up and releases all three child view models. After this the detail predicates
            // return false, because they test these properties for null.
            if (StandardRateDetails != null)
            {
                StandardRateDetails.Cleanup();
                StandardRateDetails = null;
            }

            if (HobRateDetails != null)
            {
                HobRateDetails.Cleanup();
                HobRateDetails = null;
            }

            if (RateApplicableDetails != null)
            {
                RateApplicableDetails.Cleanup();
                RateApplicableDetails = null;
            }
        }

        /// <summary>
        /// Method to delete rate scheule 
        /// </summary>
        private void DeleteRateSchedule()
        {
            // Does nothing unless a schedule is selected. The user is asked to confirm, and the
            // delete runs only after a Yes.
            if (RateScheduleList != null && RateScheduleList.SelectedItem != null)
            {
                // The id is captured now, and the captured value is used after the dialog closes
                // to build the refresh request.
                string isrId = RateScheduleList.SelectedItem.IsrId;
                DialogParameters parameters = new DialogParameters
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Are you sure want to delete the selected rate schedule?",
                    Closed = async (userSelection) =>
                {
                    // Closed receives a nullable bool; only an explicit true (Yes) goes on to
                    // delete.
                    if (userSelection.HasValue && userSelection.Value)
                    {
                        AddIsBusy();
                        // Any other request in flight on this view model is cancelled before the
                        // delete gets a token of its own.
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();
                        bool result = false;
                        try
                        {
                            // Reads the selection again at confirmation time. If the call is
                            // cancelled, result stays false and the error alert is shown.
                            result = await this.VMService.DataService.AccountsServiceCoreAPI.DeleteRateSchedule(RateScheduleList.SelectedItem.Entity.IsrId, token);
                        }
                        catch (OperationCanceledException) { }
                        RemoveIsBusy();

                        // On success the list and the detail panes are refreshed with a request
                        // that carries the deleted schedule's id, or an empty entity if that id
                        // was null.
                        if (result)
                        {
                            InvoiceRateScheduleMainViewModel vm = isrId != null ? new InvoiceRateScheduleMainViewModel(new InvoiceRateScheduleMain { IsrId = isrId }, this.NavigationContext) : new InvoiceRateScheduleMainViewModel(new InvoiceRateScheduleMain(), this.NavigationContext);

                            if (RateScheduleList != null)
                            {
                                // The list is refreshed first, then the visible rate pane, so both
                                // reflect the deletion.
                                RateScheduleList.Refresh(vm);

                                if (StandardRateVisible)
                                {
                                    StandardRateDetails.Refresh(vm); ;
                                }
                                else
                                {
                                    HobRateDetails.Refresh(vm);
                                }
                            }

                            if (RateApplicableDetails != null)
                            {
                                RateApplicableDetails.Refresh(vm);
                            }
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Rate schedule deleted successfully.");
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Rate schedule not deleted successfully.");
                        }
                    }
                }
                };

                VMService.DialogService.Confirm(parameters);
            }
        }

        /// <summary>
        /// add rate shedule detail
        /// </summary>
        private void AddRateDetailSchedule()
        {
            // Opens the add dialog for the rate type that is visible. Both dialogs get the
            // company's chart header id, an empty detail, the selected schedule's id and the
            // detail attribute definitions.
            if (RateScheduleList.SelectedItem != null)
            {
                if (Parameter != null && _attributeDefinitionsForInvSRDetails != null)
                {
                    // The standard dialog takes a true flag for add mode; EditRateScheduleDetail
                    // passes false with a null schedule id.
                    if (StandardRateVisible)
                    {
                        VMService.ModuleNavigationService.SalesInvoicing.AddInvoiceRateScheduleDetailDialogView(this.NavigationContext, Parameter.ChartHeaderId, new InvoiceScheduleRateDetailsMain(), true, RateScheduleList.SelectedItem.IsrId, _attributeDefinitionsForInvSRDetails, Parameter.AccountingCompanyId);
                    }
                    else
                    {
                        // The HOB dialog is told its mode by a RateDetailTitle value instead of a
                        // flag.
                        VMService.ModuleNavigationService.SalesInvoicing.AddInvoiceRateScheduleDetailForHOBRatesDialogView(this.NavigationContext, Parameter.ChartHeaderId, new InvoiceScheduleRateDetailsMain(), RateDetailTitle.AddRateDetail, RateScheduleList.SelectedItem.IsrId, _attributeDefinitionsForInvSRDetails, Parameter.AccountingCompanyId);
                    }
                }
            }
        }

        /// <summary>
        /// Method to check the access for edit rate detail button
        /// </summary>
        private bool CanEditRateScheduleDetail()
        {
            // Mirrors CanAddRateScheduleDetail, but requires a selected detail row in the visible
            // rate view model instead of a selected schedule.
            if (StandardRateVisible)
            {
                return _isCoyActive && StandardRateDetails != null && StandardRateDetails.SelectedRateScheduleDetail != null && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "7B4E6C2C-E621-4CE6-A52F-0800757A8C8D").Permission;

            }
            else
            {
                return _isCoyActive && HobRateDetails != null && HobRateDetails.SelectedRateScheduleDetail != null && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "55EA40F5-5D94-474E-AD87-F1090352B2B9").Permission;

            }
        }

        /// <summary>
        /// Method to edit rate detail schedule
        /// </summary>
        private void EditRateScheduleDetail()
        {
            // Builds a new detail entity field by field from the selected row, so the dialog edits
            // a copy. Both branches copy the same fields, Rowguid included, which keeps the row's
            // identity for the update.
            InvoiceScheduleRateDetailsMain invoiceScheduleRateDetails = new InvoiceScheduleRateDetailsMain();
            // The visible rate type picks the source view model; the command's predicate has
            // already required a selected detail in it.
            if (StandardRateVisible)
            {
                invoiceScheduleRateDetails.AdhocDesc = StandardRateDetails.SelectedRateScheduleDetail.Entity.AdhocDesc;
                invoiceScheduleRateDetails.ApAccId = StandardRateDetails.SelectedRateScheduleDetail.Entity.ApAccId;
                invoiceScheduleRateDetails.ArAccId = StandardRateDetails.SelectedRateScheduleDetail.Entity.ArAccId;
                invoiceScheduleRateDetails.Attribute = StandardRateDetails.SelectedRateScheduleDetail.Entity.Attribute;
                invoiceScheduleRateDetails.CcaId = StandardRateDetails.SelectedRateScheduleDetail.Entity.CcaId;
                invoiceScheduleRateDetails.CurId = StandardRateDetails.SelectedRateScheduleDetail.Entity.CurId;
                invoiceScheduleRateDetails.FcsId = StandardRateDetails.SelectedRateScheduleDetail.Entity.FcsId;
                invoiceScheduleRateDetails.FnlCalBy = StandardRateDetails.SelectedRateScheduleDetail.Entity.FnlCalBy;
                invoiceScheduleRateDetails.FnlCalType = StandardRateDetails.SelectedRateScheduleDetail.Entity.FnlCalType;
                invoiceScheduleRateDetails.FnlDescAttribute = StandardRateDetails.SelectedRateScheduleDetail.Entity.FnlDescAttribute;
                invoiceScheduleRateDetails.FnlRateType = StandardRateDetails.SelectedRateScheduleDetail.Entity.FnlRateType;
                invoiceScheduleRateDetails.IndRank = StandardRateDetails.SelectedRateScheduleDetail.Entity.IndRank;
                invoiceScheduleRateDetails.IsActMonDays = StandardRateDetails.SelectedRateScheduleDetail.Entity.IsActMonDays;
                invoiceScheduleRateDetails.IsrHfmc3 = StandardRateDetails.SelectedRateScheduleDetail.Entity.IsrHfmc3;
                invoiceScheduleRateDetails.IsrHfmc1 = StandardRateDetails.SelectedRateScheduleDetail.Entity.IsrHfmc1;
                invoiceScheduleRateDetails.IsrId = StandardRateDetails.SelectedRateScheduleDetail.Entity.IsrId;
                invoiceScheduleRateDetails.LineItemRate = StandardRateDetails.SelectedRateScheduleDetail.Entity.LineItemRate;
                invoiceScheduleRateDetails.LineItemRateMx = StandardRateDetails.SelectedRateScheduleDetail.Entity.LineItemRateMx;
                invoiceScheduleRateDetails.LineItemUom = StandardRateDetails.SelectedRateScheduleDetail.Entity.LineItemUom;
                invoiceScheduleRateDetails.NatId = StandardRateDetails.SelectedRateScheduleDetail.Entity.NatId;
                invoiceScheduleRateDetails.NoOfDays = StandardRateDetails.SelectedRateScheduleDetail.Entity.NoOfDays;
                invoiceScheduleRateDetails.RcAccId = StandardRateDetails.SelectedRateScheduleDetail.Entity.RcAccId;
                invoiceScheduleRateDetails.RnkId = StandardRateDetails.SelectedRateScheduleDetail.Entity.RnkId;
                invoiceScheduleRateDetails.Rowguid = StandardRateDetails.SelectedRateScheduleDetail.Entity.Rowguid;
                invoiceScheduleRateDetails.AuxDescription = StandardRateDetails.SelectedRateScheduleDetail.Entity.AuxDescription;
                invoiceScheduleRateDetails.AuxShortCode = StandardRateDetails.SelectedRateScheduleDetail.Entity.AuxShortCode;
                invoiceScheduleRateDetails.UOMID = StandardRateDetails.SelectedRateScheduleDetail.Entity.UOMID;
                invoiceScheduleRateDetails.FcsDescription = StandardRateDetails.SelectedRateScheduleDetail.Entity.FcsDescription;
                invoiceScheduleRateDetails.NatDescription = StandardRateDetails.SelectedRateScheduleDetail.Entity.NatDescription;
                invoiceScheduleRateDetails.HOBCalculateBy = StandardRateDetails.SelectedRateScheduleDetail.Entity.HOBCalculateBy;
                invoiceScheduleRateDetails.CalculationType = StandardRateDetails.SelectedRateScheduleDetail.Entity.CalculationType;
                invoiceScheduleRateDetails.RankDesc = StandardRateDetails.SelectedRateScheduleDetail.Entity.RankDesc;
                invoiceScheduleRateDetails.RankCategoryDesc = StandardRateDetails.SelectedRateScheduleDetail.Entity.RankCategoryDesc;
                invoiceScheduleRateDetails.ScheduleRateType = StandardRateDetails.SelectedRateScheduleDetail.Entity.ScheduleRateType;
                invoiceScheduleRateDetails.ChartDesc = StandardRateDetails.SelectedRateScheduleDetail.Entity.ChartDesc;
                invoiceScheduleRateDetails.CrewType = StandardRateDetails.SelectedRateScheduleDetail.Entity.CrewType;
            }
            else
            {
                invoiceScheduleRateDetails.AdhocDesc = HobRateDetails.SelectedRateScheduleDetail.Entity.AdhocDesc;
                invoiceScheduleRateDetails.ApAccId = HobRateDetails.SelectedRateScheduleDetail.Entity.ApAccId;
                invoiceScheduleRateDetails.ArAccId = HobRateDetails.SelectedRateScheduleDetail.Entity.ArAccId;
                invoiceScheduleRateDetails.Attribute = HobRateDetails.SelectedRateScheduleDetail.Entity.Attribute;
                invoiceScheduleRateDetails.CcaId = HobRateDetails.SelectedRateScheduleDetail.Entity.CcaId;
                invoiceScheduleRateDetails.CurId = HobRateDetails.SelectedRateScheduleDetail.Entity.CurId;
                invoiceScheduleRateDetails.FcsId = HobRateDetails.SelectedRateScheduleDetail.Entity.FcsId;
                invoiceScheduleRateDetails.FnlCalBy = HobRateDetails.SelectedRateScheduleDetail.Entity.FnlCalBy;
                invoiceScheduleRateDetails.FnlCalType = HobRateDetails.SelectedRateScheduleDetail.Entity.FnlCalType;
                invoiceScheduleRateDetails.FnlDescAttribute = HobRateDetails.SelectedRateScheduleDetail.Entity.FnlDescAttribute;
                invoiceScheduleRateDetails.FnlRateType = HobRateDetails.SelectedRateScheduleDetail.Entity.FnlRateType;
                invoiceScheduleRateDetails.IndRank = HobRateDetails.SelectedRateScheduleDetail.Entity.IndRank;
                invoiceScheduleRateDetails.IsActMonDays = HobRateDetails.SelectedRateScheduleDetail.Entity.IsActMonDays;
                invoiceScheduleRateDetails.IsrHfmc1 = HobRateDetails.SelectedRateScheduleDetail.Entity.IsrHfmc1;
                invoiceScheduleRateDetails.IsrHfmc3 = HobRateDetails.SelectedRateScheduleDetail.Entity.IsrHfmc3;
                invoiceScheduleRateDetails.IsrId = HobRateDetails.SelectedRateScheduleDetail.Entity.IsrId;
                invoiceScheduleRateDetails.LineItemRate = HobRateDetails.SelectedRateScheduleDetail.Entity.LineItemRate;
                invoiceScheduleRateDetails.LineItemRateMx = HobRateDetails.SelectedRateScheduleDetail.Entity.LineItemRateMx;
                invoiceScheduleRateDetails.LineItemUom = HobRateDetails.SelectedRateScheduleDetail.Entity.LineItemUom;
                invoiceScheduleRateDetails.NatId = HobRateDetails.SelectedRateScheduleDetail.Entity.NatId;
                invoiceScheduleRateDetails.NoOfDays = HobRateDetails.SelectedRateScheduleDetail.Entity.NoOfDays;
                invoiceScheduleRateDetails.RcAccId = HobRateDetails.SelectedRateScheduleDetail.Entity.RcAccId;
                invoiceScheduleRateDetails.RnkId = HobRateDetails.SelectedRateScheduleDetail.Entity.RnkId;
                invoiceScheduleRateDetails.Rowguid = HobRateDetails.SelectedRateScheduleDetail.Entity.Rowguid;
                invoiceScheduleRateDetails.AuxDescription = HobRateDetails.SelectedRateScheduleDetail.Entity.AuxDescription;
                invoiceScheduleRateDetails.AuxShortCode = HobRateDetails.SelectedRateScheduleDetail.Entity.AuxShortCode;
                invoiceScheduleRateDetails.UOMID = HobRateDetails.SelectedRateScheduleDetail.Entity.UOMID;
                invoiceScheduleRateDetails.FcsDescription = HobRateDetails.SelectedRateScheduleDetail.Entity.FcsDescription;
                invoiceScheduleRateDetails.NatDescription = HobRateDetails.SelectedRateScheduleDetail.Entity.NatDescription;
                invoiceScheduleRateDetails.HOBCalculateBy = HobRateDetails.SelectedRateScheduleDetail.Entity.HOBCalculateBy;
                invoiceScheduleRateDetails.CalculationType = HobRateDetails.SelectedRateScheduleDetail.Entity.CalculationType;
                invoiceScheduleRateDetails.RankDesc = HobRateDetails.SelectedRateScheduleDetail.Entity.RankDesc;
                invoiceScheduleRateDetails.RankCategoryDesc = HobRateDetails.SelectedRateScheduleDetail.Entity.RankCategoryDesc;
                invoiceScheduleRateDetails.ScheduleRateType = HobRateDetails.SelectedRateScheduleDetail.Entity.ScheduleRateType;
                invoiceScheduleRateDetails.ChartDesc = HobRateDetails.SelectedRateScheduleDetail.Entity.ChartDesc;
                invoiceScheduleRateDetails.CrewType = HobRateDetails.SelectedRateScheduleDetail.Entity.CrewType;
            }

            // Edit dialogs get no schedule id (null), and the standard dialog gets false instead
            // of the add flag; the HOB dialog gets the EditRateDetail title.
            if (StandardRateVisible && Parameter != null && _attributeDefinitionsForInvSRDetails != null)
            {
                VMService.ModuleNavigationService.SalesInvoicing.AddInvoiceRateScheduleDetailDialogView(this.NavigationContext, Parameter.ChartHeaderId, invoiceScheduleRateDetails, false, null, _attributeDefinitionsForInvSRDetails, Parameter.AccountingCompanyId);
            }
            else if (Parameter != null && _attributeDefinitionsForInvSRDetails != null)
            {
                // A HOB edit opens only when a HOB detail is still selected.
                if (HobRateDetails.SelectedRateScheduleDetail != null)
                {
                    VMService.ModuleNavigationService.SalesInvoicing.AddInvoiceRateScheduleDetailForHOBRatesDialogView(this.NavigationContext, Parameter.ChartHeaderId, invoiceScheduleRateDetails, RateDetailTitle.EditRateDetail, null, _attributeDefinitionsForInvSRDetails, Parameter.AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Method to copy rate schedule detail
        /// </summary>
        private void CopyRateScheduleDetail()
        {
            // Always copies from the HOB selection; the Copy menu entry exists only while the HOB
            // list is visible.
            InvoiceScheduleRateDetailsMain invoiceScheduleRateDetails = new InvoiceScheduleRateDetailsMain();
            // Same field copy as in EditRateScheduleDetail except Rowguid, which is left at its
            // default on the new entity.
            invoiceScheduleRateDetails.AdhocDesc = HobRateDetails.SelectedRateScheduleDetail.Entity.AdhocDesc;
            invoiceScheduleRateDetails.ApAccId = HobRateDetails.SelectedRateScheduleDetail.Entity.ApAccId;
            invoiceScheduleRateDetails.ArAccId = HobRateDetails.SelectedRateScheduleDetail.Entity.ArAccId;
            invoiceScheduleRateDetails.Attribute = HobRateDetails.SelectedRateScheduleDetail.Entity.Attribute;
            invoiceScheduleRateDetails.CcaId = HobRateDetails.SelectedRateScheduleDetail.Entity.CcaId;
            invoiceScheduleRateDetails.CurId = HobRateDetails.SelectedRateScheduleDetail.Entity.CurId;
            invoiceScheduleRateDetails.FcsId = HobRateDetails.SelectedRateScheduleDetail.Entity.FcsId;
            invoiceScheduleRateDetails.FnlCalBy = HobRateDetails.SelectedRateScheduleDetail.Entity.FnlCalBy;
            invoiceScheduleRateDetails.FnlCalType = HobRateDetails.SelectedRateScheduleDetail.Entity.FnlCalType;
            invoiceScheduleRateDetails.FnlDescAttribute = HobRateDetails.SelectedRateScheduleDetail.Entity.FnlDescAttribute;
            invoiceScheduleRateDetails.FnlRateType = HobRateDetails.SelectedRateScheduleDetail.Entity.FnlRateType;
            invoiceScheduleRateDetails.IndRank = HobRateDetails.SelectedRateScheduleDetail.Entity.IndRank;
            invoiceScheduleRateDetails.IsActMonDays = HobRateDetails.SelectedRateScheduleDetail.Entity.IsActMonDays;
            invoiceScheduleRateDetails.IsrHfmc1 = HobRateDetails.SelectedRateScheduleDetail.Entity.IsrHfmc1;
            invoiceScheduleRateDetails.IsrHfmc3 = HobRateDetails.SelectedRateScheduleDetail.Entity.IsrHfmc3;
            invoiceScheduleRateDetails.IsrId = HobRateDetails.SelectedRateScheduleDetail.Entity.IsrId;
            invoiceScheduleRateDetails.LineItemRate = HobRateDetails.SelectedRateScheduleDetail.Entity.LineItemRate;
            invoiceScheduleRateDetails.LineItemRateMx = HobRateDetails.SelectedRateScheduleDetail.Entity.LineItemRateMx;
            invoiceScheduleRateDetails.LineItemUom = HobRateDetails.SelectedRateScheduleDetail.Entity.LineItemUom;
            invoiceScheduleRateDetails.NatId = HobRateDetails.SelectedRateScheduleDetail.Entity.NatId;
            invoiceScheduleRateDetails.NoOfDays = HobRateDetails.SelectedRateScheduleDetail.Entity.NoOfDays;
            invoiceScheduleRateDetails.RcAccId = HobRateDetails.SelectedRateScheduleDetail.Entity.RcAccId;
            invoiceScheduleRateDetails.RnkId = HobRateDetails.SelectedRateScheduleDetail.Entity.RnkId;
            invoiceScheduleRateDetails.AuxDescription = HobRateDetails.SelectedRateScheduleDetail.Entity.AuxDescription;
            invoiceScheduleRateDetails.AuxShortCode = HobRateDetails.SelectedRateScheduleDetail.Entity.AuxShortCode;
            invoiceScheduleRateDetails.UOMID = HobRateDetails.SelectedRateScheduleDetail.Entity.UOMID;
            invoiceScheduleRateDetails.FcsDescription = HobRateDetails.SelectedRateScheduleDetail.Entity.FcsDescription;
            invoiceScheduleRateDetails.NatDescription = HobRateDetails.SelectedRateScheduleDetail.Entity.NatDescription;
            invoiceScheduleRateDetails.HOBCalculateBy = HobRateDetails.SelectedRateScheduleDetail.Entity.HOBCalculateBy;
            invoiceScheduleRateDetails.CalculationType = HobRateDetails.SelectedRateScheduleDetail.Entity.CalculationType;
            invoiceScheduleRateDetails.RankDesc = HobRateDetails.SelectedRateScheduleDetail.Entity.RankDesc;
            invoiceScheduleRateDetails.RankCategoryDesc = HobRateDetails.SelectedRateScheduleDetail.Entity.RankCategoryDesc;
            invoiceScheduleRateDetails.ScheduleRateType = HobRateDetails.SelectedRateScheduleDetail.Entity.ScheduleRateType;
            invoiceScheduleRateDetails.ChartDesc = HobRateDetails.SelectedRateScheduleDetail.Entity.ChartDesc;
            invoiceScheduleRateDetails.CrewType = HobRateDetails.SelectedRateScheduleDetail.Entity.CrewType;

            // The copy dialog gets the CopyRateDetail title and the selected schedule's id as the
            // target, unlike edit, which passes null.
            if (Parameter != null && _attributeDefinitionsForInvSRDetails != null)
            {
                if (HobRateDetails.SelectedRateScheduleDetail != null)
                {
                    // Opens the HOB rate detail dialog in copy mode.
                    VMService.ModuleNavigationService.SalesInvoicing.AddInvoiceRateScheduleDetailForHOBRatesDialogView(this.NavigationContext, Parameter.ChartHeaderId, invoiceScheduleRateDetails, RateDetailTitle.CopyRateDetail, RateScheduleList.SelectedItem.IsrId, _attributeDefinitionsForInvSRDetails, Parameter.AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Method to add customer details
        /// </summary>
        private void GetCustomerDetails()
        {
            // Opens the supplier-details dialog with false, the company display name and id, and
            // the selected schedule's IsrId. The command's predicate has already required a
            // selected schedule.
            VMService.ModuleNavigationService.SalesInvoicing.AddSupplierDetailsDialogView(this.NavigationContext, false, Parameter.CoyAndCoyNameDisplay, Parameter.AccountingCompanyId, RateScheduleList.SelectedItem.Entity.IsrId);
        }

        /// <summary>
        /// Method to check the access for delete rate detail button
        /// </summary>
        private bool CanDeleteRateScheduleDetail()
        {
            // Same conditions as CanEditRateScheduleDetail, kept separate for the delete button.
            if (StandardRateVisible)
            {
                return _isCoyActive && StandardRateDetails != null && StandardRateDetails.SelectedRateScheduleDetail != null && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "7B4E6C2C-E621-4CE6-A52F-0800757A8C8D").Permission;

            }
            else
            {
                return _isCoyActive && HobRateDetails != null && HobRateDetails.SelectedRateScheduleDetail != null && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "55EA40F5-5D94-474E-AD87-F1090352B2B9").Permission;

            }
        }

        /// <summary>
        /// Method To Delete Rate Detail
        /// </summary>
        private void GetDeleteRateDetails()
        {
            // The guard passes if either view model has a selected entity; the visible rate type
            // then decides which one is deleted.
            if ((StandardRateDetails != null && StandardRateDetails.SelectedRateScheduleDetail != null && StandardRateDetails.SelectedRateScheduleDetail.Entity != null) || (HobRateDetails != null && HobRateDetails.SelectedRateScheduleDetail != null && HobRateDetails.SelectedRateScheduleDetail.Entity != null))
            {

                // The entity is captured before the dialog opens, so the request deletes the row
                // that was selected when the user asked.
                InvoiceScheduleRateDetailsMain selectedItem = null;
                if (StandardRateVisible)
                {
                    selectedItem = StandardRateDetails.SelectedRateScheduleDetail.Entity;
                }
                else
                {
                    selectedItem = HobRateDetails.SelectedRateScheduleDetail.Entity;
                }

                // Deletion happens only on Yes, and its result is reported with an alert in either
                // case.
                DialogParameters parameters = new DialogParameters
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Are you sure you want to delete the selected rate detail?",
                    Closed = async (userSelection) =>
                {
                    if (userSelection.HasValue && userSelection.Value)
                    {
                        // The row is identified by its schedule id, rate type and Rowguid.
                        InvSchRateDetReq invSchRateDetReq = new InvSchRateDetReq();
                        invSchRateDetReq.IsrId = selectedItem.IsrId;
                        invSchRateDetReq.ScheduleRateType = selectedItem.ScheduleRateType;
                        invSchRateDetReq.Rowguid = selectedItem.Rowguid;

                        AddIsBusy();
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();
                        // Stays false when the call is cancelled, which leads to the error alert.
                        bool result = false;
                        try
                        {
                            result = await this.VMService.DataService.AccountsServiceCoreAPI.DeleteInvSchRateDetByRowGuID(invSchRateDetReq, token);
                        }
                        catch (OperationCanceledException) { }
                        RemoveIsBusy();

                        // Only the visible rate pane is refreshed; the other pane reloads the next
                        // time it is shown after a selection change.
                        if (result)
                        {
                            // Rereads StandardRateVisible after the await, so switching rate type
                            // while the delete runs refreshes the pane on screen now.
                            if (StandardRateVisible)
                            {
                                StandardRateDetails.Refresh(new InvoiceRateScheduleMainViewModel(new InvoiceRateScheduleMain { IsrId = RateScheduleList.SelectedItem.IsrId }, this.NavigationContext));
                            }
                            else
                            {
                                HobRateDetails.Refresh(new InvoiceRateScheduleMainViewModel(new InvoiceRateScheduleMain { IsrId = RateScheduleList.SelectedItem.IsrId }, this.NavigationContext));
                            }
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Rate schedule detail deleted successfully.");
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Rate schedule detail deleted unsuccessfully.");
                        }
                    }
                }
                };
                VMService.DialogService.Confirm(parameters);
            }
        }

        /// <summary>
        /// Method to check the access for deleting indirect invoice relation
        /// </summary>
        private bool CanDeleteApplicableRateDetails()
        {
            // No security key is checked here; the menu entry that uses this command is added only
            // under the Schedulerates key.
            return _isCoyActive && RateApplicableDetails != null && RateApplicableDetails.SelectedRateScheduleDetailItem != null;
        }

        /// <summary>
        /// Method to delete indirect invoice relation command
        /// </summary>
        private void DeleteApplicableRateDetails()
        {
            if (RateApplicableDetails != null && RateApplicableDetails.SelectedRateScheduleDetailItem != null)
            {
                // Collects the configuration ids to remove for the selected applicable row.
                List<string> listOfInvConfigId = new List<string>();
                // A row with children stands for a group: all of its children's ids are deleted
                // and its own id is not. For example, a group with three children sends three ids.
                if (RateApplicableDetails.SelectedRateScheduleDetailItem.ChildList != null && RateApplicableDetails.SelectedRateScheduleDetailItem.ChildList.Any())
                {
                    listOfInvConfigId.AddRange(RateApplicableDetails.SelectedRateScheduleDetailItem.ChildList.Select(x => x.InvConfigId).ToList());
                }
                else
                {
                    // A row without children sends just its own id.
                    listOfInvConfigId.Add(RateApplicableDetails.SelectedRateScheduleDetailItem.InvConfigId);
                }

                // The ids are collected before the dialog, so the request matches the row selected
                // at that moment.
                DialogParameters parameters = new DialogParameters
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Are you sure you want to delete the selected applicable company?",
                    Closed = async (userSelection) =>
                {
                    if (userSelection.HasValue && userSelection.Value)
                    {
                        AddIsBusy();
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();
                        bool result = false;
                        try
                        {
                            result = await VMService.DataService.AccountsServiceCoreAPI.DeleteIndirectInvoiceRelations(new Common.Model.Finance.DeleteIndirectInvoiceRelationRequest { ListOfInvConfigId = listOfInvConfigId }, token);

                        }
                        catch (OperationCanceledException) { }
                        RemoveIsBusy();
                        if (result)
                        {
                            // After a successful delete the applicable list is reloaded for the
                            // selected schedule before the success alert.
                            await RefreshApplicableDetails();
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Applicable company deleted successfully.");
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Applicable company not deleted successfully.");
                        }
                    }
                }
                };

                VMService.DialogService.Confirm(parameters);
            }
        }

        /// <summary>
        /// Reloads the applicable-for list with a request built from the selected schedule's IsrId.
        /// </summary>
        private async Task RefreshApplicableDetails()
        {
            RateApplicableDetails.Refresh(new InvoiceRateScheduleMainViewModel(new InvoiceRateScheduleMain { IsrId = RateScheduleList.SelectedItem.IsrId }, this.NavigationContext));
        }

        #region AddRateScheduleListContextMenu
        /// <summary>
        /// AddRateScheduleListContextMenu
        /// </summary>
        private void AddRateScheduleListContextMenu()
        {
            // Built once in the constructor. Without the Schedulerates key the menu stays empty,
            // so edit, copy and delete are unavailable from it whatever their predicates say.
            RateScheduleListContextMenu = new SpecialisedObservableCollection<MenuItem>();
            // The Schedulerates key alone controls all three entries.
            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "7B4E6C2C-E621-4CE6-A52F-0800757A8C8D").Permission)
            {
                RateScheduleListContextMenu.Add(new MenuItem("Edit", null, "EditGeometry", EditRateScheduleCommand));
                RateScheduleListContextMenu.Add(new MenuItem("Copy", null, "CopyGeometry", CopyRateScheduleCommand));
                RateScheduleListContextMenu.Add(new MenuItem("Delete", null, "DeleteGeometry", DeleteRateScheduleCommand));
            }
        }

        /// <summary>
        /// AddRateScheduleDetailContextMenu
        /// </summary>
        private void AddRateScheduleDetailContextMenu()
        {
            // The collection is reused after the first call and only emptied on later calls, so
            // views bound to it keep the same instance.
            if (RateScheduleDetailContextMenu == null)
            {
                RateScheduleDetailContextMenu = new SpecialisedObservableCollection<MenuItem>();
            }
            else
            {
                // Cleanup empties the existing menu before the entries for the current rate type
                // are added again.
                RateScheduleDetailContextMenu.Cleanup();
            }

            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "7B4E6C2C-E621-4CE6-A52F-0800757A8C8D").Permission)
            {
                RateScheduleDetailContextMenu.Add(new MenuItem("Edit", null, "EditGeometry", EditRateScheduleDetailCommand));
                // With Copy the menu reads Edit, Copy, Delete; without it, Edit, Delete.
                if (IsCopyVisible)
                {
                    RateScheduleDetailContextMenu.Add(new MenuItem("Copy", null, "CopyGeometry", CopyRateScheduleDetailCommand));
                }
                RateScheduleDetailContextMenu.Add(new MenuItem("Delete", null, "DeleteGeometry", DeleteRateDetailCommand));
            }
        }
        #endregion

        #region AddApplicableForInvListContextMenu
        /// <summary>
        /// Single Delete entry for the applicable-for list, added only under the Schedulerates key.
        /// </summary>
        private void AddApplicableForInvListContextMenu()
        {
            ApplicableForListInvContextMenu = new SpecialisedObservableCollection<MenuItem>();
            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "7B4E6C2C-E621-4CE6-A52F-0800757A8C8D").Permission)
            {
                ApplicableForListInvContextMenu.Add(new MenuItem("Delete", null, "DeleteGeometry", DeleteApplicableRateScheduleCommand));
            }
        }
        #endregion

        /// <summary>
        /// Method to check the access for edit rate schedule button
        /// </summary>
        private bool CanEditRateSchedule()
        {
            // Edit, copy and delete of schedules share this condition. Their permission check
            // happens when the context menu is built, not here.
            return _isCoyActive && RateScheduleList != null && RateScheduleList.SelectedItem != null;
        }

        /// <summary>
        /// Method To Check Access For Copy Rate Schedule
        /// </summary>
        private bool CanCopyRateSchedule()
        {
            return _isCoyActive && RateScheduleList != null && RateScheduleList.SelectedItem != null;
        }

        /// <summary>
        /// Method To Check Access To Delete Rate Schedule
        /// </summary>
        private bool CanDeleteRateSchedule()
        {
            return _isCoyActive && RateScheduleList != null && RateScheduleList.SelectedItem != null;
        }

        /// <summary>
        /// Method to check the access to export
        /// </summary>
        private bool CanExport()
        {
            // Needs only a selected schedule; unlike the other predicates it ignores whether the
            // company is active.
            return _rateScheduleList != null && _rateScheduleList.SelectedItem != null;
        }

        /// <summary>
        /// Method to export 
        /// </summary>
        private async void Export()
        {
            // Async void wrapper so the parameterless RelayCommand can start the export.
            await ExportAsync();
        }

        /// <summary>
        /// Method to export the details of the selected rate schedule 
        /// </summary>
        /// <returns>Task</returns>
        private async Task ExportAsync()
        {
            // Exports the selected schedule: it looks up the report definition, binds the schedule
            // id, queues the report and passes the request id on for download.
            Contracts.DtoClasses.ReportLight reportRequest = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // Any other request in flight is cancelled, and this token serves both the lookup and
            // the queue call.
            var token = CreateCurrentCancelationToken();
            try
            {
                // The report is found by the filename key of ReportMaster.InvoiceRateScheduleMain.
                // A cancelled lookup leaves the request null and ends with the "No details found."
                // alert.
                reportRequest = await this.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.InvoiceRateScheduleMain), token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Without a report definition nothing is queued.
            if (reportRequest != null)
            {
                // The format is set to NotSpecified before queuing.
                reportRequest.ReportFormat = ReportExportTypes.NotSpecified;
                foreach (var reportParameter in reportRequest.ReportParameters)
                {
                    // Every parameter whose name contains "@sIsrId" receives the selected
                    // schedule's id, wrapped in a list.
                    if (reportParameter.ParameterName.Contains("@sIsrId"))
                    {
                        reportParameter.ValueToSet = new List<object> { RateScheduleList.SelectedItem.IsrId };
                    }
                }

                AddIsBusy();
                try
                {
                    // The returned request id is kept in a field and, if not blank, sent on to the
                    // download queue.
                    this._reportRequestId = await base.VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A blank id counts as failure and the user is asked to try again.
                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                    SendRequestMessenger(_reportRequestId);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
            }
        }

        /// <summary>
        /// Method to send download request messenger
        /// </summary>
        /// <param name="reportRequestId">String</param>
        private void SendRequestMessenger(string reportRequestId)
        {
            // Builds a queue request that opens the file once it is downloaded and shows the given
            // success message.
            CustomQueueRequest request = new CustomQueueRequest();
            request.RequestId = reportRequestId;
            request.OpenDownloadedFile = true;
            request.ShowFileDownloadedMessage = true;
            request.SuccessMessage = "Report exported successfully.";
            // Sent as an Add change on this tab's NavigationContext.ID token, so only listeners
            // for that token receive it.
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(request, ChangeTypes.Add, this.NavigationContext.ID));
        }

        /// <summary>
        /// Check and get Attribute List
        /// </summary>
        private async Task GetSalesInvoiceHeaderAttributeList(CancellationToken token)
        {
            // Unlike PrepareAttribute, this reloads the description definitions on every Refresh.
            // A cancelled call leaves the field unchanged.
            this.AddIsBusy();
            try
            {
                // Loads the attribute definitions for rate line descriptions.
                _salesInvoiceHeaderAttribute = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("INVSRDetailDesc", token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Lists the line description columns held in the rate line's description mask.
        /// </summary>
        private void GetSalesInvoiceHeaderAttribute(InvoiceSchRateDetailsWrapperViewModel rateDetail)
        {
            // Clears the text when there is no row or there are no definitions.
            if (rateDetail == null || _salesInvoiceHeaderAttribute == null || !_salesInvoiceHeaderAttribute.Any())
            {
                DescriptionList = null;
                return;
            }

            // A null description mask counts as 0, which selects no descriptions.
            _attributeManagerHob = new AttributeManager<InvoiceScheduleRateDetailDescriptionAttribute>(_salesInvoiceHeaderAttribute, rateDetail.FnlDescAttribute ?? 0);
            // Joins the descriptions whose bit is set in the mask. For example, with definitions
            // A=1, B=2, C=4 and a mask of 5, the result is "A, C".
            DescriptionList = string.Join(", ", _salesInvoiceHeaderAttribute.Where(x => (_attributeManagerHob.CurrentAttributeValue & x.BitValue) > 0).Select(x => x.AttributeDescription));
        }

        /// <summary>
        /// Releases the child view models, the menus and the cached attribute data, drops the
        /// commands, and removes the messenger registrations.
        /// </summary>
        public override void Cleanup()
        {
            // The backing fields are cleared directly, so no property-changed notifications fire
            // during teardown.
            if (_rateScheduleList != null)
            {
                _rateScheduleList.Cleanup();
                _rateScheduleList = null;
            }
            if (_rateApplicableDetails != null)
            {
                _rateApplicableDetails.Cleanup();
                _rateApplicableDetails = null;
            }
            if (_standardRateDetails != null)
            {
                _standardRateDetails.Cleanup();
                _standardRateDetails = null;
            }
            if (_hobRateDetails != null)
            {
                _hobRateDetails.Cleanup();
                _hobRateDetails = null;
            }
            if (_setSelectedApplicableDetail != null)
            {
                _setSelectedApplicableDetail.Cleanup();
                _setSelectedApplicableDetail = null;
            }
            if (_rateScheduleListContextMenu != null)
            {
                _rateScheduleListContextMenu.Cleanup();
                _rateScheduleListContextMenu = null;
            }
            if (_rateScheduleDetailContextMenu != null)
            {
                _rateScheduleDetailContextMenu.Cleanup();
                _rateScheduleDetailContextMenu = null;
            }
            if (_listOfAttribute != null)
            {
                _listOfAttribute.Clear();
                _listOfAttribute = null;
            }
            // Clearing empties the list object that was passed into the constructor, so any other
            // holder of that list sees it empty too.
            if (_attributeDefinitionsForInvSRDetails != null)
            {
                _attributeDefinitionsForInvSRDetails.Clear();
                _attributeDefinitionsForInvSRDetails = null;
            }
            if (_setSelectedDetail != null)
            {
                _setSelectedDetail.Cleanup();
                _setSelectedDetail = null;
            }
            // Dropping the command fields means the next read of a command property after Cleanup
            // creates a new command.
            _attributeManager = null;
            _attributeManagerHob = null;
            _salesInvoiceHeaderAttribute = null;
            _getLineDescCommand = null;
            _addRateScheduleCommand = null;
            _editRateScheduleCommand = null;
            _copyRateScheduleCommand = null;
            _addRateDetailScheduleCommand = null;
            _editRateScheduleDetailCommand = null;
            _addCustomerDetailsCommand = null;
            _applicableForCommand = null;
            _detailsCommand = null;
            _deleteRateScheduleCommand = null;
            _deleteApplicableRateScheduleCommand = null;
            _rateScheduleSearchCommand = null;
            _deleteRateDetailCommand = null;
            _copyRateScheduleDetailCommand = null;
            _exportCommand = null;
            _showStandardRateCommand = null;
            _showHOBRateCommand = null;
            // Each Unregister uses the same message type and token as the matching Register in the
            // constructor, so none of the three routes delivers to this instance any more.
            Messenger.Default.Unregister<InvoiceSchRateDetailsWrapperViewModel>(this, "Add Update Rate Schedule Detail Token", OnItemSelectionChanged);
            Messenger.Default.Unregister<EntityChangedMessage<InvoiceRateScheduleMainWrapperViewModel>>(this, OnRateScheduleListUpdated);
            Messenger.Default.Unregister<InvoiceSchRateDetailsWrapperViewModel>(this, this.NavigationContext.ID, OnItemSelectionChanged);
            // The base cleanup runs last, after this class has released what it owns.
            base.Cleanup();
        }
        #endregion
    }
}
