/*
 * Lets the user map system areas onto one procurement type through a tree that is loaded lazily.
 * Refresh starts loading the type from its id parameter and the top-level areas without awaiting
 * either. Child areas are fetched from the purchasing data service the first time a node is
 * expanded or selected. Selection events on each node feed OnSelectionChanged, which passes the
 * selection down to children that have no TypeId, keeps a running list of selected nodes and marks
 * the view dirty. Saving sends one mapping record per selected node carrying the type's id; on
 * success it closes the view and broadcasts two messages through the MVVM Light default messenger.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.DataServices.Shared.Contracts.ProcurementTOM;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.TypeMaintainer.MapSystemArea
{
    public class MapSystemAreasToTOMTypeViewModel : BaseNavigationViewModel
    {
        #region Local Variables

        /// <summary>
        /// Loaded by GetTypeDetail; its TypeId is stamped on every mapping record that Save sends.
        /// </summary>
        private PTOMTypeDetail _type;
        /// <summary>
        /// Nodes currently selected, added and removed in OnSelectionChanged and read by
        /// SaveSystemArea; it is created in Refresh, and while it is null, selections are not
        /// tracked.
        /// </summary>
        private SpecialisedObservableCollection<PTOMPPMVesselComponentMappingDetailViewModel> _selectedSytemAreaList;
        /// <summary>
        /// Holds only the root nodes; children live in each node's Items.
        /// </summary>
        private SpecialisedObservableCollection<PTOMPPMVesselComponentMappingDetailViewModel> _systemAreaList;
        private RelayCommand _saveCommand;

        #endregion Local Variables

        #region Public Properties

        public PTOMTypeDetail Type
        {
            get { return _type; }
            set { Set(() => Type, ref _type, value); }
        }

        public SpecialisedObservableCollection<PTOMPPMVesselComponentMappingDetailViewModel> SystemAreaList
        {
            get { return _systemAreaList; }
            set { Set(() => SystemAreaList, ref _systemAreaList, value); }
        }

        #endregion Public Properties

        #region Constructors
        public MapSystemAreasToTOMTypeViewModel()
            : base("Map System Area", "Map System Area", null)
        {

        }
        #endregion Constructors

        #region Command
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access and enabled whenever the view is dirty.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion Commands

        #region Methods
        /// <summary>
        /// Replaces SystemAreaList with a new collection, loads the roots by passing null ids, and
        /// subscribes every root to the expand and selection events.
        /// </summary>
        private async Task GetParentSystemArea()
        {
            SystemAreaList = new SpecialisedObservableCollection<PTOMPPMVesselComponentMappingDetailViewModel>();
            var taskResult = await GetSystemAreas(null, null);
            if (taskResult != null && taskResult.Any())
            {
                SystemAreaList.AddRange(taskResult.Select(x => new PTOMPPMVesselComponentMappingDetailViewModel(x, this.NavigationContext)).ToList());
            }
            foreach (var systemArea in SystemAreaList)
            {
                systemArea.OnExpandSytemArea += ExpandSytemArea;
                systemArea.OnIsSelectionChanged += OnSelectionChanged;
            }
        }

        /// <summary>
        /// GetParentSystemArea passes two nulls to fetch the roots, while GetSystemAreaAsync passes
        /// a node's SystemAreaId as MasterSystemAreaId and its PgrId as SystemAreaId to fetch that
        /// node's children. Returns null if the call is cancelled.
        /// </summary>
        public async Task<List<PTOMPPMVesselComponentMappingDetail>> GetSystemAreas(string systemAreaId, string pgrId)
        {
            List<PTOMPPMVesselComponentMappingDetail> components = null;
            this.AddIsBusy();
            try
            {
                GetSystemAreaListForTreeRequest request = new GetSystemAreaListForTreeRequest() { MasterSystemAreaId = systemAreaId, SystemAreaId = pgrId };
                components = await this.VMService.DataService.PurchasingDataserviceAPI.GetSystemAreaListForTree(request, this.CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }
            return components;
        }

        private void ExpandSytemArea(PTOMPPMVesselComponentMappingDetailViewModel systemArea)
        {
            // The task is discarded; GetSystemAreaAsync handles cancellation through
            // GetSystemAreas.
            _ = GetSystemAreaAsync(systemArea);
        }

        private async Task GetSystemAreaAsync(PTOMPPMVesselComponentMappingDetailViewModel systemArea)
        {
            // Loads each node's children once only, because the flag is set even when nothing
            // comes back, so an empty result is not fetched again.
            if (!systemArea.IsChildDataLoaded)
            {
                var taskResult = await GetSystemAreas(systemArea.SystemAreaId, systemArea.PgrId);
                if (taskResult != null && taskResult.Any())
                {
                    if (systemArea.Items == null)
                    {
                        systemArea.Items = new SpecialisedObservableCollection<PTOMPPMVesselComponentMappingDetailViewModel>();
                    }
                    // Drops entries that share the parent's PgrId, so the parent's own PgrId does
                    // not appear among its children.
                    taskResult.RemoveAll(x => x.PgrId == systemArea.PgrId);
                    systemArea.Items.AddRange(taskResult.Select(x => new PTOMPPMVesselComponentMappingDetailViewModel(x, this.NavigationContext)).ToList());
                }
                if (systemArea.Items != null && systemArea.Items.Any())
                {
                    foreach (var item in systemArea.Items)
                    {
                        item.OnExpandSytemArea += ExpandSytemArea;
                        item.OnIsSelectionChanged += OnSelectionChanged;
                        // A child takes the parent's selection only when its TypeId is blank;
                        // children that already have a type stay unselected. For example, a
                        // selected parent with children whose TypeIds are blank and "T1" selects
                        // only the first.
                        item.IsSelected = string.IsNullOrWhiteSpace(item.TypeId) == true && systemArea.IsSelected;
                    }
                }
                systemArea.IsChildDataLoaded = true;
            }
        }

        private void Save()
        {
            _ = SaveSystemArea();
        }
        private bool CanSave()
        {
            // True after any selection change, including one that leaves nothing selected.
            return this.IsDirty;
        }

        public async Task SaveSystemArea()
        {
            // With no selected nodes, an error alert is shown and nothing is sent.
            if (_selectedSytemAreaList != null && _selectedSytemAreaList.Any())
            {
                List<PTOMPPMVesselComponentMain> selectedSytemArea = new List<PTOMPPMVesselComponentMain>();
                foreach (var SystemArea in _selectedSytemAreaList)
                {
                    // Each selected node becomes one record holding its TcmId, its PgrId and the
                    // loaded type's id.
                    selectedSytemArea.Add(new PTOMPPMVesselComponentMain() { TcmId = SystemArea.TcmId, PgrId = SystemArea.PgrId, TypeId = Type.TypeId });
                }
                this.AddIsBusy();
                bool result = false;
                try
                {
                    SaveSystemAreaTypeAndCategoryRequest request = new SaveSystemAreaTypeAndCategoryRequest() { SystemAreaTypeAndCategoryDetailsList = selectedSytemArea, SystemAreaUpdateType = DataServices.Shared.Enumerations.Purchasing.SystemAreaUpdateType.SystemArea };
                    result = await this.VMService.DataService.PurchasingDataserviceAPI.SaveSystemAreaTypeAndCategory(request, this.CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }
                finally { this.RemoveIsBusy(); }
                // The result stays false when the call is cancelled, which shows the failure
                // alert.
                if (result)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, "System area(s) mapped successfully.");
                    // Closes and notifies listeners only when the save succeeded.
                    var typeId = Type.TypeId;
                    this.CloseAfterSave();
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new PTOMTypeDetail() { TypeId = typeId });
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<PTOMPPMVesselComponentMappingDetail>(null);
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "System area(s) could not be mapped.");
                }
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "At least one system area should be mapped.");
            }
        }

        private void MapSystemAreasToTOMTypeViewModel_Closed(object sender, EventArgs e)
        {
            this.ClearIsDirty();
        }
        /// <summary>
        /// Runs for every node's selection change. If a node has children but no loaded items,
        /// their loading starts without waiting; those children then take the parent's state in
        /// GetSystemAreaAsync rather than in the loop below.
        /// </summary>
        private void OnSelectionChanged(PTOMPPMVesselComponentMappingDetailViewModel obj)
        {
            if (obj.HasChilds && (obj.Items == null || obj.Items.Any() == false))
            {
                _ = GetSystemAreaAsync(obj);
            }
            if (obj != null)
            {
                if (obj.Items != null && obj.Items.Any())
                {
                    foreach (var item in obj.Items)
                    {
                        item.IsSelected = string.IsNullOrWhiteSpace(item.TypeId) == true && obj.IsSelected;
                    }
                }
                // The selection list is null until Refresh creates it, so earlier changes are not
                // recorded.
                if (obj != null && _selectedSytemAreaList != null)
                {
                    if (obj.IsSelected)
                    {
                        _selectedSytemAreaList.Add(obj);
                    }
                    else
                    {
                        _selectedSytemAreaList.Remove(obj);
                    }
                }
            }
            // Dirty is set on both select and deselect, so deselecting everything still enables
            // Save, which then shows the empty-selection alert.
            this.AddIsDirty();
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// A non-null parameter is converted to a string and used as the type id; if the call is
        /// cancelled, Type keeps its previous value.
        /// </summary>
        public async Task GetTypeDetail(object parameter)
        {
            if (parameter != null)
            {
                this.AddIsBusy();
                this.ReleaseCurrentCancelationToken();
                try
                {
                    Type = await this.VMService.DataService.PurchasingDataserviceAPI.GetTOMTypeDetailById(parameter.ToString(),
                        this.CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }
                this.RemoveIsBusy();
            }
        }
        #endregion Methods

        #region Inherited methods

        protected override void Initialise()
        {
            base.Initialise();
        }

        /// <summary>
        /// GetTypeDetail and GetParentSystemArea are started but not awaited, so the code below
        /// runs before their results arrive. GetParentSystemArea assigns SystemAreaList before its
        /// first await, so the null check below finds a list already in place.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            _ = GetTypeDetail(parameter);
            _ = GetParentSystemArea();
            this.AddIsBusy();
            // Subscribed on each refresh and removed in Cleanup.
            Closed += MapSystemAreasToTOMTypeViewModel_Closed;
            this.RemoveIsBusy();
            base.Refresh(parameter);
            if (SystemAreaList == null)
            {
                SystemAreaList = new SpecialisedObservableCollection<PTOMPPMVesselComponentMappingDetailViewModel>();
            }
            if (_selectedSytemAreaList == null)
            {
                _selectedSytemAreaList = new SpecialisedObservableCollection<PTOMPPMVesselComponentMappingDetailViewModel>();
            }
            SystemAreaList.Refresh();
        }

        public override void RaiseCommandChanges()
        {
            // Reads the SaveCommand property, so the command is created here if it does not exist
            // yet.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Detaches the expand and selection handlers from the root nodes, empties and releases
        /// both lists, and drops the type and the Closed handler before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_selectedSytemAreaList != null)
            {
                _selectedSytemAreaList.Cleanup();
                _selectedSytemAreaList.Clear();
                _selectedSytemAreaList = null;
            }
            if (SystemAreaList != null)
            {
                SystemAreaList.ToList().ForEach(x => x.OnExpandSytemArea -= ExpandSytemArea);
                SystemAreaList.ToList().ForEach(x => x.OnIsSelectionChanged -= OnSelectionChanged);
                SystemAreaList.Clear();
                SystemAreaList.Cleanup();
                SystemAreaList = null;
            }
            if (Type != null)
            {
                Type = null;
            }
            base.Closed -= MapSystemAreasToTOMTypeViewModel_Closed;
            base.Cleanup();
        }
        #endregion Inherited methods

    }
}
