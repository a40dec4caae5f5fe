/*
 * Backs a tab that lists the system areas mapped to one procurement type and lets the user open
 * the mapping view or unmap selected areas. Initialise builds the menu items, and each action is
 * added only when its security key grants permission. Refresh takes in the type, replaces the
 * list, wires up the selection handler and starts the load in the background. Selection changes
 * re-evaluate the unmap command, which asks for confirmation before sending the selected areas to
 * the data service with no type. On success it alerts the user and broadcasts messages through the
 * default messenger, and Cleanup detaches the handler and releases all three collections, the type
 * and both commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Contracts.ProcurementTOM;
using EvraTo.Framework.Common.Model.Purchasing;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.TypeMaintainer.Tabs
{
    public class TypeMappedSystemAreaTabViewModel : TabItemViewModel
    {

        /// <summary>
        /// Menu shown to the user, filled by GetMenuItems from the map item and the unmap items, so
        /// it stays empty until Initialise runs.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _manageAction;
        public SpecialisedObservableCollection<MenuItem> ManageAction
        {
            get { return _manageAction; }
            set
            {

                Set(() => ManageAction, ref _manageAction, value);
            }
        }

        /// <summary>
        /// Set in Refresh with an as-cast, so it is null when the parameter is not a
        /// PTOMTypeDetailViewModel; its TypeId keys both the load request and the message sent
        /// after unmapping.
        /// </summary>
        private PTOMTypeDetailViewModel _type;
        public PTOMTypeDetailViewModel Type
        {
            get { return _type; }
            set
            {
                Set(() => Type, ref _type, value);
            }
        }

        /// <summary>
        /// Refresh replaces this with a new instance each time, which is why the selection handler
        /// is subscribed there rather than once.
        /// </summary>
        private SpecialisedObservableCollection<PTOMMappedVesselComponentViewModel> _systemAreas;
        public SpecialisedObservableCollection<PTOMMappedVesselComponentViewModel> SystemAreas
        {
            get { return _systemAreas; }
            set
            {
                Set(() => SystemAreas, ref _systemAreas, value);
            }
        }

        /// <summary>
        /// Holds the unmap item built by CreateActions and stays empty when that permission is
        /// missing.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _systemAreaContextMenu;
        public SpecialisedObservableCollection<MenuItem> SystemAreaContextMenu
        {
            get { return _systemAreaContextMenu; }
            set
            {
                Set(() => SystemAreaContextMenu, ref _systemAreaContextMenu, value);
            }
        }

        public TypeMappedSystemAreaTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "SYSTEM AREA", false)
        { }

        private RelayCommand _mapSystemAreasCommand;
        /// <summary>
        /// Created on first read and then cached; Cleanup clears the field so a later read builds a
        /// new command.
        /// </summary>
        public RelayCommand MapSystemAreasCommand
        {
            get
            {
                return _mapSystemAreasCommand ??
                    (_mapSystemAreasCommand = new RelayCommand(MapSystemAreas, CanMapSystemAreas));
            }
        }

        private RelayCommand _unMapSystemAreasCommand;
        public RelayCommand UnmapSystemAreasCommand
        {
            get
            {
                return _unMapSystemAreasCommand ??
                    (_unMapSystemAreasCommand = new RelayCommand(UnmapSystemAreas, CanUnmapSystemAreas));
            }
        }

        /// <summary>
        /// The map item comes first and the context-menu items are appended after it. With both
        /// permissions ManageAction holds two items, with one permission it holds one, and with
        /// none it stays empty. Both collections must already exist, which Initialise ensures.
        /// </summary>
        private void GetMenuItems()
        {
            //manage actions menu item
            if (VMService.ModuleService.GetSecurityKey("ProcurementTOM", "15582647-E3F0-4DA3-8D74-A73793B77895").Permission)
            {
                ManageAction.Add(new MenuItem("Map System Area", "Map System Area", "MapGeometry", MapSystemAreasCommand));
            }

            if (this.SystemAreaContextMenu != null && this.SystemAreaContextMenu.Any())
            {
                this.ManageAction.AddRange(this.SystemAreaContextMenu);
            }
        }

        private void UnmapSystemAreas()
        {
            // Nothing is saved here; the callback receives the user's answer.
            VMService.DialogService.Confirm("Are you sure you want to unmap selected system area(s)", SaveUnMappedSystemArea);
        }

        private void SaveUnMappedSystemArea(bool? confirmed)
        {
            // A null answer counts as a refusal, so closing the dialog without choosing does not
            // unmap anything.
            if (confirmed.HasValue && confirmed.Value)
            {
                // Started without awaiting so the dialog callback returns at once; the busy state
                // and alerts are handled inside the task.
                _ = SaveUnMappedSystemAreaAsync();
            }
        }

        public async Task SaveUnMappedSystemAreaAsync()
        {
            if (SystemAreas.SelectedItems != null && SystemAreas.SelectedItems.Any())
            {
                // Each selected row becomes one entry that carries its TcmId and PgrId with TypeId
                // cleared, so selecting two rows sends a list of two.
                List<PTOMPPMVesselComponentMain> selectedSytemArea = new List<PTOMPPMVesselComponentMain>();

                foreach (var SystemArea in this.SystemAreas.SelectedItems)
                {
                    selectedSytemArea.Add(new PTOMPPMVesselComponentMain()
                    {
                        TcmId = SystemArea.TcmId,
                        PgrId = SystemArea.PgrId,
                        TypeId = null

                    });
                }

                AddIsBusy();
                // Stays false if the request is cancelled, so no success alert or messages follow.
                var result = false;
                try
                {
                    SaveSystemAreaTypeAndCategoryRequest request = new SaveSystemAreaTypeAndCategoryRequest()
                    {
                        SystemAreaTypeAndCategoryDetailsList = selectedSytemArea,
                        SystemAreaUpdateType = SystemAreaUpdateType.Unmaptype
                    };

                    result = await VMService.DataService.PurchasingDataserviceAPI.SaveSystemAreaTypeAndCategory(request, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Runs on success, on cancellation and on any other exception, so the busy
                    // mark added above is always removed.
                    RemoveIsBusy();
                }
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "System area(s) unmapped successfully.");

                    // Sends the current type's id and then a null mapping detail to any registered
                    // listeners; this needs Type to have been set by an earlier Refresh.
                    Messenger.Default.Send(new PTOMTypeDetail() { TypeId = this.Type.TypeId });

                    Messenger.Default.Send<PTOMPPMVesselComponentMappingDetail>(null);
                }
            }

            else
            {
                // Reached when the selection is empty; the command's check prevents this, but the
                // method is public and can be called without it.
                VMService.DialogService.AlertOnUI(MessageType.Error, "At least one system area should be unmapped.");
            }
        }

        private bool CanUnmapSystemAreas()
        {
            // False before the first Refresh, while SystemAreas is still null, and whenever no row
            // is selected.
            return SystemAreas != null && (SystemAreas.SelectedItems != null && this.SystemAreas.SelectedItems.Count != 0);
        }

        private async Task AddSystemAreas()
        {
            // Releases the current token before a new one is created for this load.
            ReleaseCurrentCancelationToken();
            AddIsBusy();
            try
            {
                GetMappedSystemAreaListRequest request = new GetMappedSystemAreaListRequest()
                {
                    TypeId = Type.TypeId,
                    CategoryId = null
                };

                var data = await VMService.DataService.PurchasingDataserviceAPI.GetMappedSystemAreaList(request, CreateCurrentCancelationToken());
                // Appends rather than replaces, and the list starts empty because Refresh has just
                // created it.
                SystemAreas.AddRange(data.Select(x => new PTOMMappedVesselComponentViewModel(x, NavigationContext)).ToList());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }


        }

        private bool CanMapSystemAreas()
        {
            // Checks only that a navigation parameter is present, not its type.
            return Parameter != null;
        }
        private void MapSystemAreas()
        {
            if (Parameter != null)
            {
                // Casts Parameter directly, so the parameter must be a PTOMTypeDetailViewModel.
                VMService.ModuleNavigationService.ProcurementTOM.ProcurementTOMNavigationMapSystemAreasToTOMTypeView(NavigationContext, ((PTOMTypeDetailViewModel)Parameter).TypeId);
            }
        }

        /// <summary>
        /// Subscribed in Refresh so the unmap command enables or disables as rows are selected.
        /// </summary>
        private void OnSelectedSystemAreaChanged()
        {
            if (UnmapSystemAreasCommand != null)
            {
                UnmapSystemAreasCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Builds a new collection on each call and adds the unmap item only when its security key
        /// grants permission.
        /// </summary>
        protected SpecialisedObservableCollection<MenuItem> CreateActions()
        {
            SpecialisedObservableCollection<MenuItem> toRtn = new SpecialisedObservableCollection<MenuItem>();

            //manage actions menu item
            if (VMService.ModuleService.GetSecurityKey("ProcurementTOM", "153FB34B-4081-4E87-98E3-5C1EBC84B7EA").Permission)
            {
                toRtn.Add(new MenuItem("Unmap System Area", "Unmap System Area", "UnMapGeometry", UnmapSystemAreasCommand));
            }

            return toRtn;
        }

        public override void Refresh(object parameter)
        {
            Type = parameter as PTOMTypeDetailViewModel;
            SystemAreas = new SpecialisedObservableCollection<PTOMMappedVesselComponentViewModel>();
            // The handler is attached to the new instance, because the one from an earlier Refresh
            // belongs to the collection that was just replaced.
            SystemAreas.OnSelectedItemsChanged += OnSelectedSystemAreaChanged;

            // Both commands are re-evaluated because the type and the list have just been
            // replaced.
            if (MapSystemAreasCommand != null)
            {
                MapSystemAreasCommand.RaiseCanExecuteChanged();
            }
            if (UnmapSystemAreasCommand != null)
            {
                UnmapSystemAreasCommand.RaiseCanExecuteChanged();
            }
            // The load is started without awaiting, so base.Refresh runs while the data is still
            // being fetched.
            _ = this.AddSystemAreas();
            base.Refresh(parameter);

        }

        public override void Initialise()
        {
            // The order matters: the unmap items must be built and ManageAction created before
            // GetMenuItems adds to it.
            SystemAreaContextMenu = this.CreateActions();
            ManageAction = new SpecialisedObservableCollection<MenuItem>();
            GetMenuItems();
            base.Initialise();
        }

        public override void Cleanup()
        {
            // The handler is removed before the collection is cleared and dropped.
            if (SystemAreas != null)
            {
                SystemAreas.OnSelectedItemsChanged -= OnSelectedSystemAreaChanged;
                SystemAreas.Cleanup();
                SystemAreas.Clear();
                SystemAreas = null;
            }

            if (SystemAreaContextMenu != null)
            {
                SystemAreaContextMenu.Cleanup();
                SystemAreaContextMenu.Clear();
                SystemAreaContextMenu = null;
            }

            if (Type != null)
            {
                Type.Cleanup();
                Type = null;
            }

            if (ManageAction != null)
            {
                ManageAction.Cleanup();
                ManageAction.Clear();
                ManageAction = null;
            }

            // Clearing the backing fields makes the lazy getters build new commands if the tab is
            // used again.
            _mapSystemAreasCommand = null;
            _unMapSystemAreasCommand = null;

            base.Cleanup();
        }
    }
}
