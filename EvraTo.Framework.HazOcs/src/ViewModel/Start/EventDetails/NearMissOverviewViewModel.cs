/*
 * Loads a near-miss occurrence's event details by identifier and exposes them through a child view
 * model for editing and saving. The constructor stores the identifier and calls Refresh. Refresh
 * clears dirty state, switches to read-only mode and starts the asynchronous fetch without
 * awaiting it. Edits in the child are passed on through OnPropertyChanged. A successful child save
 * is passed on through SaveExecuted so the host can react, instead of being reloaded here.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.EventDetails
{
    public class NearMissOverviewViewModel : BaseViewModel
    {
        public Action OnPropertyChanged;
        /// <summary>
        /// Raised only when the child reports a save whose event data is true; Cleanup sets it to
        /// null.
        /// </summary>
        public Action SaveExecuted;
        private string _incidentId;

        public NearMissOverviewViewModel(INavigationContext navigationContext, string incidentId, bool isReadOnly) : base(navigationContext)
        {
            _incidentId = incidentId;
            IsReadOnlyMode = isReadOnly;
            // Refresh sets IsReadOnlyMode back to true, overriding the isReadOnly value just
            // assigned.
            Refresh();
        }

        public NearMissOverviewViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                IsReadOnlyMode = true;
            }
        }

        /// <summary>
        /// Without a loaded detail, only the base checks decide the result.
        /// </summary>
        public override bool Validate()
        {
            var mainViewModelValid = true;
            if (_eventDetail != null)
            {
                mainViewModelValid = _eventDetail.Validate();
            }

            return base.Validate() && mainViewModelValid;
        }

        public void Refresh()
        {
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            IsReadOnlyMode = true;
            var x = GetEventDetail();
        }

        private async Task GetEventDetail()
        {
            AddIsBusy();
            // Cancels any fetch still running from an earlier Refresh, so only the latest one
            // completes.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            NearMissEventDetail result = null;
            try
            {
                // A null or whitespace identifier skips the fetch and leaves EventDetail unset.
                if (!string.IsNullOrWhiteSpace(_incidentId))
                {
                    result = await VMService.DataService.VesselHazoccService.GetNearMissEventDetails(_incidentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Cancellation is swallowed above, so a cancelled fetch keeps the current EventDetail.
            if (result != null)
            {
                EventDetail = new NearMissEventDetailViewModel(result, NavigationContext);
                EventDetail.PropertyChanged += EventDetail_PropertyChanged;
                EventDetail.SaveExecuted += EventDetail_SaveExecuted;
            }
        }

        private void EventDetail_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                SaveExecuted?.Invoke();
            }
        }

        private void EventDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged?.Invoke();
        }

        /// <summary>
        /// The busy count is released in finally, and a cancelled save ends without an error.
        /// </summary>
        public async Task Save()
        {
            AddIsBusy();
            try
            {
                await EventDetail.Save();
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            if (_eventDetail != null)
            {
                _eventDetail.Cleanup();
                _eventDetail = null;
            }
            // With the callback set to null, a child save that completes after cleanup reaches no
            // host.
            SaveExecuted = null;
            base.Cleanup();
        }

        private NearMissEventDetailViewModel _eventDetail;
        public NearMissEventDetailViewModel EventDetail
        {
            get { return _eventDetail; }
            set { Set(() => EventDetail, ref _eventDetail, value); }
        }

        private bool _isReadOnlyMode;
        public bool IsReadOnlyMode
        {
            get { return _isReadOnlyMode; }
            set { Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value); }
        }
    }
}
