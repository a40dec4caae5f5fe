/*
 * Dialog view model that lists the task breakdown rows of one JSA library job. RefreshAsync takes
 * the job from a navigation parameter of the expected type, replaces the cancellation token, and
 * loads the rows for that job id into one collection that is reused across reloads. Cleanup tears
 * down the collection and its rows.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JSALibrary;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.JSA;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.JSALibrary
{
    public class JsaLibraryTaskBreakdownDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the job from the last matching navigation parameter; its JobId selects which rows
        /// are loaded.
        /// </summary>
        private JsaTaskBreakdownNavigationParameters _jobDetail;
        private SpecialisedObservableCollection<JSALibraryTaskBreakdownDetailViewModel> _taskBreakdownList;
        public JsaTaskBreakdownNavigationParameters JobDetail
        {
            get
            {
                return _jobDetail;
            }
            set
            {
                Set(() => this.JobDetail, ref _jobDetail, value);
            }
        }

        public SpecialisedObservableCollection<JSALibraryTaskBreakdownDetailViewModel> TaskBreakdownList
        {
            get
            {
                return _taskBreakdownList;
            }
            set
            {
                Set(() => this.TaskBreakdownList, ref _taskBreakdownList, value);
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // The type check already rejects null. A parameter of any other type leaves the
            // previous JobDetail in place, and the list is still reloaded for that job.
            if (parameter != null && parameter is JsaTaskBreakdownNavigationParameters)
            {
                JobDetail = parameter as JsaTaskBreakdownNavigationParameters;
            }

            // The previous token is released before this load takes the current one.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            await GetTaskBreakDownListByJobIdAsync(token);
        }

        private async Task GetTaskBreakDownListByJobIdAsync(System.Threading.CancellationToken token)
        {
            // The list is created once and cleared before the rows of each reload are added.
            if (TaskBreakdownList == null) { TaskBreakdownList = new SpecialisedObservableCollection<JSALibraryTaskBreakdownDetailViewModel>(); }

            List<JSALibraryTaskBreakdownDetail> response = null;
            // When no job is set, a null job id is passed to the service.
            var jobId = JobDetail != null ? JobDetail.JobId : null;
            AddIsBusy();
            try
            {
                // Cancellation is swallowed and leaves response null.
                response = await VMService.DataService.VesselJSAService.GetJsaLibraryTaskBreakdownListByJobId(jobId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // When the call is cancelled, the list keeps its current rows.
            if (token.IsCancellationRequested)
            {
                return;
            }
            // A completed load always clears the rows first, so a null or empty response leaves
            // the list empty.
            TaskBreakdownList.Clear();
            if (response != null && response.Any())
            {
                // One row view model per item, in response order, each sharing this dialog's
                // navigation context.
                TaskBreakdownList.AddRange(response.Select(x => new JSALibraryTaskBreakdownDetailViewModel(x, NavigationContext)));
            }
        }

        public override void Cleanup()
        {
            // The field is used directly, so clearing it raises no change notification; the
            // collection's own Cleanup runs before the reference is dropped.
            if (_taskBreakdownList != null)
            {
                _taskBreakdownList.Cleanup();
                _taskBreakdownList = null;
            }
            base.Cleanup();
        }
    }
}
