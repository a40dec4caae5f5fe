/*
 * Drives a replication monitoring screen. Initialise builds a filter view model, an office lookup
 * and the paged replication list. RefreshAsync asks the server whether it is a hub, starts loading
 * scheduler frequency details when it is not, and reloads the list. A search copies the selected
 * office's company id into the filter, then hands the filter entity and the hub flag to the list
 * through Reset, SetFilters and Refresh, in that order. Clear restores the filter defaults, drops
 * the office selection and searches again. Cleanup releases each child and list and nulls the
 * commands.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Common.Services;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.Replication;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.Replication
{
    public class ReplicationListViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Company id of the office selected at the last search. It is reset to null on every
        /// search, so with no selection the filter carries a null office id.
        /// </summary>
        private string _TechnicalOfficeId;
        private List<EvraTo.DataServices.Shared.Enumerations.Replication.TransportType> _transportTypeList;

        public List<TransportType> TransportTypeList
        {
            get => _transportTypeList;
            set => Set(() => TransportTypeList, ref _transportTypeList, value);
        }

        private SchedulerFrequencyDetailViewModel _schedulerFrequency;

        public SchedulerFrequencyDetailViewModel SchedulerFrequency
        {
            get => _schedulerFrequency;
            set => Set(() => SchedulerFrequency, ref _schedulerFrequency, value);
        }

        private bool _isHUB;
        public bool IsHUB
        {
            get => _isHUB;

            set => Set(() => IsHUB, ref _isHUB, value);
        }

        private ReplicationCollectionViewModel _replicationList;

        public ReplicationCollectionViewModel ReplicationList
        {
            get => _replicationList;

            set => Set(() => ReplicationList, ref _replicationList, value);
        }

        private Dictionary<string, bool?> _statusList;

        public Dictionary<string, bool?> StatusList
        {
            get { return _statusList; }
            set { Set(() => StatusList, ref _statusList, value); }
        }

        private List<ReplicationPackageFilter> _replicationFilterViewList;

        public List<ReplicationPackageFilter> ReplicationFilterViewList
        {
            get => _replicationFilterViewList;
            set => Set(() => ReplicationFilterViewList, ref _replicationFilterViewList, value);
        }

        private ReplicationOfficeLookupControlViewModel _technicalOfficeLookupControl;

        public ReplicationOfficeLookupControlViewModel TechnicalOfficeLookupControl
        {
            get => _technicalOfficeLookupControl;
            set
            {
                // Set returns true only when the reference actually changes, so commands are
                // re-evaluated only then.
                if (Set(() => TechnicalOfficeLookupControl, ref _technicalOfficeLookupControl, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private ReplicationDetailRequestViewModel _currentFilter;

        public ReplicationDetailRequestViewModel CurrentFilter
        {
            get => _currentFilter;
            set => Set(() => CurrentFilter, ref _currentFilter, value);
        }

        /// <summary>
        /// Created lazily with no can-execute predicate, so the command is always enabled.
        /// RaiseCanExecuteChanged only refreshes bound controls.
        /// </summary>
        public RelayCommand SearchReplicationDetailCommand => _searchReplicationDetailCommand ?? (_searchReplicationDetailCommand = new RelayCommand(GetReplicationDetails));

        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(ClearDetails));

        private RelayCommand _searchReplicationDetailCommand;

        private RelayCommand _clearCommand;

        public ReplicationListViewModel() : base("Control Room", "Control Room", new ResourceIcon("ControlRoomGeometry"))
        {
            // Maps the three display keys to null, true and false, giving a three-way choice.
            // Dictionary.Add throws on a duplicate key, so the three constants must differ.
            StatusList = new Dictionary<string, bool?>();
            StatusList.Add(Constant.NullValue, null);
            StatusList.Add(Constant.TrueValue, true);
            StatusList.Add(Constant.FalseValue, false);
            // This is only a starting value. RefreshAsync overwrites it with the server's answer
            // whenever that call is not cancelled.
            IsHUB = !IsVesselView;
        }

        private void GetReplicationFilterViewList()
        {
            ReplicationFilterViewList = new List<ReplicationPackageFilter>() {ReplicationPackageFilter.Receivedcomplete};
        }

        /// <summary>
        /// Restores the same defaults Initialise sets: value 0 and IsActive true. ClearIsDirty runs
        /// after the resets so the restored values are not left flagged as edits.
        /// </summary>
        private void ClearDetails()
        {
            if (CurrentFilter!=null)
            {
                CurrentFilter.TechnicalOfficeId = null;
                CurrentFilter.ReportViewFilter = null;
                CurrentFilter.TransportTypeFilter = null;
                CurrentFilter.ReportViewFilterValue = 0;
                CurrentFilter.IsActive = true;
                CurrentFilter.ClearIsDirty();
            }
            if (TechnicalOfficeLookupControl!=null && TechnicalOfficeLookupControl.SelectedItem!=null)
            {
                TechnicalOfficeLookupControl.SelectedItem = null;
            }
            // Re-runs the search at once so the list matches the cleared filter.
            GetReplicationDetails();
        }

        private void GetTransportTypeList()
        {
            TransportTypeList = new List<TransportType>
            {
                TransportType.vsat,
                TransportType.ftp
            };
        }

        private async Task GetSchedulerFrequencyDetail()
        {
            // Hub servers skip the scheduler lookup entirely, and SchedulerFrequency keeps
            // whatever value it had.
            if (!IsHUB)
            {
                base.AddIsBusy();
                // Swaps in a fresh cancellation token, the same sequence RefreshAsync uses before
                // its own call.
                base.ReleaseCurrentCancelationToken();
                CancellationToken token = base.CreateCurrentCancelationToken();

                SchedulerFrequencyDetail result = null;
                try
                {
                    result =
                        await base.VMService.DataService.ReplicationCoreAPI.GetSchedulerFrequencyDetail(
                            token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Busy is removed in finally so it stays paired with AddIsBusy even when the
                    // call throws.
                    base.RemoveIsBusy();
                }

                // A cancelled call leaves result null, so the previous SchedulerFrequency stays in
                // place.
                if (result != null)
                {
                    SchedulerFrequency =
                        new SchedulerFrequencyDetailViewModel(result, NavigationContext);
                }
            }
        }

        /// <summary>
        /// Pushes the lookup selection into the filter, then reloads the list. Reset comes first,
        /// switching AutoPage off and resetting the list. The new filters are stored next, and
        /// Refresh switches AutoPage back on and reloads with them.
        /// </summary>
        private void GetReplicationDetails()
        {
            _TechnicalOfficeId = null;
            if (TechnicalOfficeLookupControl!=null && TechnicalOfficeLookupControl.SelectedItem != null && TechnicalOfficeLookupControl.SelectedItem.Entity!=null)
            {
                _TechnicalOfficeId = TechnicalOfficeLookupControl.SelectedItem.Entity.CompanyId;
            }

            if (CurrentFilter!=null)
            {
                CurrentFilter.TechnicalOfficeId = _TechnicalOfficeId;
            }
            if (ReplicationList != null)
            {
                ReplicationList.Reset();
                ReplicationList.SetFilters(CurrentFilter.Entity,IsHUB);
                ReplicationList.Refresh();
            }
        }
        /// <summary>
        /// Passed to the lookup in Initialise so that a change of office re-evaluates the commands.
        /// </summary>
        private void TechnicalOfficeLookupControl_SelectedItemChanged(BaseScrollItem<RepCompanyDetail> selectedOffice)
        {
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            SearchReplicationDetailCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Builds the children that searches and Cleanup depend on. Until this runs,
        /// ReplicationList and the lookup are null, and GetReplicationDetails does nothing to the
        /// list.
        /// </summary>
        protected override void Initialise()
        {
            CurrentFilter = new ReplicationDetailRequestViewModel(NavigationContext,false);
            ReplicationList = new ReplicationCollectionViewModel(NavigationContext);
            TechnicalOfficeLookupControl = new ReplicationOfficeLookupControlViewModel(NavigationContext, TechnicalOfficeLookupControl_SelectedItemChanged);

        
            GetReplicationFilterViewList();
            GetTransportTypeList();
        
            CurrentFilter.ReportViewFilterValue = 0;
            CurrentFilter.IsActive = true;
        }

        /// <summary>
        /// The hub check must finish first because both the scheduler lookup and the list search
        /// read IsHUB. If it is cancelled, IsHUB keeps its previous value.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            base.AddIsBusy();
            base.ReleaseCurrentCancelationToken();
            CancellationToken token = base.CreateCurrentCancelationToken();
            try
            {
                IsHUB = await base.VMService.DataService.ReplicationCoreAPI.VerifyServerIsHUB(token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                base.RemoveIsBusy();
            }
            // The scheduler task is not awaited, so the list reload starts without waiting for it.
            Task timerTask = GetSchedulerFrequencyDetail();
            GetReplicationDetails();
        }

        /// <summary>
        /// Each child is cleaned up before it is nulled, and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (SchedulerFrequency != null)
            {
                SchedulerFrequency.Cleanup();
                SchedulerFrequency = null;
            }
            if (ReplicationList != null)
            {
                ReplicationList.ClearIsDirty();
                ReplicationList.Clear();
                ReplicationList = null;
            }

            if (CurrentFilter!=null)
            {
                CurrentFilter.ClearIsDirty();
                CurrentFilter.Cleanup();
                CurrentFilter = null;
            }

            if (StatusList!=null)
            {
                StatusList.Clear();
                StatusList = null;
            }

            if (TransportTypeList != null)
            {
                TransportTypeList.Clear();
                TransportTypeList = null;
            }

            if (ReplicationFilterViewList != null)
            {
                ReplicationFilterViewList.Clear();
                ReplicationFilterViewList = null;
            }

            if (TechnicalOfficeLookupControl!=null)
            {
                TechnicalOfficeLookupControl.CleanupItems();
                TechnicalOfficeLookupControl.Cleanup();
                TechnicalOfficeLookupControl = null;
            }

            if (_searchReplicationDetailCommand != null)
            {
                _searchReplicationDetailCommand = null;
            }

            if (_clearCommand != null)
            {
                _clearCommand = null;
            }

            base.Cleanup();
        }
    }
}
