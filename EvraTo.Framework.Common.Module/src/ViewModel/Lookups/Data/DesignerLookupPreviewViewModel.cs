/*
 * Turns a designer name and an optional component category id into a paged designer search and
 * wraps each returned Lookup in a scroll item for the base collection. GetItems reads DesignerName
 * and ComponentCategoryId each time it runs and sends them as the request's SearchText and
 * SystemAreaId. Busy state is raised only around the service call, and a cancelled call ends in an
 * empty result. Selection changes are relayed to an optional callback, which Cleanup clears before
 * the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    /// <summary>
    /// Pages designer lookups from the maintenance service, optionally scoped to a component
    /// category through SystemAreaId.
    /// </summary>
    public class DesignerLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<Lookup>>
    {
        #region fields

        private string _designerName;
        /// <summary>
        /// Fixed after construction because its setter is private; it is sent as SystemAreaId
        /// unchanged, including when it is null.
        /// </summary>
        private string _componentCategoryId;

        #endregion

        #region events

        public Action OnSelectedItemChange;

        #endregion

        #region properties

        /// <summary>
        /// Publicly settable and read again on every GetItems call, so a new value takes effect on
        /// the next fetch.
        /// </summary>
        public string DesignerName
        {
            get { return _designerName; }
            set { _designerName = value; }
        }

        public string ComponentCategoryId
        {
            get { return _componentCategoryId; }
            private set { _componentCategoryId = value; }
        }

        #endregion

        #region constructors

        public DesignerLookupPreviewViewModel(INavigationContext context, string designerName, string componentCategoryId) : base(context)
        {
            DesignerName = designerName;
            ComponentCategoryId = componentCategoryId;
        }

        #endregion

        #region methods

        protected override async Task<ScrollResult<List<BaseScrollItem<Lookup>>>> GetItems(PagedRequest request, CancellationToken cancellationToken)
        {
            ComponentAttributeRequest componentAttributeRequest = new ComponentAttributeRequest()
            {
                SearchText = DesignerName,
                SystemAreaId = ComponentCategoryId
            };

            // A blank designer name returns an empty result without calling the service or
            // touching the busy state.
            if (!string.IsNullOrWhiteSpace(componentAttributeRequest.SearchText))
            {
                // The busy counter is incremented here and decremented in finally, so it stays
                // balanced on success, cancellation or error.
                AddIsBusy();

                // Stays null when the call is cancelled, so the check below falls through to the
                // empty result.
                PagedResponse<List<Lookup>> data = null;
                try
                {
                    data = await VMService.DataService.VesselPMSService.SearchDesignerPaged(new CorePagedRequest<ComponentAttributeRequest>(request, componentAttributeRequest), cancellationToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new BaseScrollItem<Lookup>(x)).ToList();
                    // The service's total pages, total records, page size and page number are
                    // passed through unchanged.
                    return new ScrollResult<List<BaseScrollItem<Lookup>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<Lookup>>>.EmptyResult();
        }

        /// <summary>
        /// Runs the callback, if one is set, each time the base reports a selection change.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }

        /// <summary>
        /// Drops the callback before the base cleanup so this instance no longer references its
        /// owner; DesignerName and ComponentCategoryId are left as they are.
        /// </summary>
        public override void Cleanup()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
