/*
 * Runs a links tab for a reported work order that shows either the order's e-permits or its mapped
 * JSA, with one view active at a time. Refresh takes the shared ReportWorkOrderViewModel and
 * vessel id from the navigation parameter, then in the background loads the recommended permits,
 * wires the shared e-permit list and picks the first view. The add and link permit commands first
 * ask the vessel JSA service for the vessel's e-permit id, then pass the work to the shared
 * e-permit list. Mapping a JSA opens a link dialog whose choice comes back through a Messenger
 * registration keyed on this tab's ID, after which the work order is mapped on the server and the
 * shared mapped JSA is rebuilt. Cleanup undoes the registration and drops the held references.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    public class ReportWorkDoneLinksTabViewModel : TabItemViewModel<PMSNavigationParameter>
    {
        #region Information

        #region Public Properties

        /// <summary>
        /// Invoked by RaiseCommandChanges, which SetEPermitDetails installs as the e-permit list's
        /// OnChanged callback, so a subscriber hears about changes to that list; Cleanup sets it to
        /// null.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Work-order state held by the wider report screen; Refresh fills it by casting
        /// parameter.SharedObject, so any other object type leaves it null and most actions below
        /// then do nothing.
        /// </summary>
        public ReportWorkOrderViewModel SharedData
        {
            get => _sharedData;
            set => Set(() => SharedData, ref this._sharedData, value);
        }

        /// <summary>
        /// The toggle commands set this and ShowLinkedJsa to opposite values; SelectInitialToggle
        /// only sets one of them true and does not clear the other.
        /// </summary>
        public bool ShowEPermits
        {
            get => _showEPermits;
            set => Set(() => ShowEPermits, ref this._showEPermits, value);
        }

        public bool ShowLinkedJsa
        {
            get => _showLinkedJsa;
            set => Set(() => ShowLinkedJsa, ref this._showLinkedJsa, value);
        }

        public SpecialisedObservableCollection<PPMJobParameterMap> RecommendedPermits
        {
            get => _recommendedPermits;
            set => Set(() => RecommendedPermits, ref this._recommendedPermits, value);
        }

        /// <summary>
        /// Worked out again on each read from SharedData's access flag and ShowEPermit; nothing
        /// raises its change when those values change, so Refresh and SetInitialDetails raise it
        /// themselves.
        /// </summary>
        public bool IsAddEPermitAllowed
        {
            get
            {
                return _isAddEPermitAllowed = SharedData != null && SharedData.HasEpermitMenuAccess && SharedData.ShowEPermit;
            }
        }

        #endregion

        #endregion

        #region Commands

        #region Public Commands

        /// <summary>
        /// Each command is created on first access and then cached; Cleanup clears these fields, so
        /// a later access builds a new instance.
        /// </summary>
        public RelayCommand ToggleEPermitsCommand
        {
            get
            {
                return _toggleEPermitsCommand ?? (_toggleEPermitsCommand = new RelayCommand(ToggleEPermits));
            }
        }

        public RelayCommand<PPMJobParameterMap> NavigateToAddPermitCommand
        {
            get
            {
                return _navigateToAddPermitCommand ?? (_navigateToAddPermitCommand = new RelayCommand<PPMJobParameterMap>(NavigateToAddPermit));
            }
        }

        public RelayCommand<PPMJobParameterMap> NavigateToLinkPermitCommand
        {
            get
            {
                return _navigateToLinkPermitCommand ?? (_navigateToLinkPermitCommand = new RelayCommand<PPMJobParameterMap>(NavigateToLinkPermit));
            }
        }

        public RelayCommand ToggleLinkedJsaCommand
        {
            get
            {
                return _toggleLinkedJsaCommand ?? (_toggleLinkedJsaCommand = new RelayCommand(ToggleLinkedJsa));
            }
        }

        public RelayCommand MapJsaCommand
        {
            get
            {
                // CanMapJsa is the can-execute check, so the dialog can only be opened by the
                // command while its conditions hold.
                return _mapJsaCommand ?? (_mapJsaCommand = new RelayCommand(MapJsa, CanMapJsa));
            }
        } 

        #endregion

        #endregion

        #region Private Variables

        /// <summary>
        /// Used only to build the applicability request; if it is blank, no request is sent and
        /// permit add or link stops quietly.
        /// </summary>
        private string _vesselId;
        private ReportWorkOrderViewModel _sharedData;
        private bool _showEPermits;
        private bool _showLinkedJsa;
        private SpecialisedObservableCollection<PPMJobParameterMap> _recommendedPermits;
        private bool _isAddEPermitAllowed;
        private RelayCommand _toggleEPermitsCommand;
        private RelayCommand<PPMJobParameterMap> _navigateToAddPermitCommand;
        private RelayCommand<PPMJobParameterMap> _navigateToLinkPermitCommand;
        private RelayCommand _toggleLinkedJsaCommand;
        private RelayCommand _mapJsaCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// The token joins this tab's ID with a fixed suffix; MapJsa sends the same ID as ParentId
        /// when it opens the dialog, so the chosen JSA is sent back to this instance's AddJsaItem.
        /// </summary>
        public ReportWorkDoneLinksTabViewModel(INavigationContext navigationContext) : base(navigationContext, "LINKS", true, true)
        {
            Messenger.Default.Register<JsaJobDetailResponseViewModel>(this, ID+"LinkJSA", AddJsaItem);
        }

        #endregion

        #region Data

        /// <summary>
        /// A null parameter keeps the earlier SharedData and vessel id but still reloads. The load
        /// is not awaited, so IsAddEPermitAllowed is raised here at once and again when
        /// SetInitialDetails ends.
        /// </summary>
        public override void Refresh(PMSNavigationParameter parameter)
        {
            if (parameter != null)
            {
                SharedData = parameter.SharedObject as ReportWorkOrderViewModel;
                _vesselId = parameter.VesselId;
            }

            _ = SetInitialDetails();

            RaisePropertyChanged(() => IsAddEPermitAllowed);
        }

        /// <summary>
        /// The tab's cancellation token is replaced before loading. Order matters: the permits are
        /// fetched first, then the e-permit list is wired, then the first view is chosen.
        /// </summary>
        private async Task SetInitialDetails()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            await GetRecommendedPermits(token);
            SetEPermitDetails();
            SelectInitialToggle();

            RaisePropertyChanged(() => IsAddEPermitAllowed);
        }

        /// <summary>
        /// An existing JSA id wins over e-permits. If there is neither a JSA nor e-permit display,
        /// the whole tab is hidden. With no SharedData, nothing changes.
        /// </summary>
        private void SelectInitialToggle()
        {
            if (SharedData != null)
            {
                if (!string.IsNullOrWhiteSpace(SharedData.JsaJobId))
                {
                    ShowLinkedJsa = true;
                }
                else if (SharedData.ShowEPermit)
                {
                    ShowEPermits = true;
                }
                else
                {
                    IsVisible = false;
                }
            }
        }

        private void RaiseCommandChanges()
        {
            ExternalChanges?.Invoke();
        }

        #endregion

        #region Commands

        private void ToggleEPermits()
        {
            ShowEPermits = true;
            ShowLinkedJsa = false;
        }

        private void ToggleLinkedJsa()
        {
            ShowEPermits = false;
            ShowLinkedJsa = true;
        }

        /// <summary>
        /// The list may link e-permits only when the work order shows them; assigning OnChanged
        /// replaces any earlier handler rather than adding to it.
        /// </summary>
        private void SetEPermitDetails()
        {
            if (SharedData != null && SharedData.EPermitsList != null)
            {
                SharedData.EPermitsList.CheckCanLinkEpermit = SharedData.ShowEPermit;
                SharedData.EPermitsList.OnChanged = RaiseCommandChanges;
            }
        }

        /// <summary>
        /// The busy state is added here and removed in finally, so it is cleared after success, a
        /// cancel or an exception. A cancel is swallowed and leaves response null.
        /// </summary>
        private async Task GetRecommendedPermits(CancellationToken token)
        {
            AddIsBusy();

            List<PPMJobParameterMap> response = null;

            try
            {
                if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.PwoId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderRecommendedPermit(SharedData.PwoId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The collection is replaced only when items came back; a null or empty reply keeps
            // the previous RecommendedPermits.
            if (response != null && response.Any())
            {
                RecommendedPermits = new SpecialisedObservableCollection<PPMJobParameterMap>(NavigationContext, response);
            }
        }

        /// <summary>
        /// The command handler starts the async work without awaiting it, so the command returns at
        /// once.
        /// </summary>
        private void NavigateToAddPermit(PPMJobParameterMap requiredPermit)
        {
            _ = NavigateToAddPermitAsync(requiredPermit);
        }

        /// <summary>
        /// Add sets only the e-permit id and parent name on the hierarchy, while link also sets
        /// EpmParentId. Both do nothing when no e-permit id comes back for this vessel.
        /// </summary>
        private async Task NavigateToAddPermitAsync(PPMJobParameterMap requiredPermit)
        {
            if (requiredPermit != null)
            {
                var epmId = await CheckEpermitApplicableOnVesselAsync(requiredPermit.PermitId);

                if (!string.IsNullOrWhiteSpace(epmId) && SharedData != null && SharedData.EPermitsList != null)
                {
                    SharedData.EPermitsList.EPermitHierarchyResponse = new VesselEPermitHierarchyResponse()
                    {
                        EpmId = epmId,
                        EpmParentName = requiredPermit.PermitName
                    };
                    SharedData.EPermitsList.AddEPermit();
                }
            }
        }

        private void NavigateToLinkPermit(PPMJobParameterMap requiredPermit)
        {
            _ = NavigateToLinkPermitAsync(requiredPermit);
        }

        private async Task NavigateToLinkPermitAsync(PPMJobParameterMap requiredPermit)
        {
            if (requiredPermit != null)
            {
                var epmId = await CheckEpermitApplicableOnVesselAsync(requiredPermit.PermitId);

                if (!string.IsNullOrWhiteSpace(epmId) && SharedData != null && SharedData.EPermitsList != null)
                {
                    SharedData.EPermitsList.EPermitHierarchyResponse = new VesselEPermitHierarchyResponse()
                    {
                        EpmId = epmId,
                        EpmParentId= requiredPermit.PermitId,
                        EpmParentName = requiredPermit.PermitName
                    };
                    SharedData.EPermitsList.LinkPermits();
                }
            }
        }

        /// <summary>
        /// This also replaces the tab's cancellation token, so an add or link started during a
        /// permit fetch runs on a new token. It returns null when no request can be built, when the
        /// call is cancelled, or when the service finds no id.
        /// </summary>
        private async Task<string> CheckEpermitApplicableOnVesselAsync(string ePermitVlkId)
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();

            var request = GetCheckEpermitApplicableOnVesselRequest(ePermitVlkId);

            string epmId = null;

            try
            {
                if (request != null)
                    epmId = await VMService.DataService.VesselJSAService.CheckEpermitApplicableOnVessel(request, cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            return epmId;
        }

        /// <summary>
        /// Returns null when either the vessel id or the permit id is null, empty or whitespace,
        /// which stops the service call.
        /// </summary>
        private CheckEpermitApplicableOnVesselRequest GetCheckEpermitApplicableOnVesselRequest(string ePermitVlkId)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(ePermitVlkId))
                return new CheckEpermitApplicableOnVesselRequest()
                {
                    EpmParentId = ePermitVlkId,
                    VesselId = _vesselId
                };

            return null;
        }

        /// <summary>
        /// Needs both the module security key's Permission and a JsaJobId already on SharedData;
        /// with no mapped JSA the command stays disabled.
        /// </summary>
        private bool CanMapJsa()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "779e20d5-6e5b-41d7-b977-a63fb7dbca5e").Permission && SharedData != null && !string.IsNullOrWhiteSpace(SharedData.JsaJobId);
          
        }

        /// <summary>
        /// The current JSA id is passed as the already-linked entry, and it stays null when there
        /// is none.
        /// </summary>
        private void MapJsa()
        {
            List<string> linkedJsaJobIds = null;

            if (SharedData != null && !string.IsNullOrEmpty(SharedData.JsaJobId))
            {
                linkedJsaJobIds = new List<string> { SharedData.JsaJobId }; // Already Mapped JSA
            }

            // Seven JSA statuses, turned into their keys by EnumsHelper, are offered to the
            // dialog; IsDisableUnSelectedStatus below is set true along with this list.
            List<string> statusIds = new List<string>() 
            { 
                EnumsHelper.GetKeyValue(JSAStatus.Draft),
                EnumsHelper.GetKeyValue(JSAStatus.pending_approval),
                EnumsHelper.GetKeyValue(JSAStatus.requires_revision),
                EnumsHelper.GetKeyValue(JSAStatus.revised_awaiting_approval),
                EnumsHelper.GetKeyValue(JSAStatus.Approved),
                EnumsHelper.GetKeyValue(JSAStatus.Require_Office_Review), 
                EnumsHelper.GetKeyValue(JSAStatus.Under_Office_Review)
            };

            // SaveModuleAssociation is false because the link is saved by MapJsaAsync after the
            // dialog returns a choice through the messenger.
            var messageParameter = new JSANavigationParameter
            {
                vesselId = SharedData.VesId,
                ParentId = ID, //ensure CallBack is triggered once we move to other module
                SourceId = SharedData.Entity.PwoId,
                SaveModuleAssociation = false,
                LinkedJsaIds = linkedJsaJobIds,
                StatusIds = statusIds,
                IsDisableUnSelectedStatus = true,
                IsCheckMatchedPermits = true,
                IsCheckFutureJSA = true,
                IsShowReplaceAlert = true,
                LinkedJsaNumber = SharedData.MappedJsa.Details.ReferenceNo               
            };

            VMService.ModuleNavigationService.Common.NavigateLinkJSADialog(NavigationContext, messageParameter);
        }

        /// <summary>
        /// Messenger callback from the link dialog; a null choice is ignored. The mapping runs
        /// without being awaited.
        /// </summary>
        private void AddJsaItem(JsaJobDetailResponseViewModel selectedJsaItem)
        {
            if (selectedJsaItem != null)
            {
                _ = MapJsaAsync(selectedJsaItem);
            }
        }

        /// <summary>
        /// The request takes the work order, vessel and component ids from SharedData and the job
        /// id and updated site from the chosen JSA.
        /// </summary>
        private async Task MapJsaAsync(JsaJobDetailResponseViewModel selectedJsaItem)
        {
            if (selectedJsaItem != null && SharedData != null)
            {
                base.AddIsBusy();

                var request = new MapWorkOrderJSARequest()
                {
                    JsaJobId = selectedJsaItem.JobId,
                    WorkOrderId = SharedData.PwoId,
                    VesselId = SharedData.VesId,
                    ComponentId = SharedData.PtrId,
                    UpdatedSite = selectedJsaItem.UpdatedSite
                };

                UpdateResponse<bool> response = null;

                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // As in the other service calls, a cancel is swallowed and the busy state is
                // always removed.
                try
                {
                    if (request != null)
                    {
                        response = await VMService.DataService.VesselServiceCoreAPI.MapWorkOrderWithJSA(request, token);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A null response, whether from a cancel or no call at all, takes the error branch
                // just like a failed operation. On success the entity's JsaJobId is updated before
                // the mapped JSA is rebuilt, so the rebuild sees the new id.
                if (response != null && response.OperationSuccess)
                {
                    SharedData.Entity.JsaJobId = selectedJsaItem.JobId;
                    VMService.DialogService.AlertOnUI(MessageType.Information, "JSA mapped successfully to the work order.");
                    RefreshMappedJSA();
                    
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "JSA mapping to the work order failed.");
                }
            }
        }

        /// <summary>
        /// The old mapped JSA is cleaned up and set to null before InitialiseMappedJsa builds a new
        /// one.
        /// </summary>
        private void RefreshMappedJSA()
        {
            if (SharedData != null && SharedData.MappedJsa != null)
            {
                SharedData.MappedJsa.Cleanup();
                SharedData.MappedJsa = null;
            }

            SharedData.InitialiseMappedJsa();
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Unregisters with the same type, token and handler used in the constructor, so later
        /// dialog results no longer reach this tab. The permit collection is cleaned up before its
        /// reference is dropped, and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<JsaJobDetailResponseViewModel>(this, ID + "LinkJSA", AddJsaItem);

            if (_recommendedPermits != null)
            {
                _recommendedPermits.Cleanup();
                _recommendedPermits = null;
            }

            ExternalChanges = null;

            _toggleEPermitsCommand = null;
            _toggleLinkedJsaCommand = null;
            _navigateToAddPermitCommand = null;
            _navigateToLinkPermitCommand = null;
            _mapJsaCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
