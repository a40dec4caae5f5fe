/*
 * Runs a popup that copies a component on a vessel. On Refresh it reads the vessel, a parent
 * navigation id and the selected component from a parameter dictionary. It then seeds a reused
 * copy request with that component's ids, builds a fresh multi-select hierarchy explorer for the
 * vessel, and starts an unawaited query that fills CanCopy. The Copy command is enabled only while
 * the navigation context is dirty, and any request property change rechecks it. Executing the
 * command validates the request, lets the explorer's chosen system area override two of its ids,
 * and saves. A successful save broadcasts the request's ComponentId under the parent id and closes
 * the popup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.Component
{
    public class HotelDefectCopyComponentViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Copied from SelectedComponent in ExtractParameters. GetCanCopyComponentDetails makes no
        /// service call while it is blank.
        /// </summary>
        private string _componentId;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Used only as the Messenger token after a successful save, so only recipients registered
        /// for this parent id get the component id.
        /// </summary>
        private string _parentId;
        private CopyComponentRequestViewModel _copyRequest;
        private HDMComponentSearchResponseViewModel _selectedComponent;
        /// <summary>
        /// Replaced after every details load, with an empty response view model when no response
        /// came back.
        /// </summary>
        private CopyComponentResponseViewModel _canCopy;
        private HierarchyExplorerControlViewModel _hierarchyExplorer;
        private RelayCommand _copyCommand;
        #endregion

        #region Properties
        public CopyComponentRequestViewModel CopyRequest
        {
            get { return _copyRequest; }
            set { Set(() => CopyRequest, ref _copyRequest, value); }
        }

        public HDMComponentSearchResponseViewModel SelectedComponent
        {
            get { return _selectedComponent; }
            set { Set(() => SelectedComponent, ref _selectedComponent, value); }
        }

        public CopyComponentResponseViewModel CanCopy
        {
            get { return _canCopy; }
            set { Set(() => CanCopy, ref _canCopy, value); }
        }

        public HierarchyExplorerControlViewModel HierarchyExplorer
        {
            get { return _hierarchyExplorer; }
            set { Set(() => HierarchyExplorer, ref _hierarchyExplorer, value); }
        }

        public RelayCommand CopyCommand
        {
            // Created on first access. RaiseCommandChanges and Cleanup check the field so they
            // don't force creation.
            get { return _copyCommand ?? (_copyCommand = new RelayCommand(CopyComponent, CanCopyComponent)); }
        }
        #endregion

        #region Constructor

        public HotelDefectCopyComponentViewModel() : base("Copy Component", "Copy Component")
        {
            // Sample data for the designer only. At run time SelectedComponent comes from
            // ExtractParameters.
            if (IsInDesignMode)
            {
                SelectedComponent = new HDMComponentSearchResponseViewModel(new Contracts.Custom.HotelDefectManager.HDMComponentSearchResponse()
                {
                    ComponentName = "Component1",
                    Model = "type1",
                    Maker = "Maker1",
                    Position = "Piston 1",
                    ComponentCode = "ABC"
                }, NavigationContext);
            }
        }
        #endregion

        #region Private Methods

        protected override void Refresh(object parameter)
        {
            // This must run first, because the two initialisers read _selectedVessel and
            // SelectedComponent, and the details query reads _componentId.
            ExtractParameters(parameter);
            InitialiseCopyRequest();
            InitialiseHierarchyExplorer();
            // The task is not awaited, so Refresh returns while the query runs and CanCopy is set
            // later.
            var getCopyDetails = GetCanCopyComponentDetails();
        }

        public override void RaiseCommandChanges()
        {
            if (_copyCommand != null)
                _copyCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        private void InitialiseHierarchyExplorer()
        {
            // The previous explorer's component list is cleaned and emptied, and its counters
            // reset, before a new explorer replaces it below.
            if (HierarchyExplorer != null)
            {
                if (HierarchyExplorer.ComponentList != null)
                {
                    HierarchyExplorer.ComponentList.CleanupItems();
                    HierarchyExplorer.ComponentList.Clear();
                }

                HierarchyExplorer.ComponentCount = 0;
                HierarchyExplorer.IsMultipleComponents = false;
            }

            // With no vessel passed in, the explorer gets a null id and name.
            string selectedVesselId = _selectedVessel?.Identifier;
            string vesselName = _selectedVessel?.DisplayText;
            HierarchyExplorerParameter hierarchyExplorerParameter = new HierarchyExplorerParameter(selectedVesselId, vesselName, ID, Common.Model.HierarchySelection.MultiSelect)
            {
                IsVcalloutVisible = false,
                PopupOriginModule = VesselModules.HotelMaintenance.GetKeyValue(),
                ShowMasterTree = true
            };

            HierarchyExplorer = new HierarchyExplorerControlViewModel(NavigationContext, hierarchyExplorerParameter);
        }

        private void InitialiseCopyRequest()
        {
            // The request is created once and reused on later refreshes until Cleanup nulls it.
            if (_copyRequest == null)
                CopyRequest = new CopyComponentRequestViewModel(NavigationContext);

            // Without a selected component, the three ids keep whatever values the reused request
            // already held.
            if (SelectedComponent != null)
            {
                CopyRequest.PgrId = SelectedComponent.SystemAreaId;
                CopyRequest.ParentPtrId = SelectedComponent.ParentComponentId;
                CopyRequest.ComponentId = SelectedComponent.ComponentId;
            }

            CopyRequest.VesselId = _selectedVessel?.Identifier;

            CopyRequest.SaveExecuted += CopyRequest_SaveExecuted;
            CopyRequest.PropertyChanged += CopyRequest_PropertyChanged;
            CopyRequest.SetStartMarkDirty();
        }

        private void CopyRequest_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every request property change re-evaluates the Copy command, whose CanExecute reads
            // NavigationContext.IsDirty.
            RaiseCommandChanges();
        }

        private void ExtractParameters(object parameter)
        {
            // A non-dictionary parameter leaves all fields unchanged. A dictionary with a key
            // missing sets that field to null.
            if (parameter is Dictionary<string, object>)
            {
                var param = parameter as Dictionary<string, object>;
                if (param is not null)
                {
                    _selectedVessel = param.ContainsKey("UserMenuItemParam") ? param["UserMenuItemParam"] as UserMenuItem : null;
                    _parentId = param.ContainsKey("ParentNavigationIdKey") ? Convert.ToString(param["ParentNavigationIdKey"]) : null;
                    SelectedComponent = param.ContainsKey("SelectedVesselComponent") ? param["SelectedVesselComponent"] as HDMComponentSearchResponseViewModel : null;

                    // _componentId changes only when a component was passed, so a refresh without
                    // one keeps the previous id.
                    if (_selectedComponent != null)
                    {
                        _componentId = SelectedComponent.ComponentId;
                    }
                }
            }
        }

        private void CopyRequest_SaveExecuted(object sender, Framework.Common.Events.EventArgs<bool> eventArgs)
        {
            // Only Data == true counts as success. False or null arguments leave the popup open.
            if (eventArgs is not null && eventArgs.Data)
            {
                // The payload is the request's ComponentId and the token is the parent navigation
                // id.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(CopyRequest.ComponentId, _parentId);
                CloseAfterSave();
            }
        }

        private bool CanCopyComponent()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void CopyComponent()
        {
            // If validation fails, nothing is saved and no busy indicator is shown.
            if (CopyRequest.Validate())
                _ = CopyComponentAsync();
        }

        private async Task CopyComponentAsync()
        {
            // The busy counter goes up here and the finally block brings it down, including after
            // cancellation.
            AddIsBusy();

            // The explorer's selection wins over the ids seeded from SelectedComponent, but a
            // blank value falls back to the seeded one. For example, CategoryId "" keeps PgrId as
            // the component's SystemAreaId.
            if (HierarchyExplorer != null && HierarchyExplorer.SelectedSystemArea != null)
            {
                CopyRequest.PgrId = string.IsNullOrWhiteSpace(HierarchyExplorer.SelectedSystemArea.CategoryId) ? CopyRequest.PgrId : HierarchyExplorer.SelectedSystemArea.CategoryId;
                CopyRequest.ParentPtrId = string.IsNullOrWhiteSpace(HierarchyExplorer.SelectedSystemArea.TopLevelParentId) ? CopyRequest.ParentPtrId : HierarchyExplorer.SelectedSystemArea.TopLevelParentId;
            }

            try
            {
                // The outcome is not inspected here. Closing happens in the SaveExecuted handler.
                // Cancellation is ignored.
                await CopyRequest.Save();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetCanCopyComponentDetails()
        {
            AddIsBusy();

            // Each call releases the current token and works with a newly created one.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            CopyComponentResponse response = null;
            try
            {
                // With a blank component id the service is skipped and response stays null.
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    response = await VMService.DataService.VesselHDMService.CanCopyHMMComponentDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, from a skipped or cancelled call, still yields a CanCopy object, so
            // bindings never keep the previous result.
            if (response != null)
                CanCopy = new CopyComponentResponseViewModel(response, NavigationContext);
            else
                CanCopy = new CopyComponentResponseViewModel(NavigationContext);
        }

        public override void Cleanup()
        {
            // Dropping the field means the next CopyCommand access builds a new command.
            if (_copyCommand != null)
            {
                _copyCommand = null;
            }

            // Handlers are detached before the request is cleaned up, so it can no longer call
            // back into this view model.
            if (CopyRequest != null)
            {
                CopyRequest.SaveExecuted -= CopyRequest_SaveExecuted;
                CopyRequest.PropertyChanged -= CopyRequest_PropertyChanged;
                CopyRequest.Cleanup();
                CopyRequest = null;
            }

            if (CanCopy != null)
            {
                CanCopy.Cleanup();
                CanCopy = null;
            }
            
            // The field is cleared directly, so no HierarchyExplorer change notification is
            // raised.
            if (_hierarchyExplorer != null)
            {
                _hierarchyExplorer.Cleanup();
                _hierarchyExplorer = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
