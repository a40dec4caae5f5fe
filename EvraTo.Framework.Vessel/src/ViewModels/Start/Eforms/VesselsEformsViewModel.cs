/*
 * Drives a screen that lists the electronic forms of one vessel. It loads the vessel header, the
 * vessel's form statistics and every page of its templates, then builds a three-level tree: a
 * VESSEL root, TYPE nodes per form type, and TEMPLATE leaves that each hold the newest version of
 * one description. Picking a vessel runs Refresh, which clears all per-vessel state before
 * reloading it. Selecting any tree node releases the previous cancellation token and loads that
 * node's form history with a new one. Copy, delete, unlock and editor callbacks reload both
 * history and statistics, and every property change re-queries the six row and template commands.
 */
using GalaSoft.MvvmLight.Command;
using PagedSharedData = EvraTo.DataServices.Shared;
using SharedData = EvraTo.DataServices.Shared.Contracts;
using SharedModels = EvraTo.DataServices.Shared.Contracts.Common;
using SharedEnum = EvraTo.DataServices.Shared.Enumerations.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls.Input.DataValidationTranslation;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Eform;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Menu;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Eforms
{
    /// <summary>
    /// Loads are wrapped in AddIsBusy and RemoveIsBusy from the base class. Before most reloads the
    /// current cancellation token is released and a new one is fetched, and that new token is
    /// passed to every request of the reload.
    /// </summary>
    public class VesselsEformsViewModel : BaseNavigationViewModel
    {
        #region PROPERTIES

        #region Can

        /// <summary>
        /// Reads the permission of a fixed security key in the Vessel module on each access. Its
        /// only use is in InitialiseContextMenu, which adds the Unlock entry when it is true.
        /// </summary>
        public bool CanUnlockEform
        {
            get
            {
                return VMService.ModuleService.GetSecurityKey(
                    "Vessel",
                    "9DDB75C2-D6DE-4338-9081-1F68C83A724F").Permission;
            }
        }

        #endregion

        #region Observable

        /// <summary>
        /// Created in Initialise with VesselSelectedFilterAction as its callback. Its
        /// inactive-template switch shapes the tree, and its due, overdue and never-done switches
        /// go into each history request.
        /// </summary>
        private VesselsEformsSideFilterViewModel _sideListFilter;

        public VesselsEformsSideFilterViewModel SideListFilter
        {
            get => _sideListFilter;
            set => Set(() => SideListFilter, ref _sideListFilter, value);
        }

        /// <summary>
        /// Replaced as a whole by LoadEformTemplates, Search and ClearSearch. When built it holds a
        /// single VESSEL root, and the rest of the tree hangs below that root.
        /// </summary>
        private List<EformTemplateHierarchy> _eformTemplateHierarchy;

        public List<EformTemplateHierarchy> EformTemplateHierarchy
        {
            get => _eformTemplateHierarchy;
            set => Set(() => EformTemplateHierarchy, ref _eformTemplateHierarchy, value);
        }

        private EformTemplateHierarchy _selectedEformTemplate;

        public EformTemplateHierarchy SelectedEformTemplate
        {
            get => _selectedEformTemplate;
            // A non-null value starts a history load. Selecting any node other than the root first
            // clears the due, overdue and never-done switches. IsTemplateNodeSelected is then
            // updated, the old token is released and GetEforms runs without being awaited. Set's
            // result is ignored, so assigning the same node again still reloads. Assigning null,
            // as LoadEformTemplates and CleanupEformProperties do, only stores the value and
            // raises the change.
            set
            {
                Set(() => SelectedEformTemplate, ref _selectedEformTemplate, value);

                if (SelectedEformTemplate != null)
                {
                    // RefreshEformsData sets these switches and then selects the root. Since only
                    // a non-root selection clears them, they stay in force until a type or
                    // template node is picked.
                    if (!string.Equals(SelectedEformTemplate.Node, "VESSEL") && SideListFilter != null)
                    {
                        SideListFilter.SetDueOverdueFilters(false, false);
                        SideListFilter.SetNeverdoneFilters(false);
                    }

                    // The backing field is written directly, without Set, so the notification for
                    // the read-only property is raised here by hand, even when the value has not
                    // changed.
                    _isTemplateNodeSelected = string.Equals(SelectedEformTemplate.Node, "TEMPLATE");
                    RaisePropertyChanged(() => IsTemplateNodeSelected);

                    ReleaseCurrentCancelationToken();
                    var token = GetCurrentCancellationToken();

                    // The task is discarded because GetEforms catches its own errors. A later
                    // selection releases the token passed here and takes a new one.
                    _ = GetEforms(token);
                }
            }
        }

        private SpecialisedObservableCollection<MenuItem> _contextMenu;
        /// <summary>
        /// Built on the first read and then kept, so the permission checks in InitialiseContextMenu
        /// run once for each instance of this view model.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> ContextMenu => _contextMenu ??= InitialiseContextMenu();

        private bool _isTemplateTreeOpen = true;

        public bool IsTemplateTreeOpen
        {
            get => _isTemplateTreeOpen;
            set => Set(() => IsTemplateTreeOpen, ref _isTemplateTreeOpen, value);
        }

        /// <summary>
        /// GetEforms replaces this with a new empty collection when a template node is selected,
        /// then adds rows to it one by one. CleanupEformProperties calls Cleanup on it and sets it
        /// to null.
        /// </summary>
        private SpecialisedObservableCollection<EformHistoryViewModel> _eformList;

        public SpecialisedObservableCollection<EformHistoryViewModel> EformList
        {
            get => _eformList;
            set => Set(() => EformList, ref _eformList, value);
        }

        /// <summary>
        /// The row that View, Edit, Copy, Delete and Unlock act on. Every property change of this
        /// view model re-raises CanExecuteChanged on those commands through
        /// ViewModel_PropertyChanged.
        /// </summary>
        private EformHistoryViewModel _selectedEform;

        public EformHistoryViewModel SelectedEform
        {
            get => _selectedEform;
            set => Set(() => SelectedEform, ref _selectedEform, value);
        }

        /// <summary>
        /// Created in GetVesselHeaderDetail and disposed by CleanupEformProperties. Because Refresh
        /// runs the cleanup before loading the header, each Refresh works with a new instance. Its
        /// VesselDetail.Name is passed to the non-HTML form editor.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        private SharedModels.UserMenuItem _selectedVessel;

        /// <summary>
        /// Its Identifier keys the requests for templates, history, statistics, copy and editors.
        /// Its DisplayText becomes the title of the tree root, "All Forms for" followed by the
        /// name.
        /// </summary>
        public SharedModels.UserMenuItem SelectedVessel
        {
            get => _selectedVessel;
            set => Set(() => SelectedVessel, ref _selectedVessel, value);
        }

        private string _searchText;

        public string SearchText
        {
            get => _searchText;
            set
            {
                // CanExecuteChanged is raised only when the text actually changed. The
                // null-conditional skips this until SearchCommand has been read once, because that
                // read is what creates the command.
                if (Set(() => SearchText, ref _searchText, value))
                    _searchCommand?.RaiseCanExecuteChanged();
            }
        }

        private VesselEformStatisticsDetail _eformStatisticsDetail;

        /// <summary>
        /// Replaced by each GetEformsStatisticsAsync call that has a vessel id. When there is no
        /// vessel id it keeps its previous value.
        /// </summary>
        public VesselEformStatisticsDetail EformStatisticsDetail
        {
            get => _eformStatisticsDetail;
            set => Set(() => EformStatisticsDetail, ref _eformStatisticsDetail, value);
        }

        /// <summary>
        /// True only while a TEMPLATE leaf is selected. Only the SelectedEformTemplate setter
        /// writes it, and only for non-null selections.
        /// </summary>
        private bool _isTemplateNodeSelected;
        public bool IsTemplateNodeSelected => _isTemplateNodeSelected;

        #endregion

        /// <summary>
        /// Filled asynchronously by GetUser. While it is null, CanAddEform, CanViewEform and
        /// CanEditEform all return false.
        /// </summary>
        private SharedModels.User _user;
        /// <summary>
        /// Flat list of every template version returned for the vessel, inactive ones included.
        /// Tree building, search and the lookups in Add, View and Edit all read from it, and each
        /// entry caches its own TemplateByteStream once fetched. It is set to null on every vessel
        /// refresh and on Cleanup.
        /// </summary>
        private List<EformTemplate> _allEformTemplates;

        #region Commands

        #region Add

        /// <summary>
        /// Each command is created on first read and bound to its Can method.
        /// ViewModel_PropertyChanged re-raises CanExecuteChanged on Add, View, Edit, Copy, Delete
        /// and Unlock after any property change.
        /// </summary>
        private RelayCommand _addEformCommand;
        public RelayCommand AddEformCommand => _addEformCommand ??= new RelayCommand(AddEform, CanAddEform);

        #endregion

        #region View

        private RelayCommand _viewEformCommand;
        public RelayCommand ViewEformCommand => _viewEformCommand ??= new RelayCommand(ViewEform, CanViewEform);

        #endregion

        #region Edit

        private RelayCommand _editEformCommand;
        public RelayCommand EditEformCommand => _editEformCommand ??= new RelayCommand(EditEform, CanEditEform);

        #endregion

        #region Copy

        private RelayCommand _copyEformCommand;
        public RelayCommand CopyEformCommand => _copyEformCommand ??= new RelayCommand(CopyEform, CanCopyEform);

        #endregion

        #region Delete

        private RelayCommand _deleteEformCommand;
        public RelayCommand DeleteEformCommand => _deleteEformCommand ??= new RelayCommand(DeleteEform, CanDeleteEform);

        #endregion

        #region Unlock

        private RelayCommand _unlockEformHistoryCommand;
        /// <summary>
        /// Its CanExecute does not consult CanUnlockEform. The permission only decides whether the
        /// context menu offers the entry.
        /// </summary>
        public RelayCommand UnlockEformHistoryCommand => _unlockEformHistoryCommand ??= new RelayCommand(UnlockEformHistory, CanUnlockEformHistory);

        #endregion

        #region Search

        private RelayCommand _searchCommand;
        /// <summary>
        /// CanSearch depends only on SearchText. Its CanExecuteChanged is raised from the
        /// SearchText setter and not from ViewModel_PropertyChanged.
        /// </summary>
        public RelayCommand SearchCommand => _searchCommand ??= new RelayCommand(Search, CanSearch);

        #endregion

        #region Clear Search

        private RelayCommand _clearSearchCommand;
        public RelayCommand ClearSearchCommand => _clearSearchCommand ??= new RelayCommand(ClearSearch, CanClearSearch);

        #endregion

        #region Statistics Data

        /// <summary>
        /// The four count buttons have no CanExecute, so they are enabled even before any data has
        /// loaded. Each one sets the side filter switches and then reselects the root node.
        /// </summary>
        private RelayCommand _statisticsAllCountHitCommand;
        public RelayCommand StatisticsAllCountHitCommand => _statisticsAllCountHitCommand ??= new RelayCommand(StatisticsAllCountHit);

        private RelayCommand _statisticsDueCountHitCommand;
        public RelayCommand StatisticsDueCountHitCommand => _statisticsDueCountHitCommand ??= new RelayCommand(StatisticsDueCountHit);

        private RelayCommand _statisticsOverdueCountHitCommand;
        public RelayCommand StatisticsOverdueCountHitCommand => _statisticsOverdueCountHitCommand ??= new RelayCommand(StatisticsOverdueCountHit);

        private RelayCommand _statisticsNeverDoneCountHitCommand;
        public RelayCommand StatisticsNeverDoneCountHitCommand => _statisticsNeverDoneCountHitCommand ??= new RelayCommand(StatisticsNeverDoneCountHit);

        #endregion

        #region Refresh

        private RelayCommand _refreshCommand;

        /// <summary>
        /// Reloads statistics and templates for the current vessel. Unlike Refresh it does not
        /// reload the header or clear state first, but the rebuilt tree still selects the root
        /// again.
        /// </summary>
        public RelayCommand RefreshCommand => _refreshCommand ??= new RelayCommand(async () =>
            await RefreshCollection());

        #endregion

        #endregion

        #endregion

        /// <summary>
        /// Passes the screen titles and the icon to the base navigation view model. All other setup
        /// happens in Initialise.
        /// </summary>
        public VesselsEformsViewModel() : base("Vessel Electronic Forms", "Vessel EForms",
            new ResourceIcon("VesselGeometry"))
        {

        }

        #region INIT
        /// <summary>
        /// Hooks the command refresh handler, creates the side filter and starts fetching the user
        /// without awaiting it, so the first loads can start before _user is set. In vessel view
        /// the module's current vessel is loaded right away. Otherwise only a prompt is shown, and
        /// loading waits for a vessel to be picked in the side filter.
        /// </summary>
        protected override void Initialise()
        {
            PropertyChanged += ViewModel_PropertyChanged;
            SideListFilter = new VesselsEformsSideFilterViewModel(NavigationContext, VesselSelectedFilterAction);
            // The vessel list is opened only when the screen is not tied to a single vessel.
            SideListFilter.IsVesselsOpen = !IsVesselView;
            GetUser();

            if (IsVesselView)
            {
                // This item only has to be non-null to get past Refresh's null check. In vessel
                // view Refresh replaces it with its own item built from the same vessel id.
                var item = new SharedModels.UserMenuItem()
                {
                    Identifier = VMService.ModuleService.VesselDetails.VesselId
                };

                Refresh(item);
            }
            else
            {
                // The OK button has an empty action. After the alert closes, the screen stays
                // empty until a vessel is chosen.
                var dialogParam = new DialogParametersExtended(
                    "Alert",
                    "Select a vessel to continue",
                    "InfoGridGeometry",
                    new ButtonCommand("Ok", () =>
                    {
                    })
                );

                VMService.DialogService.Custom(dialogParam);
            }
        }
        
        /// <summary>
        /// Steps run in a fixed order: check the vessel, clear all per-vessel state, load the
        /// header, then take a new token for statistics and finally for templates. The header comes
        /// first because it may fill DisplayText, which the tree root's title uses. A failure in
        /// the header or statistics shows an alert and loading continues; LoadEformTemplates
        /// reports its own failures.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            // A null parameter returns before SelectedVessel or any other state is touched.
            if (parameter == null)
                return;

            SelectedVessel = parameter as SharedModels.UserMenuItem;

            // Outside vessel view, anything that is not a vessel menu item with an identifier
            // reopens the vessel list and stops. SelectedVessel already holds the value assigned
            // above, which is null when the cast fails.
            if (!IsVesselView &&
                (SelectedVessel == null || SelectedVessel.Identifier is null ||
                 (parameter as SharedModels.UserMenuItem).UserMenuItemType != SharedEnum.UserMenuItemType.Vessel))
            {
                SideListFilter.IsVesselsOpen = !IsVesselView;
                return;
            }

            // In vessel view the incoming item is ignored, and the vessel id always comes from the
            // module's current vessel.
            if (IsVesselView)
            {
                var vessel = new SharedModels.UserMenuItem()
                {
                    Identifier = VMService.ModuleService.VesselDetails.VesselId
                };
                SelectedVessel = vessel;
            }

            // Drops the old vessel's templates, tree, selection, history list and header, so
            // nothing from the previous vessel stays visible while the new one loads.
            CleanupEformProperties();

            try
            {
                await GetVesselHeaderDetail(SelectedVessel.Identifier);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, $"Cannot load vessel details {e.Message}");
            }

            // A new token is taken only after the header load; the header request itself receives
            // no token from this method.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            try
            {
                await GetEformsStatisticsAsync(token);
            }
            catch (Exception e)
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, $"Cannot load Eform statistics {e.Message}");
            }

            // Not wrapped in a try, because LoadEformTemplates catches its own exceptions and
            // shows them as an alert.
            await LoadEformTemplates(token);
        }

        /// <summary>
        /// Reloads statistics and then templates one after the other, under a single busy marker
        /// and a new token. Only cancellation is caught here. The templates reload rebuilds the
        /// tree and selects the root again, so an earlier type or template selection is not kept.
        /// </summary>
        private async Task RefreshCollection()
        {
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                await GetEformsStatisticsAsync(token);
                await LoadEformTemplates(token);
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
        /// Runs for every property change, whatever its name, so each of the six commands
        /// re-evaluates its Can method whenever a selection or any other bound value changes.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            AddEformCommand.RaiseCanExecuteChanged();
            ViewEformCommand.RaiseCanExecuteChanged();
            EditEformCommand.RaiseCanExecuteChanged();
            CopyEformCommand.RaiseCanExecuteChanged();
            DeleteEformCommand.RaiseCanExecuteChanged();
            UnlockEformHistoryCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Runs as async void from Initialise, so nothing waits for it. When the session returns
        /// null, _user keeps whatever value it had before.
        /// </summary>
        private async void GetUser()
        {
            var user = await VMService.UserSessionData.GetCurrentUser();

            if (user is not null)
                _user = user;
        }

        #endregion

        #region CONTEXT MENU

        /// <summary>
        /// View is always added. Edit, Copy and Delete each need the permission of their own
        /// security key, and Unlock needs CanUnlockEform. These checks only decide which entries
        /// exist; whether an entry is enabled is still up to its command.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> InitialiseContextMenu()
        {
            var contextMenu = new SpecialisedObservableCollection<MenuItem>()
            {
                new()
                {
                    Label = "View",
                    Command = ViewEformCommand,
                    Icon = new ResourceIcon("ViewGeometry"),
                }
            };

            if (VMService.ModuleService.GetSecurityKey("Vessel",
                    "C509D516-90A6-4F9B-8DF6-9D1082BFB42D").Permission)
                contextMenu.Add(new MenuItem()
                {
                    Label = "Edit",
                    Command = EditEformCommand,
                    Icon = new ResourceIcon("EditGeometry"),
                });

            if (VMService.ModuleService.GetSecurityKey("Vessel",
                    "A3F4BC94-63C4-472B-B75C-86C14DC79CED")
                .Permission)
                contextMenu.Add(new MenuItem()
                {
                    Label = "Copy",
                    Command = CopyEformCommand,
                    Icon = new ResourceIcon("CopyGeometry"),
                });

            if (VMService.ModuleService.GetSecurityKey("Vessel",
                    "8DA4D190-BEAA-40B2-A409-0455DA456431")
                .Permission)
                contextMenu.Add(new MenuItem()
                {
                    Label = "Delete",
                    Command = DeleteEformCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                });

            if (CanUnlockEform)
                contextMenu.Add(new MenuItem()
                {
                    Label = "Unlock",
                    Command = UnlockEformHistoryCommand,
                    Icon = new ResourceIcon("ControllerUnLockGeometry"),
                });

            return contextMenu;
        }

        #endregion

        #region VESSEL VIEW

        /// <summary>
        /// Called by the side filter when a vessel is picked. The search text is cleared because
        /// Refresh builds the new vessel's tree unfiltered.
        /// </summary>
        private void VesselSelectedFilterAction()
        {
            SearchText = null;
            Refresh(SideListFilter.SelectedVesselFilter);
        }

        #endregion

        #region INFO

        /// <summary>
        /// Reuses the header view model when one exists and creates it otherwise; after Refresh's
        /// cleanup it is always new. The busy marker covers only the detail request. If the
        /// selected vessel has no display text, as with the id-only item built in vessel view, the
        /// loaded vessel name is copied into it for the tree title.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }

            if (SelectedVessel != null && string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
            {
                SelectedVessel.DisplayText = VesselHeaderDetail.VesselDetail.Name;
            }
        }

        #endregion

        #region DATA RETRIVAL

        /// <summary>
        /// Fetches every page of templates for the vessel and the list of form types. It turns the
        /// templates into EformTemplate objects labelled with their type description, builds the
        /// tree, and selects the root, which starts the history load. Any exception is shown as an
        /// alert instead of being rethrown.
        /// </summary>
        private async Task LoadEformTemplates(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // showActive becomes false, the default bool, when the side filter asks to include
                // inactive templates.
                var showActive = true;

                if (SideListFilter != null)
                {
                    if (SideListFilter.ShowInactiveTemplate)
                    {
                        showActive = default;
                    }
                }

                // Templates are requested regardless of their active state. Active-only filtering
                // is done afterwards in memory, using showActive.
                var req = new SharedData.Common.EformTemplatesRequest()
                {
                    IsActive = null,
                    IsLatestTemplateByDescription = false
                };

                // Without a vessel identifier the request carries no VesselId.
                if (SelectedVessel is not null &&
                    !string.IsNullOrWhiteSpace(SelectedVessel!.Identifier))
                {
                    req.VesselId = SelectedVessel!.Identifier;
                }

                // The same request object is reused for every page; only its PageNumber is raised.
                var pageReq = new SharedData.PagedRequest() { PageNumber = 1 };

                var pagedEform = await VMService.DataService.VesselServiceCoreAPI.GetEformTemplatePaged(
                    new CorePagedRequest<SharedData.Common.EformTemplatesRequest>(pageReq, req),
                    token);
                var eformTypeReq = new SharedData.Common.EformTemplatesRequest()
                {
                    VesselId = req.VesselId,
                    IsActive = null
                };

                // The form types are fetched once and used only to look up each template's type
                // description.
                var eformsType = await VMService.DataService.VesselServiceCoreAPI.GetEformTypes(eformTypeReq, token);

                // Page one's TotalPages decides how many more pages are fetched. For example,
                // TotalPages 3 fetches pages 2 and 3 and appends their rows to page one's Result;
                // TotalPages 0 or 1 fetches nothing more.
                if (pagedEform != null && pagedEform.TotalPages > 1)
                {
                    while (pagedEform.TotalPages > pageReq.PageNumber)
                    {
                        pageReq.PageNumber += 1;
                        var pagedEformNext = await VMService.DataService.VesselServiceCoreAPI.GetEformTemplatePaged(
                            new CorePagedRequest<SharedData.Common.EformTemplatesRequest>(pageReq, req),
                            token);

                        // Null or empty later pages are skipped without ending the loop.
                        if (pagedEformNext is not null && pagedEformNext.Result is not null &&
                            pagedEformNext.Result.Any())
                        {
                            pagedEform.Result.AddRange(pagedEformNext.Result);
                        }
                    }
                }

                if (pagedEform is not null && pagedEform.Result is not null && pagedEform.Result.Any())
                {
                    // The list is replaced only when the service returned rows. A template whose
                    // type id matches no form type gets an empty description, and such templates
                    // group under a type node with an empty title.
                    _allEformTemplates = pagedEform.Result.Select(x => new EformTemplate
                    {
                        Description = x.Description,
                        EformTemplateId = x.EformTemplateId,
                        EformType = x.EformType,
                        EformTypeId = x.EformTypeId,
                        FormName = x.FormName,
                        Interval = x.Interval,
                        IsActive = x.IsActive,
                        IsActiveSs2 = x.IsActiveSs2,
                        IsDeprecated = x.IsDeprecated,
                        KeyField = x.KeyField,
                        Version = x.Version,
                        TemplateHtmlContent = x.TemplateHtmlContent,
                        EformTypeDescription = (eformsType != null && eformsType.Any(y => y.EformTypeId == x.EformTypeId)) ? eformsType.FirstOrDefault(z => z.EformTypeId == x.EformTypeId).Description : string.Empty
                    }).ToList();
                }

                // Also hit when a reload returns nothing: _allEformTemplates keeps the previous
                // list in that case, so the check fails only when no load has succeeded since the
                // vessel was last selected. The early return drops the busy marker here because the
                // closing RemoveIsBusy at the end is skipped.
                if (_allEformTemplates == null || !_allEformTemplates.Any())
                {
                    // The interpolated empty string leaves only the fixed message text.
                    VMService.DialogService.AlertOnUI(MessageType.Failure, $"Cannot locate Eform Templates {string.Empty}");
                    RemoveIsBusy();
                    return;
                }

                // Groups templates by Description and keeps the highest Version of each group for
                // display. With showActive, inactive versions are removed before grouping, so the
                // newest active version is shown. Example: for version 1 active and version 2
                // inactive, version 1 is shown when showActive is true and version 2 when it is
                // false.
                var groupedTemplates = showActive ? _allEformTemplates.Where(x => x.IsActiveSs2 == true).GroupBy(x => x.Description).ToList() : _allEformTemplates.GroupBy(x => x.Description).ToList();
                List<EformTemplate> eformTemplatesForDisplay = new();
                foreach (var groupedTemplate in groupedTemplates)
                {
                    eformTemplatesForDisplay.Add(groupedTemplate.OrderByDescending(o => o.Version).FirstOrDefault());
                }

                // The root is expanded. Its TYPE children are grouped by type description and type
                // id and ordered by description. Each type node stores the type id in
                // EformTemplateId, which GetEforms sends as the category. TEMPLATE leaves are
                // ordered by description, carry the template object as Entity, and have no
                // children.
                EformTemplateHierarchy = new List<EformTemplateHierarchy> {
                    new()
                    {
                        // A leaf's IsActive is true when any version in its description group is
                        // active. When showActive is true, each group already contains only active
                        // versions, so every leaf shown is active.
                        Entity = null,
                        EformTemplateId = null,
                        EformDescription = null,
                        EformName = null,
                        TemplateTitle = "All Forms for " + SelectedVessel.DisplayText,
                        TemplateKeyField = null,
                        Node = "VESSEL",
                        IsNodeExpanded = true,
                        IsActive = true,
                        Children = eformTemplatesForDisplay
                        .GroupBy(x => new { x.EformTypeDescription, x.EformTypeId })
                        .OrderBy(o => o.Key.EformTypeDescription)
                        .Select(eformType => new EformTemplateHierarchy()
                        {
                           Entity = null,
                           EformTemplateId = eformType.Key.EformTypeId,
                           EformDescription = null,
                           EformName = null,
                           TemplateTitle = eformType.Key.EformTypeDescription,
                           TemplateKeyField = null,
                           Node = "TYPE",
                           IsActive = true,
                           Children = eformType.OrderBy(o => o.Description).Select(template => new EformTemplateHierarchy()
                               {
                                   Entity = template,
                                   EformTemplateId = template.EformTemplateId,
                                   EformDescription = template.Description,
                                   EformName = template.FormName,
                                   TemplateTitle = template.Description,
                                   TemplateKeyField = template.KeyField,
                                   TemplateInterval = template.Interval,
                                   Node = "TEMPLATE",
                                   TemplateLatestVersion = template.Version,
                                   Children = null,
                                   IsActive = groupedTemplates?.FirstOrDefault(g => string.Equals(g.Key, template.Description)) is not null
                                    && groupedTemplates.FirstOrDefault(g => g.Key == template.Description).Any(t => t.IsActiveSs2)
                                }).ToList()
                            }).ToList()
                    }
                };

                // Listeners see the selection cleared before the root is selected again; the null
                // assignment itself starts no load.
                SelectedEformTemplate = null;
                if (EformTemplateHierarchy is not null &&
                    EformTemplateHierarchy.Any())
                {
                    // Selecting the root loads the latest records of all forms for the vessel
                    // through the setter.
                    SelectedEformTemplate = EformTemplateHierarchy.First();
                }
            }
            catch(Exception e)
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, $"Cannot locate Eform Templates {e.Message}");
            }
            RemoveIsBusy();
        }

        #endregion

        #region ADD

        /// <summary>
        /// Only TEMPLATE leaves carry an Entity, so Add stays disabled on the root and on type
        /// nodes. The leaf's template must also not be deprecated, and a user must be loaded.
        /// </summary>
        private bool CanAddEform()
        {
            return SelectedEformTemplate is not null &&
                   SelectedEformTemplate.Entity is not null &&
                   !SelectedEformTemplate.Entity.IsDeprecated &&
                   _user is not null;
        }

        /// <summary>
        /// The lookup by id returns the same object the leaf holds, because the leaves are built
        /// from _allEformTemplates. Content is fetched if not yet cached, and CanAddEform is
        /// checked again because the selection or user may have changed during the await. Inactive
        /// templates get an alert. Active ones open the HTML editor when EformType is "html" in any
        /// letter case, and the other editor otherwise.
        /// </summary>
        private async void AddEform()
        {
            EformTemplate eformTemplate = _allEformTemplates.FirstOrDefault(x => x.EformTemplateId == SelectedEformTemplate.EformTemplateId);
            await GetEformTemplateByteStream(eformTemplate);

            if (CanAddEform())
            {
                if (eformTemplate.IsActiveSs2)
                {
                    if (!string.IsNullOrWhiteSpace(SelectedEformTemplate.Entity.EformType) && SelectedEformTemplate.Entity.EformType.ToLower() == "html")
                    {
                        // The HTML editor receives the user id and CallActionGetEforms; the other
                        // editor receives the vessel name and the user's display name. Both get a
                        // null history record and false for the flag that ViewEform sets to true.
                        VMService.ModuleNavigationService.Vessel.EformAddEditHtmlView(NavigationContext,
                                SelectedVessel.Identifier, eformTemplate, null, ReloadEformsHandler, false,
                                _user.UserId,
                                CallActionGetEforms);
                    }
                    else
                    {
                        VMService.ModuleNavigationService.Vessel.NavigateAddEditEform(
                            SelectedVessel.Identifier,
                            VesselHeaderDetail.VesselDetail.Name,
                            eformTemplate,
                            null,
                            ReloadEformsHandler,
                            false,
                            _user.UserDisplayName);
                    }
                }
                else
                {
                    var dialogParameters = new DialogParameters()
                    {
                        Content = "This form cannot be reported as its been deactivated.",
                        OkButtonContent = "OK"
                    };

                    VMService.DialogService.Alert(dialogParameters);
                }
            }
        }

        #endregion

        #region VIEW

        private bool CanViewEform()
        {
            // Viewing needs only a selected row and a loaded user; locks and deprecation do not
            // matter.
            return SelectedEform is not null && _user is not null;
        }

        /// <summary>
        /// The editor is chosen by the record, not by the template: a row without Jsondata opens
        /// the non-HTML editor and a row with Jsondata opens the HTML editor. Both calls pass true
        /// for the flag that Add and Edit set to false. CanViewEform is checked again after the
        /// content fetch.
        /// </summary>
        private async void ViewEform()
        {
            EformTemplate eformTemplate = _allEformTemplates.FirstOrDefault(x => x.EformTemplateId == SelectedEform.EformTemplateId);
            await GetEformTemplateByteStream(eformTemplate);

            if (CanViewEform())
            {
                if (string.IsNullOrWhiteSpace(SelectedEform.Entity.Jsondata))
                {
                    VMService.ModuleNavigationService.Vessel.NavigateAddEditEform(SelectedVessel.Identifier,
                        VesselHeaderDetail.VesselDetail.Name, eformTemplate, SelectedEform.Entity,
                        ReloadEformsHandler, true, _user.UserDisplayName);
                }
                else
                {
                    VMService.ModuleNavigationService.Vessel.EformAddEditHtmlView(NavigationContext,
                        SelectedVessel.Identifier, eformTemplate, SelectedEform.Entity, ReloadEformsHandler, true,
                        _user.UserId, CallActionGetEforms);
                }
            }
        }

        #endregion

        #region EDIT

        private bool CanEditEform()
        {
            // Example: a row locked by another user disables Edit, and if that row has Jsondata it
            // enables Unlock. A lock held by the same display name still allows editing. A null
            // Deprecated counts as not deprecated.
            return SelectedEform is not null && _user is not null &&
                   (!SelectedEform.IsLocked || _user.UserDisplayName.Equals(SelectedEform.LockedBy)) &&
                   !SelectedEform.Deprecated.GetValueOrDefault();
        }

        /// <summary>
        /// Follows the same editor choice as ViewEform but passes false for the flag. CanEditEform
        /// is checked again after the awaited content fetch.
        /// </summary>
        private async void EditEform()
        {
            EformTemplate eformTemplate = _allEformTemplates.FirstOrDefault(x => x.EformTemplateId == SelectedEform.EformTemplateId);
            await GetEformTemplateByteStream(eformTemplate);

            if (CanEditEform())
            {
                if (string.IsNullOrWhiteSpace(SelectedEform.Entity.Jsondata))
                {
                    VMService.ModuleNavigationService.Vessel.NavigateAddEditEform(SelectedVessel.Identifier,
                        VesselHeaderDetail.VesselDetail.Name, eformTemplate, SelectedEform.Entity,
                        ReloadEformsHandler, false, _user.UserDisplayName);
                }
                else
                {
                    VMService.ModuleNavigationService.Vessel.EformAddEditHtmlView(NavigationContext,
                        SelectedVessel.Identifier, eformTemplate, SelectedEform.Entity, ReloadEformsHandler, false,
                        _user.UserId, CallActionGetEforms);
                }
            }
        }

        /// <summary>
        /// A non-null TemplateByteStream counts as already cached, so content is fetched once per
        /// template object. A failed fetch is swallowed and leaves the stream null, so the next
        /// open tries again while the caller still goes on to navigate. The request uses the
        /// current token without releasing it first.
        /// </summary>
        private async Task GetEformTemplateByteStream(EformTemplate eformTemplate)
        {
            if (eformTemplate != null && eformTemplate.TemplateByteStream == null)
            {
                AddIsBusy();
                try
                {
                    eformTemplate.TemplateByteStream = await VMService.DataService.VesselServiceCoreAPI.GetEformTemplateByteStream(eformTemplate.EformTemplateId, GetCurrentCancellationToken());
                    // Also stores the stream on the matching entry of the flat list, which is
                    // normally the same object as eformTemplate.
                    _allEformTemplates.FirstOrDefault(x => x.EformTemplateId == eformTemplate.EformTemplateId).TemplateByteStream = eformTemplate.TemplateByteStream;
                }
                catch (Exception)
                {
                    // do nothing
                }
                RemoveIsBusy();
            }
        }


        #endregion

        #region COPY

        private bool CanCopyEform()
        {
            // Convert.ToBoolean turns a null IsApplicableForCopy into false. No user check is made
            // here.
            return SelectedEform is not null &&
                   Convert.ToBoolean(SelectedEform.IsApplicableForCopy);
        }

        private void CopyEform()
        {
            // Only an explicit true from the dialog starts the copy; No or a null result does
            // nothing.
            var dialogParameters = new DialogParameters()
            {
                Content = "Are you sure you want to copy the selected item?",
                OkButtonContent = "Yes",
                CancelButtonContent = "No",
                Closed = value =>
                {
                    if (Equals(value, true))
                    {
                        _ = CopyEformAsync();
                    }
                }
            };
            VMService.DialogService.Confirm(dialogParameters);
        }

        private void VersionMismatchCopyAlertClosed(bool? createNew)
        {
            if (createNew.GetValueOrDefault())
            {
                AddEform();
            }
        }

        /// <summary>
        /// Copies the record on the server, then reloads history and statistics in parallel. The
        /// new CancellationToken is the default token, which can never be cancelled, so a selection
        /// change during the copy does not stop these calls. The row copied is whatever
        /// SelectedEform holds when the request is built.
        /// </summary>
        private async Task CopyEformAsync()
        {
            AddIsBusy();
            try
            {
                var token = new CancellationToken();

                var response = await VMService.DataService.VesselServiceCoreAPI.CopyEformHistory(new CopyEformHistoryRequest()
                {
                    EformHistoryId = SelectedEform.EformHistoryId,
                    UserName = _user.UserDisplayName
                }, token);

                if (response is not null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Eform successfully copied");
                    await Task.WhenAll(
                            GetEforms(token),
                            GetEformsStatisticsAsync(token)
                        );
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "Cannot copy Eform");
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, "Cannot copy Eform");
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region DELETE

        private bool CanDeleteEform()
        {
            // Unlike Edit, any lock blocks deletion, even one held by the current user. No user
            // check is made here.
            return SelectedEform is not null &&
                   !SelectedEform.IsLocked &&
                   !SelectedEform.Deprecated.GetValueOrDefault();
        }

        private void DeleteEform()
        {
            // Only an explicit true from the dialog starts the delete.
            var dialogParameters = new DialogParameters()
            {
                Content = "Are you sure you want to delete the selected item?",
                OkButtonContent = "Yes",
                CancelButtonContent = "No",
                Closed = value =>
                {
                    if (Equals(value, true))
                    {
                        _ = DeleteEformAsync();
                    }
                }
            };
            VMService.DialogService.Confirm(dialogParameters);
        }

        /// <summary>
        /// Sends the id from the row's Entity, where copying uses the row's own EformHistoryId. It
        /// uses the same never-cancelled default token and the same parallel reload as
        /// CopyEformAsync.
        /// </summary>
        private async Task DeleteEformAsync()
        {
            AddIsBusy();
            try
            {
                var token = new CancellationToken();

                var response = await VMService.DataService.VesselServiceCoreAPI.DeleteEformById(new DeleteEformByIdRequest()
                {
                    EformHistoryId = SelectedEform.Entity.EformHistoryId,
                    UserName = _user.UserDisplayName
                }, token);

                if (response is not null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Eform successfully deleted");
                    await Task.WhenAll(
                            GetEforms(token),
                            GetEformsStatisticsAsync(token)
                        );

                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "Cannot delete Eform");
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, "Cannot delete Eform");
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Unlock
        
        private bool CanUnlockEformHistory()
        {
            // Allows only locked rows that have Jsondata, which are the rows ViewEform and
            // EditEform open in the HTML editor.
            return SelectedEform is not null && SelectedEform.IsLocked &&
                   !string.IsNullOrWhiteSpace(SelectedEform.Entity.Jsondata);
        }

        private void UnlockEformHistory()
        {
            // The callback acts only on an explicit true. UpdateEforms is started without being
            // awaited and handles its own errors.
            VMService.DialogService.Confirm("Are you sure you want to unlock? Other user's changes will not be saved",
                result =>
                {
                    if (result.HasValue && result.Value)
                    {
                        // Modifies the selected record in place before saving; UpdateEforms locks
                        // it again if the save fails.
                        var historyEntity = SelectedEform.Entity;
                        historyEntity.IsLocked = false;
                        historyEntity.UnlockedBy = _user.UserDisplayName;
                        historyEntity.UnlockedOn = DateTime.Now;
                        UpdateEforms(historyEntity);
                    }
                }
            );
        }

        /// <summary>
        /// Saves the whole history entity and counts it as unlocked only when RecordsAffected is
        /// above zero. On success a new token is taken and history and statistics reload in
        /// parallel. A cancellation before the save completes leaves unlocked false, so the record
        /// is locked again in memory without an alert.
        /// </summary>
        private async Task UpdateEforms(EformHistory updatedHistory)
        {
            var unlocked = false;
            try
            {
                var response =
                    await VMService.DataService.VesselServiceCoreAPI.CreateUpdateEform(updatedHistory,
                        GetCurrentCancellationToken());
                unlocked = response is not null && response.RecordsAffected > 0;
                if (unlocked)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Eform successfuly unlocked");

                    ReleaseCurrentCancelationToken();
                    var token = GetCurrentCancellationToken();
                    await Task.WhenAll(
                            GetEforms(token),
                            GetEformsStatisticsAsync(token)
                        );
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "Eform unlock failed");
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                // A failed reload after a successful save is not an unlock failure.
                if (!unlocked)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "Eform unlock failed");
                }
            }

            // The record was unlocked in place before the save, so it is locked again when the
            // save did not succeed.
            if (!unlocked)
            {
                updatedHistory.IsLocked = true;
            }
        }

        #endregion

        #region ADD EDIT EFORM HANDLER

        /// <summary>
        /// Given to both editors as their reload callback. It restarts the history and statistics
        /// loads with a new token and does not wait for them.
        /// </summary>
        private void ReloadEformsHandler(object sender, EventArgs e)
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            _ = Task.WhenAll(
                    GetEforms(token),
                    GetEformsStatisticsAsync(token)
                );
        }

        /// <summary>
        /// Given only to the HTML editor. The reload is sent to the application dispatcher with
        /// Invoke, which runs the async lambda as an Action and returns at its first await, so the
        /// catch below covers only the part before that await.
        /// </summary>
        private void CallActionGetEforms()
        {
            try
            {
                System.Windows.Application.Current.Dispatcher.Invoke(async () =>
                {
                    ReleaseCurrentCancelationToken();
                    var token = GetCurrentCancellationToken();
                    
                    await Task.WhenAll(
                        GetEforms(token),
                        GetEformsStatisticsAsync(token)
                    );
                });
            }
            catch (Exception)
            {
                // Eat it
            }
        }

        #endregion

        #region LOAD EFORMS

        /// <summary>
        /// The request depends on the kind of node. A TYPE node sends its type id as the single
        /// category, while the root and leaves send an empty string. A leaf sends its description
        /// and asks for the full history; the root and type nodes have no description and ask for
        /// latest records only. Example: a leaf titled X sends TemplateDescription X with
        /// LatestRecordsOnly false.
        /// </summary>
        private async Task GetEforms(CancellationToken token)
        {
            if (SelectedEformTemplate is null)
            {
                return;
            }

            // The list is replaced before the vessel check, so a missing vessel still leaves an
            // empty list on screen.
            EformList = new SpecialisedObservableCollection<EformHistoryViewModel>();

            if (SelectedVessel is null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please select a vessel");
                return;
            }

            var request = new SharedData.Common.EformHistoryRequest()
            {
                CategoryId = new List<string>()
                {
                    SelectedEformTemplate.Node == "TYPE"? SelectedEformTemplate.EformTemplateId : ""
                },
                TemplateDescription = SelectedEformTemplate.EformDescription,
                VesselId = SelectedVessel.Identifier,
                LatestRecordsOnly = string.IsNullOrEmpty(SelectedEformTemplate.EformDescription)
            };

            // The switches are copied only when the side filter exists; otherwise the request
            // keeps its defaults.
            if (SideListFilter != null)
            {
                request.ShowDue = SideListFilter.IsShowDue;
                request.ShowOverDue = SideListFilter.IsShowOverdue;
                request.ShowNeverDone = SideListFilter.IsShowNeverDone;
            }

            var pageRequest = new SharedData.PagedRequest()
            {
                PageNumber = 1
            };
            // AddIsBusy sits inside the try, so the finally removes the marker on every exit from
            // this block.
            try
            {
                AddIsBusy();
                var pagedData = await VMService.DataService.VesselServiceCoreAPI.GetLatestEformHistoriesPaged(new CorePagedRequest<SharedData.Common.EformHistoryRequest>(pageRequest,
                    request), token);

                if (pagedData is not null)
                {
                    if(pagedData.TotalPages > 1)
                    {
                        // Fetches the remaining pages in order. A failed page shows an alert and
                        // is skipped, and the loop goes on to the next page; a cancellation skips
                        // the rest of the loop and is ignored by the outer catch. Example:
                        // TotalPages 4 fetches pages 2, 3 and 4.
                        while (pagedData.TotalPages > pageRequest.PageNumber)
                        {
                            pageRequest.PageNumber += 1;
                            try
                            {
                                var pagedEformNext = await VMService.DataService.VesselServiceCoreAPI.GetLatestEformHistoriesPaged(
                                new CorePagedRequest<SharedData.Common.EformHistoryRequest>(pageRequest, request),
                                token);

                                if (pagedEformNext is not null && pagedEformNext.Result is not null &&
                                    pagedEformNext.Result.Any())
                                {
                                    pagedData.Result.AddRange(pagedEformNext.Result);
                                }
                            }
                            catch (Exception e) when (e is not OperationCanceledException)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Failure, "Some history records could not be loaded.");
                            }
                        }
                    }

                    if (pagedData.Result is not null && pagedData.Result.Any()) {
                        foreach (var eformHistory in pagedData.Result)
                        {
                            EformList.Add(new EformHistoryViewModel(eformHistory, NavigationContext));
                        }

                        if (EformList is { Count: > 0 })
                        {
                            // When latest records were requested, SetOverDue runs on every row.
                            // For the full history of one template it runs only on the first row,
                            // in the order the service returned them.
                            var islatestRecordsOnly = SelectedEformTemplate is not null &&
                                                      string.IsNullOrEmpty(
                                                          SelectedEformTemplate.EformDescription);

                            if (islatestRecordsOnly)
                            {
                                EformList.ToList().ForEach(x => x.SetOverDue());
                            }
                            else
                            {
                                EformHistoryViewModel lastest = EformList.FirstOrDefault();
                                if (lastest is not null)
                                    lastest.SetOverDue();
                            }
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, "History could not be loaded.");
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Search
        private bool CanSearch()
        {
            // A search needs text that is not blank.
            return !string.IsNullOrWhiteSpace(SearchText);
        }

        /// <summary>
        /// Works only from the cached templates, with no server call. It builds a new, fully
        /// expanded tree, filters it and replaces the bound tree. When no leaf matches, the root
        /// stays with no children and is still selected, so the history shows the latest records of
        /// all forms.
        /// </summary>
        private void Search()
        {
            if (_allEformTemplates is null || SelectedVessel is null)
                return;

            EformTemplateHierarchy = new List<EformTemplateHierarchy>(FilterCollection(GetSampleData(isExpandAll: true), SearchText) ?? new ObservableCollection<EformTemplateHierarchy>());

            if (EformTemplateHierarchy is not null &&
                EformTemplateHierarchy.Any())
            {
                SelectedEformTemplate = EformTemplateHierarchy.First();
            }
        }

        /// <summary>
        /// Same grouping, version choice and tree shape as LoadEformTemplates, but it creates new
        /// node objects on every call so that filtering can prune them. isExpandAll sets
        /// IsNodeExpanded on type and template nodes, while the root is always expanded. Callers
        /// must make sure _allEformTemplates and SelectedVessel are not null.
        /// </summary>
        private ObservableCollection<EformTemplateHierarchy> GetSampleData(bool isExpandAll)
        {
                var showActive = true;

                if (SideListFilter != null)
                {
                    if (SideListFilter.ShowInactiveTemplate)
                    {
                        showActive = default;
                    }
                }

                var groupedTemplates = showActive ? _allEformTemplates.Where(x => x.IsActiveSs2 == true).GroupBy(x => x.Description).ToList() : _allEformTemplates.GroupBy(x => x.Description).ToList();
                List<EformTemplate> eformTemplatesForDisplay = new();
                foreach (var groupedTemplate in groupedTemplates)
                {
                    eformTemplatesForDisplay.Add(groupedTemplate.OrderByDescending(o => o.Version).FirstOrDefault());
                }

                return new ObservableCollection<EformTemplateHierarchy>()
               {
                    new()
                    {
                        Entity = null,
                        EformTemplateId = null,
                        EformDescription = null,
                        EformName = null,
                        TemplateTitle = "All Forms for " + SelectedVessel.DisplayText,
                        TemplateKeyField = null,
                        Node = "VESSEL",
                        IsNodeExpanded = true,
                        IsActive = true,
                        Children = eformTemplatesForDisplay
                            .GroupBy(x => new { x.EformTypeDescription, x.EformTypeId })
                            .OrderBy(o => o.Key.EformTypeDescription)
                            .Select(eformType => new EformTemplateHierarchy()
                            {
                                Entity = null,
                                EformTemplateId = eformType.Key.EformTypeId,
                                EformDescription = null,
                                EformName = null,
                                TemplateTitle = eformType.Key.EformTypeDescription,
                                TemplateKeyField = null,
                                Node = "TYPE",
                                IsNodeExpanded = isExpandAll,
                                IsActive = true,
                                Children = eformType.OrderBy(o => o.Description).Select(template => new EformTemplateHierarchy()
                                {
                                    Entity = template,
                                    EformTemplateId = template.EformTemplateId,
                                    EformDescription = template.Description,
                                    EformName = template.FormName,
                                    TemplateTitle = template.Description,
                                    TemplateKeyField = template.KeyField,
                                    TemplateInterval = template.Interval,
                                    Node = "TEMPLATE",
                                    TemplateLatestVersion = template.Version,
                                    IsNodeExpanded = isExpandAll,
                                    Children = null,
                                    IsActive = groupedTemplates?.FirstOrDefault(g => string.Equals(g.Key, template.Description)) is not null
                                    && groupedTemplates.FirstOrDefault(g => g.Key == template.Description).Any(t => t.IsActiveSs2)
                                }).ToList()
                            }).ToList()
                    }
                };
        }

        /// <summary>
        /// Matches leaf titles by case-insensitive substring, with both sides passed through
        /// ToLower. Each type node keeps only its matching leaves or loses all children, then the
        /// root drops type nodes left empty. The nodes passed in are changed in place. Example:
        /// "drill" keeps a leaf titled "Fire Drill" and removes every type without a matching leaf.
        /// </summary>
        private ObservableCollection<EformTemplateHierarchy> FilterCollection(
            ObservableCollection<EformTemplateHierarchy>
                collection, string filterText)
        {
            ObservableCollection<EformTemplateHierarchy> filteredCollection = null;

            // Blank text is left as it is; any other text is lowered to match the lowered titles.
            filterText = !string.IsNullOrWhiteSpace(filterText) ? filterText.ToLower() : filterText;

            if (collection is not null &&
                collection.Any())
            {
                var vesselNode = collection.FirstOrDefault(x => string.Equals(x.Node, "VESSEL"));

                if (vesselNode is not null &&
                    vesselNode.Children is not null &&
                    vesselNode.Children.Any())
                {
                    foreach (var eformTypeNode in vesselNode.Children)
                    {
                        if (eformTypeNode.Children is not null &&
                           eformTypeNode.Children.Any(x => x.TemplateTitle is not null && x.TemplateTitle.ToLower().Contains(filterText)))
                        {
                            eformTypeNode.Children = new List<EformTemplateHierarchy>(eformTypeNode.Children.Where(x => x.TemplateTitle is not null && x.TemplateTitle.ToLower().Contains(filterText)));
                        }
                        else
                        {
                            eformTypeNode.Children = null;
                        }
                    }

                    // ToList takes a copy of the children before the root's list is replaced by
                    // the filtered one.
                    vesselNode.Children = new List<EformTemplateHierarchy>(vesselNode.Children.ToList().Where(x => x.Children is not null && x.Children.Any()));

                    // The new collection holds the same root object, now with pruned children.
                    filteredCollection = new ObservableCollection<EformTemplateHierarchy>(collection);
                }
            }
            // Null when the input has no VESSEL node with children; Search then uses an empty
            // collection.
            return filteredCollection;
        }

        #endregion

        #region Clear Search

        private bool CanClearSearch()
        {
            // Always enabled, so clearing also works when the search box is already empty.
            return true;
        }

        private void ClearSearch()
        {
            // Clearing the text also disables SearchCommand through the SearchText setter. The
            // rebuilt tree is unfiltered, collapsed below the root, and its root is selected
            // again, which reloads history.
            SearchText = null;
            if (_allEformTemplates is null || SelectedVessel is null)
                return;

            EformTemplateHierarchy = new List<EformTemplateHierarchy>(GetSampleData(isExpandAll: false));

            if (EformTemplateHierarchy is not null &&
                EformTemplateHierarchy.Any())
            {
                SelectedEformTemplate = EformTemplateHierarchy.First();
            }
        }
        #endregion

        #region LOAD STATISTICS
        /// <summary>
        /// Skips the request when there is no vessel id, leaving the previous statistics in place.
        /// Only cancellation is caught here; Refresh turns other errors into an alert.
        /// </summary>
        private async Task GetEformsStatisticsAsync(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                if (SelectedVessel is not null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                {
                    EformStatisticsDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselEformStatistics(SelectedVessel.Identifier, token);
                }
            }
            catch (OperationCanceledException)
            {
                //do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        #region COUNT BUTTON CLICK

        /// <summary>
        /// All clears every switch. Due sets only due, Overdue sets only overdue, and Never Done
        /// sets due and never-done together.
        /// </summary>
        private void StatisticsAllCountHit()
        {
            RefreshEformsData();
        }

        private void StatisticsOverdueCountHit()
        {
            RefreshEformsData(false, true);
        }

        private void StatisticsDueCountHit()
        {
            RefreshEformsData(true, false);
        }

        private void StatisticsNeverDoneCountHit()
        {
            RefreshEformsData(true, false, true);
        }

        /// <summary>
        /// Refresh Eforms record with filters
        /// </summary>
        private void RefreshEformsData(bool isDue = false, bool isOverdue = false, bool isNeverdone = false)
        {
            // The switches are set before the root is selected so that the history request built
            // in GetEforms picks them up.
            if (SideListFilter != null)
            {
                SideListFilter.SetDueOverdueFilters(isDue, isOverdue);
                SideListFilter.SetNeverdoneFilters(isNeverdone);
            }

            // With search text, ClearSearch rebuilds the full tree and selects the root. Otherwise
            // the existing root is selected again, which reloads history through the setter.
            // Either way the root is selected, so the switches set above are kept.
            if (!string.IsNullOrWhiteSpace(SearchText))
            {
                ClearSearch();
            }
            else
            {
                if (EformTemplateHierarchy is not null &&
                                EformTemplateHierarchy.Any())
                {
                    SelectedEformTemplate = EformTemplateHierarchy.First();

                    if (SelectedEformTemplate is not null)
                    {
                        // Expands the root and collapses every type node, the same layout as an
                        // unfiltered tree.
                        SelectedEformTemplate.IsNodeExpanded = true;
                        if (SelectedEformTemplate.Children is not null &&
                                        SelectedEformTemplate.Children.Any())
                        {
                            SelectedEformTemplate.Children.ForEach(x =>
                            {
                                x.IsNodeExpanded = false;
                            });
                        }
                    }
                }
            }
        }

        #endregion

        #region CLEANUP

        /// <summary>
        /// Clears per-vessel state and user data, and drops the lazily created commands so they
        /// would be rebuilt if read again. Child view models are cleaned before the base cleanup
        /// runs. The refresh command is cleared through CleanupEformProperties.
        /// </summary>
        public override void Cleanup()
        {
            CleanupEformProperties();

            SelectedVessel = null;
            _allEformTemplates = null;
            _user = null;

            _addEformCommand = null;
            _copyEformCommand = null;
            _deleteEformCommand = null;
            _editEformCommand = null;
            _viewEformCommand = null;
            _unlockEformHistoryCommand = null;
            _searchCommand = null;
            _clearSearchCommand = null;
            _statisticsAllCountHitCommand = null;
            _statisticsDueCountHitCommand = null;
            _statisticsOverdueCountHitCommand = null;
            _statisticsNeverDoneCountHitCommand = null;

            ContextMenu?.Cleanup();

            if (SideListFilter is not null)
            {
                SideListFilter.Cleanup();
                SideListFilter = null;
            }

            if (VesselHeaderDetail is not null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            // The statistics backing field is cleared directly, so no change notification is
            // raised for it.
            if (_eformStatisticsDetail != null)
            {
                _eformStatisticsDetail = null;
            }


            base.Cleanup();
        }

        /// <summary>
        /// Reset the agolrightm/selection everytime the user changes a vessel or refresh the page.
        /// </summary>
        private void CleanupEformProperties()
        {
            // Setting SelectedEformTemplate to null below starts no load, because the setter skips
            // null. The header is disposed here, which is why GetVesselHeaderDetail always creates
            // a new one after Refresh's cleanup.
            _allEformTemplates = null;
            EformTemplateHierarchy = null;
            SelectedEformTemplate = null;
            SelectedEform = null;

            if (EformList is not null)
            {
                EformList.Cleanup();
                EformList = null;
            }

            if (VesselHeaderDetail is not null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            // RefreshCommand is created again on its next read.
            if (_refreshCommand != null)
            {
                _refreshCommand = null;
            }
        }

        #endregion
    }
}
