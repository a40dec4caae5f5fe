/*
 * Loads hazardous-occurrence previews for a lookup list and wraps each one for display.
 * HazOccLookupPreviewViewModel keeps the filter and report id given at construction. When the base
 * scroll collection asks for items, it passes both to the vessel hazardous-occurrence service and
 * puts each returned preview in a hazOccLookupWrapper inside a BaseScrollItem. Selection changes
 * are forwarded to the OnSelectedItemChange callback, and Cleanup drops the filter and callback
 * before the base cleanup.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.HazardousOccurrences;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseScrollCollection{EvraTo.Framework.Common.ViewModel.BaseScrollItem{hazOccLookupWrapper}}" />
    public class HazOccLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<hazOccLookupWrapper>>
    {
        #region Private members

        private string _reportID;
        /// <summary>
        /// Null after Cleanup, which makes GetItems return the empty result.
        /// </summary>
        private IncidentFilter _hazOccFilter;

        #endregion


        #region Public  

        public IncidentFilter HazOccFilter { get => _hazOccFilter; private set => _hazOccFilter = value; }

        /// <summary>
        /// Set by the owner of the lookup and invoked with no arguments each time the base reports
        /// a selection change.
        /// </summary>
        public Action OnSelectedItemChange;

        #endregion

        #region Constructor
        public HazOccLookupPreviewViewModel(INavigationContext context, IncidentFilter filter , string reportId) : base(context, false)
        {
            _hazOccFilter = filter;
            _reportID = reportId;
        }
        #endregion

        #region Protected Method
        /// <summary>
        /// The paging in request is not sent to the service, so each call yields the whole result
        /// as one page. For 7 previews the result is built as 1 total page, 7 records, page size 7
        /// and page number 1.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<hazOccLookupWrapper>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Without a filter, or with no vessel ids selected, the service is not called and the
            // empty result is returned.
            if (_hazOccFilter != null && _hazOccFilter.VesselIds.Any())
            {
                AddIsBusy();

                List<IncidentPreview> items = null;

                try
                {
                    // A cancelled request leaves items null and falls through to the empty result;
                    // the busy counter is still decremented in finally.
                    items = await VMService.DataService.VesselHazoccService.GetIncidentPreviewsForParent(_hazOccFilter, _reportID, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (items != null && items.Any())
                {
                    List<BaseScrollItem<hazOccLookupWrapper>> data = new List<BaseScrollItem<hazOccLookupWrapper>>();
                    data = items.Select(x => new BaseScrollItem<hazOccLookupWrapper>(new hazOccLookupWrapper(x))).ToList();
                    return new ScrollResult<List<BaseScrollItem<hazOccLookupWrapper>>>(data, 1, data.Count, data.Count, 1);
                }
            }

            return ScrollResult<List<BaseScrollItem<hazOccLookupWrapper>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if(OnSelectedItemChange!= null)
            {
                OnSelectedItemChange();
            }
        }
        #endregion

        #region Public Method

        public override void Cleanup()
        {
            HazOccFilter = null;
            OnSelectedItemChange = null;
            base.Cleanup();
        }

        #endregion
    }

    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseScrollItem{EvraTo.Contracts.Custom.HazardousOccurrences.IncidentPreview}" />
    public partial class hazOccLookupWrapper : BaseScrollItem<IncidentPreview>
    {
        /// <summary>
        /// An empty wrapper; the incident is set through Entity.
        /// </summary>
        public hazOccLookupWrapper()
        {
        }

        public hazOccLookupWrapper(IncidentPreview entity)
            : base(entity)
        {
        }

        #region Public  

        /// <summary>
        /// A reference "R-1" with type "T" shows as "R-1 [T]"; without an entity the text is empty.
        /// </summary>
        public string Display => Entity != null
                ? $"{Entity.ShipReferenceNumber} [{Entity.Type}]" : string.Empty;
        public string ReportID => Entity != null
               ? Entity.Identifier : string.Empty;

        public string VesselName => Entity != null ? Entity.VesselName : "";

        public string ShipReferenceNumber => Entity != null ? Entity.ShipReferenceNumber : "";

        public string VesselId => Entity != null ? Entity.VesselId : "";

        public string ReportType => Entity != null ? Entity.Type : "";

        public string ReportClass => Entity != null ? Entity.Class : "";

        public DateTime IncidentDate => Entity.IncidentDate;

        /// <summary>
        /// Unlike ReportType, which yields an empty string, this yields null when no entity is set.
        /// </summary>
        public string Type => Entity != null ? Entity.Type : null;
      
        #endregion

    }
}
