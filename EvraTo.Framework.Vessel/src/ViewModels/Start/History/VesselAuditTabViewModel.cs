/*
 * Loads a vessel's audit log into a tab view model and selects the first row each time the tab is
 * refreshed with a vessel preview. Refresh starts GetAuditDetail without awaiting it.
 * GetAuditDetail marks the tab busy, swaps in a new cancellation token for the service call and
 * wraps each returned log detail in a detail view model, and the new list replaces the old one. A
 * cancelled request leaves the current list and selection as they were. The parameterless
 * constructor fills the list with sample rows only in design mode, and Cleanup releases the
 * lookups, list and selection before base cleanup.
 */
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Collections.Generic;
using EvraTo.Framework.Common.Extensions;
using System.Linq;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.History
{
    /// <summary>
    /// Vessel Audit Tab View Model
    /// </summary>
    public class VesselAuditTabViewModel : TabItemViewModel<VesselPreviewViewModel>
    {

        #region Private

        /// <summary>
        /// The list is replaced as a whole on each successful load rather than changed in place, so
        /// a binding sees one property change per load.
        /// </summary>
        private SpecialisedObservableCollection<VesselAuditLogDetailViewModel> _vesselAuditLogList;
        /// <summary>
        /// Cleared and set to null in Cleanup.
        /// </summary>
        private List<Lookup> _historyTypes;
        /// <summary>
        /// Set to the first row after each successful load and set to null in Cleanup.
        /// </summary>
        private VesselAuditLogDetailViewModel _vesselAuditLogSelectedItem;

        #endregion

        #region Public
        /// <summary>
        /// Gets or sets the vessel audit log list
        /// </summary>
        public SpecialisedObservableCollection<VesselAuditLogDetailViewModel> VesselAuditLogList
        {
            get
            {
                return _vesselAuditLogList;
            }
            set
            {
                Set(() => VesselAuditLogList, ref _vesselAuditLogList, value);
            }
        }
        /// <summary>
        /// Gets or sets history Type i.e. Add, Update or Delete
        /// </summary>
        public List<Lookup> HistoryTypes
        {
            get
            {
                return _historyTypes;
            }
            set
            {
                Set(() => HistoryTypes, ref _historyTypes, value);
            }
        }
        /// <summary>
        /// Gets or sets the selected item of vessel Audit Log
        /// </summary>
        public VesselAuditLogDetailViewModel VesselAuditLogSelectedItem
        {
            get
            {
                return _vesselAuditLogSelectedItem;
            }
            set
            {
                Set(() => VesselAuditLogSelectedItem, ref _vesselAuditLogSelectedItem, value);
            }
        }
        #endregion
        /// <summary>
        /// The Constructor
        /// </summary>
        /// <param name="navigationContext"></param>
        public VesselAuditTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "LOGS")
        {
        }
        /// <summary>
        /// Vessel History audit view model constructor
        /// </summary>
        public VesselAuditTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "LOGS")
        {
            // Sample rows are built only when a designer hosts the view; at runtime this
            // constructor leaves the list null until a load succeeds.
            if (IsInDesignMode)
            {
                // The list gets the design navigation context, and each sample row gets the tab's
                // own NavigationContext.
                VesselAuditLogList = new SpecialisedObservableCollection<VesselAuditLogDetailViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                VesselAuditLogList.Add(new VesselAuditLogDetailViewModel(new VesselAuditLogDetail()
                {
                    LogDateLocal = new System.DateTime(2017, 7, 19),
                    LogDateUTC = new System.DateTime(2017, 7, 19),
                    Event = "Name updated from OCEAN DAWN 1 to OCEAN DAWN",
                    Action = "Vessel Name Updated",
                    UserName = "Jane Sample",
                    UserRole = "Superintendent"                                                                                            
                }, NavigationContext));
                VesselAuditLogList.Add(new VesselAuditLogDetailViewModel(new VesselAuditLogDetail()
                {
                    LogDateLocal = new System.DateTime(2017, 7, 18),
                    LogDateUTC = new System.DateTime(2017, 7, 18),
                    Event = "Vessel Name: Ocean Dawn 2",
                    Action = "Vessel Added",
                    UserName = "Jane Sample",
                    UserRole = "Superintendent"
                }, NavigationContext));
            }
        }

        /// <summary>
        /// Reset the vessel audit log data
        /// </summary>
        public void Reset()
        {  
        }

        /// <summary>
        /// Refresh the vessel audit log data
        /// </summary>
        /// <param name="parameter"></param>
		public override void Refresh(VesselPreviewViewModel parameter)
        {
            // Discarding the task lets the load run without blocking the caller; any exception,
            // including one from a null parameter, is captured in the discarded task rather than
            // thrown here.
            var _ = GetAuditDetail(parameter);
        }

        /// <summary>
        /// Gets the vessel audit log details
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public async Task GetAuditDetail(VesselPreviewViewModel parameter)
        {
            // Paired with RemoveIsBusy in the finally block, so the busy state is removed even
            // when the call throws or is cancelled.
            AddIsBusy();
            // The current token is released before a new one is created, and only the new token is
            // passed to the service call.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();
            // Stays null when the call is cancelled, and the null check below then skips the
            // update.
            List<VesselAuditLogDetail> vesselAuditLogDetailList = null;

            // Reading parameter.Id requires a non-null parameter.
            VesselAuditLogRequest request = new VesselAuditLogRequest()
            {
                VesselId = parameter.Id
            };

            try
            {
                // OperationCanceledException is swallowed below, while other exceptions pass
                // through the finally block and out of the task.
                vesselAuditLogDetailList = await VMService.DataService.VesselServiceCoreAPI.GetVesselAuditLogDetail(request, token);
            }
            catch (System.OperationCanceledException)
            {

            }           
            finally
            {
                RemoveIsBusy();
            }

            // On cancellation the previous list and selection stay unchanged, while an empty
            // result replaces the list with an empty one.
            if (vesselAuditLogDetailList != null)
            {
                // Each detail is wrapped with this tab's NavigationContext, so a result of three
                // details gives a three-row list in the service's order.
                VesselAuditLogList = new SpecialisedObservableCollection<VesselAuditLogDetailViewModel>(vesselAuditLogDetailList.Select(x => new VesselAuditLogDetailViewModel(x, NavigationContext)));

                // The first entry is selected, which is taken to be the newest one if the service
                // returns the log newest first; an empty result clears the selection.
                if (VesselAuditLogList != null)
                {
                    VesselAuditLogSelectedItem = VesselAuditLogList.FirstOrDefault();
                }

            }
        }

        #region IDisposable Support

        /// <summary>
        /// cleans up
        /// </summary>
        public override void Cleanup()
        {
            // Cleanup runs in a fixed order: lookups, then the list's items, then the list, then
            // the selection, and finally the base class.
            if (HistoryTypes != null)
            {
                HistoryTypes.Clear();
                HistoryTypes = null;
            }

            if (VesselAuditLogList != null)
            {
                // Items are cleaned up before Clear, since Clear removes the list's references to
                // them.
                VesselAuditLogList.CleanupItems();
                VesselAuditLogList.Clear();
                VesselAuditLogList.Cleanup();
                VesselAuditLogList = null;
            }

            if (VesselAuditLogSelectedItem != null)
            {
                // Set to null through the property, so bindings are told that the selection is
                // gone.
                VesselAuditLogSelectedItem = null;
            }
            // Called only after this tab's own members have been released.
            base.Cleanup();
        }
        #endregion
    } // End of class
} // End of namespace
