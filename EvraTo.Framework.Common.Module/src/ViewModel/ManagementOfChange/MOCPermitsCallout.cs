/*
 * Loads and holds the permits linked to one task detail, whose id is given to the constructor, so
 * that a callout can show them. The vessel-configuration flag decides which of two commands does
 * any work. When the flag is off, OpenPermitsCommand fetches the task's permits and replaces
 * TaskPermits on every run. When the flag is on, OpenEPermitsCommand fetches linked electronic
 * permits and fills TaskEPermits only while it is still null or empty. Both fetches add busy state
 * before the service call, remove it in a finally block and ignore cancellation, and Cleanup tears
 * down both collections.
 */
using GalaSoft.MvvmLight.Command;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations;
using VesselModuleAssociationType = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChange
{
    public partial class MOCPermitsCallout : BaseViewModel
    {
        /// <summary>
        /// Task detail id fixed at construction; both fetches skip the service call when it is null
        /// or whitespace.
        /// </summary>
        private string _mtdId;
        private SpecialisedObservableCollection<MOCTaskPermitViewModel> _taskPermits;
        private SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel> _taskEPermits;
        private RelayCommand _openPermitsCommand;
        private RelayCommand _openEPermitsCommand;
        /// <summary>
        /// Set from outside; chooses between the permit fetch (false) and the e-permit fetch
        /// (true).
        /// </summary>
        private bool _isVesselConfigEPermitChecked;
        /// <summary>
        /// Sent in the linked-permit request and copied onto each e-permit view model.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The callout of the permits of one task detail.
        /// </summary>
        public MOCPermitsCallout(EvraTo.Framework.Common.Services.INavigationContext context, string mtdId)
            : base(context)
        {
            _mtdId = mtdId;
        }

        public SpecialisedObservableCollection<MOCTaskPermitViewModel> TaskPermits
        {
            get => _taskPermits;
            set => Set(() => TaskPermits, ref _taskPermits, value);
        }

        public SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel> TaskEPermits
        {
            get => _taskEPermits;
            set => Set(() => TaskEPermits, ref _taskEPermits, value);
        }

        /// <summary>
        /// Created on first access; CanOpenPermits keeps it disabled while there is no detail id.
        /// </summary>
        public RelayCommand OpenPermitsCommand => _openPermitsCommand ??
                                                  (_openPermitsCommand =
                                                      new RelayCommand(OpenPermits, CanOpenPermits));

        /// <summary>
        /// Has no can-execute predicate; OpenEPermits checks its own conditions.
        /// </summary>
        public RelayCommand OpenEPermitsCommand => _openEPermitsCommand ??
                                                  (_openEPermitsCommand =
                                                      new RelayCommand(OpenEPermits));
        public bool IsVesselConfigEPermitChecked {
            get => _isVesselConfigEPermitChecked;
            set => Set(() => IsVesselConfigEPermitChecked, ref _isVesselConfigEPermitChecked, value);
        }
        public string VesselId {
            get => _vesselId;
            set => Set(() => VesselId, ref _vesselId, value);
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
            if (!IsVesselConfigEPermitChecked)
            {
                // The returned task is discarded, so the command returns at once and TaskPermits
                // is set later, when the fetch completes.
                _ = OpenPermitsAsync();
            }
        }

        private async System.Threading.Tasks.Task OpenPermitsAsync()
        {
            AddIsBusy();
            // The previous token is released before a new one is created, so each run of this
            // method gets its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Stays null when the id is blank or the call is cancelled, which leads to the
            // empty-collection branch below.
            List<EvraTo.Contracts.Custom.ManagementOfChange.MOCTaskPermit> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_mtdId))
                {
                    result = await VMService.DataService.VesselMOCServiceCoreAPI.GetMocTaskPermits(_mtdId, token);
                }
            }
            catch (System.OperationCanceledException)
            {
                //Just eat the cancelled task exception
            }
            finally
            {
                RemoveIsBusy();
            }

            // Example: three permits returned give a collection of three wrappers; a null, empty
            // or cancelled result gives a new empty collection, so TaskPermits is never left null
            // after a run.
            if (result!=null && result.Any())
            {
                TaskPermits =
                    new SpecialisedObservableCollection<MOCTaskPermitViewModel>(NavigationContext, result.Select(permit => new MOCTaskPermitViewModel(permit, NavigationContext)));
            }else
            {
                TaskPermits = new SpecialisedObservableCollection<MOCTaskPermitViewModel>(NavigationContext);
            }
        }

        private void OpenEPermits()
        {
            // Fetches only when the flag is on and nothing is loaded yet; once TaskEPermits has
            // items, later runs reuse them without a service call.
            if (IsVesselConfigEPermitChecked && (TaskEPermits == null || !TaskEPermits.Any()))
            {
                 _ = OpenEPermitsAsync();
            }
        }

        private async System.Threading.Tasks.Task OpenEPermitsAsync()
        {
            AddIsBusy();
            // Unlike OpenPermitsAsync, this uses the current token and does not create a new one.
            var token = GetCurrentCancellationToken();
            // Describes the association from this task detail, as source, to MOC electronic
            // permits on the given vessel.
            var request = new LinkedModuleDetailRequest
            {
                AssociationTypeId =
                        EnumsHelper.GetKeyValue(VesselModuleAssociationType.MocElectronicPermitToWork),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MocElectronicPermits),
                SourceId = _mtdId,
                SourceName =
                        EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VesselMocTaskDetails),
                VesselId = _vesselId
                
            };
            List<EvraTo.Framework.Common.DataServiceContracts.Custom.ManagementOfChange.LinkedPermitDetails> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_mtdId))
                {
                    result = await VMService.DataService.VesselMOCServiceCoreAPI.GetLinkedPermits(request, token);
                }
            }
            catch (System.OperationCanceledException)
            {
                //Just eat the cancelled task exception
            }
            finally
            {
                RemoveIsBusy();
            }

            // The response can hold entries for several sources; only the entry whose SourceId
            // equals _mtdId is used, and only if its EPermits list has items, otherwise
            // TaskEPermits keeps its current value.
            if (result != null && result.Any() && result.FirstOrDefault(x=>x.SourceId == _mtdId)!=null && result.FirstOrDefault(x => x.SourceId == _mtdId).EPermits!=null && result.FirstOrDefault(x => x.SourceId == _mtdId).EPermits.Any())
            {
                // Each e-permit is wrapped and given the vessel id.
                TaskEPermits =
                    new SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel>(NavigationContext, result.FirstOrDefault(x => x.SourceId == _mtdId).EPermits.Select(x => new LinkedEPermitDetailResponseViewModel(x, NavigationContext){VesselId= _vesselId }));
            }
        }

        public override void Cleanup()
        {
            // The backing fields are cleaned and set to null directly, so no property change is
            // raised.
            if (_taskPermits != null)
            {
                _taskPermits.Cleanup();
                _taskPermits = null;
            }

            if (_taskEPermits != null)
            {
                _taskEPermits.Cleanup();
                _taskEPermits = null;
            }
            _openPermitsCommand = null;

            // The base cleanup runs after this class's own collections are released.
            base.Cleanup();
        }
    }
}
