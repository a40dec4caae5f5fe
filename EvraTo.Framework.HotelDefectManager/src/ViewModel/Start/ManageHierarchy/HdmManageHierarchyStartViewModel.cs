/*
 * Drives a screen for editing alternate names on a vessel's hierarchy. Refresh works out the
 * vessel, either from the module's current vessel details or from a navigation entry, and shares
 * one filter parameter with the side filter. Loading runs in order: the vessel position, then the
 * header detail, then two attribute lists fetched together. From those lists it builds a tree of
 * node view models, pairing each child node with a saved attribute. Save walks that tree, gathers
 * the changed nodes into _specificsList, sends them, then reloads. Each service call swaps in a
 * fresh shared cancellation token.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ManageHierarchy
{
    public class HdmManageHierarchyStartViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        #region Members

        /// <summary>
        /// Root nodes of the editable tree; each node's ChildAttributeDetails is filled recursively
        /// by SetChildCollection.
        /// </summary>
        private HdmManageHierarchyDetailsCollection _hierarchyList;

        /// <summary>
        /// Set only in the vessel view, from the module's current vessel details.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Filter parameter shared with SideListFilter. On the first Refresh it is created and
        /// handed to a new filter, and on later refreshes it is read back from
        /// SideListFilter.Filter. Its MenuItem carries the chosen vessel.
        /// </summary>
        private HotelDefectManagerStartParameter _param;

        /// <summary>
        /// Holds two things at different times. After a load it holds the vessel's saved
        /// Hierarchy-type attributes, which SetChildCollection uses to pair nodes. SetSaveData then
        /// replaces it with the batch of changed entities sent on save, and the reload after a save
        /// fills it from the service again.
        /// </summary>
        private List<VesselSpecificAttribute> _specificsList;

        /// <summary>
        /// Flat list returned by GetHDMVesselAttributeHierarchy; the tree is derived from it by
        /// matching SyaId, ParentSyaId and system area ids.
        /// </summary>
        private List<VesselSpecificAttributeHierarchy> _vesselAttributeList;

        #endregion Members

        #region public Properties

        public HdmManageHierarchyDetailsCollection HierarchyList
        {
            get { return _hierarchyList; }
            set
            {
                Set(() => HierarchyList, ref _hierarchyList, value);
            }
        }

        private Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel _vesselHeaderDetail;

        public Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        private Common.Module.ViewModel.Vessel.VesselPostionViewModel _vesselNextPosition;

        public Common.Module.ViewModel.Vessel.VesselPostionViewModel VesselNextPosition
        {
            get
            {
                return _vesselNextPosition;
            }

            set
            {
                // Set returns true only when the reference changed, and RemainingDaysStatus is
                // derived from this value, so its notification is raised here.
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    RaisePropertyChanged(() => RemainingDaysStatus);
                }
            }
        }

        public string RemainingDaysStatus
        {
            get
            {
                if (VesselNextPosition != null && VesselNextPosition.Entity != null)
                {
                    // For example, 0 or a negative count gives "Arrived", 1 gives "1 Day to go"
                    // and 5 gives "5 Days to go". Without a position or entity the result is an
                    // empty string.
                    return VesselNextPosition.Entity.RemainingDaysforArrival <= 0 ? "Arrived" :
                        VesselNextPosition.Entity.RemainingDaysforArrival == 1 ? string.Format("{0} Day to go", VesselNextPosition.Entity.RemainingDaysforArrival) :
                        string.Format("{0} Days to go", VesselNextPosition.Entity.RemainingDaysforArrival);
                }
                return "";
            }
        }

        private string _componentName;
        public string ComponentName
        {
            get
            {
                return _componentName;
            }
            set
            {
                Set(() => ComponentName, ref _componentName, value);
            }
        }
        private HdmManageHierarchySideFilterViewModel _sideListFilter;

        public HdmManageHierarchySideFilterViewModel SideListFilter
        {
            get
            {
                return _sideListFilter;
            }
            set
            {
                Set(() => SideListFilter, ref _sideListFilter, value);
            }
        }

        private EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem _selectedVessel;

        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                // OnSelectedVesselChanged runs only on a real change made through this setter.
                // Refresh writes _selectedVessel directly, so it raises neither the notification
                // nor this call.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    OnSelectedVesselChanged();
                }
            }
        }

        #endregion public Properties

        #region Commands

        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the Save Command
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily; CanSaveHierarchy decides whether it is enabled, and
                // RaiseCommandChanges makes the command check that again.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveHierarchy, CanSaveHierarchy));
            }
        }

        private RelayCommand _cancelCommand;

        /// <summary>
        /// Gets the Cancel Command
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                // Cancel throws away edits by reloading the hierarchy from the service.
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(CancelChanges));
            }
        }

        #endregion Commands

        #region Constructors

        public HdmManageHierarchyStartViewModel()
            : base("Rename Hierarchy", "Rename Hierarchy", new Common.Model.Icons.ResourceIcon("RenameHierarchyGeometry"))
        {
        }

        #endregion Constructors

        #region Overrides

        /// <summary>
        /// Executes code for refresh the view model.
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            // Cleared so that, below, the parameter is either newly created with a new filter or
            // taken from the existing filter.
            _param = null;

            UserMenuItem menuItem = null;

            var navParams = parameter as Dictionary<string, object>;

            // In the vessel view the vessel comes from the module's vessel details. Otherwise it
            // comes from the "UserMenuItemParam" entry of a dictionary parameter, and any other
            // parameter type yields no vessel.
            if (IsVesselView)
            {
                if (VMService.ModuleService.VesselDetails != null
                    && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;

                    // Assigned to the field, so the SelectedVessel getter returns this item
                    // without any change notification.
                    _selectedVessel = new UserMenuItem()
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    };

                    menuItem = SelectedVessel;
                }
            }
            else
            {
                if (navParams != null)
                {
                    menuItem = navParams.ContainsKey("UserMenuItemParam") ? navParams["UserMenuItemParam"] as UserMenuItem : null;
                }
            }

            // The first refresh builds the side filter around a new parameter and makes its apply
            // action reload the hierarchy. Later refreshes reuse the filter's current parameter.
            if (SideListFilter == null)
            {
                if (_param == null)
                {
                    _param = new HotelDefectManagerStartParameter();
                }

                SideListFilter = new HdmManageHierarchySideFilterViewModel(_param, NavigationContext);

                SideListFilter.ApplyFilterAction += GetVesselHierarchyList;

            }
            else
            {
                _param = SideListFilter.Filter;
            }


            if (_param != null)
            {
                // Stored in the filter because GetManageHierarchyAsync reads the vessel back from
                // SideListFilter.Filter.MenuItem. A null menuItem clears any earlier choice.
                _param.MenuItem = menuItem;
            }

            // Loads at once when a vessel is known. Otherwise it opens the side filter's vessel
            // list, except in the vessel view.
            if (menuItem != null)
            {
                GetVesselHierarchyList(null);
            }
            else
            {
                SideListFilter.IsVesselsOpen = !IsVesselView;
            }

            // The load above is not awaited. It runs synchronously up to its first pending await,
            // so SelectedVessel has already been taken from the filter by this point.
            SideListFilter.Refresh(_param);

        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion Overrides

        #region Command Methods

        private void CancelChanges()
        {
            // Started without awaiting; the reload replaces the tree with server data.
            Task refreshTask = RefreshHierarchyAsync();
        }

        private void SaveHierarchy()
        {
            // Saves only when there is at least one root and every root's Validate returns true;
            // otherwise the command does nothing.
            if (HierarchyList != null && HierarchyList.Any() && !HierarchyList.ToList().Any(x => !x.Validate()))
            {
                SetSaveData();

                Task saveTask = SaveHierarchyAsync();
            }
        }

        private void SetSaveData()
        {
            // Replaces the loaded attributes with an empty save batch, which GetSpecificsList
            // fills while walking the tree.
            _specificsList = new List<VesselSpecificAttribute>();

            HierarchyList.ToList().ForEach(x => GetSpecificsList(x));
        }

        private void GetSpecificsList(HdmManageHierarchyDataViewModel specific)
        {
            // Only dirty nodes are added. A new node (VseId null) or a node with a non-blank value
            // gets its entity filled in. An existing node whose value was cleared is flagged
            // IsDeleted, so the service receives it as a deletion.
            if (specific != null && specific.SpecificAttributeDetail != null && specific.SpecificAttributeDetail.IsDirty)
            {
                if (specific.VseId == null || !string.IsNullOrWhiteSpace(specific.SpecificAttributeDetail.AttributeValue))
                {
                    if (specific.Entity == null)
                    {
                        specific.Entity = new VesselSpecificAttribute();
                    }

                    specific.Entity.VlkIdLookupCode = VesselSpecificAttributeType.Hierarchy.GetKeyValue();
                    // The vessel id comes from the loaded header detail, not from SelectedVessel,
                    // so the header must have been loaded first.
                    specific.Entity.VesId = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Id : null;
                    specific.Entity.AttributeDetail = specific.SpecificAttributeDetail.Entity;
                }
                else if (specific.VseId != null && string.IsNullOrWhiteSpace(specific.SpecificAttributeDetail.AttributeValue))
                {
                    if (specific.Entity != null)
                    {
                        specific.Entity.IsDeleted = true;
                    }
                }

                _specificsList.Add(specific.Entity);
            }

            // Depth-first recursion, parent before children; children are visited even when the
            // parent is not dirty.
            if (specific != null && specific.ChildAttributeDetails != null && specific.ChildAttributeDetails.Any())
            {
                specific.ChildAttributeDetails.ToList().ForEach(item => GetSpecificsList(item));
            }
        }

        private async Task SaveHierarchyAsync()
        {
            // The busy count is raised here and lowered in the finally block, so it stays balanced
            // even when the call is cancelled.
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            UpdateResponse<List<VesselSpecificAttribute>> response = new UpdateResponse<List<VesselSpecificAttribute>>();

            // A fresh token replaces the previous one, which was released just above.
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.SaveVesselSpecificAttributes(_specificsList, true, token);


            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // The reload that follows rebuilds the tree and refills _specificsList from the
                // service.
                VMService.DialogService.AlertOnUI(MessageType.Information, "Alternate hierarchy names saved successfully.");

                Task refreshTask = RefreshHierarchyAsync();
            }


        }

        private async Task RefreshHierarchyAsync()
        {
            ReleaseCurrentCancelationToken();

            CancellationToken token = CreateCurrentCancelationToken();

            // Reloads with the current filter parameter. RaiseCommandChanges runs afterwards so
            // Save's enabled state matches the navigation context.
            await GetManageHierarchyAsync(_param);

            RaiseCommandChanges();
        }

        private bool CanSaveHierarchy()
        {
            // Node view models are given a RaiseCommandChanges callback, so edits that mark the
            // context dirty can enable Save.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        #endregion Command Methods

        #region private Methods

        /// <summary>
        /// Matches the signature of the side filter's ApplyFilterAction; the load is started but
        /// not awaited.
        /// </summary>
        private void GetVesselHierarchyList(HotelDefectManagerStartParameter parameter)
        {
            Task hierarchyTask = GetManageHierarchyAsync(parameter);
        }

        private async Task GetManageHierarchyAsync(object parameter)
        {
            // Nothing loads until the side filter and its vessel list exist.
            if (SideListFilter != null && SideListFilter.Vessels != null)
            {
                SideListFilter.IsVesselsOpen = false;

                if (SideListFilter.Filter != null)
                {
                    SelectedVessel = SideListFilter.Filter.MenuItem;
                }

                // The position is fetched before the busy block; GetVesselPosition also swaps the
                // cancellation token, which is replaced again below.
                await GetVesselPosition();

                AddIsBusy();

                ReleaseCurrentCancelationToken();

                CancellationToken token = CreateCurrentCancelationToken();

                try
                {
                    // The header detail must finish first, because both attribute calls take the
                    // vessel id from VesselHeaderDetail.VesselDetail.Id.
                    var task = new[] { GetVesselHeaderDetail(SelectedVessel.Identifier) };
                    await Task.WhenAll(task);
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (VesselHeaderDetail != null)
                {
                    // The two loads run concurrently and write separate fields. The tree is built
                    // only after both finish, because SetChildCollection reads both.
                    var attributes = new[] { GetSpecificsAttributeList(VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Id : null, token), GetVesselAttributeAync(VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Id : null, token) };

                    await Task.WhenAll(attributes);

                    if (HierarchyList != null)
                    {
                        // The old tree is cleaned before a new one is built.
                        HierarchyList.Cleanup();
                    }

                    HdmManageHierarchyDetailsCollection hierarchyList = new HdmManageHierarchyDetailsCollection(NavigationContext);

                    // When the hierarchy list is null or empty, HierarchyList is not reassigned.
                    if (_vesselAttributeList != null && _vesselAttributeList.Any())
                    {
                        // Roots are the entries with a non-blank SyaId. They are built without a
                        // saved attribute; only child nodes are paired with one.
                        _vesselAttributeList.Where(x => !string.IsNullOrWhiteSpace(x.SyaId)).ToList().ForEach((attribute) =>
                        {
                            hierarchyList.Add(new HdmManageHierarchyDataViewModel(null, NavigationContext, () => RaiseCommandChanges(), attribute));
                        });

                        if (hierarchyList != null && hierarchyList.Any())
                        {

                            hierarchyList.ToList().ForEach(x => SetChildCollection(x));
                        }

                        HierarchyList = hierarchyList;
                    }

                }
            }
        }

        /// <summary>
        /// Fills a node's children by one of two rules. A node with SyaId "A" gets the entries with
        /// no SyaId and ParentSyaId "A". A node with no SyaId but SystemAreaId " X " gets the
        /// entries with no SyaId or ParentSyaId whose trimmed ParentSystemAreaId is "X". Each child
        /// is paired with the first saved attribute whose AttributeDetail.Identifier equals the
        /// child's SystemAreaId, or null if none matches.
        /// </summary>
        private void SetChildCollection(HdmManageHierarchyDataViewModel attribute)
        {
            // Always a fresh empty collection, even when the flat list is null or nothing matches.
            attribute.ChildAttributeDetails = new HdmManageHierarchyDetailsCollection(NavigationContext);

            if (_vesselAttributeList != null)
            {

                if (!string.IsNullOrWhiteSpace(attribute.SyaId))
                {
                    // HasChild is true exactly when the same filter used below finds at least one
                    // entry.
                    attribute.HasChild = _vesselAttributeList.Any(x => x.SyaId == null && x.ParentSyaId == attribute.SyaId);

                    _vesselAttributeList.Where(x => x.SyaId == null && x.ParentSyaId == attribute.SyaId).ToList().ForEach((child) =>
                    {
                        VesselSpecificAttribute specificAttribute = null;
                        if (_specificsList != null && _specificsList.Any())
                        {
                            // This comparison is exact and untrimmed, unlike the
                            // ParentSystemAreaId match.
                            specificAttribute = _specificsList.Where(x => x.AttributeDetail != null && !string.IsNullOrWhiteSpace(x.AttributeDetail.Identifier) && x.AttributeDetail.Identifier == child.SystemAreaId).FirstOrDefault();
                        }

                        attribute.ChildAttributeDetails.Add(new HdmManageHierarchyDataViewModel(specificAttribute, NavigationContext, () => RaiseCommandChanges(), child));
                    });

                }
                else if (string.IsNullOrWhiteSpace(attribute.SyaId) && !string.IsNullOrWhiteSpace(attribute.SystemAreaId))
                {
                    attribute.HasChild = _vesselAttributeList.Any(x => x.SyaId == null && x.ParentSyaId == null && x.ParentSystemAreaId != null && x.ParentSystemAreaId.Trim() == attribute.SystemAreaId.Trim());

                    _vesselAttributeList.Where(x => x.SyaId == null && x.ParentSyaId == null && x.ParentSystemAreaId != null && x.ParentSystemAreaId.Trim() == attribute.SystemAreaId.Trim()).ToList().ForEach((child) =>
                    {
                        VesselSpecificAttribute specificAttribute = null;
                        if (_specificsList != null && _specificsList.Any())
                        {
                            specificAttribute = _specificsList.Where(x => x.AttributeDetail != null && !string.IsNullOrWhiteSpace(x.AttributeDetail.Identifier) && x.AttributeDetail.Identifier == child.SystemAreaId).FirstOrDefault();
                        }

                        attribute.ChildAttributeDetails.Add(new HdmManageHierarchyDataViewModel(specificAttribute, NavigationContext, () => RaiseCommandChanges(), child));


                    });

                }

                if (attribute.ChildAttributeDetails != null && attribute.ChildAttributeDetails.Any())
                {
                    // Recursion stops at nodes that match no entries.
                    attribute.ChildAttributeDetails.ToList().ForEach(x => SetChildCollection(x));
                }

            }
        }

        private async Task GetVesselAttributeAync(string vesselId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(vesselId))
            {

                // Each loader keeps its own busy count. If cancelled, the exception is swallowed
                // and _vesselAttributeList keeps its previous value.
                AddIsBusy();

                try
                {
                    _vesselAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetHDMVesselAttributeHierarchy(vesselId, token);

                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

            }
        }

        private async Task GetSpecificsAttributeList(string vesselId, CancellationToken token)
        {
            // A blank id skips the call, leaving the previous list in place.
            if (!string.IsNullOrWhiteSpace(vesselId))
            {

                AddIsBusy();

                try
                {
                    // Only attributes of the Hierarchy type are requested.
                    _specificsList = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest() { VesselId = vesselId, AttributeType = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.Hierarchy } }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

            }
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused for later vessels, with only its
            // VesselId changed.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();


            await VesselHeaderDetail.RefreshDetail();

            if (SelectedVessel != null
              && string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
            {
                // Fills a blank menu item label with the loaded vessel name.
                SelectedVessel.DisplayText = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null;
            }

            RemoveIsBusy();

        }

        private async Task GetVesselPosition()
        {
            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();

            List<VesselPosition> vesselPositions = null;

            VesselPosition nextPosition = null;

            // The previous position view model is cleaned and cleared first; the setter also
            // refreshes RemainingDaysStatus.
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();

                VesselNextPosition = null;
            }

            try
            {
                if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                {
                    // The service is called only when the selected vessel has a non-blank
                    // identifier; otherwise vesselPositions stays null.
                    vesselPositions = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new[] { SelectedVessel.Identifier }, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
                // Purposefully swallow the cancellation exception as it's of no importance
            }

            // The earliest DateOfArrival is taken as the next position; for arrivals on day 3 and
            // day 10, the day-3 entry is chosen.
            if (vesselPositions != null && vesselPositions.Any())
                nextPosition =
                    vesselPositions.OrderBy(x => x.DateOfArrival)
                                   .FirstOrDefault();

            // When no position is found, a view model is built from the vessel's identifier and
            // display text instead.
            VesselNextPosition = nextPosition != null ?
                new EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselPostionViewModel(nextPosition, NavigationContext) :
                new EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselPostionViewModel(NavigationContext, SelectedVessel.Identifier, SelectedVessel.DisplayText);

        }

        #endregion private Methods

        #region Event methods

        private void OnSelectedVesselChanged()
        {

        }

        #endregion Event methods

        #region Others

        /// <summary>
        /// Cleans up and clears the child view models before the base cleanup. Assigning through
        /// the setters raises change notifications.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (SideListFilter != null)
            {
                SideListFilter.ApplyFilterAction -= null;
                SideListFilter.Cleanup();
                SideListFilter = null;
            }

            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }

            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            base.Cleanup();
        }

        #endregion Others
    }
}
