/*
 * Runs a dialog that adds one component to a landing basket. RefreshAsync copies IDs from the
 * navigation parameter, then loads the component hierarchy and the vessel header at the same time.
 * Only after both finish does it build the tabs, because the details tab needs the hierarchy and
 * the vessel name. Both save commands validate, hand the details tab's landing items to the save
 * service, report the outcome and close on success. One cancellation token is replaced on each
 * refresh or save, and busy markers are added and removed around every remote call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.LandingBasket;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;

using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component.LandingBasket
{
    public class AddComponentToLandingBasketDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Built once in InitialiseTabs, and only after a hierarchy has loaded. Both commands stay
        /// disabled while it is null. Its ExternalChanges hook calls RaiseCommandChanges, so edits
        /// in the tab re-evaluate whether the commands can run.
        /// </summary>
        private LandingBasketComponentDetailsTabViewModel _componentDetailsTab;
        /// <summary>
        /// Combined with a fixed suffix to form the messenger token sent after "save and go to
        /// basket".
        /// </summary>
        private string _parentId;
        private string _vesselId;
        private string _componentId;
        private string _parentComponentId;
        private string _systemAreaId;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Holds the hierarchy in descending Index order. It is null when the request was skipped,
        /// cancelled or returned nothing.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private string _systemAreaPath;

        private TabCollectionViewModel _tabs;
        #endregion

        #region Properties
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }
        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set { Set(() => SystemAreaPath, ref _systemAreaPath, value); }
        }
        public TabCollectionViewModel Tabs
        {
            get { return _tabs; }
            set { Set(() => Tabs, ref _tabs, value); }
        }

        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created lazily on first access. RaiseCommandChanges only notifies commands that
            // already exist.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        private RelayCommand _saveAndGoToLandingBasketCommand;
        public RelayCommand SaveAndGoToLandingBasketCommand
        {
            get { return _saveAndGoToLandingBasketCommand ?? (_saveAndGoToLandingBasketCommand = new RelayCommand(SaveAndGoToLandingBasket, CanSaveAndGoToLandingBasket)); }
        }
        #endregion

        public AddComponentToLandingBasketDialogViewModel()
            : base("Add to Landing Basket", "Add to Landing Basket Dialog")
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// The order matters: the parameters must be extracted before the loads read _vesselId and
        /// _componentId, and the tabs are built only after both loads complete.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            // Releasing the previous token first lets a new refresh replace an earlier hierarchy
            // request that is still running.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            await Task.WhenAll(GetComponentHierarchyPath(token), GetVesselHeaderDetail());

            InitialiseTabs();
        }

        /// <summary>
        /// Uses the non-short-circuit &amp; so both the tab's and the base validation always run
        /// and each can flag its own errors. For example, if the tab returns false and the base
        /// returns true, the result is false, but the base check still ran.
        /// </summary>
        public override bool Validate()
        {
            var tabsValidate = true;

            if (_componentDetailsTab != null)
            {
                tabsValidate = _componentDetailsTab.Validate() & tabsValidate;
            }

            return base.Validate() & tabsValidate;
        }

        /// <summary>
        /// Called through the details tab's ExternalChanges hook, so each edit there refreshes
        /// CanExecute on both save buttons.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            if (_saveAndGoToLandingBasketCommand != null)
                _saveAndGoToLandingBasketCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #region Method
        /// <summary>
        /// If the parameter is not a PMSNavigationParameter, every ID keeps the value from the
        /// previous refresh.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            var navigationParam = parameter as PMSNavigationParameter;

            if (parameter is PMSNavigationParameter)
            {
                if (navigationParam != null) _parentId = navigationParam.ParentId;

                if (navigationParam != null) _vesselId = navigationParam.VesselId;

                if (navigationParam != null) _componentId = navigationParam.ComponentId;

                if (navigationParam != null) _parentComponentId = navigationParam.ParentComponentId;

                if (navigationParam != null) _systemAreaId = navigationParam.SystemAreaId;


            }

        }

        /// <summary>
        /// Falls back to Constant.All as the vessel name when no header was loaded. Both the
        /// details tab and the tab collection are created only once, so later refreshes keep the
        /// existing tabs instead of rebuilding them.
        /// </summary>
        private void InitialiseTabs()
        {
            var vesselName =
                _vesselHeaderDetail != null ? _vesselHeaderDetail.VesselDetail.Name : Constant.All;

            if (_componentDetailsTab == null && _componentHierarchy != null)
            {
                _componentDetailsTab = new LandingBasketComponentDetailsTabViewModel(NavigationContext, _vesselId, _componentId, vesselName, _componentHierarchy != null ? _componentHierarchy.Select(c => c.Entity).ToList() : null)
                {
                    ExternalChanges = RaiseCommandChanges
                };
            }

            if (_tabs == null)
            {
                Tabs = new TabCollectionViewModel(NavigationContext, true, _componentDetailsTab, new LandingBasketWorkOrdersTabViewModel(NavigationContext, _vesselId, _componentId, vesselName));
            }
        }

        /// <summary>
        /// Enabled only while the details tab exists and has unsaved changes.
        /// </summary>
        private bool CanSaveAndGoToLandingBasket()
        {
            return _componentDetailsTab != null && _componentDetailsTab.IsDirty;
        }

        /// <summary>
        /// Starts SaveAsync without awaiting it, so the command returns at once while the save
        /// continues in the background.
        /// </summary>
        private void SaveAndGoToLandingBasket()
        {
            if (Validate())
            {
                var task = SaveAsync(true);
            }
        }

        private bool CanSave()
        {
            return _componentDetailsTab != null && _componentDetailsTab.IsDirty;
        }

        private void Save()
        {
            if (Validate())
            {
                var task = SaveAsync(false);
            }
        }

        /// <summary>
        /// If the call is cancelled, result stays null and the flow falls through to the failure
        /// alert. The busy marker is removed in finally whether the call succeeds, fails or is
        /// cancelled.
        /// </summary>
        private async Task SaveAsync(bool moveToBasket)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var landingItems = GetLandingItems();

            UpdateResponse<bool> result = null;
            try
            {
                // The items come from the details tab. If no tab was built, null is passed on as
                // is.
                result = await VMService.DataService.VesselPMSService.SaveLandingBasket(landingItems, true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.OperationSuccess)
            {
                // Takes the name for the message from the first landing item, or uses an empty
                // string when there are none.
                var componentName = landingItems != null && landingItems.Any()
                    ? landingItems.FirstOrDefault().ComponentName
                    : string.Empty;

                VMService.DialogService.AlertOnUI(MessageType.Successful, $"Component '{componentName}' added to the landing basket.");

                if (moveToBasket)
                {
                    // The token is keyed by the parent ID. For example, a parent ID of "P1" gives
                    // "P1RefreshLandingBasketCountAndMoveToBasketToken", so only listeners
                    // registered under the same parent receive it.
                    Messenger.Default.Send(true, _parentId + "RefreshLandingBasketCountAndMoveToBasketToken");
                }

                // Reached only on success, so the dialog stays open after a failed or cancelled
                // save.
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Unsuccessful, $"Adding component to the landing basket failed.");
            }
        }

        /// <summary>
        /// Returns null when the details tab has not been built.
        /// </summary>
        private List<LandingBasketResponse> GetLandingItems()
        {
            if (_componentDetailsTab != null)
            {
                return _componentDetailsTab.GetLandingItem();
            }

            return null;
        }

        /// <summary>
        /// Reuses the existing header view model across refreshes and only updates its vessel ID
        /// before reloading it.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }


        /// <summary>
        /// Skips the request when the vessel or component ID is blank. The list then stays empty
        /// and ComponentHierarchy becomes null, which in turn prevents the details tab from being
        /// created.
        /// </summary>
        private async Task GetComponentHierarchyPath(CancellationToken token)
        {
            AddIsBusy();
            var componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(
                                new GetComponentHierarchyRequest()
                                {
                                    VesselId = _vesselId,
                                    ComponentId = _componentId,
                                    SystemAreaId = null
                                }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Reverses the order by Index. For example, indexes 0, 1, 2 arrive and are stored
                // as 2, 1, 0, with each entry wrapped in a view model.
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(
                    componentHierarchy.OrderByDescending(x => x.Index).Select(x => new ComponentHierarchyResponseViewModel(x,NavigationContext)));
            }
            else
            {
                ComponentHierarchy = null;
            }
        }
        #endregion

        /// <summary>
        /// Cleans up the tabs, the details tab, each hierarchy entry and the header, then clears
        /// them. The commands are reset to null so that fresh ones are created on their next
        /// access.
        /// </summary>
        public override void Cleanup()
        {
            if (_tabs != null)
            {
                _tabs.Cleanup();
                _tabs = null;
            }
            if (_componentDetailsTab != null)
            {
                _componentDetailsTab.Cleanup();
                _componentDetailsTab = null;
            }
            if (_componentHierarchy != null)
            {
                if (_componentHierarchy.Any()) _componentHierarchy.ForEach(c => c.Cleanup());
                _componentHierarchy = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            _saveCommand = null;
            _saveAndGoToLandingBasketCommand = null;

            base.Cleanup();
        }
    }
}
