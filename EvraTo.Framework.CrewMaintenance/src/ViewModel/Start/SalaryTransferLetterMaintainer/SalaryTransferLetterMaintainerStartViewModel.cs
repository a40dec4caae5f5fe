/*
 * Drives a screen for searching, adding, editing and deleting salary transfer letters for crew.
 * The search filters (PCN, status, type) become one request that pulls every matching letter into
 * CrewSTLs. Add and edit open a child AddEditSTLViewModel in an expandable panel, and the child
 * reports back through a callback. Entity-changed messages for this navigation context keep the
 * list in step after a save by replacing, appending or removing single rows. Which commands are
 * enabled depends on the selected letter and on whether the navigation context is dirty, and
 * RaiseCommandChanges re-evaluates this.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ViewModel.Menu;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts.Crew;
using System.Threading;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module.Model;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Documents;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.SalaryTransferLetterMaintainer
{
    public class SalaryTransferLetterMaintainerStartViewModel : BaseNavigationViewModel
    {
        #region Private Members

        private string _pcn;
        private AddEditSTLViewModel _addEditSTL;
        private List<Lookup> _statusList;
        private CrewSalaryTransferLetterDetailViewModel _selectedCrewSTL;
        private SpecialisedObservableCollection<CrewSalaryTransferLetterDetailViewModel> _crewSTLs;
        private List<CrweSTLType> _stlTypes;
        /// <summary>
        /// Null means no type filter, and the search then sends type 0.
        /// </summary>
        private CrweSTLType? _selectedType;
        /// <summary>
        /// Null means no status filter; otherwise the search sends this value as a one-element
        /// status list.
        /// </summary>
        private int? _selectedStatus;
        private MenuItem _reports;
        /// <summary>
        /// Whether the add/edit panel is open. It starts closed, Add and Edit open it, and a cancel
        /// or a finished delete closes it.
        /// </summary>
        private bool _isExpanded = false;

        #endregion

        #region Public Properties    

        public string PCN
        {
            get
            {
                return _pcn;
            }
            set
            {
                Set(() => PCN, ref _pcn, value);
            }
        }

        public AddEditSTLViewModel AddEditSTL
        {
            get
            {
                return _addEditSTL;
            }
            set
            {
                Set(() => AddEditSTL, ref _addEditSTL, value);
            }
        }
        
        public List<Lookup> StatusList
        {
            get
            {
                return _statusList;
            }
            set
            {
                Set(() => StatusList, ref _statusList, value);
            }
        }

        public CrewSalaryTransferLetterDetailViewModel SelectedCrewSTL
        {
            get
            {
                return _selectedCrewSTL;
            }
            set
            {
                Set(() => SelectedCrewSTL, ref _selectedCrewSTL, value);
                // Edit and Delete depend on a selection, so their enabled state is re-queried
                // whenever the selection changes.
                RaiseCommandChanges();
            }
        }

        public SpecialisedObservableCollection<CrewSalaryTransferLetterDetailViewModel> CrewSTLs
        {
            get
            {
                return _crewSTLs;
            }
            set
            {
                Set(() => CrewSTLs, ref _crewSTLs, value);
            }
        }

        public List<CrweSTLType> STLTypes
        {
            get
            {
                return _stlTypes;
            }
            set
            {
                Set(() => STLTypes, ref _stlTypes, value);
            }
        }

        public CrweSTLType? SelectedType
        {
            get
            {
                return _selectedType;
            }
            set
            {
                Set(() => SelectedType, ref _selectedType, value);
            }
        }

        public int? SelectedStatus
        {
            get
            {
                return _selectedStatus;
            }
            set
            {
                Set(() => SelectedStatus, ref _selectedStatus, value);
            }
        }

        public MenuItem Reports
        {
            get
            {
                return _reports;
            }
            set
            {
                Set(() => Reports, ref _reports, value);
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                Set(() => IsExpanded, ref _isExpanded, value);
            }
        }

        #endregion


        #region Commands

        #region AddCommand

        private RelayCommand _addCommand;

        /// <summary>
        /// Gets the AddCommand.
        /// </summary>
        public RelayCommand AddCommand
        {
            get
            {
                // Created on first access. RaiseCommandChanges skips any command that has not been
                // created yet.
                return _addCommand
                    ?? (_addCommand = new RelayCommand(Add, CanAdd));
            }
        }
        #endregion

        #region EditCommand

        private RelayCommand _editCommand;

        /// <summary>
        /// Gets the EditCommand.
        /// </summary>
        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand
                    ?? (_editCommand = new RelayCommand(Edit, CanEdit));
            }
        }
        #endregion

        #region DeleteCommand

        private RelayCommand _deleteCommand;

        /// <summary>
        /// Gets the DeleteCommand.
        /// </summary>
        public RelayCommand DeleteCommand
        {
            get
            {
                return _deleteCommand
                    ?? (_deleteCommand = new RelayCommand(Delete, CanDelete));
            }
        }
        #endregion

        #region SearchCommand

        private RelayCommand _searchCommand;

        /// <summary>
        /// Gets the SearchCommand.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand
                    ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }
        #endregion

        #region ClearCommand

        private RelayCommand _clearCommand;

        /// <summary>
        /// Gets the ClearCommand.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                // Clear has no CanExecute, so it stays enabled whatever the selection or dirty
                // state.
                return _clearCommand
                    ?? (_clearCommand = new RelayCommand(Clear));
            }
        }
        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the SalaryTransferLetterMaintainerStartViewModel class.
        /// </summary>
        public SalaryTransferLetterMaintainerStartViewModel() : base("STL Manager", "Salary Transfer Letter Manager", new ResourceIcon("DollarGeometry"))
        {
            // The list is created once here and is later reset, cleared or refilled in place.
            CrewSTLs = new SpecialisedObservableCollection<CrewSalaryTransferLetterDetailViewModel>();
            // Listens for saved letter details for the lifetime of the view model; Cleanup
            // unregisters this handler.
            Messenger.Default.Register<EntityChangedMessage<CrewSalaryTransferLetterDetail>>(this, OnCrewSTLDetailChanged);
        }

        #endregion
        #region Data Refresh
        /// <summary>
        /// Checks whether a salary transfer letter detail has been changed and refreshes the viewmodel.
        /// </summary>
        /// <param name="message">The entity changed message.</param>

        private void OnCrewSTLDetailChanged(EntityChangedMessage<CrewSalaryTransferLetterDetail> message)
        {
            // Messages from other navigation contexts are ignored. The entity's id (null when the
            // entity is null) decides how the list is updated, and the returned task is not
            // awaited.
            if (NavigationContext != null && message != null && Equals(message.ContextId, NavigationContext.ID))
                OnCrewSTLChangedAsync(message.Entity?.CrewSalaryTransferId);
        }

        private async Task OnCrewSTLChangedAsync(string stlId, bool isDeleted = false)
        {
            // A blank id cannot identify one row, so the whole search is rerun with the current
            // filters.
            if (string.IsNullOrWhiteSpace(stlId))
            {
                await SetSTLDetailsAsync();
            }
            else if (!string.IsNullOrWhiteSpace(stlId) && !isDeleted)
            {
                // Fetches only the changed letter by its id; if nothing comes back, the list is
                // left as it is.
                var response = await GetCrewSTLDetailsAsync(new SalaryTransferLatterRequest() { CrewSalaryTransferLetterId = stlId });

                if (response != null && response.Any())
                {


                    var oldItem = CrewSTLs.FirstOrDefault(travelEvent =>
                                Equals(travelEvent.CrewSalaryTransferId, stlId));

                    var index = -1;

                    if (oldItem != null)
                    {
                        index = CrewSTLs.IndexOf(oldItem);
                    }

                    var newItem = new CrewSalaryTransferLetterDetailViewModel(response.First(), NavigationContext, false);

                    // Replacing the row at its old index keeps the row order. With [A, B, C] and B
                    // changed, index is 1, so B is removed and the new B is inserted at 1, giving
                    // [A, B', C]. An id that is not in the list is appended at the end.
                    if (index != -1)
                    {
                        CrewSTLs.Remove(oldItem);
                        CrewSTLs.Insert(index, newItem);
                    }

                    else CrewSTLs.Add(newItem);

                    // Selecting the new row also re-evaluates the commands through the
                    // SelectedCrewSTL setter.
                    SelectedCrewSTL = newItem;
                }
            }
            else if (!string.IsNullOrWhiteSpace(stlId) & isDeleted)
            {
                // Deletion only drops the matching row locally; an id that is not in the list
                // changes nothing.
                var oldItem = CrewSTLs.FirstOrDefault(travelDetail =>
                                Equals(travelDetail.CrewSalaryTransferId, stlId));

                if (oldItem != null)
                {
                    CrewSTLs.Remove(oldItem);
                }
            }
        }

        #endregion

        #region Private Methods
        private async Task<List<CrewSalaryTransferLetterDetail>> GetCrewSTLDetailsAsync(SalaryTransferLatterRequest searchRequest)
        {
            var response = new List<CrewSalaryTransferLetterDetail>();

            // Busy state is added before the call and removed in finally, so it is released on
            // success, on cancellation and on any exception.
            AddIsBusy();

            try
            {
                // The shared helper issues page requests through this callback, and each request
                // wraps the page details together with the same search criteria. A cancellation
                // leaves the empty list created above as the result.
                response = await SharedFunctions.GetTotalItemsByPagedServiceAsync(12000,
                    pageRequest => VMService.DataService.CrewingDataserviceAPI.GetSalaryTransferLetters(
                        new Common.Model.Common.CorePagedRequest<SalaryTransferLatterRequest>(pageRequest, searchRequest),
                        base.GetCurrentCancellationToken()));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            return response;
        }

        private async Task SetSTLDetailsAsync()
        {
            // The existing rows are reset before the request, so earlier results do not stay
            // visible while new ones load.
            CrewSTLs.Reset();

            // Example: PCN "  123 ", status 4 and no type give PCN "123", Status [4] and Type 0. A
            // blank PCN and no status send null for both.
            var searchRequest = new SalaryTransferLatterRequest()
            {
                PCN = !string.IsNullOrWhiteSpace(PCN) ? PCN.Trim() : null,
                Status = SelectedStatus != null ? new List<int>() { (SelectedStatus ?? 0) } : null,
                Type = SelectedType != null ? Convert.ToInt32(EnumsHelper.GetKeyValue(SelectedType ?? 0)) : 0
            };

            var response = await GetCrewSTLDetailsAsync(searchRequest);

            // Each result is wrapped in a detail view model bound to this navigation context.
            CrewSTLs.AddRange(response.Select(x => CreateCrewTravelDetailVM(x)));

            // Re-queries the command states once the list has been filled.
            RaiseCommandChanges();
        }

        private CrewSalaryTransferLetterDetailViewModel CreateCrewTravelDetailVM(CrewSalaryTransferLetterDetail crewTravelEventDetail)
        {
            var crewSTLDetail = new CrewSalaryTransferLetterDetailViewModel(crewTravelEventDetail, NavigationContext, false);

            return crewSTLDetail;
        }
        #endregion

        #region Command Methods

        #region SearchCommand

        private bool CanSearch()
        {
            // Searching, like adding, is blocked while the navigation context is missing or has
            // unsaved changes.
            return NavigationContext != null && !NavigationContext.IsDirty;
        }

        private void Search()
        {
            // The search runs without being awaited, because the RelayCommand action is
            // synchronous.
            _ = SetSTLDetailsAsync();
        }

        #endregion

        #region AddCommand



        private bool CanAdd()
        {
            return NavigationContext != null && !NavigationContext.IsDirty;
        }

        private void Add()
        {
            // Any open add/edit view model is cleaned up first, so only one exists at a time.
            CloseAddEditPopup();

            // Passes null where Edit passes the selected letter's id. The callback lets the child
            // report changes and cancellation back here.
            AddEditSTL = new AddEditSTLViewModel(null, NavigationContext, AddEditRaiseCommandChanged);

            IsExpanded = true;
        }
        #endregion

        #region EditCommand

        private bool CanEdit()
        {
            // Edit and Delete also need a selected letter.
            return SelectedCrewSTL != null && NavigationContext != null && !NavigationContext.IsDirty;
        }

        private void Edit()
        {
            CloseAddEditPopup();

            if (SelectedCrewSTL != null)
            {
                AddEditSTL = new AddEditSTLViewModel(SelectedCrewSTL.CrewSalaryTransferId, NavigationContext, AddEditRaiseCommandChanged);
            }

            IsExpanded = true;
        }

        /// <summary>
        /// Called by the child view model. Every call re-queries the commands, and isCancel also
        /// disposes the child and collapses the panel.
        /// </summary>
        private void AddEditRaiseCommandChanged(bool isCancel)
        {
            RaiseCommandChanges();

            if (isCancel)
            {
                CloseAddEditPopup();
                IsExpanded = false;
            }

        }

        private void CloseAddEditPopup()
        {
            if (AddEditSTL != null)
            {
                // Cleanup is called before the reference is dropped, so the child's own cleanup
                // runs before it is discarded.
                AddEditSTL.Cleanup();
                AddEditSTL = null;
            }
        }

        #endregion

        #region DeleteCommand

        private bool CanDelete()
        {
            return SelectedCrewSTL != null && NavigationContext != null && !NavigationContext.IsDirty;
        }

        private void Delete()
        {
            if (SelectedCrewSTL != null)
            {
                // Deletion continues only through the confirmation callback.
                VMService.DialogService.Confirm("Are you sure you want to delete selected item?", DeleteSTL);
            }
        }

        private async void DeleteSTL(bool? confirm)
        {
            // A dismissed dialog (null) counts as no.
            if (confirm.GetValueOrDefault())
            {
                var token = GetCurrentCancellationToken();

                // The letter is deleted by marking it cancelled and saving it, not through a
                // separate delete call. The flag is set on the selected row's entity before it is
                // known whether the save succeeds.
                SelectedCrewSTL.Entity.Cancelled = true;

                SaveTransferLetterResponse result = new SaveTransferLetterResponse();

                try
                {
                    // If the save is cancelled, result stays the new response instance created
                    // above.
                    result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewSalaryTransferLetterDetail(SelectedCrewSTL.Entity, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                if (result.IsSaveSuccesful)
                {
                    // On success, the row is removed locally by passing isDeleted as true.
                    await OnCrewSTLChangedAsync(SelectedCrewSTL.Entity.CrewSalaryTransferId, true);
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Salary transfer letter deleted successfully");

                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to delete salary transfer letter");
                }
                // Whatever the outcome, the panel is collapsed and any add/edit view model is
                // cleaned up.
                IsExpanded = false;
                CloseAddEditPopup();
            }
        }


        #endregion

        #region ClearCommand

        private void Clear()
        {
            // Resets all filters and empties the list; command states are not re-queried here.
            PCN = null;
            SelectedType = null;
            SelectedStatus = null;
            CrewSTLs.Clear();
        }

        #endregion
        #endregion

        #region Menu Manager

        /// <summary>
        /// Builds a Reports menu that holds one small drop-down button with two report entries.
        /// </summary>
        private void CreateMenuItems()
        {
            Reports = new MenuItem();

            var reports = new List<MenuItem>();

            reports.Add(new MenuItem("General", "General", null, new RelayCommand(OpenGeneralReport)));
            reports.Add(new MenuItem("Filipino seafarers specific.", "Filipino seafarers specific", null, new RelayCommand(OpenSeafarerReport)));
            
            Reports.Items.Add(new MenuItemDropDownButton("Reports", "ManifestGeometry", reports.ToArray()) { DisplaySize = DisplaySize.Small });
        }
        private void OpenSeafarerReport()
        {
        }
        private void OpenGeneralReport()
        {
        }
        #endregion

        #region Overridden Methods

        protected override void Initialise()
        {
            var token = GetCurrentCancellationToken();

            // GetDetails is async void and is not awaited, so the commands and the menu are set up
            // before the lookups arrive.
            GetDetails(token);

            RaiseCommandChanges();

            CreateMenuItems();
        }

        private async void GetDetails(CancellationToken token)
        {
            AddIsBusy();

            List<TableAttribute> response = null;

            try
            {
                // Statuses come from the table attributes named CrewSTLStatus.
                response = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("CrewSTLStatus", token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // If the call is cancelled or returns nothing, StatusList keeps its previous value.
            if (response != null && response.Any())
            {
                // Each attribute becomes a lookup whose identifier is its bit value as text; for
                // example, bit value 2 gives "2".
                StatusList = response.Select(x => new Lookup
                {
                    Description = x.AttributeName,
                    Identifier = x.BitValue.ToString()
                }).ToList();
            }

            // Types come from the enum itself, so they are set even when the status call is
            // cancelled or returns nothing.
            STLTypes = EnumsHelper.GetValues<CrweSTLType>().ToList();
        }

        public override void RaiseCommandChanges()
        {
            // Only commands that have already been created are raised. ClearCommand has no
            // CanExecute and is not included.
            if (_addCommand != null)
                _addCommand.RaiseCanExecuteChanged();

            if (_searchCommand != null)
                _searchCommand.RaiseCanExecuteChanged();

            if (_editCommand != null)
                _editCommand.RaiseCanExecuteChanged();

            if (_deleteCommand != null)
                _deleteCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // Stops change messages from reaching this view model after it has been cleaned up.
            Messenger.Default.Unregister<EntityChangedMessage<CrewSalaryTransferLetterDetail>>(this, OnCrewSTLDetailChanged);

            // The dropped commands are recreated by their getters on the next access.
            _addCommand = null;
            _editCommand = null;
            _deleteCommand = null;

            // The same teardown as CloseAddEditPopup: the child is cleaned up before the reference
            // is cleared.
            if (AddEditSTL != null)
            {
                AddEditSTL.Cleanup();
                AddEditSTL = null;
            }
        }

        #endregion
    }
}
