/*
 * Shows the planned-for work orders of one vessel between FromDate and ToDate. The range defaults
 * to the last 30 days through the end of today. A date change revalidates the range and refreshes
 * whether Search is enabled. Search reloads the list and reports the row count to the owner
 * through the callback passed in the constructor, while RefreshList reloads without reporting.
 * Each load cleans up the previous collection before the request and then assigns a new one.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Custom.PMSPlan;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;


using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;

using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;



using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Helpers;
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOAwaitingApproval
{
    public class PlannedForWODetailTabViewModel : TabItemViewModel
    {
        #region Fields
        /// <summary>
        /// Supplied by the owner. It receives the number of loaded rows after a Search, and is
        /// never called by RefreshList.
        /// </summary>
        private Action<int> _updatePlannedForDetailCount;
        private string _vesselId;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private SpecialisedObservableCollection<VesselPlannedForWODetailResViewModel> _plannedForWorkOrders;
        private RelayCommand _searchCommand;

        #endregion Fields

        #region Properties

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { if (Set(() => FromDate, ref _fromDate, value)) OnDateChanged(); }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set { if (Set(() => ToDate, ref _toDate, value)) OnDateChanged(); }
        }

        public SpecialisedObservableCollection<VesselPlannedForWODetailResViewModel> PlannedForWorkOrders
        {
            get { return _plannedForWorkOrders; }
            set { Set(() => PlannedForWorkOrders, ref _plannedForWorkOrders, value); }
        }
        #endregion Properties



        #region Commands
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        #endregion Commands

        #region Constructor
        public PlannedForWODetailTabViewModel(INavigationContext context, string vesselId, Action<int> updatePlannedForDetailCount)
            : base(context, "PLANNED FOR WORK ORDERS", false)
        {
            _vesselId = vesselId;
            _updatePlannedForDetailCount = updatePlannedForDetailCount;
            // Setting through the properties runs OnDateChanged. At this point the search command
            // does not exist yet, and the validation rule is only registered two lines later.
            FromDate = DateTime.Today.AddDays(-30);
            // Midnight today plus 23:59:59, so the default range includes all of today.
            ToDate = DateTime.Today.AddHours(23).AddMinutes(59).AddSeconds(59);
            AddPropertyValidations();


        }

        /// <summary>
        /// Constructor for the designer only; it uses a design-time navigation context and no
        /// vessel or callback.
        /// </summary>
        public PlannedForWODetailTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "JOB REQUEST", false)
        {
            if (IsInDesignMode)
            {


            }
        }

        private void AddPropertyValidations()
        {
            // The error shows only when both dates are set and To is earlier than From. Equal
            // dates, or a missing date, produce no message.
            AddPropertyValidation(() => ToDate, () => ToDate.HasValue && FromDate.HasValue && ToDate.Value < FromDate.Value ? "To Date should be greater than to From Date" : string.Empty);

        }
        #endregion
        private void OnDateChanged()
        {
            Validate();
            // The field is checked instead of the property so that a date change does not create
            // the command just to notify it.
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }

        }


        #region Refresh,Search,Clean


        /// <summary>
        /// A false value does nothing. A reload passes false, so the owner's count is not updated.
        /// </summary>
        public async void RefreshList(bool refreshRequested)
        {
            if (refreshRequested)
            {
                await GetVesselWOPlannedForDetailsAsync(false);
            }
        }
        private async Task GetVesselWOPlannedForDetailsAsync(bool raiseWorkOrderCountUpdate)
        {
            // The old collection is cleaned up and its field nulled directly, without a change
            // notification, before the new request starts.
            CleanupWorkOrders();
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            List<VesselPlannedForWODetailRes> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && FromDate.HasValue && ToDate.HasValue)
                {
                    // The range is normalised to whole days. A From time of 14:00 becomes 00:00 of
                    // that day, and To becomes 23:59:59 of its day whatever time it holds.
                    result = await VMService.DataService.VesselPMSService.GetVesselWOPlannedForDetails(new VesselPlannedForWODetailReq() { VesselId = _vesselId, FromDate = FromDate.Value.Date, ToDate = ToDate.Value.Date.AddHours(23).AddMinutes(59).AddSeconds(59) }, GetCurrentCancellationToken());

                }
            }
            catch (OperationCanceledException)
            { }
            catch (Exception)
            {
                // On any other failure an empty list is assigned before the exception is rethrown,
                // while finally still clears the busy state.
                PlannedForWorkOrders = new SpecialisedObservableCollection<VesselPlannedForWODetailResViewModel>(NavigationContext);
                throw;
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                PlannedForWorkOrders = new SpecialisedObservableCollection<VesselPlannedForWODetailResViewModel>(NavigationContext, result.Select(r => new VesselPlannedForWODetailResViewModel(r, NavigationContext)));


            }
            else
            {
                PlannedForWorkOrders = new SpecialisedObservableCollection<VesselPlannedForWODetailResViewModel>(NavigationContext);
            }
            if (raiseWorkOrderCountUpdate)
            {
                // The count comes from ItemsCount of the new collection, which is 0 for an empty
                // result.
                _updatePlannedForDetailCount?.Invoke(PlannedForWorkOrders != null ? PlannedForWorkOrders.ItemsCount : 0);
            }
        }
        private bool CanSearch()
        {
            // Equal From and To values pass. A null date disables Search.
            return FromDate != null && ToDate != null && FromDate <= ToDate;
        }
        private async void Search()
        {
            await GetVesselWOPlannedForDetailsAsync(true);
        }

        /// <summary>
        /// The field is nulled after cleanup so a later call, including Cleanup, does not clean the
        /// same collection twice.
        /// </summary>
        private void CleanupWorkOrders()
        {
            if (_plannedForWorkOrders != null)
            {
                _plannedForWorkOrders.Cleanup();
                _plannedForWorkOrders = null;
            }
        }
        #endregion Refresh,Search,Clean

        #region Cleanup
        public override void Cleanup()
        {
            CleanupWorkOrders();
            _searchCommand = null;
            _updatePlannedForDetailCount = null;

            base.Cleanup();
        }
        #endregion Cleanup
    }
}
