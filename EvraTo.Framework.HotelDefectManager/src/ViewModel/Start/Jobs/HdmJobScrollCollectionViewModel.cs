/*
 * Shows a paged, scrolling list of hotel defect jobs for one vessel, filtered by the search fields
 * and by a chosen category or system area, with commands to view, edit or delete the selected job.
 * GetItems is the page source the base class calls: it builds a search request from the current
 * filters and wraps each returned job in a row view model. Each selection change is broadcast
 * through the default Messenger and the SelectedItemChanged callback, and makes every command
 * re-check whether it can run. A string message tagged with this instance's ID stores a job id,
 * reloads the list, and lets the next loaded range reselect that job. Cleanup unregisters that
 * message handler and releases the commands, menu and callback.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.Jobs
{
    public class HdmJobScrollCollectionViewModel : BaseScrollCollection<Common.Module.ViewModelBase.HotelDefectJobResponseViewModel>
    {
        #region Filters
        /// <summary>
        /// Filled only from SelectedVessel.Identifier; while it is null or whitespace, GetItems
        /// returns an empty result without calling the service.
        /// </summary>
        string _vesselId;
        /// <summary>
        /// _categoryId and _topsystemAreaId are set by RefreshJobDetails and read by GetItems;
        /// _jobId holds a job to reselect after the next load, is set by SetEditedJobSelected, and
        /// is cleared in OnCollectionRangeChanged.
        /// </summary>
        string _categoryId, _jobId, _topsystemAreaId;
        DataServices.Shared.Contracts.Common.UserMenuItem _selectedVessel;
        /// <summary>
        /// Tracks whether a row is selected; RaiseCommandChanges updates it on every selection or
        /// criticality change.
        /// </summary>
        bool _isDetailsToggleEnabled;
        List<MenuItem> _contextMenu;
        #endregion

        #region Properties

        /// <summary>
        /// A plain delegate field, not an event; it is invoked after every selection change and set
        /// to null in Cleanup.
        /// </summary>
        public System.Action SelectedItemChanged;

        public DataServices.Shared.Contracts.Common.UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // Set returns true only when the value actually changes, so the vessel id is
                // recomputed only then.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    OnSelectedVesselChanged();
                }
            }
        }

        public bool IsDetailsToggleEnabled
        {
            get { return _isDetailsToggleEnabled; }
            set { Set(() => IsDetailsToggleEnabled, ref _isDetailsToggleEnabled, value); }
        }

        public List<MenuItem> ContextMenu
        {
            // Built on first read; building it reads the four command properties, so those
            // commands are created at that point if they did not exist yet.
            get => _contextMenu ?? (_contextMenu = InitialiseContextMenu());
        }
        #endregion

        #region Search fields
        string _jobName;

        public string JobName
        {
            get { return _jobName; }
            set { Set(() => JobName, ref _jobName, value); }
        }

        string _jobTypeId;
        public string JobTypeId
        {
            get { return _jobTypeId; }
            set { Set(() => JobTypeId, ref _jobTypeId, value); }
        }

        string _jobIntervalTypeId;
        public string JobIntervalTypeId
        {
            get { return _jobIntervalTypeId; }
            set { Set(() => JobIntervalTypeId, ref _jobIntervalTypeId, value); }
        }

        Common.Module.ViewModel.Data.Enumerations.Criticality? _selectedCriticality;
        public Common.Module.ViewModel.Data.Enumerations.Criticality? SelectedCriticality
        {
            get { return _selectedCriticality; }
            // A change re-raises CanExecute on all commands; the new value reaches the server only
            // on the next load.
            set { if (Set(() => SelectedCriticality, ref _selectedCriticality, value)) { OnSelectedCriticalityChanged(); } }
        }

        #endregion

        #region Search Commands
        RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // CanSearchJob always returns true, so search is always available.
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchJob, CanSearchJob));
            }
        }

        RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch));
            }
        }

        RelayCommand _changeSystemAreaCommand;
        public RelayCommand ChangeSystemAreaCommand
        {
            get
            {
                return _changeSystemAreaCommand ?? (_changeSystemAreaCommand = new RelayCommand(NavigateSystemArea, CanNavigateSystemArea));
            }
        }

        RelayCommand _editJobCommand;
        public RelayCommand EditJobCommand
        {
            get
            {
                return _editJobCommand ?? (_editJobCommand = new RelayCommand(EditJob, CanEditJob));
            }
        }

        RelayCommand _viewJobCommand;
        public RelayCommand ViewJobCommand
        {
            get
            {
                return _viewJobCommand ?? (_viewJobCommand = new RelayCommand(ViewJob, CanViewJob));
            }
        }

        RelayCommand _deleteJobCommand;
        public RelayCommand DeleteJobCommand
        {
            get
            {
                return _deleteJobCommand ?? (_deleteJobCommand = new RelayCommand(DeleteJob, CanDeleteJob));
            }
        }
        #endregion

        #region Constructors       
        public HdmJobScrollCollectionViewModel(Common.Services.INavigationContext navigationContext, DataServices.Shared.Contracts.Common.UserMenuItem selectedVessel) : base(navigationContext, false)
        {
            // Handles string messages sent with this view model's ID as the token; ViewJob and
            // EditJob pass that same ID to the add/edit screen. Cleanup unregisters the handler.
            Messenger.Default.Register<string>(this, ID, SetEditedJobSelected);
            AutoPage = true;
            // Goes through the property rather than the field so that OnSelectedVesselChanged
            // fills _vesselId, which GetItems needs.
            SelectedVessel = selectedVessel;            
        }

        /// <summary>
        /// Parameterless constructor for the designer: it uses the design navigation context and
        /// adds one sample row, in design mode only.
        /// </summary>
        public HdmJobScrollCollectionViewModel() : base(global::EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {                
                Add(new Common.Module.ViewModelBase.HotelDefectJobResponseViewModel(new Contracts.Custom.HotelDefectManager.HotelDefectJobResponse
                {
                    JobCode = "MC1234",
                    JobName = "Check of Alleyways,Doors,Stairs,etc",
                    SystemArea = "Alleyways, Internal Doors",
                    JobType = "ADJ",
                    JobIntervalType = "Calendar or Multiple Counters",
                    CalendarBasedCounter = "60 Month(s)",
                    RunningHoursCounter = "5288",
                    RevolutionCounter = "5245",
                    EventCounter = " 4521",
                    IsCritical = true,
                    MappedComponentCount = 2
                },
                global::EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));                
            }
        }
        #endregion

        #region Overriding base functions

        protected override void OnSelectedItemChanged()
        {
            // When nothing is selected, a new empty row view model is sent instead of null, so
            // receivers always get an object; the sender id falls back to "" when there is no
            // navigation context.
            Messenger.Default.Send(new SelectionMessage<Common.Module.ViewModelBase.HotelDefectJobResponseViewModel>(SelectedItem ?? new Common.Module.ViewModelBase.HotelDefectJobResponseViewModel(NavigationContext), NavigationContext != null ? NavigationContext.ID : "", null));
            RaiseSelectedItemChanged();
            RaiseCommandChanges();
        }

        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<Common.Module.ViewModelBase.HotelDefectJobResponseViewModel> items)
        {
            // When a range arrives and a job is pending or the current selection is not listed,
            // the job named by _jobId is preferred, falling back to the first item. _jobId is
            // cleared afterwards so later pages do not steal the selection.
            if (Items != null && Items.Any() && (_jobId != null || SelectedItem == null || !Items.Contains(SelectedItem)))
            {
                // Example: after an edit sends job id "J7", SetEditedJobSelected stores it and
                // reloads; if the first range contains J7 it is selected, otherwise the first row
                // is, and _jobId is cleared either way.
                SelectedItem = Items.FirstOrDefault(x => x.JobId == _jobId);
                if (SelectedItem == null)
                {
                    SelectedItem = Items.FirstOrDefault();
                }
                _jobId = null;
            }

            // The base handler runs after the selection has been settled.
            base.OnCollectionRangeChanged(action, items);
        }

        /// <summary>
        /// Four entries, each bound to a command; View, Edit and Delete need a selected row, while
        /// Change System Area is always enabled.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            return new List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem>(new[]  {
            new MenuItem { Label = "View Job", Command = ViewJobCommand, Icon = new ResourceIcon("ViewGeometry") },
            new MenuItem { Label = "Edit", Command = EditJobCommand, Icon = new ResourceIcon("EditGeometry"), EllipseSize = 15d },
            new MenuItem { Label = "Delete", Command = DeleteJobCommand, Icon = new ResourceIcon("DeleteGeometry"), EllipseSize = 16d },
            new MenuItem { Label = "Change System Area", Command = ChangeSystemAreaCommand, Icon = new ResourceIcon("ComponentCategoryGeometry") }});
        }

        /// <summary>
        /// Search fields are read when the request is built, so edits to them apply only on the
        /// next load.
        /// </summary>
        protected override async Task<ScrollResult<List<Common.Module.ViewModelBase.HotelDefectJobResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                AddIsBusy();
                PagedResponse<List<Contracts.Custom.HotelDefectManager.HotelDefectJobResponse>> result = null;
                Contracts.Custom.HotelDefectManager.HotelDefectJobRequest searchRequest = new Contracts.Custom.HotelDefectManager.HotelDefectJobRequest
                {
                    VesselId = _vesselId,
                    PgrId = _categoryId,
                    JobName = JobName,
                    TopSystemArea = _topsystemAreaId,
                    JobTypeId = JobTypeId,
                    JobIntervalTypeId = JobIntervalTypeId,
                };

                // Criticality is sent only when it has a value, as its key value converted to a
                // short; ClearSearch sets it to All rather than null, so All is still sent.
                if (SelectedCriticality.HasValue)
                {
                    searchRequest.IsCritical = Convert.ToInt16(SelectedCriticality.Value.GetKeyValue());
                }

                // A cancelled request leaves result null and falls through to an empty result;
                // other exceptions propagate after the finally block has released the busy state.
                try
                {
                    result = await VMService.DataService.VesselHDMService.GetHotelDefectJobDetail(new Framework.Common.Model.Common.CorePagedRequest<Contracts.Custom.HotelDefectManager.HotelDefectJobRequest>(request, searchRequest), token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Paired with AddIsBusy above so the busy counter is released on success,
                    // cancellation or error.
                    RemoveIsBusy();
                }

                if (result != null && result.Result != null)
                {
                    // Each job response becomes a row view model; the paging figures in the next
                    // line come straight from the service response.
                    var data = result.Result.Select(x => new Common.Module.ViewModelBase.HotelDefectJobResponseViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<Common.Module.ViewModelBase.HotelDefectJobResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }
            return ScrollResult<List<Common.Module.ViewModelBase.HotelDefectJobResponseViewModel>>.EmptyResult();
        }
        #endregion        

        /// <summary>
        /// Messenger handler: records the job id and reloads so OnCollectionRangeChanged can select
        /// that job when the data arrives.
        /// </summary>
        void SetEditedJobSelected(string jobId)
        {
            _jobId = jobId;
            Refresh();
        }

        #region Events
        void RaiseSelectedItemChanged()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }
        }

        /// <summary>
        /// A null vessel leaves the previous _vesselId in place, so loading continues for the last
        /// vessel that was set.
        /// </summary>
        void OnSelectedVesselChanged()
        {
            if (SelectedVessel != null)
            {
                _vesselId = SelectedVessel.Identifier;
            }
        }

        /// <summary>
        /// Makes every command re-check CanExecute; reading each property creates the command if it
        /// is missing.
        /// </summary>
        void RaiseCommandChanges()
        {
            if (SearchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();

            if (ChangeSystemAreaCommand != null)
                ChangeSystemAreaCommand.RaiseCanExecuteChanged();

            if (EditJobCommand != null)
                EditJobCommand.RaiseCanExecuteChanged();

            if (ViewJobCommand != null)
                ViewJobCommand.RaiseCanExecuteChanged();

            if (DeleteJobCommand != null)
                DeleteJobCommand.RaiseCanExecuteChanged();

            // The details toggle is enabled exactly when a row is selected.
            IsDetailsToggleEnabled = SelectedItem != null;
        }

        void OnSelectedCriticalityChanged()
        {
            RaiseCommandChanges();
        }

        bool CanDeleteJob()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Deletion runs only when the dialog returns true; a false or null answer does nothing.
        /// </summary>
        void DeleteJob()
        {
            VMService.DialogService.Confirm("Are you sure you want to delete selected job?", (confirmed) =>
            {
                if (confirmed.HasValue && confirmed.Value)
                {
                    DeleteDefect();
                }
            });
        }

        /// <summary>
        /// Releases the current cancellation token and creates a new one for this call, then holds
        /// the busy state while the delete request runs.
        /// </summary>
        async Task DeleteDefect()
        {
            UpdateResponse<bool> response = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselHDMService.DeleteHotelDefectJob(new DeleteHotelDefectJobRequest
                {
                    VesselId = SelectedVessel.Identifier,
                    HjbId = SelectedItem.JobId
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a response that reports success shows the success alert and reloads the list; a
            // failed or cancelled call shows nothing here.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Success, "Job deleted successfully.");
                Refresh();
            }
        }

        bool CanViewJob()
        {
            return SelectedItem != null;
        }

        void ViewJob()
        {
            // ViewJob and EditJob make the same call except for the last argument. Both pass the
            // job's system area as the category, its job id, and this list's ID.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditJobs(_selectedVessel, new global::EvraTo.Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeResponse { CategoryId = SelectedItem.SystemAreaId }, SelectedItem.JobId, ID, false, true);
        }

        bool CanEditJob()
        {
            return SelectedItem != null;
        }

        void EditJob()
        {
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditJobs(_selectedVessel, new global::EvraTo.Contracts.Custom.PlannedMaintenance.ComponentCategoryTreeResponse { CategoryId = SelectedItem.SystemAreaId }, SelectedItem.JobId, ID, false, false);
        }

        bool CanNavigateSystemArea()
        {
            return true;
        }
        void NavigateSystemArea()
        {
        }
        /// <summary>
        /// Resets the search fields without reloading; the new values apply on the next search. The
        /// category and system-area filters are left as they are.
        /// </summary>
        void ClearSearch()
        {
            JobName = null;
            SelectedCriticality = Common.Module.ViewModel.Data.Enumerations.Criticality.All;
            JobTypeId = null;
            JobIntervalTypeId = null;
        }

        bool CanSearchJob()
        {
            return true;
        }

        void SearchJob()
        {
            Refresh();
        }

        #endregion

        /// <summary>
        /// A tree node without a SyaId filters by its CategoryId; otherwise SyaId is used and the
        /// category filter is cleared. Example: {CategoryId "C1", SyaId "S2"} gives _categoryId
        /// null and _topsystemAreaId "S2", then the list reloads.
        /// </summary>
        public void RefreshJobDetails(Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel selectedCategory)
        {
            _categoryId = string.IsNullOrWhiteSpace(selectedCategory.SyaId) ? selectedCategory.CategoryId : null;
            _topsystemAreaId = selectedCategory.SyaId;
            SearchJob();
        }

        /// <summary>
        /// The messenger handler is unregistered first, so no reselect message arrives while the
        /// other references are being dropped before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, ID, SetEditedJobSelected);

            if (_selectedVessel != null)
                _selectedVessel = null;

            SelectedItemChanged = null;

            _selectedCriticality = null;
            _searchCommand = null;
            _clearCommand = null;
            _changeSystemAreaCommand = null;
            _editJobCommand = null;
            _viewJobCommand = null;
            _deleteJobCommand = null;
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

            base.Cleanup();
        }
    }
}
