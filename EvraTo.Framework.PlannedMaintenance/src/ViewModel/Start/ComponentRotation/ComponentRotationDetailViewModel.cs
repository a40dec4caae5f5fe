/*
 * Loads and holds the detail panel for one component rotation entry. Refresh receives the entry
 * from the base class and fetches its details by PvrId through VesselServiceCoreAPI. It wraps the
 * result in a new ComponentRotationDetailsViewModel that replaces Details. When nothing is
 * fetched, because there is no entry, the PvrId is blank or the request was cancelled, an empty
 * details wrapper is used instead. Reset and Cleanup both call Cleanup on the current Details
 * before dropping it.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentRotation
{
    public class ComponentRotationDetailViewModel : BaseDetailsViewModel<ComponentRotationResponse>
    {
        /// <summary>
        /// Replaced by each Refresh and set to null by Reset and Cleanup, so bindings must tolerate
        /// null.
        /// </summary>
        private ComponentRotationDetailsViewModel _details;
        public ComponentRotationDetailsViewModel Details
        {
            get { return _details; }
            set { Set(() => Details, ref _details, value); }
        }

        /// <summary>
        /// Constructor used from the Component Rotation View
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isVisible"></param>
        public ComponentRotationDetailViewModel(INavigationContext context, bool isVisible)
            : base(context)
        {
            IsVisible = isVisible;
        }

        /// <summary>
        /// Constructor for the Designer
        /// </summary>
        public ComponentRotationDetailViewModel()
            : base(NavigationContext.DesignContext())
        {
            // Sample data is built only at design time; at run time this constructor leaves
            // Details null.
            if (IsInDesignMode)
            {
                Details = new ComponentRotationDetailsViewModel(new ComponentRotationDetails()
                                                                    {
                                                                        DismountedComponentName = "ME Exhaust Valve \"F\"",
                                                                        DismountedComponentRunningHours = 22850,
                                                                        DismountedComponentType = "6S60MC-C8",
                                                                        MountedComponentName = "ME Exhaust Valve \"G\"",
                                                                        MountedComponentRunningHours = 15000,
                                                                        MountedComponentType = "6S60MC-C8",
                                                                        ParentComponentName = "Main Generator Set No. 3",
                                                                        RotationDate = new System.DateTime(2017, 8, 31),
                                                                        ParentComponentRunningHours = 30000
                                                                    }, NavigationContext.DesignContext());
            }
        }

        /// <summary>
        /// Resets the Details
        /// </summary>
        protected override void Reset()
        {
            // The old wrapper is cleaned up before the reference is dropped, so it can release
            // what it holds while still reachable.
            if (Details != null)
            {
                Details.Cleanup();
                Details = null;
            }
        }

        protected override async Task Refresh(ComponentRotationResponse entity, CancellationToken token)
        {
            // RemoveIsBusy sits in the finally block, so the busy count is restored even when the
            // call throws; exceptions other than cancellation still propagate after that.
            AddIsBusy();
            ComponentRotationDetails result = null;
            try
            {
                // With no entry or a blank PvrId no request is made and result stays null, which
                // leads to the empty details below.
                if (entity != null && !string.IsNullOrWhiteSpace(entity.PvrId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetComponentRotationDetails(entity.PvrId, token);
                }
            }
            catch (System.OperationCanceledException)
            {
                //No need to do anything.
                //As the user might have cancelled the request.
            }
            finally
            {
                RemoveIsBusy();
            }

            // Details is always replaced here, so after a cancelled or skipped lookup the panel
            // shows empty details rather than the previous entry's data.
            if (result != null)
            {
                Details = new ComponentRotationDetailsViewModel(result, NavigationContext);
            }
            else
            {
                Details = new ComponentRotationDetailsViewModel(NavigationContext);
            }
        }

        public override void Cleanup()
        {
            if (Details != null)
            {
                Details.Cleanup();
                Details = null;
            }
            // Own children are released before the base class cleans up.
            base.Cleanup();
        }
    }
}
