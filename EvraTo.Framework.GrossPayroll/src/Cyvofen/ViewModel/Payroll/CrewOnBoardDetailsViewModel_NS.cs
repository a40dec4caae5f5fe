/*
 * Loads a crew payroll summary for a search, keeps the full result in a local list, and shows a
 * filtered, renumbered subset of it in a grid collection that reports selection changes through
 * callbacks given to the constructor. A "SearchCrewDetails" message carries the search parameters
 * to SearchDetails. SearchDetails builds and stores a request and calls GetCrewPayrollSummaryList,
 * which rebuilds the grid collection and applies the active-in-payroll filter.
 * RefreshPayrollSummaryList and FetchSummaryDetails later reuse the stored request, and the
 * ShowSummary setter switches between them. Include/exclude filter events rebuild the grid from
 * the local list and try to reselect the row chosen before the last search. The grid can be
 * exported to an xlsx file under the grid's language culture, and Cleanup unregisters the message
 * and unhooks every event handler.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.Helper;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll
{
    /// <summary>
    /// The crew on board details view model.
    /// </summary>
    public class CrewOnBoardDetailsViewModel_NS : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        #region Private Variables

        /// <summary>
        /// Called with the new selected row whenever the grid collection's single selection
        /// changes; may be null, in which case CrewSelectionChanged does nothing, and Cleanup sets
        /// it back to null.
        /// </summary>
        public Action<EvraTo.Framework.Common.Module.ViewModelBase.PayrollCrewSummaryResponseViewModel> _onSelectedCrewChanged;

        /// <summary>
        /// Called with no arguments when the grid collection's multi-selection changes; handled the
        /// same way as the single-selection callback.
        /// </summary>
        public Action _onSelectedCrewsChanged;

        /// <summary>
        /// User menus, loaded at most once per instance by CheckCrewListAccess; null means not yet
        /// requested.
        /// </summary>
        private List<MenuDetail> _menus;

        /// <summary>
        /// First vessel id of the last search, or null when that search had no vessel ids; passed
        /// as "VesselId" by NavigateToCrewContract.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Every row returned by the last load, excluded or not; the grid holds the same row
        /// objects, so values and serial numbers written here show in the grid without re-adding
        /// rows.
        /// </summary>
        private List<EvraTo.Framework.Common.Module.ViewModelBase.PayrollCrewSummaryResponseViewModel> _localCrewList;

        /// <summary>
        /// PPC id of the grid's selected row, taken when a search starts; the filter handlers use
        /// it to reselect that row after rebuilding the grid, and it changes only on the next
        /// search.
        /// </summary>
        private string _selectedPPCId;

        /// <summary>
        /// Culture that SetCulture replaced during an export, kept so RestoreCulture can put it
        /// back; null when nothing was changed.
        /// </summary>
        private CultureInfo _cultureToRestore;

        /// <summary>
        /// Request of the last search, reused by RefreshPayrollSummaryList and FetchSummaryDetails;
        /// stays null until the first search, and those two methods do nothing while it is null.
        /// </summary>
        private EvraTo.Framework.Common.Model.GrossPayroll.PayrollSummaryRequest_NS _request;

        /// <summary>
        /// Becomes true once the user's menus include "Crew List"; copied onto rows when they are
        /// built in GetCrewPayrollSummaryList and when the validation filter rebuilds the grid.
        /// </summary>
        private bool _hasCrewListAccess;

        private EvraTo.Framework.GrossPayroll.ViewModel.Data.PayrollIncludeExludeFilter _includeExcludeTypeFilter;

        private string _vesselName;

        private string _periodDate;

        private string _vesselCurrency;

        private bool _isStartDateColumnVisible;

        private bool _isEndDateColumnVisible;

        private bool _isDepartmentVisible;

        /// <summary>
        /// Null until the first search; SearchDetails then sets it to true or false.
        /// </summary>
        private bool? _isPrepayrollStage;

        /// <summary>
        /// True only when the payroll status is partial payroll and at least one loaded row is
        /// already post-payroll; recomputed only when a load returns rows.
        /// </summary>
        private bool _isPartialPayrollStage;

        private EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Data.CrewPayrollParameters_NS _payrollParameter;

        private SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.PayrollCrewSummaryResponseViewModel> _crewGridList;

        private SpecialisedObservableCollection<EvraTo.Framework.GrossPayroll.ViewModel.Data.GrossPayrollAdditionalColumnsWrapper> _additionalColumnsWrapper;

        private bool _isRankCategoryVisible;

        private bool _isVisibleCrewDetails;

        private bool _isVisibleOB;

        private EvraTo.Framework.Common.Module.ViewModelBase.PayrollCrewSummaryResponseViewModel _selectedCrew;

        private List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem> _contextMenuActions;

        private bool _isMissingCrewNoteVisible;

        private int _mismatchedCrewCount;

        /// <summary>
        /// Provides the grid control; ExportToExcel and SetCulture cast it to VGridView and do
        /// nothing when the cast gives null.
        /// </summary>
        private IControlInstanceProvider _gridView;

        private string _clientName;

        private int _serviceValidationCount;

        /// <summary>
        /// Backing field of ShowSummary; its setter decides which list gets loaded.
        /// </summary>
        private bool _showSummary;
        #endregion
        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether has crew list access.
        /// </summary>
        /// <remarks>
        /// Value indicating whether has crew list access.
        /// </remarks>
        public bool HasCrewListAccess
        {
            get 
            {
                return this._hasCrewListAccess;
            }
            
            set 
            {
                this.Set(() => this.HasCrewListAccess, ref this._hasCrewListAccess, value); 
            }
        }


        /// <summary>
        /// Gets or sets the include exclude type filter.
        /// </summary>
        /// <value>
        /// The include exclude type filter.
        /// </value>
        public PayrollIncludeExludeFilter IncludeExcludeTypeFilter
        {
            get
            {
                return this._includeExcludeTypeFilter;
            }

            set
            {
                this.Set(() => this.IncludeExcludeTypeFilter, ref this._includeExcludeTypeFilter, value);
            }
        }

        /// <summary>
        /// Gets the name of the vessel.
        /// </summary>
        /// <value>
        /// The name of the vessel.
        /// </value>
        public string VesselName
        {
            get
            {
                return this._vesselName;
            }

            set
            {
                this.Set(() => this.VesselName, ref this._vesselName, value);
            }
        }

        /// <summary>
        /// Gets the period date.
        /// </summary>
        /// <value>
        /// The period date.
        /// </value>
        public string PeriodDate
        {
            get
            {
                return this._periodDate;
            }

            set
            {
                this.Set(() => this.PeriodDate, ref this._periodDate, value);
            }
        }

        /// <summary>
        /// Gets the vessel currency.
        /// </summary>
        /// <value>
        /// The vessel currency.
        /// </value>
        public string VesselCurrency
        {
            get
            {
                return this._vesselCurrency;
            }

            set
            {
                this.Set(() => this.VesselCurrency, ref this._vesselCurrency, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is start date column visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is start date column visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsStartDateColumnVisible
        {
            get { return this._isStartDateColumnVisible; }
            set { this.Set(() => this.IsStartDateColumnVisible, ref this._isStartDateColumnVisible, value); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is end date column visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is end date column visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsEndDateColumnVisible
        {
            get { return this._isEndDateColumnVisible; }
            set { this.Set(() => this.IsEndDateColumnVisible, ref this._isEndDateColumnVisible, value); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is department visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is department visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsDepartmentVisible
        {
            get { return this._isDepartmentVisible; }
            set { this.Set(() => this.IsDepartmentVisible, ref this._isDepartmentVisible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is prepay stage.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is prepay stage; otherwise, <c>false</c>.
        /// </value>
        public bool? IsPrepayrollStage
        {
            get { return this._isPrepayrollStage; }
            set { this.Set(() => this.IsPrepayrollStage, ref this._isPrepayrollStage, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is Partial Payroll stage.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is Partial Payroll stage; otherwise, <c>false</c>.
        /// </value>
        public bool IsPartialPayrollStage
        {
            get { return this._isPartialPayrollStage; }
            set { this.Set(() => this.IsPartialPayrollStage, ref this._isPartialPayrollStage, value); }
        }


        /// <summary>
        /// Gets or sets the payroll parameter.
        /// </summary>
        /// <value>
        /// The payroll parameter.
        /// </value>
        public EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Data.CrewPayrollParameters_NS PayrollParameter
        {
            get { return this._payrollParameter; }
            set { this.Set(() => this.PayrollParameter, ref this._payrollParameter, value); }
        }

        /// <summary>
        /// Gets or sets the crew grid list.
        /// </summary>
        /// <value>
        /// The crew grid list.
        /// </value>
        public SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.PayrollCrewSummaryResponseViewModel> CrewGridList
        {
            get { return this._crewGridList; }
            set { this.Set(() => this.CrewGridList, ref this._crewGridList, value); }
        }

        /// <summary>
        /// Gets or sets the additional column wrapper.
        /// </summary>
        /// <value>
        /// The additional column wrapper.
        /// </value>
        public SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return this._additionalColumnsWrapper; }
            set { this.Set(() => this.AdditionalColumnsWrapper, ref this._additionalColumnsWrapper, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is rank category visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if is rank category visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsRankCategoryVisible
        {
            get { return this._isRankCategoryVisible; }

            set { this.Set(() => this.IsRankCategoryVisible, ref this._isRankCategoryVisible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the IsVisibleCrewDetails.
        /// </summary>
        /// <value>
        /// The value of IsVisibleCrewDetails.
        /// </value>
        public bool IsVisibleCrewDetails
        {
            get { return this._isVisibleCrewDetails; }

            set { this.Set(() => this.IsVisibleCrewDetails, ref this._isVisibleCrewDetails, value); }
        }

        /// <summary>
        /// Gets or sets IsVisibleOB.
        /// </summary>
        /// <value>
        /// Value of IsVisibleOB.
        /// </value>
        public bool IsVisibleOB
        {
            get { return this._isVisibleOB; }

            set { this.Set(() => this.IsVisibleOB, ref this._isVisibleOB, value); }
        }

        /// <summary>
        /// Gets or sets the Selected Crew.
        /// </summary>
        /// <value>
        /// The Selected Crew.
        /// </value>
        public EvraTo.Framework.Common.Module.ViewModelBase.PayrollCrewSummaryResponseViewModel SelectedCrew
        {
            get { return this._selectedCrew; }
            set { this.Set(() => this.SelectedCrew, ref this._selectedCrew, value); }
        }

        /// <summary>
        /// Gets or sets the context menu actions.
        /// </summary>
        public List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem> ContextMenuActions
        {
            get
            {
                return this._contextMenuActions;
            }

            set
            {
                this.Set(() => this.ContextMenuActions, ref this._contextMenuActions, value);
            }
        }

        /// <summary>
        /// Gets or sets MissingCrewNote visibility.
        /// </summary>
        public bool IsMissingCrewNoteVisible
        {
            get
            {
                return this._isMissingCrewNoteVisible;
            }

            set
            {
                this.Set(() => this.IsMissingCrewNoteVisible, ref this._isMissingCrewNoteVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets the mismatched crew count.
        /// </summary>
        /// <value>
        /// The mismatched crew count.
        /// </value>
        public int MismatchedCrewCount
        {
            get
            {
                return this._mismatchedCrewCount;
            }

            set
            {
                this.Set(() => this.MismatchedCrewCount, ref this._mismatchedCrewCount, value);
            }
        }

        /// <summary>
        /// Gets or sets the grid view.
        /// </summary>
        /// <value>
        /// The grid view.
        /// </value>
        public IControlInstanceProvider GridView
        {
            get
            {
                return this._gridView;
            }

            set
            {
                this.Set(() => this.GridView, ref this._gridView, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the client.
        /// </summary>
        /// <value>
        /// The name of the client.
        /// </value>
        public string ClientName
        {
            get
            {
                return this._clientName;
            }

            set
            {
                this.Set(() => this.ClientName, ref this._clientName, value);
            }
        }

        /// <summary>
        /// Gets or sets the Service Validation Count.
        /// </summary>
        /// <value>
        /// The Service Validation Count value.
        /// </value>
        public int ServiceValidationCount
        {
            get
            {
                return this._serviceValidationCount;
            }

            set
            {
                this.Set(() => this.ServiceValidationCount, ref this._serviceValidationCount, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show summary].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show summary]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowSummary
        {
            get
            {
                return this._showSummary;
            }

            set
            {
                // Set returns true only when the value changes, so assigning the current value
                // loads nothing.
                if (this.Set(() => this.ShowSummary, ref this._showSummary, value))
                {
                    // True loads the processed summary list; false reloads the full crew list with
                    // no PPC id restriction. Both tasks are started without being awaited.
                    if (value)
                    {
                        _ = this.FetchSummaryDetails();
                    }
                    else
                    {
                        _ = this.RefreshPayrollSummaryList(null);
                    }
                }
            }
        }


        private RelayCommand<object> _additionalColumnCheckUncheckedCommand;

        /// <summary>
        /// The additional columns check unchecked command.
        /// </summary>
        /// <value>
        /// A command to expose additional columns checked unchecked command.
        /// </value>
        public RelayCommand<object> AdditionalColumnCheckUncheckedCommand
        {
            get
            {
                // Created on first access; the parameter is expected to be a
                // GrossPayrollAdditionalColumnsWrapper, and anything else is ignored by
                // SetSelectedColumnsNumber.
                return this._additionalColumnCheckUncheckedCommand ?? (this._additionalColumnCheckUncheckedCommand = new RelayCommand<object>(this.SetSelectedColumnsNumber));
            }
        }

        private RelayCommand<Common.Module.ViewModelBase.PayrollCrewSummaryResponseViewModel> _navigateToCrewContractCommand;

        /// <summary>
        /// Crew contracts for current person.
        /// </summary>
        /// <value>
        /// Crew contracts object of current person.
        /// </value>
        public RelayCommand<Common.Module.ViewModelBase.PayrollCrewSummaryResponseViewModel> NavigateToCrewContractCommand
        {
            get
            {
                // Created on first access; runs NavigateToCrewContract with the row passed as the
                // command parameter.
                return this._navigateToCrewContractCommand ?? (this._navigateToCrewContractCommand = new RelayCommand<Common.Module.ViewModelBase.PayrollCrewSummaryResponseViewModel>(this.NavigateToCrewContract));
            }
        }

        private RelayCommand _viewCrewSummaryCommand;

        /// <summary>
        /// Fetch and display CrewSummary.
        /// </summary>
        /// <value>
        /// Fetch CrewSummary method.
        /// </value>
        public RelayCommand ViewCrewSummaryCommand
        {
            get
            {
                // Nothing in this class creates this command, so it stays null until a value is
                // assigned through the setter.
                return this._viewCrewSummaryCommand;
            }

            set
            {
                this.Set(() => this.ViewCrewSummaryCommand, ref this._viewCrewSummaryCommand, value);
            }
        }

        private RelayCommand _navigateToSyncMismatchCrewCommand;

        /// <summary>
        /// NavigateToSyncMismatchCrewCommand Action.
        /// </summary>
        /// <value>
        ///NavigateToSyncMismatchCrewCommand Action.
        /// </value>
        public RelayCommand NavigateToSyncMismatchCrewCommand
        {
            // Like the command above, this one exists only when it is assigned from outside.
            get { return this._navigateToSyncMismatchCrewCommand; }
            set { this.Set(() => this.NavigateToSyncMismatchCrewCommand, ref this._navigateToSyncMismatchCrewCommand, value); }
        }

        private RelayCommand<bool> _navigateToServiceValidationCommand;

        /// <summary>
        /// NavigateToServiceValidationCommand Action.
        /// </summary>
        /// <value>
        ///NavigateToServiceValidationCommand Action.
        /// </value>
        public RelayCommand<bool> NavigateToServiceValidationCommand
        {
            get { return this._navigateToServiceValidationCommand; }
            set { this.Set(() => this.NavigateToServiceValidationCommand, ref this._navigateToServiceValidationCommand, value); }
        }

        private RelayCommand _exportToExcelCommand;

        /// <summary>
        /// Gets the export to excel command.
        /// </summary>
        /// <value>
        /// The export to excel command.
        /// </value>
        public RelayCommand ExportToExcelCommand
        {
            get
            {
                // CanExportToExcel decides whether the command is enabled, and RaiCommandChanged
                // asks for it to be checked again after the grid is rebuilt.
                return this._exportToExcelCommand
                        ?? (this._exportToExcelCommand = new RelayCommand(this.ExportToExcel, this.CanExportToExcel));
            }
        }

        #endregion

        #region initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewOnBoardDetailsViewModel_NS" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="selectedCrewChanged">The selected crew changed.</param>
        /// <param name="selectedCrewsChanged">The selected crews changed.</param>
        /// <param name="vesselCurrency">The vessel currency.</param>
        public CrewOnBoardDetailsViewModel_NS(INavigationContext context, Action<EvraTo.Framework.Common.Module.ViewModelBase.PayrollCrewSummaryResponseViewModel> selectedCrewChanged, Action selectedCrewsChanged, string vesselCurrency)
            : base(context)
        {
            // OnInitialise runs first so the filter, its handlers and the grid provider exist
            // before any search message arrives.
            this.OnInitialise();
            this.VesselCurrency = vesselCurrency;
            this._onSelectedCrewChanged = selectedCrewChanged;
            this._onSelectedCrewsChanged = selectedCrewsChanged;

            // Search parameters arrive only through this message token; Cleanup unregisters the
            // same token and handler.
            Messenger.Default.Register<EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Data.CrewPayrollParameters_NS>(this, "SearchCrewDetails", this.SearchDetails);

            // The collection is always null at this point in a new instance, so the collection and
            // both selection handlers are always set up here.
            if (this.CrewGridList == null)
            {
                this.CrewGridList = new SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.PayrollCrewSummaryResponseViewModel>();

                // Both handlers only forward to the callbacks passed in, so the owner learns of
                // single and multi selection changes.
                this.CrewGridList.OnSelectedItemChanged += this.CrewSelectionChanged;
                this.CrewGridList.OnSelectedItemsChanged += OnCrewGridListSelectedItemsChanged;
            }

            // One unselected wrapper is made for each CrewOnboardAdditionalColumn value. The
            // matching visibility flags start false, so the extra columns start hidden to match.
            this.AdditionalColumnsWrapper = new SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper>(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetValues<EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.CrewOnboardAdditionalColumn>().Select(x => new GrossPayrollAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = x }).ToList());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewOnBoardDetailsViewModel_NS"/> class.
        /// </summary>
        public CrewOnBoardDetailsViewModel_NS()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (this.IsInDesignMode)
            {
            }

            // The design-time constructor passes no callbacks, so selection changes are not
            // forwarded, but OnInitialise still requests the menus.
            this.OnInitialise();
        }

        /// <summary>
        /// Checks the crew list access.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>A task asynchronously check crew list has access.</returns>
        private async Task CheckCrewListAccess(CancellationToken token)
        {
            // Runs only once per instance. The empty list assigned before the await makes any
            // overlapping call see a non-null list and return without fetching again.
            if (this._menus == null)
            {
                this._menus = new List<MenuDetail>();

                this.AddIsBusy();

                try
                {
                    // If the request is cancelled, the empty list stays in place, so access
                    // remains false and is not requested again for this instance.
                    this._menus = await this.VMService.DataService.SSSharedAPI.GetUserMenu(token);
                }
                catch (OperationCanceledException)
                {
                    // suppress if cancelled                
                }
                finally
                {
                    // Released in finally so a failed or cancelled request does not leave the view
                    // busy.
                    this.RemoveIsBusy();
                }
                
                // Needs an exact, case-sensitive match on the menu name. Rows already built before
                // this completes keep false until the validation filter copies the flag again.
                if (this._menus.Any(x => x.MenuName == "Crew List"))
                {
                    this.HasCrewListAccess = true;
                }
            }
        }


        /// <summary>
        /// Callback on initialize
        /// </summary>
        private void OnInitialise()
        {
            // The callback given to the provider raises PropertyChanged for GridView, so bindings
            // on GridView can be refreshed through the provider.
            this.GridView = ControlInstanceProvider.GetNewProvider(() => this.RaisePropertyChanged(() => this.GridView));
            this.IncludeExcludeTypeFilter = new EvraTo.Framework.GrossPayroll.ViewModel.Data.PayrollIncludeExludeFilter();
            // Selecting a list type or validation type on the filter rebuilds the grid from the
            // local list through these two handlers.
            this.IncludeExcludeTypeFilter.FilterChanged += this.OnSelectedFilterChanged;
            this.IncludeExcludeTypeFilter.FilterValidationChanged += this.OnSelectedFilterValidationChanged;
            // The access check starts without being awaited, so the constructor returns while the
            // menus are still loading.
            _ = this.CheckCrewListAccess(this.GetCurrentCancellationToken());
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the additional column visibility on the basis on additional col selected.
        /// </summary>
        /// <param name="item">The selected item.</param>
        private void SetSelectedColumnsNumber(object item)
        {
            // Stays null for a null item or one that is not a column wrapper; in that case nothing
            // below runs.
            GrossPayrollAdditionalColumnsWrapper addnlCol = null;

            if (item != null)
            {
                addnlCol = item as GrossPayrollAdditionalColumnsWrapper;
            }

            if (this.CrewGridList != null && this.AdditionalColumnsWrapper != null && addnlCol != null)
            {
                // Recounts every selected wrapper, not only the toggled one. For example, checking
                // StartDate when RankCategory is already checked gives a count of 2.
                this.AdditionalColumnsWrapper.SelectedItemCount = this.AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();

                // AdditionalColumn is read with as into a nullable column enum, so a value of any
                // other type compares unequal. Only these four columns change a visibility flag;
                // any other column updates only the count.
                if (addnlCol.AdditionalColumn as EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.CrewOnboardAdditionalColumn?
                   == EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.CrewOnboardAdditionalColumn.RankCategory)
                {
                    this.IsRankCategoryVisible = addnlCol.IsSelected;
                }
                else if (addnlCol.AdditionalColumn as EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.CrewOnboardAdditionalColumn?
                   == EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.CrewOnboardAdditionalColumn.StartDate)
                {
                    this.IsStartDateColumnVisible = addnlCol.IsSelected;
                }
                else if (addnlCol.AdditionalColumn as EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.CrewOnboardAdditionalColumn?
                   == EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.CrewOnboardAdditionalColumn.EndDate)
                {
                    this.IsEndDateColumnVisible = addnlCol.IsSelected;
                }
                else if (addnlCol.AdditionalColumn as EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.CrewOnboardAdditionalColumn?
                    == EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.CrewOnboardAdditionalColumn.Department)
                {
                    this.IsDepartmentVisible = addnlCol.IsSelected;
                }
            }
        }

        /// <summary>
        /// Navigates to crew over view.
        /// </summary>
        /// <param name="SelectedCrew">Selected Crew Details</param>
        private void NavigateToCrewContract(EvraTo.Framework.Common.Module.ViewModelBase.PayrollCrewSummaryResponseViewModel SelectedCrew)
        {
            // A null row is ignored.
            if (SelectedCrew != null)
            {
                // The dialog receives its inputs as named entries. PayRollPeriodStartDate comes
                // from the stored request, so a search must have run before this is used.
                Dictionary<string, object> paramList = new Dictionary<string, object>();
                paramList.Add("VesselId", this._vesselId);
                paramList.Add("PayRollPeriodDate", this.PeriodDate);
                paramList.Add("VesselName", this.VesselName);
                paramList.Add("CrewDetail", SelectedCrew.Entity);
                paramList.Add("PayRollPeriodStartDate", this._request.FromDate);
                this.VMService.ModuleNavigationService.GrossPayroll.NavigateToEarningsAndContributionsDialogView_MV(this.NavigationContext, paramList);
            }
        }

        /// <summary>
        /// Crews the selection changed.
        /// </summary>
        /// <param name="selectedCrew">The selected crew.</param>
        private void CrewSelectionChanged(Common.Module.ViewModelBase.PayrollCrewSummaryResponseViewModel selectedCrew)
        {
            // Forwards the new selection, which may be null, to the owner's callback when one was
            // given.
            if (this._onSelectedCrewChanged != null)
            {
                this._onSelectedCrewChanged(selectedCrew);
            }
        }

        /// <summary>
        /// Called when [crew grid list selected items changed].
        /// </summary>
        private void OnCrewGridListSelectedItemsChanged()
        {
            // Forwards the multi-selection change to the owner's callback when one was given.
            if (this._onSelectedCrewsChanged != null)
            {
                this._onSelectedCrewsChanged();
            }
        }

        /// <summary>
        /// Searches the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        private void SearchDetails(EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Data.CrewPayrollParameters_NS parameters)
        {
            // Captured before any reload replaces the grid, so the filter handlers can find the
            // same row again by PPC id.
            this._selectedPPCId = this.CrewGridList != null && this.CrewGridList.SelectedItem != null ? this.CrewGridList.SelectedItem.PpcId : null;

            this.PayrollParameter = parameters;

            // The on-board view is shown when the status key matches OnBoard or no status is
            // given; the crew details view is shown in every other case.
            this.IsVisibleOB = parameters.PayrollStatus == EnumsHelper.GetKeyValue(PayrollStatus.OnBoard) || string.IsNullOrWhiteSpace(parameters.PayrollStatus) ? true : false;

            this.IsVisibleCrewDetails = !this.IsVisibleOB;

            // No PpcIds are set, so each new search asks for every crew row of the chosen vessels
            // and period.
            var request = new PayrollSummaryRequest_NS()
            {
                PayId = parameters.PayId,
                VesselIds = parameters.VesselIds,
                FromDate = parameters.FromDate,
                ToDate = parameters.ToDate,
                StatusId = parameters.PayrollStatus,
                ClientId = parameters.ClientId
            };
            // Only the first vessel id is kept, for navigation; it is null when VesselIds is null
            // or empty.
            this._vesselId = parameters.VesselIds?.FirstOrDefault();
            // After a search this is never null: true only for the PrePayrollInterim status key
            // and false for any other status, blank included.
            this.IsPrepayrollStage = parameters.PayrollStatus == EnumsHelper.GetKeyValue(PayrollStatus.PrePayrollInterim);

            // Stored before ShowSummary is reset. If ShowSummary was true, the setter reloads
            // through RefreshPayrollSummaryList(null), which already uses this new request;
            // GetCrewPayrollSummaryList then loads again.
            this._request = request;
            this.ShowSummary = false;

            // Started without being awaited, so the message handler returns before the rows
            // arrive.
            _ = this.GetCrewPayrollSummaryList(request);
        }

        /// <summary>
        /// Gets the crew payroll summary list asynchronous.
        /// </summary>
        private async Task GetCrewPayrollSummaryList(EvraTo.Framework.Common.Model.GrossPayroll.PayrollSummaryRequest_NS request)
        {
            // Recreated with the same two handlers if it is missing, so the ResetFilter call below
            // always has an object to act on.
            if (this.IncludeExcludeTypeFilter == null)
            {
                this.IncludeExcludeTypeFilter = new EvraTo.Framework.GrossPayroll.ViewModel.Data.PayrollIncludeExludeFilter();
                this.IncludeExcludeTypeFilter.FilterChanged += this.OnSelectedFilterChanged;
                this.IncludeExcludeTypeFilter.FilterValidationChanged += this.OnSelectedFilterValidationChanged;
            }
            
            this.IncludeExcludeTypeFilter.ResetFilter();

            List<PayrollCrewSummaryResponse> response = null;

            // Each search gets its own token. RefreshPayrollSummaryList and FetchSummaryDetails
            // instead use whatever GetCurrentCancellationToken returns.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            this.AddIsBusy();

            try
            {
                // Without vessel ids no call is made and the response stays null, so the grid ends
                // up empty.
                if (request != null && request.VesselIds != null && request.VesselIds.Any())
                {
                    response = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewPayrollSummaryList_NS(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // suppress if cancelled                
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The old collection is unhooked and cleaned up before it is replaced, so its events
            // can no longer reach the owner's callbacks.
            if (this.CrewGridList != null)
            {
                this.CrewGridList.OnSelectedItemChanged -= this.CrewSelectionChanged;
                this.CrewGridList.OnSelectedItemsChanged -= this.OnCrewGridListSelectedItemsChanged;
                this.CrewGridList.Cleanup();
                this.CrewGridList = null;
            }

            // A new collection is assigned through the property, so the view is told the grid
            // source changed.
            this.CrewGridList = new SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.PayrollCrewSummaryResponseViewModel>();

            this.CrewGridList.OnSelectedItemChanged += this.CrewSelectionChanged;
            this.CrewGridList.OnSelectedItemsChanged += OnCrewGridListSelectedItemsChanged;

            if (this._localCrewList == null)
            {
                this._localCrewList = new List<PayrollCrewSummaryResponseViewModel>();
            }

            // The same list object is kept and cleared, not replaced.
            this._localCrewList.Clear();

            if (response != null && response.Any())
            {
                // Each row is built with the request's client id and period start, the vessel
                // currency, and the crew-list access flag known at this moment.
                this._localCrewList.AddRange(response.Select(x => new PayrollCrewSummaryResponseViewModel(x, this.NavigationContext, false)
                {
                    ClientId = request.ClientId,
                    PayPeriodStartDate = request.FromDate,
                    VesselCurrency = this.VesselCurrency,
                    HasCrewListAccess = this.HasCrewListAccess
                }));

                // Every row gets its overdue state for the request period, its status, and its
                // leaver icon, in that order.
                this._localCrewList.ToList().ForEach(x =>
                {
                    x.SetOverDue(request.FromDate, request.ToDate);
                    x.SetStatus();
                    x.SetShowLeaverIcon();
                });

                // For example, a PartialPayroll request with rows of payment status PrePayroll and
                // PostPayroll gives true; the same rows under any other request status give false.
                // When no rows are returned, the previous value is kept.
                this.IsPartialPayrollStage = (request.StatusId == EnumsHelper.GetKeyValue(PayrollStatus.PartialPayroll))
                    && (this._localCrewList != null && this._localCrewList.Any(x => x.PaymentStatusId == EnumsHelper.GetKeyValue(PayrollStatus.PostPayroll)));
            }

            // A new search always shows the active-in-payroll rows, numbered from 1, whatever the
            // filter showed before.
            this.OnSelectedFilterChanged(PayrollIncludeExcludeType.ActiveInPayroll);
            // The grid's contents changed, so the export command is asked to re-check whether it
            // can run.
            this.RaiCommandChanged();
        }

        /// <summary>
        /// Refreshes the service validation list.
        /// </summary>
        /// <param name="ppcId">The PPC id.</param>
        /// <returns>the task</returns>
        public async Task RefreshPayrollSummaryList(List<string> ppcId)
        {
            // Does nothing before the first search, because there is no request to reuse.
            if (this._request != null)
            {
                // A non-empty list limits the reload to those PPC ids. A null or empty list
                // removes the limit. The value stays on the stored request, so a later
                // FetchSummaryDetails sends the same limit.
                if (ppcId != null && ppcId.Any())
                {
                    this._request.PpcIds = ppcId;
                }
                else
                {
                    this._request.PpcIds = null;
                }

                List<PayrollCrewSummaryResponse> response = null;

                // The previous token is released but no new one is created here; the call below
                // uses GetCurrentCancellationToken.
                this.ReleaseCurrentCancelationToken();
                this.AddIsBusy();

                try
                {
                    // Without vessel ids no call is made, and the response stays null.
                    if (this._request != null && this._request.VesselIds != null && this._request.VesselIds.Any())
                    {
                        response = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewPayrollSummaryList_NS(this._request, this.GetCurrentCancellationToken());
                    }
                }
                catch (OperationCanceledException)
                {
                    // suppress if cancelled                
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (this._localCrewList == null)
                {
                    this._localCrewList = new List<PayrollCrewSummaryResponseViewModel>();
                }

                // Only a null list means a full reload. An empty list asks the service for every
                // row, but falls into the merge path below, so rows that are not already loaded
                // are not added.
                if (ppcId == null)
                {
                    this._localCrewList.Clear();
                }

                if (response != null && response.Any())
                {
                    if (ppcId == null)
                    {
                        // A full reload rebuilds every row. Unlike the first load, it does not
                        // copy the crew-list access flag onto the new rows.
                        this._localCrewList.AddRange(response.Select(x => new PayrollCrewSummaryResponseViewModel(x, this.NavigationContext, false)
                        {
                            ClientId = this._request.ClientId,
                            PayPeriodStartDate = this._request.FromDate,
                            VesselCurrency = this.VesselCurrency
                        }));

                        this._localCrewList.ForEach(c => c.SetShowLeaverIcon());
                    }
                    else
                    {
                        // Merge path: each returned row updates the loaded row with the same PPC
                        // id in place, so the grid, which shares these objects, shows the new
                        // figures. Returned rows with no loaded match are skipped.
                        foreach (var item in response)
                        {
                            if (this._localCrewList.Any(x => x.PpcId == item.PpcId))
                            {
                                // With duplicate PPC ids in the local list, only the first match
                                // is updated.
                                var selectedCrew = this._localCrewList.FirstOrDefault(x => x.PpcId == item.PpcId);

                                selectedCrew.RollOverBalance = item.RollOverBalance;
                                selectedCrew.AccumulatedAmount = item.AccumulatedAmount;
                                selectedCrew.OnboardDays = item.OnboardDays;
                                selectedCrew.OvertimeHours = item.OvertimeHours;
                                selectedCrew.IsExcluded = item.IsExcluded;
                                selectedCrew.IsLeaver = item.IsLeaver;
                                selectedCrew.PaymentStatusId = item.PaymentStatusId;

                                selectedCrew.EstContractualEarning = item.EstContractualEarning;
                                selectedCrew.Earnings = item.Earnings;
                                selectedCrew.Deduction = item.Deduction;
                                selectedCrew.Expenses = item.Expenses;
                                selectedCrew.Contribution = item.Contribution;
                                selectedCrew.Balance = item.Balance;
                                selectedCrew.FinalBalance = item.FinalBalance;
                                selectedCrew.SetShowLeaverIcon();
                                // Marks the row clean once the server's values have been copied
                                // in.
                                selectedCrew.ClearIsDirty();
                            }
                        }
                    }

                    // Overdue state, status and leaver icon are recomputed for the whole list, not
                    // only for the rows just updated.
                    this._localCrewList.ToList().ForEach(x =>
                    {
                        x.SetOverDue(this._request.FromDate, this._request.ToDate);
                        x.SetStatus();
                        x.SetShowLeaverIcon();
                    });

                    // Same partial-payroll rule as in the first load, recomputed against the
                    // stored request and the merged rows.
                    this.IsPartialPayrollStage = (this._request.StatusId == EnumsHelper.GetKeyValue(PayrollStatus.PartialPayroll))
                    && (this._localCrewList != null && this._localCrewList.Any(x => x.PaymentStatusId == EnumsHelper.GetKeyValue(PayrollStatus.PostPayroll)));
                }

                // The view the filter shows is rebuilt, so a refresh keeps Excluded rather than
                // going back to ActiveInPayroll.
                this.OnSelectedFilterChanged(this.IncludeExcludeTypeFilter?.IsExcluded == true ? PayrollIncludeExcludeType.Excluded : PayrollIncludeExcludeType.ActiveInPayroll);
                // Re-checks whether export can run, now that the grid has been rebuilt.
                this.RaiCommandChanged();
            }
        }

        /// <summary>
        /// Fetches the processed payroll summary details asynchronous.
        /// </summary>
        public async Task FetchSummaryDetails()
        {
            // Does nothing before the first search.
            if (this._request != null)
            {
                List<PayrollCrewSummaryResponse> response = null;

                this.ReleaseCurrentCancelationToken();
                this.AddIsBusy();

                try
                {
                    if (this._request != null && this._request.VesselIds != null && this._request.VesselIds.Any())
                    {
                        // Uses the processed-summary endpoint with the stored request, including
                        // any PPC id limit left there by the last refresh.
                        response = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetProcessedPayrollCrewSummaryList(this._request, this.GetCurrentCancellationToken());
                    }
                }
                catch (OperationCanceledException)
                {
                    // suppress if cancelled                
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (this._localCrewList == null)
                {
                    this._localCrewList = new List<PayrollCrewSummaryResponseViewModel>();
                }

                // Cleared whatever the outcome, so a cancelled or empty response leaves an empty
                // grid.
                this._localCrewList.Clear();

                if (response != null && response.Any())
                {
                    this._localCrewList.AddRange(response.Select(x => new PayrollCrewSummaryResponseViewModel(x, this.NavigationContext, false)
                    {
                        ClientId = this._request.ClientId,
                        PayPeriodStartDate = this._request.FromDate,
                        VesselCurrency = this.VesselCurrency
                    }));

                    // Serial numbers run 1 to n over all returned rows in service order, excluded
                    // or not. For three rows this gives 1, 2 and 3.
                    int sn = 1;
                    this._localCrewList.ToList().ForEach(x => x.SerialNumber = sn++);
                }

                // The grid receives the whole list directly, without the include/exclude filter or
                // reselection. It assumes the grid collection exists, which is no longer true
                // after Cleanup.
                this.CrewGridList.Clear();
                this.CrewGridList.AddRange(this._localCrewList);
                this.RaiCommandChanged();
            }
        }

        /// <summary>
        /// Called when [selected list type changed].
        /// </summary>
        /// <param name="filterType">the filter type</param>
        private void OnSelectedFilterChanged(EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.PayrollIncludeExcludeType filterType)
        {
            // Does nothing once the grid collection is gone; otherwise the grid is always emptied
            // first.
            if (this.CrewGridList != null)
            {
                this.CrewGridList.Clear();

                if (this._localCrewList != null)
                {
                    switch (filterType)
                    {
                        case EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.PayrollIncludeExcludeType.ActiveInPayroll:
                            // Rows are renumbered on the shared objects, in local-list order, for
                            // the shown subset only. For local rows A (not excluded), B (excluded)
                            // and C (not excluded), this shows A as 1 and C as 2; the Excluded
                            // filter would show B as 1.
                            if (this._localCrewList.Any(x => x.IsExcluded == false))
                            {
                                int srNo = 1;
                                this._localCrewList.Where(x => x.IsExcluded == false).ToList().ForEach(item =>
                                {
                                    item.SerialNumber = srNo++;
                                });
                                this.CrewGridList.AddRange(this._localCrewList.Where(x => x.IsExcluded == false));
                            }

                            // Any filter type other than these two cases leaves the grid empty.
                            break;

                        case EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.PayrollIncludeExcludeType.Excluded:
                            if (this._localCrewList.Any(x => x.IsExcluded == true))
                            {
                                int srNo = 1;
                                this._localCrewList.Where(x => x.IsExcluded == true).ToList().ForEach(item =>
                                {
                                    item.SerialNumber = srNo++;
                                });
                                this.CrewGridList.AddRange(this._localCrewList.Where(x => x.IsExcluded == true));
                            }

                            break;
                    }
                }

                // The first row is selected by default, or none when the grid is empty.
                this.CrewGridList.SelectedItem = this.CrewGridList.FirstOrDefault();

                if (!string.IsNullOrWhiteSpace(this._selectedPPCId))
                {
                    // If a PPC id was remembered, it replaces the default. When that id is not in
                    // the shown subset, FirstOrDefault gives null and no row is selected.
                    this.CrewGridList.SelectedItem = this.CrewGridList.FirstOrDefault(x => x.PpcId == this._selectedPPCId);
                }

                // Lets the export command follow the new row count.
                this.RaiCommandChanged();
            }
        }

        /// <summary>
        /// Validation Filer Change Event.
        /// </summary>
        /// <param name="filterType">Filter Type True and False</param>
        /// <param name="validationFilterType">Filter Type Extra and less</param>
        private void OnSelectedFilterValidationChanged(EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.PayrollIncludeExcludeType filterType, EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.PayrollValidationType validationFilterType)
        {
            if (this.CrewGridList != null)
            {
                this.CrewGridList.Clear();

                // Before any search the local list is null, and the grid is left empty.
                switch (filterType)
                {
                    case EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.PayrollIncludeExcludeType.ActiveInPayroll:

                        // Rows are shown only when the list exists and holds at least one row of
                        // the requested kind.
                        if (this._localCrewList?.Any(x => x.IsExcluded == false) == true)
                        {
                            int srNo = 1;
                            // Only PayrollValidationType.All fills the grid; every other
                            // validation type leaves the grid empty.
                            switch (validationFilterType)
                            {
                                case EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.PayrollValidationType.All:

                                    this._localCrewList.Where(x => x.IsExcluded == false).ToList().ForEach(item =>
                                    {
                                        item.SerialNumber = srNo++;
                                        // Copies the current crew-list access flag onto each shown
                                        // row, including rows that were built before the menu
                                        // check finished.
                                        item.HasCrewListAccess = this.HasCrewListAccess;
                                    });

                                    this.CrewGridList.AddRange(this._localCrewList.Where(x => x.IsExcluded == false));

                                    break;
                            }
                        }

                        break;

                    case EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.PayrollIncludeExcludeType.Excluded:

                        if (this._localCrewList?.Any(x => x.IsExcluded == true) == true)
                        {
                            int srNo = 1;
                            switch (validationFilterType)
                            {
                                case EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.PayrollValidationType.All:

                                    // Same numbering and access copy for the excluded rows, in
                                    // local-list order.
                                    this._localCrewList.Where(x => x.IsExcluded == true).ToList().ForEach(item =>
                                    {
                                        item.SerialNumber = srNo++;
                                        item.HasCrewListAccess = this.HasCrewListAccess;
                                    });
                                    this.CrewGridList.AddRange(this._localCrewList.Where(x => x.IsExcluded == true));

                                    break;
                            }
                        }

                        break;
                }

                // Selection follows the same rule as in OnSelectedFilterChanged: the first row by
                // default, then the remembered PPC id, which gives null when that row is not
                // shown.
                this.CrewGridList.SelectedItem = this.CrewGridList.FirstOrDefault();

                if (!string.IsNullOrWhiteSpace(this._selectedPPCId))
                {
                    this.CrewGridList.SelectedItem = this.CrewGridList.FirstOrDefault(x => x.PpcId == this._selectedPPCId);
                }

                this.RaiCommandChanged();
            }
        }

        /// <summary>
        /// Get crew grid list selected item
        /// </summary>
        /// <returns>selected CrewGridList</returns>
        public Common.Module.ViewModelBase.PayrollCrewSummaryResponseViewModel GetCrewGridListSelectedItem()
        {
            // Returns a row only when exactly one is selected. With no selection, several selected
            // rows, or no grid, it returns null.
            return this.CrewGridList != null && this.CrewGridList.SelectedItems != null && this.CrewGridList.SelectedItems.Count == 1 ? this.CrewGridList.SelectedItem : null;
        }

        public List<string> GetCrewGridListPPCIdsByCrewId(string crewId)
        {
            // Searches only the rows shown in the grid, not the full local list. It returns every
            // PPC id of that crew, an empty list when there are none, and null when the grid
            // collection does not exist.
            return this.CrewGridList != null ? this.CrewGridList.Where(x => x.CrewId == crewId).Select(x => x.PpcId).ToList() : null;
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            if (this.CrewGridList != null)
            {
                // Only the grid, the selected crew and the local list are emptied; the stored
                // request and filters stay, so a later refresh still works.
                this.CrewGridList.Reset();
            }

            if (this.SelectedCrew != null)
            {
                this.SelectedCrew = null;
            }

            if (this._localCrewList != null)
            {
                this._localCrewList.Clear();
            }
        }

        /// <summary>
        /// Asks bindings to re-query CanExportToExcel so the export command tracks the grid's
        /// contents.
        /// </summary>
        public void RaiCommandChanged()
        {
            if (this.ExportToExcelCommand != null)
            {
                this.ExportToExcelCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanExportToExcel()
        {
            // Counts only the rows shown in the grid, so a filter that shows nothing disables
            // export even when rows are loaded.
            return this.CrewGridList != null && this.CrewGridList.Any();
        }

        /// <summary>
        /// Exports to excel.
        /// </summary>
        private void ExportToExcel()
        {
            // Export needs a VGridView instance and the parameters of a search; without either,
            // nothing happens.
            var grid = this.GridView != null ? this.GridView.CastInstanceAs<VGridView>() : null;

            if (grid != null && this.PayrollParameter != null)
            {

                // The culture is switched before the file name is built, so the MMM part of the
                // name uses the month abbreviation of the grid's culture when one was applied.
                this.SetCulture();

                var provider = new XlsxFormatProvider();
                var dialog = new SaveFileDialog
                {
                    FileName = this._clientName + "_" + this.PayrollParameter.FromDate.ToString("MMMyy") + "_" + DateTime.Now.ToString("dd MMM yyyy_hhmmss"),
                    Filter = $"{null} Excel Files|*{provider.SupportedExtensions.First()}"
                };

                var request = new GridViewExportToExcelRequest()
                {
                    VGrid = grid,
                    ClientName = this._clientName,
                    TransactionDate = this.PayrollParameter.FromDate,
                    StatusId = this.PayrollParameter.PayrollStatus
                };

                try
                {
                    // Any result other than Cancel goes on to write the file.
                    if (dialog.ShowDialog() != DialogResult.Cancel)
                    {
                        // OpenFile creates or overwrites the chosen file, and the using block
                        // closes the stream after the workbook is written.
                        using (var fs = dialog.OpenFile())
                        {
                            var book = GridViewExportToExcelHelper.CreateWorkbook(request);

                            provider.Export(book, fs);
                        }
                    }
                    else
                    {
                        // Clearing the name on cancel makes the success check below skip the alert
                        // and skip opening a file.
                        dialog.FileName = string.Empty;
                    }
                }
                finally
                {
                    // Runs even when building or writing the workbook throws, so the thread's
                    // culture is always put back.
                    this.RestoreCulture();
                }

                // Reached only after a successful write; shows a confirmation and then opens the
                // saved file with the program registered for its extension.
                if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
                {
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Data exported succesfully.");
                    Process.Start(dialog.FileName);
                }
            }
        }

        private void SetCulture()
        {
            var grid = this.GridView != null ? this.GridView.CastInstanceAs<VGridView>() : null;

            // The culture changes only when the grid is set to respect its localization language.
            if (grid != null && grid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;
                // The grid's language tag is turned into a specific culture, the kind date and
                // number formatting need.
                culture = grid.Language.GetSpecificCulture();

                // The culture is switched only when the names differ, ignoring case; otherwise
                // _cultureToRestore stays null and RestoreCulture does nothing. Only
                // CurrentCulture changes, not CurrentUICulture.
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this._cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        private void RestoreCulture()
        {
            // Puts back the saved culture once and clears the field, so a second call does
            // nothing.
            if (this._cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = this._cultureToRestore;
                this._cultureToRestore = null;
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Cleanup all resources created by this instance of the view model.
        /// </summary>
        public override void Cleanup()
        {
            // Stops search messages from reaching this instance after cleanup.
            Messenger.Default.Unregister<EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Data.CrewPayrollParameters_NS>(this, "SearchCrewDetails", this.SearchDetails);

            // The owner's callbacks and the lazily created commands are dropped.
            this._onSelectedCrewChanged = null;
            this._navigateToCrewContractCommand = null;
            this._onSelectedCrewsChanged = null;
            this._exportToExcelCommand = null;

            // Handlers are removed before the collection is cleaned up and dropped, so later
            // selection changes no longer call back into this instance.
            if (this.CrewGridList != null)
            {
                this.CrewGridList.OnSelectedItemChanged -= this.CrewSelectionChanged;
                this.CrewGridList.OnSelectedItemsChanged -= this.OnCrewGridListSelectedItemsChanged;

                this.CrewGridList.Cleanup();
                this.CrewGridList = null;
            }

            if (this.SelectedCrew != null)
            {
                this.SelectedCrew.Cleanup();
                this.SelectedCrew = null;
            }

            // The wrapper list is cleared, cleaned up and dropped through the field, without
            // raising property change.
            if (this._additionalColumnsWrapper != null)
            {
                this._additionalColumnsWrapper.Clear();
                this._additionalColumnsWrapper.Cleanup();
                this._additionalColumnsWrapper = null;
            }

            this._additionalColumnCheckUncheckedCommand = null;

            // Unhooks both filter events so the filter no longer calls the grid rebuild handlers.
            if (this.IncludeExcludeTypeFilter != null)
            {
                this.IncludeExcludeTypeFilter.FilterChanged -= this.OnSelectedFilterChanged;
                this.IncludeExcludeTypeFilter.FilterValidationChanged -= this.OnSelectedFilterValidationChanged;
                this.IncludeExcludeTypeFilter = null;
            }

            if (this.GridView != null)
            {
                this.GridView.Cleanup();
                this.GridView = null;
            }

            // Each loaded row is cleaned up, iterating over a copy of the list, before the list
            // itself is dropped.
            if (this._localCrewList != null)
            {
                this._localCrewList.ToList().ForEach(x => x.Cleanup());
                this._localCrewList.Clear();
                this._localCrewList = null;
            }

            if (this._cultureToRestore != null)
            {
                this._cultureToRestore = null;
            }

            if (this._menus != null)
            {
                this._menus = null;
            }

            if (this._request != null)
            {
                this._request = null;
            }

            if (this._contextMenuActions != null)
            {
                this._contextMenuActions.Clear();
                this._contextMenuActions = null;
            }

            // The base cleanup runs last, after this instance's own state is released.
            base.Cleanup();
        }
        #endregion
    }
}
