/*
 * Loads a vessel's inspection items page by page and lets the view filter the loaded items by open
 * or closed state without reloading. SearchOrder stores the search parameters and calls Refresh,
 * which leads the base collection to GetItems. GetItems reads _searchParameters, so SearchOrder
 * must run before any load. ToggleVisibilityBasedOnFilter sets IsHidden on the loaded items and
 * then raises change notifications for the four counts. Each count is recomputed from Items on
 * every read. Selection changes are passed on through the SelectedItemChanged action.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using InspectionTypeEnum = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.InspectionTypeEnum;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Note : dont collapse it, it might be in use
    /// </summary>
    public class LinkInspectionDetailsScrollCollection : BaseScrollCollection<VesselInspectionItemViewModel>
    {

        //vessel id
        private string _vesselId;

        /// <summary>
        /// The current search parameters.
        /// </summary>
        private InspectionsOverviewForVesselsRequest _searchParameters;

        /// <summary>
        /// The currently selected inspection type filter.
        /// </summary>
        private InspectionTypeEnum _selectedInspectionType;

        /// <summary>
        /// this fuctions as a event, we sub to it when we are creating this and let it know what should
        /// happen when the item is selected
        /// </summary>
        public Action SelectedItemChanged;

        /// <summary>
        /// All count
        /// </summary>
        private int _allCount;
        /// <summary>
        /// AllCount value.
        /// </summary>
        public int AllCount
        {
            // The count is recomputed from Items on every read, and the backing field only keeps
            // the last value returned.
            get
            {
                return _allCount= this.Items != null ? this.Items.Count(): 0;
            }
        }

        /// <summary>
        /// Open count
        /// </summary>
        private int _openCount;
        /// <summary>
        /// OpenCount value.
        /// </summary>
        public int OpenCount
        {
            get
            {
                // An item counts as open when it has no DateClosed value.
                return _openCount = this.Items != null ? this.Items.Count(x => !x.DateClosed.HasValue) : 0;
            }
        }

        /// <summary>
        /// Closed count
        /// </summary>
        private int _closedCount;
        /// <summary>
        /// ClosedCount value.
        /// </summary>
        public int ClosedCount
        {
            get
            {
                // An item counts as closed when DateClosed has a value, so OpenCount plus
                // ClosedCount equals AllCount.
                return _closedCount = this.Items != null ? this.Items.Count(x => x.DateClosed.HasValue) : 0; ;
            }
        }


        /// <summary>
        /// Inspection count
        /// </summary>
        private int _inspectionCount;
        /// <summary>
        /// InspectionCount value.
        /// </summary>
        public int InspectionCount
        {
            get
            {
                // Only items that are not hidden are counted, so this follows the current filter.
                // For example, with 3 open and 2 closed items and the Closed filter applied, it
                // returns 2.
                return _inspectionCount = this.Items != null ? this.Items.Count(x => !x.IsHidden) : 0; ;
            }
        }


        /// <summary>
        /// The vessel id is kept, but the request built in GetItems comes only from the parameters
        /// given to SearchOrder.
        /// </summary>
        public LinkInspectionDetailsScrollCollection(INavigationContext context, string vesselId) : base(context, false)
        {
            this.AutoPage = true;
            this._vesselId = vesselId;
        }

        protected override async Task<ScrollResult<List<VesselInspectionItemViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<VesselInspectionMenuItem>> inspectionsDetails = null;

            // The busy flag is raised before the call and removed in the finally block. It is
            // therefore cleared whether the call completes, is cancelled or throws.
            this.AddIsBusy();
           
            try
            {
                // This sets IsAllSelected on the same object passed to SearchOrder, so the
                // caller's request is changed too, on every page.
                _searchParameters.IsAllSelected = true;

                CorePagedRequest<InspectionsOverviewForVesselsRequest> pagedRequest = new CorePagedRequest<InspectionsOverviewForVesselsRequest>(request, _searchParameters);

                // ConfigureAwait(true) resumes on the captured context, so RemoveIsBusy and the
                // item creation below run there.
                inspectionsDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselInspectionDetailList(pagedRequest, token).ConfigureAwait(true);

            }
            catch (OperationCanceledException)
            {
                //expected behavior from a cancelled task
            }
            finally
            {
                this.RemoveIsBusy();//ui thread
            }

            if (inspectionsDetails != null && inspectionsDetails.Result != null && inspectionsDetails.Result.Any())
            {
                // Each item gets the InspectionsFilter from the current search parameters.
                List<VesselInspectionItemViewModel> items = inspectionsDetails.Result.Select(x => new VesselInspectionItemViewModel(x, _searchParameters.InspectionsFilter, this.NavigationContext)).ToList();

                if (items != null && items.Any())
                {
                    return new ScrollResult<List<VesselInspectionItemViewModel>>(items, inspectionsDetails.TotalPages, inspectionsDetails.TotalRecords, inspectionsDetails.PageSize, inspectionsDetails.PageNumber);
                }
            }

            // When no items come back, for example after a cancellation, the selection is cleared
            // before the empty page is returned.
            this.SelectedItem = null;
            return ScrollResult<List<VesselInspectionItemViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Called when the <see cref="SelectedItem"/> is changed
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // When no handler is attached, a selection change does nothing here.
            if (this.SelectedItemChanged != null)
            {
                this.SelectedItemChanged();
            }
        }
        /// <summary>
        /// The inspection type is only recorded here; loading itself uses just the search
        /// parameters.
        /// </summary>
        public void SearchOrder(InspectionsOverviewForVesselsRequest searchParameters,InspectionTypeEnum selectedInspectionType)
        {
            this._selectedInspectionType = selectedInspectionType;
            _searchParameters = searchParameters;
            this.Refresh();
        }
        /// <summary>
        /// Items are only touched when some are loaded, but the count notifications are raised in
        /// every case. A value other than All, Open or Closed clears the selection and leaves
        /// IsHidden as it was.
        /// </summary>
        public void ToggleVisibilityBasedOnFilter(InspectionTypeEnum enumeration)
        {
            if (this.Items != null && this.Items.Any())
            {
                _selectedInspectionType = enumeration;
                //we need it null incase we selected something that is going to get filtered out
                SelectedItem = null;

                if (enumeration == InspectionTypeEnum.All)
                {
                    this.Items.ForEach(x => x.IsHidden = false);
                }
                else if (enumeration == InspectionTypeEnum.Open)
                {
                    this.Items.ForEach(x =>
                    {
                        // Under the Open filter, items with a DateClosed value are hidden and the
                        // rest are shown.
                        if (!x.DateClosed.HasValue) x.IsHidden = false;
                        else x.IsHidden = true;
                    });
                }
                else if (enumeration == InspectionTypeEnum.Closed)
                {
                    this.Items.ForEach(x =>
                    {
                        if (x.DateClosed.HasValue) x.IsHidden = false;
                        else x.IsHidden = true;
                    });
                }
            }
            // The counts are raised after IsHidden changes, so InspectionCount reflects the new
            // filter.
            RaiseCountPropertyChange();
        }

        /// <summary>
        /// Only these four count properties are raised, which lets bindings re-read the counts
        /// after the items or the filter change.
        /// </summary>
        public void RaiseCountPropertyChange()
        {
            RaisePropertyChanged(() => this.AllCount);
            RaisePropertyChanged(() => this.OpenCount);
            RaisePropertyChanged(() => this.ClosedCount);
            RaisePropertyChanged(() => this.InspectionCount);
        }
        public override void Cleanup()
        {
            // The action is dropped so the owner is no longer called after cleanup.
            if (this.SelectedItemChanged is not null)
            {
                this.SelectedItemChanged = null;
            }
            base.Cleanup();
        }
        
    }
}
