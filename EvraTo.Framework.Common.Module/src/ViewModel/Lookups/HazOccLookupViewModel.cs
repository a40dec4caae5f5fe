/*
 * Drives a lookup dialog for hazardous occurrence reports of one vessel. RefreshAsync must run
 * first: it reads the vessel, start date and report ID from the navigation parameters and builds
 * the preview list with an incident filter. It then loads the incident types for the report-type
 * picker. Search copies the chosen type and dates into that list's filter and refreshes it. Select
 * sends the picked row to the parent screen through the default messenger and closes the dialog.
 * Cleanup detaches the list and drops the cached commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class HazOccLookupViewModel : BaseNavigationViewModel
    {
        #region fields

        /// <summary>
        /// Taken from the "ReportId" navigation parameter and handed to the preview list when
        /// RefreshAsync builds it.
        /// </summary>
        private string _reportID;
        private string _searchText;
        private bool _isInitialLoad;
        private string _vesselName;
        private string _vesselId;
        /// <summary>
        /// Search copies this date and _dateTo into the filter only when they are later than
        /// DateTime.MinValue, so an unset default keeps the filter's existing date.
        /// </summary>
        private DateTime _dateFrom;
        private DateTime _dateTo;
        private List<Lookup> _reportTypeLookUp;
        private Lookup _selectedReportType;
        private HazOccLookupPreviewViewModel _reportList;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;

        #endregion

        #region properties

        public string SearchText
        {
            get => _searchText;
            set
            {
                // Set returns true only when the value actually changes, so the commands are
                // re-queried only on a real edit.
                if (this.Set(() => SearchText, ref _searchText, value))
                    this.RaiseCommandChanges();
            }
        }

        public bool IsInitialLoad
        {
            get => _isInitialLoad;
            set => Set(() => IsInitialLoad, ref _isInitialLoad, value);
        }

        public string VesselName
        {
            get => _vesselName;
            set
            {
                if (Set(() => VesselName, ref _vesselName, value))
                    RaiseCommandChanges();
            }
        }

        public string VesselId
        {
            get => _vesselId;
            set
            {
                if (Set(() => VesselId, ref _vesselId, value))
                    RaiseCommandChanges();
            }
        }

        public DateTime DateFrom
        {
            get => _dateFrom;
            set => Set(() => DateFrom, ref _dateFrom, value);
        }

        public DateTime DateTo
        {
            get => _dateTo;
            set => Set(() => DateTo, ref _dateTo, value);
        }

        public List<Lookup> ReportTypeLookUp
        {
            get => _reportTypeLookUp;
            set => Set(() => ReportTypeLookUp, ref _reportTypeLookUp, value);
        }

        public Lookup SelectedReportType
        {
            get => _selectedReportType;
            set => Set(() => SelectedReportType, ref _selectedReportType, value);
        }

        public HazOccLookupPreviewViewModel ReportList
        {
            get => _reportList;
            set => Set(() => ReportList, ref _reportList, value);
        }

        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(this.Search, this.CanSearch)); }
        }

        public RelayCommand SelectCommand
        {
            get { return _selectCommand ?? (_selectCommand = new RelayCommand(this.OnSelected, this.CanSelect)); }
        }

        #endregion

        #region constructor

        public HazOccLookupViewModel() : base("HazOcc Report Lookup","HazOcc Report Lookup")
        {
            if (this.IsInDesignMode)
            {
            }
        }

        #endregion

        /// <summary>
        /// The dictionary must hold the keys "VesselId", "FromDate" and "ReportId", and "FromDate"
        /// must be a boxed DateTime. A missing key or a null date throws before any loading starts,
        /// and a non-dictionary parameter leaves the previous values in place.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            var parameters = parameter as Dictionary<string, object>;

            if (parameters != null)
            {
                // Writing the field skips the VesselId setter, so this assignment raises no change
                // notification and does not re-query the commands.
                this._vesselId = parameters["VesselId"] as string;
                this.DateFrom = (DateTime)parameters["FromDate"];
                this._reportID = parameters["ReportId"] as string;
            }
            // The end of the window is the local current time with its Kind reset to Unspecified.
            this.DateTo = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified); 

            // A new list replaces any earlier one on every refresh, filtered to this single vessel
            // and the window from DateFrom to now.
            ReportList = new HazOccLookupPreviewViewModel(NavigationContext, new IncidentFilter() { StartDateTime = DateFrom, EndDateTime = DateTo, VesselIds = new List<string>() { this._vesselId },UserMenuItem = new UserMenuItem() { UserMenuItemType = UserMenuItemType.HazOccHome, Identifier = this._vesselId } }, this._reportID);
            ReportList.OnSelectedItemChange += OnSelectedItemChanged;

            // AddIsBusy is paired with RemoveIsBusy in the finally block, so a failed or cancelled
            // call still clears the busy state.
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();

            var token = this.CreateCurrentCancelationToken();

            List<Contracts.DtoClasses.IncidentType> incidentTypes = null;

            try
            {
                // A cancelled request is swallowed, so incidentTypes stays null and the picker
                // keeps its previous contents.
                incidentTypes = await this.VMService.DataService.VesselHazoccService.GetIncidentTypes(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A null or empty result leaves ReportTypeLookUp unchanged rather than clearing it.
            if (incidentTypes != null && incidentTypes.Any())
            {
                // Each incident type's ImdId becomes the lookup Identifier, which Search later
                // puts into the filter's IncidentTypes.
                ReportTypeLookUp = incidentTypes.Select(x => new Lookup() { Identifier = x.ImdId, Description = x.Description }).ToList();
            }
        }

        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #region command implementation  

        private bool CanSearch()
        {
            // Search is enabled only once a vessel ID is present.
            return !string.IsNullOrEmpty(VesselId);
        }

        private void Search()
        {
            if (IsInitialLoad)
            {
                IsInitialLoad = false;
            }

            // With no type selected, the filter keeps whatever IncidentTypes list it held from an
            // earlier search.
            if (SelectedReportType != null)
            {
                ReportList.HazOccFilter.IncidentTypes = new List<string>() { SelectedReportType.Identifier };
            }
            if (_dateFrom > DateTime.MinValue)
                ReportList.HazOccFilter.StartDateTime = _dateFrom;

            if (_dateTo > DateTime.MinValue)
                ReportList.HazOccFilter.EndDateTime = _dateTo;

            AddIsBusy();

            try
            {
                // ReportList is created only in RefreshAsync, so it must have run before Search.
                ReportList.Refresh();
            }
            finally
            {
                RemoveIsBusy();
            }
            RaiseCommandChanges();
        }

        private bool CanSelect()
        {
            return ReportList != null && ReportList.SelectedItem != null;
        }

        private void OnSelected()
        {
            if (CanSelect())
            {
                // The message carries the parent navigation context's ID as its target, or an
                // empty string when there is no parent.
                var message = new SelectionMessage<BaseScrollItem<hazOccLookupWrapper>>(
                    ReportList.SelectedItem,
                    NavigationContext != null && NavigationContext.ParentNavigationContext != null ? NavigationContext.ParentNavigationContext.ID : string.Empty);
                Messenger.Default.Send(message, "HazoccLookupToken");
            }
            RaiseCommandChanges();
            // The dialog closes even when nothing was selected and no message was sent.
            Close();
        }

        #endregion

        public override void Cleanup()
        {
            if (ReportList != null)
            {
                // The handler is detached before the list is cleaned up and dropped, so the list
                // no longer holds a reference back to this view model.
                ReportList.OnSelectedItemChange -= OnSelectedItemChanged;
                ReportList.Cleanup();
                ReportList = null;
            }

            ReportTypeLookUp = null;

            // Clearing the cached fields makes the command getters build fresh commands on their
            // next access.
            _searchCommand = null;
            _selectCommand = null;
            base.Cleanup();
        }
    }
}
