/*
 * Loads a vessel's daughter craft tree and tracks which node is selected.
 * GetDaughterCraftTreeAsync fetches the tree and wraps the response as a single root node. It then
 * selects either the node for a vessel id stored earlier by SetSelectedVesselId or the root. The
 * SelectedItem setter forwards non-null changes to the OnSelectedChanged callback, while private
 * selection writes the field and raises only the property notification, skipping the callback.
 * Cleanup releases the callback, the tree and the selected node.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;

using DaughterCraftCommon = EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;

namespace EvraTo.Framework.Common.Module.ViewModel.DaughterCraft
{
    public class DaughterCraftTreeViewModel : BaseViewModel
    {
        #region Datamembers
        /// <summary>
        /// Invoked only from the SelectedItem setter; when it is null, selection changes are
        /// reported only through property change.
        /// </summary>
        public Action<DaughterCraftCommon.DaughterCraftTreeResponseViewModel> OnSelectedChanged;

        private string _vesselID;
        /// <summary>
        /// When true, the next tree load selects the node matching _vesselID instead of the root;
        /// SetSelectedVesselId sets both fields.
        /// </summary>
        private bool _initaiseFromSelectedVessel;

        private DaughterCraftCommon.DaughterCraftTreeResponseViewModel _selectedItem;
        public DaughterCraftCommon.DaughterCraftTreeResponseViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // The callback runs only when Set returns true and the new value is non-null, so
                // reassigning the same node or clearing the selection never reaches
                // OnSelectedChanged.
                bool hasChanged = Set(() => SelectedItem, ref _selectedItem, value);
                if (hasChanged)
                {
                    if (OnSelectedChanged != null && SelectedItem != null)
                    {
                        OnSelectedChanged(SelectedItem);
                    }
                }
            }
        }

        private SpecialisedObservableCollection<DaughterCraftCommon.DaughterCraftTreeResponseViewModel> _daughterCraftTree;
        public SpecialisedObservableCollection<DaughterCraftCommon.DaughterCraftTreeResponseViewModel> DaughterCraftTree
        {
            get { return _daughterCraftTree; }
            set
            {
                Set(() => DaughterCraftTree, ref _daughterCraftTree, value);
            }
        }

        #endregion Datamembers

        #region Constructors
        public DaughterCraftTreeViewModel()
        {
        }

        /// <summary>
        /// A craft tree whose selection changes are passed to <paramref name="onSelectedChanged"/>.
        /// </summary>
        public DaughterCraftTreeViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, Action<DaughterCraftCommon.DaughterCraftTreeResponseViewModel> onSelectedChanged)
            : base(navigationContext)
        {
            OnSelectedChanged = onSelectedChanged;
        }
        #endregion Constructors

        #region Methods
        public async Task GetDaughterCraftTreeAsync()
        {
            // Marks the view model busy; the finally block makes sure the matching RemoveIsBusy
            // runs even if the call throws.
            AddIsBusy();

            var response = default(EvraTo.Framework.Common.Model.Marine.DaughterCraft.DaughterCraftTreeResponse);

            // The current cancellation token is released and replaced before the request, and the
            // new token is passed to the call.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // If this throws, the exception is swallowed below and response stays null, so the
                // existing tree and selection are left as they were.
                response = await VMService.DataService.SSMarineDaughterCraftAPI.GetDaughterCraftTreeForVessel(token);
            }
            catch (Exception)
            {
                
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                // The whole response becomes the only root node, so the new collection always
                // holds exactly one item.
                var responseViewModel = new DaughterCraftCommon.DaughterCraftTreeResponseViewModel(response, NavigationContext, false);

                var daughterCraftTree = new SpecialisedObservableCollection<DaughterCraftCommon.DaughterCraftTreeResponseViewModel>(NavigationContext) {
                    responseViewModel
                };

                DaughterCraftTree = daughterCraftTree;
                if (_initaiseFromSelectedVessel)
                {
                    // Selection is written privately, so loading never invokes OnSelectedChanged;
                    // if no node matches, _selectedItem is left unchanged.
                    SetSelectedItemFromVesselId(_vesselID, true);
                }
                else
                {
                    // With a single root this selects the root, setting the field directly so only
                    // the property notification is raised.
                    _selectedItem = DaughterCraftTree.FirstOrDefault();
                    RaisePropertyChanged(() => SelectedItem);
                }
            }
        }

        /// <summary>
        /// Searches only the root nodes and their direct children and stops at the first Identifier
        /// match. For example, with root R whose children are A and B, B's id selects B, while a
        /// grandchild's id selects nothing. A null, empty or whitespace id, or a tree not yet
        /// loaded, does nothing.
        /// </summary>
        public void SetSelectedItemFromVesselId(string vesselId, bool setPrivate = false)
        {
            if (string.IsNullOrWhiteSpace(vesselId) == false && DaughterCraftTree != null)
            {
                foreach (var item in DaughterCraftTree)
                {
                    if (item.Identifier == vesselId)
                    {
                        // setPrivate bypasses the setter, so OnSelectedChanged does not fire;
                        // otherwise the setter fires it when the node differs from the current
                        // selection.
                        if (setPrivate)
                        {
                            _selectedItem = item;
                            RaisePropertyChanged(() => SelectedItem);
                        }
                        else
                        {
                            SelectedItem = item;
                        }
                        return;
                    }
                    else
                    {
                        if (item.Children != null && item.Children.Count > 0)
                        {
                            foreach (var child in item.Children)
                            {
                                if (child.Identifier == vesselId)
                                {
                                    if (setPrivate)
                                    {
                                        _selectedItem = child;
                                        RaisePropertyChanged(() => SelectedItem);
                                    }
                                    else
                                    {
                                        SelectedItem = child;
                                    }
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the vessel whose node the next loaded tree selects; without
        /// <paramref name="initialiseFromSelectedVessel"/> the root node is selected instead.
        /// </summary>
        public void SetSelectedVesselId(bool initialiseFromSelectedVessel, string vesselId)
        {
            // These values only take effect on the next GetDaughterCraftTreeAsync, so this must be
            // called before the load for it to change the selection.
            _initaiseFromSelectedVessel = initialiseFromSelectedVessel;
            _vesselID = vesselId;
        }

        /// <summary>
        /// Performs the same two-level search as SetSelectedItemFromVesselId with setPrivate true,
        /// selecting the match without invoking OnSelectedChanged.
        /// </summary>
        public void SetPrivateSelectedItemFromVesselId(string vesselId)
        {
            if (string.IsNullOrWhiteSpace(vesselId) == false && DaughterCraftTree != null)
            {
                foreach (var item in DaughterCraftTree)
                {
                    if (item.Identifier == vesselId)
                    {
                        _selectedItem = item;
                        RaisePropertyChanged(() => SelectedItem);
                        return;
                    }
                    else
                    {
                        if (item.Children != null && item.Children.Count > 0)
                        {
                            foreach (var child in item.Children)
                            {
                                if (child.Identifier == vesselId)
                                {
                                    _selectedItem = child;
                                    RaisePropertyChanged(() => SelectedItem);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        public override void Cleanup()
        {
            // The callback is cleared first; then the tree and selected node are cleaned up and
            // their fields are nulled directly, which raises no property notifications.
            OnSelectedChanged = null;
            if (_daughterCraftTree != null)
            {
                _daughterCraftTree.Cleanup();
                _daughterCraftTree = null;
            }
            if (_selectedItem != null)
            {
                _selectedItem.Cleanup();
                _selectedItem = null;
            }
            base.Cleanup();
        }
        #endregion Methods
    }
}
