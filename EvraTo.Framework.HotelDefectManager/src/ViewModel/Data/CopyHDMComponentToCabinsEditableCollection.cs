/*
 * Loads the components that can be copied across cabins and presents them as selectable view
 * models. RefreshItems sends the stored request to the marine API, stamps each result with the
 * component name and system area given to the constructor, and appends the wrapped results. Each
 * wrapped item calls the shared callback whenever its selection changes. OnSelectedItemsChanged
 * keeps the items' own IsSelected flags in line with the collection's selection count. Cleanup
 * drops the callback and the request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Login;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class CopyHDMComponentToCabinsEditableCollection : BaseEditableCollection<HDMComponentStructureResponseViewModel>
    {
        #region Private Fields

        /// <summary>
        /// Callback handed to every created item as its SelectionChanged handler.
        /// </summary>
        Action _raiseExternalCommandChanges = null;
        /// <summary>
        /// Search request for the API call; once it is null, RefreshItems adds nothing.
        /// </summary>
        HDMComponentStructureRequest _request = null;
        string _systemArea;
        string _componentName;

        #endregion Private Fields

        #region Public Methods

        public CopyHDMComponentToCabinsEditableCollection(INavigationContext navigationContext, Action raiseExternalCommandChange
            , HDMComponentStructureRequest searchRequest, string sytemArea, string componentName)
             : base(navigationContext)
        {
            _raiseExternalCommandChanges = raiseExternalCommandChange;
            _request = searchRequest;
            _systemArea = sytemArea;
            _componentName = componentName;
        }

        /// <summary>
        /// If the call is cancelled, the exception is swallowed and result stays null, so the
        /// refresh ends quietly with no items added.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            if (_request != null)
            {
                List<HDMComponentStructureResponse> result = null;

                try
                {
                    result = await VMService.DataService.SSMarineAPI.GetComponentListToCopyAcrossCabins(_request, token);
                }
                catch (OperationCanceledException) { }

                if (result != null && result.Any())
                {
                    // Overwrites the name and area on the response objects themselves, so every
                    // row shows the constructor's values, whatever the API returned.
                    result.ForEach(x =>
                    {
                        x.ComponentName = _componentName;
                        x.SystemArea = _systemArea;
                    });
                    AddRange(result.Select(x => new HDMComponentStructureResponseViewModel(x, NavigationContext) { SelectionChanged = _raiseExternalCommandChanges }).ToList());
                }
            }
        }
        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Syncs the flags in both directions. For example, with 4 items and 4 selected, all are
        /// marked selected; with 0 selected while 2 still carry IsSelected, those 2 are cleared.
        /// Mixed counts such as 2 of 4 change nothing.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable items)
        {
            if (Items != null && Items.Any())
            {
                if (ItemsCount == SelectedItemCount)
                {
                    Items.ToList().ForEach(component => component.IsSelected = true);
                }
                if (SelectedItemCount == 0 && Items.Any(x => x.IsSelected))
                {
                    Items.Where(x => x.IsSelected).ToList().ForEach(component => component.IsSelected = false);
                }
            }
        }

        /// <summary>
        /// After this, RefreshItems returns without calling the API because _request is null.
        /// </summary>
        public override void Cleanup()
        {
            _raiseExternalCommandChanges = null;
            if (_request != null)
            {
                _request = null;
            }
            base.Cleanup();
        }

        #endregion Protected Methods
    }
}
