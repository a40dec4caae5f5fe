/*
 * Backs a screen that lists certificates for vessels that have started replicating, scoped to the
 * office picked in a side filter panel and optionally narrowed to certain certificate statuses and
 * to one vessel. Navigation parameters or the panel's apply action set the status list and vessel
 * id. RefreshDetails then loads the office's vessels and their certificates, tags each certificate
 * with a vessel name and a KPI colour, and filters the shared CertificateDetailsByVesselIds
 * collection in place. A version counter discards a refresh that a newer one has overtaken. The
 * export command builds an xlsx workbook from the bound grid's columns and items with Telerik's
 * spreadsheet model, switching the thread culture around the export.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Replication;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.CertificatesOnVessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using System.Windows.Forms;
using System.IO;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.CertificatesOnVessel
{
    public class CertificatesOnVesselStartViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Defines the _vesselIds.
        /// </summary>
        private List<string> _vesselIds;

        /// <summary>
        /// Defines the _vesselDetailsForCertificates.
        /// </summary>
        private List<ReplicatingVesselDetailsResponse> _vesselDetailsForCertificates;

        /// <summary>
        /// Defines the _statusesForCertificates.
        /// </summary>
        private List<CertificateActiveStatus> _statusesForCertificates;

        /// <summary>
        /// Defines the _selectedStatusCertificate.
        /// </summary>
        private CertificateActiveStatus _selectedStatusCertificate;

        /// <summary>
        /// Defines the _selectedOfficeId.
        /// </summary>
        private string _selectedOfficeId;

        /// <summary>
        /// Defines the _isFilterSelected.
        /// </summary>
        private bool _isFilterSelected;

        /// <summary>
        /// The _selectedVesselId.
        /// </summary>
        private string _selectedVesselId;

        /// <summary>
        /// Culture the thread had before SetCulture switched it for an export. RestoreCulture puts
        /// it back and nulls this field, so it is non-null only between those two calls.
        /// </summary>
        private CultureInfo _cultureToRestore;

        /// <summary>
        /// Counter bumped at the start of each RefreshDetails. A run that finds it changed after an
        /// await stops, so only the newest refresh goes on to filter the collection.
        /// </summary>
        private int _refreshVersion;

        /// <summary>
        /// Side filter panel. Its SelectedOfficeId chooses which vessels load, its Status menu
        /// feeds the status list, and its ApplyFilterAction runs FilterAction.
        /// </summary>
        private OfficeListingSideFilterViewModel _officeListFilterView;

        /// <summary>
        /// Office name shown on screen and written into worksheet row 5 of the export header.
        /// FilterAction copies it from the panel.
        /// </summary>
        private string _selectedOfficeName;

        #endregion Private Variables

        #region Public Properties

        /// <summary>
        /// Gets or sets the OfficeListFilterView.
        /// </summary>
        public OfficeListingSideFilterViewModel OfficeListFilterView
        {
            get
            {
                return _officeListFilterView;
            }
            set
            {
                // MvvmLight's Set stores the value and raises property-changed only when it
                // differs from the current one.
                Set(() => OfficeListFilterView, ref _officeListFilterView, value);
            }
        }

        /// <summary>
        /// Gets or sets the SelectedOfficeName.
        /// </summary>
        public string SelectedOfficeName
        {
            get { return _selectedOfficeName; }
            set { Set(() => SelectedOfficeName, ref _selectedOfficeName, value); }
        }

        /// <summary>
        /// Gets or sets the CertificateDetailsByVesselIds.
        /// </summary>
        public SpecialisedObservableCollection<CertificateDetailsByVesselIdsResponse> CertificateDetailsByVesselIds
        {
            get
            {
                return _certificateDetailsByVesselIds;
            }
            set
            {
                // Assigned only by the constructor. Later loads fill this same instance with Clear
                // and AddRange rather than assigning a new collection.
                Set(() => CertificateDetailsByVesselIds, ref _certificateDetailsByVesselIds, value);
            }
        }

        #region Action Group

        public MenuItemGroup ActionGroup
        {
            // Builds the Actions group on first read and caches it. Cleanup does not reset this
            // cache.
            get { return _actionGroup ?? (_actionGroup = CreateActionGroup()); }
        }

        #endregion Action Group

        #region Commands

        /// <summary>
        /// Defines the _navigateManageCertificatesDialog.
        /// </summary>
        private RelayCommand _navigateManageCertificatesDialog;

        /// <summary>
        /// Gets the NavigateManageCertificatesDialog.
        /// </summary>
        public RelayCommand NavigateManageCertificatesDialog
        {
            get
            {
                // Created on first read. Cleanup nulls the field, so a read after Cleanup builds a
                // new command.
                return _navigateManageCertificatesDialog ?? (_navigateManageCertificatesDialog = new RelayCommand(NavigateManageCertificatesDialogView));
            }
        }

        /// <summary>
        /// Defines the _refreshCommand.
        /// </summary>
        private RelayCommand _refreshCommand;

        /// <summary>
        /// Gets the RefreshCommand.
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                // Bound to the Refresh menu item. It reruns RefreshDetails with whatever status
                // list and vessel id are current at that moment.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshDetails));
            }
        }

        private RelayCommand<EvraTo.Framework.Resource.Controls.VGridView> _exportToExcelCommand;

        public RelayCommand<EvraTo.Framework.Resource.Controls.VGridView> ExportToExcelCommand
        {
            get
            {
                // The command parameter is the grid whose columns and items are exported.
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand<EvraTo.Framework.Resource.Controls.VGridView>(ExportToExcel));
            }
        }

        #endregion Commands

        #endregion Public Properties

        #region Private Variables

        /// <summary>
        /// Defines the _certificateDetailsByVesselIds.
        /// </summary>
        private SpecialisedObservableCollection<CertificateDetailsByVesselIdsResponse> _certificateDetailsByVesselIds;

        /// <summary>
        /// Cached result of CreateActionGroup, read through ActionGroup.
        /// </summary>
        private MenuItemGroup _actionGroup;

        #endregion Private Variables

        #region Public Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CertificatesOnVesselStartViewModel"/> class.
        /// </summary>
        public CertificatesOnVesselStartViewModel() : base("Onboard Shipsure Installed Certificates", "Onboard Shipsure Installed Certificates", new ResourceIcon(Constant.CertificatesGeometry))
        {
            // Created once here; every later load clears and refills this instance.
            CertificateDetailsByVesselIds = new SpecialisedObservableCollection<CertificateDetailsByVesselIdsResponse>();

            // An empty list means no status filter. RefreshDetails filters by status and syncs the
            // Status menu only when this list has entries.
            _statusesForCertificates = new List<CertificateActiveStatus>();
        }

        #endregion Public Constructor

        #region WorkFlow Methods
        /// <summary>
        /// Method Initialise.
        /// </summary>
        protected override void Initialise()
        {
            // Guard so a second Initialise keeps the existing panel and does not subscribe
            // FilterAction twice. Cleanup nulls the panel, so initialising after Cleanup builds
            // and subscribes a fresh one.
            if (OfficeListFilterView == null)
            {
                OfficeListFilterView = new OfficeListingSideFilterViewModel(NavigationContext);
                // Every time the panel applies its filter, FilterAction reruns the load.
                OfficeListFilterView.ApplyFilterAction += new Action(FilterAction);
            }

            base.Initialise();
        }

        /// <summary>
        /// Defines the Refresh.
        /// </summary>
        /// <param name="parameter">Defines the parameter<see cref="object"/>.</param>
        protected override async void Refresh(object parameter)
        {
            // Graph parameter: replaces the status list with its single status and drops any
            // pending vessel filter.
            if (parameter != null && parameter is CertificateOnVesselDetailGraphList)
            {
                _statusesForCertificates.Clear();

                CertificateOnVesselDetailGraphList status = (CertificateOnVesselDetailGraphList)parameter;
                _statusesForCertificates.Add(status.CertificateStatus);
                _selectedVesselId = null;

                // When the graph passes an office, the panel's selection becomes a new view model
                // wrapped around that office's entity. _isFilterSelected goes false so the next
                // FilterAction keeps this single status instead of reading the Status menu.
                if (status.SelectedOfficeDetails != null && status.SelectedOfficeDetails is RepCompanyDetailViewModel)
                {
                    _isFilterSelected = false;
                    OfficeListFilterView.SelectedTreeItem = new RepCompanyDetailViewModel(((RepCompanyDetailViewModel)status.SelectedOfficeDetails).Entity, NavigationContext);
                    // Same office as last time: reload here only if the status changed. For
                    // example, Expired then Valid for one office reloads; Expired twice does not.
                    // When the office differs, no reload is started from this branch.
                    if (_selectedOfficeId == OfficeListFilterView.SelectedTreeItem.CompanyId)
                    {
                        if (_selectedStatusCertificate != status.CertificateStatus)
                        {
                            RefreshDetails();
                        }
                    }
                    // Remembered for the next comparison above.
                    _selectedOfficeId = OfficeListFilterView.SelectedTreeItem.CompanyId;
                    _selectedStatusCertificate = status.CertificateStatus;
                }
                else
                {
                    // No office passed: _isFilterSelected is true only when the panel has no
                    // selection. The reload then runs with the single status.
                    _isFilterSelected = OfficeListFilterView.SelectedTreeItem == null ? true : false;
                    RefreshDetails();
                }
            }
            // Vessel parameter: sets one status and one vessel id. RefreshDetails applies the
            // vessel id after the status filter and then clears it.
            if (parameter != null && parameter is OnBoardShipsureCertificatesVesselRequest)
            {
                OnBoardShipsureCertificatesVesselRequest vesselDetail = (OnBoardShipsureCertificatesVesselRequest)parameter;
                _statusesForCertificates.Clear();
                _statusesForCertificates.Add(vesselDetail.CertificateStatus);
                _selectedVesselId = vesselDetail.VesselId;

                if (vesselDetail.SelectedOfficeDetails != null && vesselDetail.SelectedOfficeDetails is RepCompanyDetailViewModel)
                {
                    // Unlike the graph branch, the passed view model instance itself becomes the
                    // selection, and _selectedStatusCertificate is not updated here.
                    OfficeListFilterView.SelectedTreeItem = (RepCompanyDetailViewModel)vesselDetail.SelectedOfficeDetails;

                    // Same office reloads now. A different office is only remembered here, with no
                    // reload started from this branch.
                    if (_selectedOfficeId == OfficeListFilterView.SelectedTreeItem.CompanyId)
                    {
                        RefreshDetails();
                    }
                    _selectedOfficeId = OfficeListFilterView.SelectedTreeItem.CompanyId;
                }
                else
                {
                    RefreshDetails();
                }
            }

            // No parameter clears the status filter, so every status is loaded.
            if (parameter == null)
            {
                _statusesForCertificates.Clear();
                RefreshDetails();
            }
        }
        #endregion WorkFlow Methods

        #region Commands Methods

        /// <summary>
        /// The CreateActionGroup.
        /// </summary>
        /// <returns>The <see cref="MenuItemGroup"/>.</returns>
        private MenuItemGroup CreateActionGroup()
        {
            // The group holds one large Refresh item bound to RefreshCommand.
            var actionGroup = new MenuItemGroup("Actions");
            actionGroup.Items.Add(new MenuItem("Refresh", "Refresh", "RefreshGeometry", RefreshCommand) { DisplaySize = DisplaySize.Large });

            return actionGroup;
        }

        /// <summary>
        /// Refresh Selected Certificates
        /// </summary>
        private async void RefreshDetails()
        {
            // Example: refresh A takes version 1, and refresh B starts while A is awaiting and
            // takes 2. When A resumes, 1 != 2, so A returns and B's results stand.
            var refreshVersion = ++_refreshVersion;
            // Fills _vesselDetailsForCertificates for the panel's selected office. A failed or
            // cancelled call leaves the previous vessel list in place.
            await GetVesselDetailsCompanyId(OfficeListFilterView.SelectedOfficeId);
            if (refreshVersion != _refreshVersion)
            {
                return;
            }

            // With vessels, the certificate call below refills the collection. With none, the
            // collection is emptied so no stale rows remain.
            if (_vesselDetailsForCertificates != null && _vesselDetailsForCertificates.Any())
            {
                await GetCertificateDetailsByVesselIds(_vesselDetailsForCertificates);
                if (refreshVersion != _refreshVersion)
                {
                    return;
                }
            }
            else
            {
                CertificateDetailsByVesselIds.Clear();
            }
            // With a status list, the Status menu is made to match it, then rows whose Status is
            // outside the list are dropped.
            if (_statusesForCertificates != null && _statusesForCertificates.Any())
            {
                // Takes the first multi-selection filter labelled Status and ticks exactly the
                // entries whose status is in the list.
                var voiFilter = (MenuItemMultiSelection)OfficeListFilterView.Filters.Where(x => x is MenuItemMultiSelection && ((MenuItem)x).Label == "Status").FirstOrDefault();
                voiFilter.Items.ForEach(item => item.IsChecked = (_statusesForCertificates.Contains(((MenuItemCheckbox<CertificateStatusResponse>)item).Entity.CertificateStatus)));
                // Filters is cleared and only the Status filter is added back, so it is the sole
                // entry afterwards. The All entry is unticked because the list picks particular
                // statuses.
                OfficeListFilterView.Filters.Clear();
                voiFilter.MultiSelectItems.FirstOrDefault(m => m.Label == Constant.All).UnCheck();
                OfficeListFilterView.Filters.Add(voiFilter);

                // ToList copies the matches before Clear, because the query reads from the
                // collection that is about to be emptied.
                var filtered = CertificateDetailsByVesselIds.Where(x => _statusesForCertificates.Contains(x.Status)).ToList();
                CertificateDetailsByVesselIds.Clear();
                CertificateDetailsByVesselIds.AddRange(filtered);
            }
            // The vessel id is cleared only when there were rows to filter. If the collection is
            // empty, the id stays and still applies on the next refresh.
            if (!string.IsNullOrEmpty(_selectedVesselId))
            {
                if (CertificateDetailsByVesselIds != null && CertificateDetailsByVesselIds.Any())
                {
                    var fileteredCerts = CertificateDetailsByVesselIds.Where(x => x.VesId == _selectedVesselId).ToList();
                    CertificateDetailsByVesselIds.Clear();
                    CertificateDetailsByVesselIds.AddRange(fileteredCerts);
                    _selectedVesselId = null;
                }
            }
        }

        /// <summary>
        /// Gets the Vessel details company identifier.
        /// </summary>
        /// <param name="selectedOfficeId">The selected office identifier.</param>
        /// <returns>The <see cref="Task"/>.</returns>
        private async Task GetVesselDetailsCompanyId(string selectedOfficeId)
        {
            // Replaces the current cancellation token with a new one.
            // GetCertificateDetailsByVesselIds uses the same token slot, so only one of the two
            // calls holds it at a time.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            List<ReplicatingVesselDetailsResponse> response = null;

            // Asks only for vessels that have started replicating under the given company id.
            var request = new ReplicatingVesselDetailsRequest()
            {
                CompanyId = selectedOfficeId,
                IsVesselStartedReplicating = true,
            };

            // Paired with RemoveIsBusy in finally, so the busy count is released even when the
            // call throws.
            AddIsBusy();

            try
            {
                // A cancelled call is swallowed and leaves response null.
                response = await VMService.DataService.ReplicationCoreAPI.GetReplicatingVesselDetails(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or cancelled response keeps the previous vessel list, so the
            // certificates of the last vessels loaded are fetched again.
            if (response != null)
            {
                _vesselDetailsForCertificates = response;
            }
        }

        /// <summary>
        /// Defines the NavigateManageCertificatesDialogView.
        /// </summary>
        private void NavigateManageCertificatesDialogView()
        {
            // Opens the manage-certificates dialog through the navigation service with this view's
            // navigation context.
            VMService.ModuleNavigationService.DatabaseReplication.NavigateToManageCertificatesDialog(NavigationContext);
        }

        /// <summary>
        /// Defines the FilterAction.
        /// </summary>
        private void FilterAction()
        {
            // Copied for display and for the export's office row.
            SelectedOfficeName = OfficeListFilterView?.SelectedOfficeName;
            // When true, the status list is rebuilt from the Status menu. With all items ticked,
            // or with the menu missing or empty, the list stays empty, meaning no filter. Example:
            // 2 of 4 ticked gives those 2 statuses; 4 of 4 gives an empty list.
            if (_isFilterSelected == true)
            {
                _statusesForCertificates.Clear();
                var voiFilter = (MenuItemMultiSelection)OfficeListFilterView.Filters.Where(x => x is MenuItemMultiSelection && ((MenuItem)x).Label == "Status").FirstOrDefault();
                if (voiFilter != null && voiFilter.Items != null && voiFilter.Items.Any())
                {
                    if (voiFilter.Items.Count() != voiFilter.Items.Where(x => x.IsChecked == true).Count())
                    {
                        _statusesForCertificates = voiFilter.Items.Where(x => x.IsChecked == true).Select(y => ((MenuItemCheckbox<CertificateStatusResponse>)y).Entity.CertificateStatus).ToList<CertificateActiveStatus>();
                    }
                }
            }
            // Set true afterwards, so later applies read the menu. A graph navigation with an
            // office sets it false, so the first apply after that keeps the graph's status.
            _isFilterSelected = true;
            RefreshDetails();
        }

        /// <summary>
        /// Gets the certificate details by vessel ids.
        /// </summary>
        /// <param name="request">The replicating vessel details.</param>
        /// <returns>The <see cref="Task"/>.</returns>
        private async Task GetCertificateDetailsByVesselIds(List<ReplicatingVesselDetailsResponse> request)
        {
            // Takes over the shared token slot from the vessel call that ran just before.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            List<CertificateDetailsByVesselIdsResponse> response = null;

            // One id per vessel in the list, in list order, with duplicates kept.
            var vesselIds = new CertificateDetailsByVesselIdsRequest() { VesselIds = new List<string>() };

            foreach (var item in request)
            {
                vesselIds.VesselIds.Add(item.VesselId);
            }

            AddIsBusy();

            try
            {
                // A cancelled call is swallowed and leaves response null.
                response = await VMService.DataService.VesselServiceCoreAPI.GetAllCertificateDetailsByVesselIds(vesselIds, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty response leaves the collection unchanged, so the previous
            // certificates stay and the status filter in RefreshDetails runs on them.
            if (response != null && response.Any())
            {
                CertificateDetailsByVesselIds.Clear();
                CertificateDetailsByVesselIds.AddRange(response);
                // Joins each certificate to the vessels with the same id, copying name and version
                // and setting the colour. The nested loops cost certificates × vessels. A
                // certificate whose VesId matches no vessel gets no name, version or colour.
                if (request != null && request.Any())
                {
                    foreach (var certificateDetail in CertificateDetailsByVesselIds)
                    {
                        foreach(var vesselDetail in request)
                        {
                            if(certificateDetail.VesId == vesselDetail.VesselId)
                            {
                                certificateDetail.VesselName = vesselDetail.VesselName;
                                certificateDetail.ShipsureVersion = vesselDetail.VesselShipsureVersion;
                                SetStatusColorForCertificates(certificateDetail);
                            }                           
                        }
                    }
                }
            }
        }

        /// <summary>
        /// SetStatusColorForCertificates
        /// </summary>
        /// <param name="certificateDetail"></param>
        private void SetStatusColorForCertificates(CertificateDetailsByVesselIdsResponse certificateDetail)
        {
            // Maps status to a KPI colour: Expired red, Valid green, either about-to-expire status
            // yellow, Inactive blue. Any other status leaves StatusColor as it was.
            if (certificateDetail != null)
            {
                if (certificateDetail.Status == CertificateActiveStatus.Expired)
                {
                    certificateDetail.StatusColor = KPI.Red;
                }
                if (certificateDetail.Status == CertificateActiveStatus.Valid)
                {
                    certificateDetail.StatusColor = KPI.Green;
                }
                if (certificateDetail.Status == CertificateActiveStatus.CertAboutToExpire || certificateDetail.Status == CertificateActiveStatus.CertAboutToExpirePartialSync)
                {
                    certificateDetail.StatusColor = KPI.Yellow;
                }
                if (certificateDetail.Status == CertificateActiveStatus.Inactive)
                {
                    certificateDetail.StatusColor = KPI.Blue;
                }
            }
        }

        #region ExportToExcel
        /// <summary>
        /// Defines the ExportToExcel.
        /// </summary>
        /// <param name="dataGrid">Defines the dataGrid<see cref="VGridView"/>.</param>
        private void ExportToExcel(VGridView dataGrid)
        {
            // Switches culture before the workbook is built, because AddDataRows writes values
            // with Convert.ToString, which formats by the current culture.
            SetCulture(dataGrid);
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            // The file name adds the short date with slashes and backslashes turned to dashes,
            // then hour, minute and second without zero padding, so 14:07:09 gives 14-7-9. The
            // filter uses the provider's first supported extension.
            var saveFileDialog = new SaveFileDialog
            {
                FileName = $"Onboard Shipsure Installed Certificates_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}",
                Filter = $" Excel Files|*{formatProvider.SupportedExtensions.First()}",
            };

            // Any result other than Cancel writes the workbook to the chosen file.
            if (saveFileDialog.ShowDialog() != DialogResult.Cancel)
            {
                using (Stream stream = saveFileDialog.OpenFile())
                {
                    var workbook = CreateWorkbook(dataGrid);
                    formatProvider.Export(workbook, stream);
                }
            }
            else
            {
                // Blanking the name on cancel is what stops the success alert and the file launch
                // below.
                saveFileDialog.FileName = string.Empty;
            }

            // Culture is restored whether or not a file was saved.
            RestoreCulture(dataGrid);

            if (saveFileDialog != null && !string.IsNullOrEmpty(saveFileDialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                // Opens the saved file with the program the shell associates with it.
                System.Diagnostics.Process.Start(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// SetCulture.
        /// </summary>
        /// <param name="dataGrid"></param>
        private void SetCulture(VGridView dataGrid)
        {
            // Acts only when the grid respects its localisation language. The old culture is
            // stored only when it differs, so RestoreCulture does nothing when no switch happened.
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                var cultureToSet = dataGrid.Language.GetSpecificCulture();

                if (!string.Equals(System.Threading.Thread.CurrentThread.CurrentCulture.Name, cultureToSet.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = cultureToSet;
                }
            }
        }

        /// <summary>
        /// RestoreCulture.
        /// </summary>
        /// <param name="dataGrid"></param>
        private void RestoreCulture(VGridView dataGrid)
        {
            // Uses the stored culture, not the grid argument; nulling it keeps a second call from
            // switching again.
            if (_cultureToRestore != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// CreateWorkbook
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private Telerik.Windows.Documents.Spreadsheet.Model.Workbook CreateWorkbook(VGridView grid)
        {
            Workbook workbook = new Workbook();

            Worksheet worksheet = workbook.Worksheets.Add();

            // Turns off the workbook's undo history, since this workbook is only built and
            // exported.
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, in display order. This order sets both header and
            // data cell positions.
            IList<GridViewBoundColumnBase> columns = grid.Columns
                .OfType<GridViewBoundColumnBase>()
                .OrderBy(c => c.DisplayIndex)
                .ToList();

            // Each worksheet helper returns the worksheet, which is reassigned before the next
            // call.
            worksheet = worksheet.AddImageHeader(columns.Count);
            worksheet = worksheet.SetWidthOfColumns(grid.GroupDescriptors.Count, columns);
            worksheet = worksheet.SetFormatForColumn(columns);

            // Rows are zero-based. SetHeader fills rows 4, 5 and 7. With column headers shown,
            // column headers go on row 8 and data starts at 9; otherwise data starts at row 7.
            int rowindex = 4;
            SetHeader(worksheet);
            rowindex = 7;
            if (grid.ShowColumnHeaders)
            {

                // Column-group captions start at column 2 on row 7.
                AddGroupHeaderRow(workbook, worksheet, rowindex, 2, GetGroupHeaderDetails(grid, columns));
                rowindex = 8;
                AddHeaderRow(workbook, worksheet, rowindex, columns);
                rowindex = 9;
            }

            AddDataRows(workbook, worksheet, rowindex, 0, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// SetHeader.
        /// </summary>
        /// <param name="worksheet"></param>
        private void SetHeader(Worksheet worksheet)
        {
            // Heights are given in points and converted, for example 15 pt becomes 20.
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true));
            worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(35.5), true));
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].Merge();
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetFontSize(PointToPixelConverter(13));
            // Row 5 shows the office name copied in FilterAction.
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetValue(_selectedOfficeName);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetFontSize(PointToPixelConverter(13));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetValue("Onboard Shipsure Installed Certificates");
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[new CellIndex(7, 0), new CellIndex(7, 2)].Merge();
            worksheet.Cells[new CellIndex(7, 0), new CellIndex(7, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(7, 0), new CellIndex(7, 2)].SetFontSize(PointToPixelConverter(13));
            // Counts every row left in the collection after filtering, so 12 certificates give
            // "Vessels - All Certificates (12)".
            worksheet.Cells[new CellIndex(7, 0), new CellIndex(7, 2)].SetValue("Vessels - All Certificates (" + Convert.ToString(CertificateDetailsByVesselIds != null ? CertificateDetailsByVesselIds.Count() : 0) + ")");
            worksheet.Cells[new CellIndex(7, 0), new CellIndex(7, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(7, 0), new CellIndex(7, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
        }

        /// <summary>
        /// AddGroupHeaderRow
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="worksheet"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="startColumnIndex"></param>
        /// <param name="groups"></param>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            // Does nothing when GetGroupHeaderDetails returned null or no groups.
            if (groups != null && groups.Count > 0)
            {
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

                CellStyle gridHeaderRowStyle;

                // The style is found or added by name, so this method and AddHeaderRow share one
                // GridHeaderRowStyle.
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                }
                else
                {
                    gridHeaderRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
                }
                gridHeaderRowStyle = gridHeaderRowStyle.SetGridHeaderRowStyle();
                // Thin black left and right borders are set on the shared style, so they also show
                // on header-row cells given that style later.
                var border = new CellBorder(CellBorderStyle.Thin, new ThemableColor(Color.FromArgb(255, 0, 0, 0)));
                gridHeaderRowStyle.LeftBorder = border;
                gridHeaderRowStyle.RightBorder = border;

                foreach (var group in groups)
                {
                    // Each group spans Item2 columns. Example: starting at column 2, a group of 3
                    // merges columns 2–4 and the next group starts at 5; a group of 2 then takes
                    // 5–6.
                    var cellIndex = new CellIndex(startRowIndex, startColumnIndex);
                    var endCellIndex = new CellIndex(startRowIndex, startColumnIndex += (group.Value.Item2 - 1));
                    worksheet.Cells[cellIndex, endCellIndex].SetValue(group.Value.Item1);
                    worksheet.Cells[cellIndex, endCellIndex].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[cellIndex, endCellIndex].SetFontSize(PointToPixelConverter(11));

                    worksheet.Cells[cellIndex, endCellIndex].Merge();
                    startColumnIndex += 1;
                }
            }
        }

        private double PointToPixelConverter(double point)
        {
            // One point is 1/72 inch and one device-independent pixel is 1/96 inch, so dividing by
            // 0.75 converts points to pixels; 30.75 pt gives 41.
            return point/0.75;
        }

        /// <summary>
        /// GetGroupHeaderDetails
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(VGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            // Stays null when the grid has no column groups, which makes AddGroupHeaderRow skip.
            Dictionary<string, Tuple<string, int>> groups = null;
            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                // ToDictionary throws on two groups with the same Name, and the lookup below
                // throws when a column names a group missing from ColumnGroups.
                var headerByGroupName = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);
                // Maps each non-blank group name to its header text and the number of exported
                // columns in it. Columns with no group name are left out.
                groups = columns.GroupBy(obj => obj.ColumnGroupName)
                    .Where(obj => !string.IsNullOrWhiteSpace(obj.Key))
                    .ToDictionary(obj => obj.Key, obj => new Tuple<string, int>(
                        headerByGroupName[obj.Key].ToString(),
                        obj.ToList().Count
                    ));
            }
            return groups;

        }

        /// <summary>
        /// AddHeaderRow
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="worksheet"></param>
        /// <param name="rowindex"></param>
        /// <param name="columns"></param>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            // Header cells start at column 0, while group captions start at column 2.
            int startingColumn = 0;
            worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            CellStyle gridHeaderRowStyle;

            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            }
            else
            {
                gridHeaderRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }
            gridHeaderRowStyle = gridHeaderRowStyle.SetGridHeaderRowStyle();

            for (int i = 0; i < columns.Count; i++)
            {
                // A TextBlock header contributes its Text. Any other header is written with
                // ToString.
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[rowindex, startingColumn + i].SetValue(((TextBlock)columns[i].Header).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, startingColumn + i].SetValue(columns[i].Header.ToString());
                }

                worksheet.Cells[rowindex, startingColumn + i].SetStyleName("GridHeaderRowStyle");

            }
        }

        /// <summary>
        /// AddDataRows
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="worksheet"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="startColumnIndex"></param>
        /// <param name="items"></param>
        /// <param name="columns"></param>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Each export builds a new workbook, so this style name is added once per workbook.
            CellStyle gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            gridDataRowStyle = gridDataRowStyle.SetGridDataRowStyle();

            for (int i = 0; i < items.Count; i++)
            {

                if (i == 0)
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(40), true));
                }
                else
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(20), true));

                }
                for (var j = 0; j < columns.Count; j++)
                {
                    // Each cell takes the column's bound value for the item, written as text.
                    // Convert.ToString turns null into an empty string.
                    object value = columns[j].GetValueForItem(items[i]);

                    var rowIndex = startRowIndex + i;
                    var columnIndex = startColumnIndex + j;

                    worksheet.Cells[rowIndex, columnIndex].SetValue(Convert.ToString(value));
                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        #endregion

        #endregion Commands Methods     

        /// <summary>
        /// Cleans up and drops the panel, so the next Initialise creates and subscribes a new one.
        /// The export and dialog commands are nulled; _refreshCommand and _actionGroup stay cached.
        /// </summary>
        public override void Cleanup()
        {
            if (OfficeListFilterView != null)
            {
                OfficeListFilterView.Cleanup();
                OfficeListFilterView = null;
            }
            if(_cultureToRestore != null)
            {
                _cultureToRestore = null;
            }
            _navigateManageCertificatesDialog = null;
            _exportToExcelCommand = null;            
            base.Cleanup();
        }
    }
}
