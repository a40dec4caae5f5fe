/*
 * Loads, for one vessel and component, the list returned by the marine API's
 * GetComponentListToRemove and wraps each entry as a selectable item view model. RefreshItems
 * calls the service only when both ids are set. It stamps each result with the system area given
 * at construction, moves the matching source component to the top already selected, and then fires
 * the SelectionChange callback. The same callback is handed to every item. OnSelectedItemsChanged
 * keeps each item's IsSelected flag in step with the collection's selection count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    /// <summary>
    /// Represents the component structure across cabins for the specified vessel and component.
    /// </summary>
    public class HDMComponentAcrossCabinCollectionViewModel : BaseEditableCollection<HDMComponentStructureResponseViewModel>
    {
        /// <summary>
        /// Assigned as SelectionChanged on each item when items are created, and invoked once after
        /// a refresh that returned items; cleared in Cleanup.
        /// </summary>
        public Action SelectionChange;

        private string _vesselId;
        private string _compnentId;
        private string _systemArea;

        public HDMComponentAcrossCabinCollectionViewModel(INavigationContext context, string vesselId, string componentId, string sytemArea)
            : base(context)
        {
            _vesselId = vesselId;
            _compnentId = componentId;
            _systemArea = sytemArea;
        }

        public async override Task RefreshItems(CancellationToken token)
        {
            // Stays null when either id is blank, and then no service call is made and no items
            // are added.
            HDMComponentStructureRequest request = null;

            if (!string.IsNullOrWhiteSpace(_compnentId) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                request = new HDMComponentStructureRequest
                {
                    ComponentId = _compnentId,
                    VesselId = _vesselId
                };
            }

            // Starts empty so that a skipped or cancelled call falls through the emptiness check
            // below without adding anything.
            List<HDMComponentStructureResponse> response = new List<HDMComponentStructureResponse>();

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSMarineAPI.GetComponentListToRemove(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (response != null && response.Any())
            {
                // The request carries no system area, so the constructor's value is copied onto
                // every result before wrapping.
                response.ForEach(x => x.SystemArea = _systemArea);

                AddRange(response.Select(e => new HDMComponentStructureResponseViewModel(e, NavigationContext, false) { SelectionChanged = SelectionChange }));

                if (Items != null && Items.Any())
                {
                    //Select default component
                    var mainComponent = Items.FirstOrDefault(x => string.Equals(x.ComponentId, _compnentId));
                    if (mainComponent != null)
                    {
                        mainComponent.IsSelected = true;
                        mainComponent.IsSourceComponent = true;
                        Items.Remove(mainComponent);
                        Items.Insert(0, mainComponent);
                    }

                    // Runs after the default selection and reordering, so each item records its
                    // starting state with those settings already applied.
                    Items.ToList().ForEach(x => x.SetStartMarkDirty());
                }

                // Raised only when the response had entries.
                if (SelectionChange != null)
                {
                    SelectionChange();
                }
            }
        }

        protected override void OnSelectedItemsChanged(System.Collections.IEnumerable items)
        {
            if (Items != null && Items.Any())
            {
                // When the selection count equals the item count, as in a select-all, each item's
                // own IsSelected flag is forced true.
                if (ItemsCount == SelectedItemCount)
                {
                    Items.ToList().ForEach(component =>
                    {
                        component.IsSelected = true;
                    });
                }

                // When the selection count is zero but some items still flag themselves selected,
                // those flags are cleared so the items agree with the empty selection.
                if (SelectedItemCount == 0 && Items.Any(x => x.IsSelected))
                {
                    Items.Where(x => x.IsSelected).ToList().ForEach(component =>
                    {
                        component.IsSelected = false;
                    });
                }
            }
        }

        #region Cleanup

        public override void Cleanup()
        {
            // The callback is dropped before base cleanup so that items and callers no longer
            // reach it through this collection.
            SelectionChange = null;

            base.Cleanup();
        }

        #endregion
    }
}
