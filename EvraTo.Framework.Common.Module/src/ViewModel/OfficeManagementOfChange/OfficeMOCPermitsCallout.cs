/*
 * Fetches the permits of one task detail id on demand and exposes them as a collection of permit
 * view models. OpenPermitsCommand can run only while the id is non-blank, and it starts
 * OpenPermitsAsync without awaiting it. That method marks the view model busy, takes a fresh
 * cancellation token, queries the data service and then replaces TaskPermits with a new
 * collection. Cleanup releases the collection and drops the cached command.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using EvraTo.Contracts.Custom.OfficeManagementOfChange;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using OfficeMOCTaskPermit = EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeMOCTaskPermit;

    public partial class OfficeMOCPermitsCallout : BaseViewModel
    {
        private string _mtdId;
        private SpecialisedObservableCollection<OfficeMOCTaskPermitViewModel> _taskPermits;
        private RelayCommand _openPermitsCommand;

        public OfficeMOCPermitsCallout(INavigationContext context, string mtdId)
            : base(context)
        {
            _mtdId = mtdId;
        }

        public SpecialisedObservableCollection<OfficeMOCTaskPermitViewModel> TaskPermits
        {
            get { return _taskPermits; }
            set { Set(() => TaskPermits, ref _taskPermits, value); }
        }

        public RelayCommand OpenPermitsCommand
        {
            // The command is built once, on first read, and CanOpenPermits is its can-execute
            // check.
            get { return _openPermitsCommand ?? (_openPermitsCommand = new RelayCommand(OpenPermits, CanOpenPermits)); }
        }

        private async Task OpenPermitsAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Stays null when the id is blank or the request is cancelled, which leads to the
            // empty-collection branch below.
            List<OfficeMOCTaskPermit> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_mtdId))
                {
                    result = await VMService.DataService.OfficeMOCServiceCoreAPI.GetOfficeMocTaskPermits(_mtdId, token);
                }
            }

            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs after success, cancellation or an exception, so the busy mark taken by
                // AddIsBusy is always given back.
                RemoveIsBusy();
            }

            // Three returned permits give a collection of three wrapped view models, while null or
            // an empty list gives an empty collection. A load that does not throw therefore never
            // leaves TaskPermits null.
            if (result != null && result.Any())
            {
                TaskPermits = new SpecialisedObservableCollection<OfficeMOCTaskPermitViewModel>(NavigationContext, result.Select(permit => new OfficeMOCTaskPermitViewModel(permit, NavigationContext)));
            }
            else
            {
                TaskPermits = new SpecialisedObservableCollection<OfficeMOCTaskPermitViewModel>(NavigationContext);
            }
        }

        public override void Cleanup()
        {
            if (_taskPermits != null)
            {
                // The collection is cleaned up before the reference to it is dropped.
                _taskPermits.Cleanup();
                _taskPermits = null;
            }
            _openPermitsCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// The permits of a task can be listed once the task has a detail id.
        /// </summary>
        private bool CanOpenPermits()
        {
            return !string.IsNullOrWhiteSpace(_mtdId);
        }

        private void OpenPermits()
        {
            var task = OpenPermitsAsync();
        }
    }
}
