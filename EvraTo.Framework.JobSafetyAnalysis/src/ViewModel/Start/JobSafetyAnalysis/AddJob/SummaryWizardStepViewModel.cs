/*
 * Drives the summary step of the add-job wizard. It reads the wizard's shared job data to fill two
 * crew lists and the attachment list. It also fetches other jobs on the same vessel whose time
 * window matches this job's start and end. Each time the step is selected, OnSelected rebuilds the
 * crew lists, takes the attachments and starts the fetch without awaiting it. When the fetch
 * finishes, the command that opens the simultaneous-jobs dialog is re-evaluated, so it turns on
 * only once a non-empty result has arrived. Cleanup drops the command, the fetched list and the
 * attachment collection.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    public class SummaryWizardStepViewModel : WizardStepViewModel<JSAJobDetailViewModel>
    {
        /// <summary>
        /// Null until a fetch returns a result, and CanSimultaneousJobs reads it to decide whether
        /// the dialog command is enabled.
        /// </summary>
        private List<JsaJobDetailResponse> _simultaneousJobs;
        private DocumentDetailCollectionViewModel _items;
        private SpecialisedObservableCollection<JSACrewDetailViewModel> _crewList;
        private SpecialisedObservableCollection<JSACrewDetailViewModel> _otherAttendees;
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public SpecialisedObservableCollection<JSACrewDetailViewModel> CrewList
        {
            get { return _crewList; }
            set { Set(() => CrewList, ref _crewList, value); }
        }

        public SpecialisedObservableCollection<JSACrewDetailViewModel> OtherAttendees
        {
            get { return _otherAttendees; }
            set { Set(() => OtherAttendees, ref _otherAttendees, value); }
        }

        private RelayCommand _simultaneousJobsCommand;
        public RelayCommand SimultaneousJobsCommand
        {
            get
            {
                return _simultaneousJobsCommand
                    ?? (_simultaneousJobsCommand = new RelayCommand(SimultaneousJobs, CanSimultaneousJobs));
            }
        }

        /// <summary>
        /// Passes the step title and the shared job data to the wizard base class.
        /// </summary>
        public SummaryWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChanges, JSAJobDetailViewModel sharedData) :
            base(navigationContext, "Summary", raiseCommandChanges, sharedData, 5)
        {
        }

        public SummaryWizardStepViewModel() : base()
        {
            if (this.IsInDesignMode)
            {
                Items = new DocumentDetailCollectionViewModel();
            }
        }

        public override bool CanGoBack()
        {
            return true;
        }

        public override void ClearStepIsDirty()
        {
            base.ClearStepIsDirty();
        }

        protected override void OnSelected()
        {
            SetCrewList();
            if (SharedData != null)
            {
                if (SharedData.AttachmentObject != null)
                {
                    // Because of the as-cast, an attachment object of another type sets Items to
                    // null. A null AttachmentObject leaves Items as it was.
                    Items = SharedData.AttachmentObject as DocumentDetailCollectionViewModel;
                }
            }
            // The returned task is not awaited, so OnSelected returns at once and the command
            // state updates later, when GetSimultaneousJobsAsync finishes.
            var r = GetSimultaneousJobsAsync();
        }

        private void SetCrewList()
        {
            // Both collections are created once and reused, then cleared on each selection, so
            // selecting the step again does not duplicate attendees.
            if (_crewList == null)
            {
                CrewList = new SpecialisedObservableCollection<JSACrewDetailViewModel>(NavigationContext);
            }
            if (_otherAttendees == null)
            {
                OtherAttendees = new SpecialisedObservableCollection<JSACrewDetailViewModel>(NavigationContext);
            }
            CrewList.Clear();
            OtherAttendees.Clear();

            if (SharedData != null && SharedData.CrewList != null && SharedData.CrewList.Any())
            {
                // Splits the shared crew into two groups. A member with either CrewId or CRW_ID_TP
                // non-blank goes to CrewList, and one with both blank goes to OtherAttendees. For
                // example, CrewId "" with a non-blank CRW_ID_TP lands in CrewList, so every member
                // lands in exactly one list.
                if (SharedData.CrewList.Any(crew => !string.IsNullOrWhiteSpace(crew.CrewId) || !string.IsNullOrWhiteSpace(crew.CRW_ID_TP)))
                {
                    CrewList.AddRange(SharedData.CrewList.Where(crew => !string.IsNullOrWhiteSpace(crew.CrewId) || !string.IsNullOrWhiteSpace(crew.CRW_ID_TP)));
                }

                if (SharedData.CrewList.Any(crew => string.IsNullOrWhiteSpace(crew.CrewId) && string.IsNullOrWhiteSpace(crew.CRW_ID_TP)))
                {
                    OtherAttendees.AddRange(SharedData.CrewList.Where(crew => string.IsNullOrWhiteSpace(crew.CrewId) && string.IsNullOrWhiteSpace(crew.CRW_ID_TP)));
                }
            }
        }

        private void RaiseCommandChange()
        {
            // The command is built lazily by its getter, so if nothing has read it yet there is
            // nothing to notify.
            if(_simultaneousJobsCommand != null)
            {
                _simultaneousJobsCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanSimultaneousJobs()
        {
            return _simultaneousJobs != null && _simultaneousJobs.Any();
        }
        private void SimultaneousJobs()
        {
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateWizardSimultaneousJobsDialog(NavigationContext, GetSimultaneousJobsParameters());
        }

        #region Refresh
        private async Task GetSimultaneousJobsAsync()
        {
            AddIsBusy();
            // Replaces the token from any earlier call with a fresh one for this request.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            JSASimultaneousJobRequest request = GetSimultaneousJobRequest();
            try
            {
                // Without a vessel id, no request is sent and _simultaneousJobs keeps whatever it
                // held before.
                if (request != null)
                {
                    _simultaneousJobs = await VMService.DataService.VesselJSAService.GetJsaSimultaneousJobs(request, token);
                }
            }
            catch (System.OperationCanceledException)
            {
                // Acceptable
            }
            finally
            {
                // Pairs with AddIsBusy even when the call is cancelled or fails.
                RemoveIsBusy();
            }

            // Runs after the busy state is removed so the command re-queries CanSimultaneousJobs
            // against the newly fetched list.
            RaiseCommandChange();
        }
        #endregion

        private JSASimultaneousJobRequest GetSimultaneousJobRequest()
        {
            if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.VesselId))
            {
                // The request window is the job's own start and end time, taken from the shared
                // data.
                return new JSASimultaneousJobRequest()
                {
                    VesselId = SharedData.VesselId,
                    StartDate = SharedData.StartDateTime,
                    EndDate = SharedData.EndDateTime
                };
            }
            return null;
        }

        private Dictionary<string, object> GetSimultaneousJobsParameters()
        {
            // The dialog receives the vessel id (null when there is no shared data), this step's
            // ID as parent, and a reference to the fetched list itself.
            return new Dictionary<string, object>
            {
                { "VesselId", SharedData?.VesselId },
                { "ParentId", ID },
                { "SimultaneousJobsList", _simultaneousJobs }
            };
        }


        public override void Cleanup()
        {
            _simultaneousJobsCommand = null;
            if(_simultaneousJobs != null)
            {
                _simultaneousJobs.Clear();
                _simultaneousJobs = null;
            }
            if(_items != null)
            {
                _items.Cleanup();
                _items = null;
            }
            base.Cleanup();
        }
    }
}
