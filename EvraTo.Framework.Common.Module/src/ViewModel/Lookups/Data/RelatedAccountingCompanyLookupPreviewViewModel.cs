/*
 * Runs a paged search for accounting companies related to a given one and shows each match as a
 * lookup row. RelatedAccountingCompanyLookupPreviewViewModel holds a
 * RelatedAccountingCompanyRequest that callers fill with the company id and search terms. GetItems
 * copies the current page request into it, sends it to the finance API and puts each response in a
 * RelatedAccountingCompanyLookupWrapper inside a BaseScrollItem. The server's paging figures go
 * into the ScrollResult unchanged. Selection changes go to OnSelectedItemChange, and Cleanup
 * clears the request and callback before the base cleanup.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseScrollCollection{EvraTo.Framework.Common.ViewModel.BaseScrollItem{RelatedAccountingCompanyLookupWrapper}}" />
    public class RelatedAccountingCompanyLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<RelatedAccountingCompanyLookupWrapper>>
    {
        public RelatedAccountingCompanyLookupPreviewViewModel(RelatedAccountingCompanyRequest relatedAccountingCompany)
        {
            _relatedAccountingCompany = relatedAccountingCompany;
        }

        #region Private members

        /// <summary>
        /// Shared with the caller through RelatedAccountingCompany; GetItems writes PagedRequest on
        /// this same object, so the caller's request carries the last page asked for.
        /// </summary>
        private RelatedAccountingCompanyRequest _relatedAccountingCompany;

        #endregion

        #region Public Properties

        public RelatedAccountingCompanyRequest RelatedAccountingCompany { get => _relatedAccountingCompany; set => _relatedAccountingCompany = value; }

        public Action OnSelectedItemChange;
        #endregion


        #region Protected Method
        /// <summary>
        /// Searches related accounting companies page by page; the response paging is copied
        /// through.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<RelatedAccountingCompanyLookupWrapper>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // A search runs only when a base company id is given and at least one of the search
            // string or the searched company id is non-empty; otherwise the empty result is
            // returned without a call.
            if (RelatedAccountingCompany != null &&
                !string.IsNullOrWhiteSpace(RelatedAccountingCompany.AccountingCompanyId) &&
                (!string.IsNullOrEmpty(RelatedAccountingCompany.SearchString)
                || !string.IsNullOrEmpty(RelatedAccountingCompany.SearchAccountingCompanyId)))
            {
                // Set before the call so the server returns the page the base collection is
                // loading.
                RelatedAccountingCompany.PagedRequest = request;

                AddIsBusy();

                try
                {
                    // A null response, a null Result or an empty Result all fall through to the
                    // empty result below.
                    var items = await VMService.DataService.SSFinanceAPI.GetRelatedAccountingCompanyDetails(RelatedAccountingCompany, token);
                    if (items != null && items.Result != null && items.Result.Any())
                    {
                        // PageNumber is taken from the page the server returned.
                        PagedResponse<List<BaseScrollItem<RelatedAccountingCompanyLookupWrapper>>> data
                             = new PagedResponse<List<BaseScrollItem<RelatedAccountingCompanyLookupWrapper>>>()
                             {
                                 Result = items.Result.Select(x => new BaseScrollItem<RelatedAccountingCompanyLookupWrapper>(new RelatedAccountingCompanyLookupWrapper(x, NavigationContext, false))).ToList(),
                                 TotalPages = items.TotalPages,
                                 TotalRecords = items.TotalRecords,
                                 PageSize = items.PageSize,
                                 PageNumber = items.PageNumber,
                             };

                        return new ScrollResult<List<BaseScrollItem<RelatedAccountingCompanyLookupWrapper>>>(data.Result,
                            data.TotalPages,
                            data.TotalRecords,
                            data.PageSize,
                            data.PageNumber);
                    }
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    // Runs on every path, including the return inside try, so each AddIsBusy is
                    // matched; a cancellation is swallowed and ends in the empty result.
                    RemoveIsBusy();
                }
            }

            return ScrollResult<List<BaseScrollItem<RelatedAccountingCompanyLookupWrapper>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }
        #endregion

        #region Public Method

        public override void Cleanup()
        {
            RelatedAccountingCompany = null;
            OnSelectedItemChange = null;
            base.Cleanup();
        }

        #endregion
    }

    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseEntityWrapper&lt;EvraTo.Framework.Common.Model.Finance.RelatedAccountingCompanyResponse&gt;" />
    public partial class RelatedAccountingCompanyLookupWrapper : BaseEntityWrapper<RelatedAccountingCompanyResponse>
    {
        /// <summary>
        /// isStartMarkingDirty is passed on to the base; GetItems passes false for rows built from
        /// search results.
        /// </summary>
        public RelatedAccountingCompanyLookupWrapper(RelatedAccountingCompanyResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        #region Public  

        public string AccountingCompanyId
        {
            get
            {
                return Entity != null
                        ? Entity.AccountingCompanyId
                        : null;
            }
            // With no entity the value is ignored. Dirty marking happens only when the value
            // differs, but the change notification is raised on every set, even with an equal
            // value.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))

                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity != null
                        ? Entity.VesselName
                        : null;
            }
            // Follows the same rule as AccountingCompanyId: ignored without an entity, marked
            // dirty only on a real change, and notified on every set.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))

                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Read-only, and not notified by the setters above. An id "100" with vessel "V" shows as
        /// "100 - V"; a blank id gives an empty string even when a vessel name is set.
        /// </summary>
        public string Display
        {
            get
            {
                return (Entity != null && !string.IsNullOrWhiteSpace(Entity.AccountingCompanyId))
                ? $"{Entity.AccountingCompanyId} - {Entity.VesselName}"
                : "";
            }
        }

        #endregion
    }
}
