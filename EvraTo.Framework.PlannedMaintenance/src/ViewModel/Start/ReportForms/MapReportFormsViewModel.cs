/*
 * Drives the screen that maps report forms to a vessel's system area. RefreshAsync takes the
 * vessel and category ids from a dictionary parameter. It loads the vessel header and the system
 * area path at the same time, then builds a new report form collection and starts its search.
 * Selection changes in the collection, and the end of each of its refreshes, call
 * RaiseCommandChanges so that Save and View are re-evaluated. A successful save shows a
 * confirmation, closes the screen and sends a message on "RefreshReportFormToken" so that
 * listeners reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using GalaSoftCommandType = GalaSoft.MvvmLight.Command.RelayCommand;
using NavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportForms
{
    public class MapReportFormsViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Represents the Unique Vessel ID
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Represents the unique System Area ID
        /// </summary>
        private string _systemAreaId;
        /// <summary>
        /// Represents the report form name used for searching.
        /// </summary>
        private string _reportFormName;
        /// <summary>
        /// Built again on each RefreshAsync, or by Search when it is still null.
        /// </summary>
        private MapReportFormsCollectionViewModel _reportForms;
        private List<MenuItem> _contextMenu;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;

        private GalaSoftCommandType _viewReportFormsCommand;
        private GalaSoftCommandType _searchCommand;
        private GalaSoftCommandType _saveCommand;
        #endregion

        #region Properties
        public string ReportFormName
        {
            get => _reportFormName;
            set => Set(() => ReportFormName, ref _reportFormName, value);
        }

        public MapReportFormsCollectionViewModel ReportForms
        {
            get => _reportForms;
            set => Set(() => ReportForms, ref _reportForms, value);
        }

        public List<MenuItem> ContextMenu
        {
            // Built the first time it is read; its single entry uses the same
            // ViewReportFormsCommand instance, so RaiseCommandChanges also updates the menu item.
            get => _contextMenu ?? (_contextMenu = InitialiseContextMenu());
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }
        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get => _systemAreaHierarchyList;
            set => Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value);
        }
        #endregion

        #region Constructor
        public MapReportFormsViewModel() : base("Select Form", "Select Form")
        {
            if (IsInDesignMode)
            {
                // Sample data shown only in the designer.
                ReportFormName = "Report Form Name"; 
                SystemAreaHierarchyList = new List<SystemAreaHierarchyResponse>();
                SystemAreaHierarchyList.Add(new SystemAreaHierarchyResponse() { SystemArea = "MAIN PROPOLTION" });
                SystemAreaHierarchyList.Add(new SystemAreaHierarchyResponse() { SystemArea = "SYSTEM AREA" });
                ReportForms = new MapReportFormsCollectionViewModel();
            }
        }
        #endregion

        #region Command Bindings 

        #region View Report Forms
        public GalaSoftCommandType ViewReportFormsCommand => _viewReportFormsCommand ?? (_viewReportFormsCommand = new GalaSoftCommandType(ViewReportForm, CanViewReportForm));

        /// <summary>
        /// Enabled only when exactly one selected item has a blank Entity.PgrId. Example: two new
        /// forms ticked gives a count of 2, so the command is disabled.
        /// </summary>
        private bool CanViewReportForm()
        {
            return ReportForms != null && ReportForms.Where(x => string.IsNullOrWhiteSpace(x.Entity.PgrId) && x.IsSelected).ToList().Count == 1;
        }

        /// <summary>
        /// Item values come from the collection's SelectedItem and become null when nothing is
        /// selected. Migration is flagged when a selected item has no FormId. Vessel name and id
        /// come from the header and stay null until it has loaded.
        /// </summary>
        private void ViewReportForm()
        {
            var reportFormParameters = new ReportFormParameters();
            reportFormParameters.ParentTable = FormParentTable.ParentGroup;
            reportFormParameters.GroupingId = ReportForms?.SelectedItem?.PjlId;
            reportFormParameters.GroupTable = FormGroupTable.Component;
            reportFormParameters.IsDataMigrationRequired = (ReportForms != null && ReportForms.SelectedItem != null && ReportForms.SelectedItem.FormId == null);
            reportFormParameters.FormId = ReportForms?.SelectedItem?.FormId;
            reportFormParameters.VesselName = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null;
            reportFormParameters.SystemAreaId = ReportForms?.SelectedItem?.PgrId;
            reportFormParameters.VesselId = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Id : null;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportForm(NavigationContext, reportFormParameters);
        }
        #endregion

        #region Search
        public GalaSoftCommandType SearchCommand => _searchCommand ?? (_searchCommand = new GalaSoftCommandType(Search));
        /// <summary>
        /// Creates the collection if RefreshAsync has not run yet, then reloads it with the typed
        /// form name.
        /// </summary>
        private void Search()
        {
            if (ReportForms == null)
            {
                ReportForms = new MapReportFormsCollectionViewModel(NavigationContext,_vesselId, _systemAreaId, OnSelectedReportFormChanged);
            }
            ReportForms.SetSearchParameters(_vesselId, _systemAreaId, ReportFormName);
        }
        #endregion

        #region Save
        public GalaSoftCommandType SaveCommand => _saveCommand ?? (_saveCommand = new GalaSoftCommandType(Save, CanSave));
        /// <summary>
        /// Enabled when at least one selected item has a blank Entity.PgrId.
        /// </summary>
        private bool CanSave()
        {
            return ReportForms != null && ReportForms.Where(x => string.IsNullOrWhiteSpace(x.Entity.PgrId) && x.IsSelected).ToList().Count > 0;
        }
        /// <summary>
        /// The save task is kept in a local and not awaited, so the command returns at once while
        /// the save continues.
        /// </summary>
        private void Save()
        {
            var req = SaveReportForm();
        }

        /// <summary>
        /// Busy is held for the whole save. On failure no message appears and the screen stays
        /// open. On success the order is alert, close, then the refresh message.
        /// </summary>
        private async Task SaveReportForm()
        {
            AddIsBusy();
            bool saveSuccess = await ReportForms.Save();
            if (saveSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Report forms mapped successfully.");
                CloseAfterSave();
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, "RefreshReportFormToken");
            }
            RemoveIsBusy();
        }
        #endregion
        #endregion

        #region Methods
        private List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    Label = "View",
                    Command = ViewReportFormsCommand,
                    Icon = new ResourceIcon("ViewGeometry")
                }
            };
        }
        /// <summary>
        /// Replaces the current cancellation token and runs both loads at the same time; only the
        /// hierarchy call receives the token.
        /// </summary>
        private async Task GetMapFormHeaderDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await Task.WhenAll(GetVesselHeaderDetail(), GetComponentHierarchy(token));
            RemoveIsBusy();
        }
        /// <summary>
        /// The header view model is created once and reused; its VesselId is set again before each
        /// RefreshDetail so that it follows a changed vessel.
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
        /// Without a system area id, or when the call is cancelled or returns nothing, the list is
        /// set to null rather than left empty. Results are ordered by Index, highest first: indexes
        /// 0, 1, 2 become 2, 1, 0.
        /// </summary>
        private async Task GetComponentHierarchy(CancellationToken token)
        {
            var areaPathList = new List<SystemAreaHierarchyResponse>();         

            try
            {
                if (!string.IsNullOrWhiteSpace(_systemAreaId))
                {
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_systemAreaId,token);
                }
            }
            catch (OperationCanceledException)
            {
                /*  The service call was cancelled, we return the default */
            }

            if (areaPathList != null && areaPathList.Any())
            {
                SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                SystemAreaHierarchyList = null;
            }
        }      

        public void OnSelectedReportFormChanged()
        {
            RaiseCommandChanges();
        }


        /// <summary>
        /// A parameter that is not a dictionary keeps the earlier ids. A dictionary without
        /// "VesselId" or "CategoryId" throws from the indexer.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            //Read Vessel Id and other details from dictionary parameter
            var parameters = parameter as Dictionary<string, object>;
            if (parameters != null)
            {
                _vesselId = Convert.ToString(parameters["VesselId"]);
                _systemAreaId = Convert.ToString(parameters["CategoryId"]);
            }

            await GetMapFormHeaderDetails();
            // The header load finishes before the collection is created. Each refresh uses a new
            // collection with the current ids and form name.
            ReportForms = new MapReportFormsCollectionViewModel(NavigationContext, _vesselId,_systemAreaId, OnSelectedReportFormChanged);
            ReportForms.SetSearchParameters(_vesselId, _systemAreaId, ReportFormName);
            // Re-evaluates the commands after each page load, because loaded items can already be
            // selected.
            ReportForms.OnRefreshComplete += RaiseCommandChanges;
        }

        /// <summary>
        /// The commands are created lazily, so only those already built are notified.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_viewReportFormsCommand != null)
            {
                _viewReportFormsCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Detaches from the collection before cleaning it up, so a late refresh completion cannot
        /// call back into this object.
        /// </summary>
        public override void Cleanup()
        {
            _viewReportFormsCommand = null;
            _searchCommand = null;
            _saveCommand = null;

            if (ReportForms != null)
            {
                ReportForms.OnRefreshComplete -= this.RaiseCommandChanges;
                ReportForms.Cleanup();
                ReportForms = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }
            if (SystemAreaHierarchyList != null)
            {
                SystemAreaHierarchyList.Clear();
                SystemAreaHierarchyList = null;
            }

            base.Cleanup();

        }
        #endregion
    }
}
