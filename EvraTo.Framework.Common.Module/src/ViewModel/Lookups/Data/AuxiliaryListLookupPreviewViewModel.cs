/*
 * Loads one kind of auxiliary code into a paged, scrolling lookup list. The constructor fixes the
 * kind (AuxName), the accounting company and the starting search text. ShortCode and
 * ExcludeDeletedCompanyServices can be set afterwards, and every filter value is read again each
 * time GetItems runs. GetItems picks one accounts-service call for the kind, wraps each returned
 * AuxiliaryResponse in an AuxiliaryListLookupWrapper tagged with that kind, and passes the
 * response's paging figures into a ScrollResult. Selection changes are forwarded through the
 * OnSelectedItemChange callback, which Cleanup clears before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    /// <summary>
    /// Class used to display a list of auxiliary
    /// </summary>
    public class AuxiliaryListLookupPreviewViewModel : BaseScrollCollection<AuxiliaryListLookupWrapper>
    {
        /// <summary>
        /// The on selected item change
        /// </summary>
        public Action OnSelectedItemChange;

        /// <summary>
        /// Gets the search text.
        /// </summary>
        /// <value>The search text.</value>
        public string SearchText
        {
            get { return _searchText; }
            set { _searchText = value; }
        }
        /// <summary>
        /// Every branch of GetItems copies this into its request as SearchText. A new value only
        /// takes effect on the next page load.
        /// </summary>
        private string _searchText;

        /// <summary>
        /// Gets the short code.
        /// </summary>
        /// <value>The short code.</value>
        public string ShortCode
        {
            get { return _shortCode; }
            set { _shortCode = value; }
        }
        /// <summary>
        /// There is no constructor parameter for this, so it stays null unless set before items are
        /// loaded. Every branch copies it into its request.
        /// </summary>
        private string _shortCode;

        /// <summary>
        /// Gets the aux name.
        /// </summary>
        /// <value>The aux name.</value>
        public Auxiliary AuxName
        {
            get { return _auxName; }
            // The private setter means the kind chosen in the constructor stays the same for the
            // lifetime of the view model.
            private set { _auxName = value; }
        }
        /// <summary>
        /// Chooses the branch in GetItems. A value that matches none of the branches leaves the
        /// response null, and the method returns an empty result.
        /// </summary>
        private Auxiliary _auxName;

        /// <summary>
        /// Gets the accounting company identifier.
        /// </summary>
        /// <value>The accounting company identifier.</value>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            private set { _accountingCompanyId = value; }
        }
        /// <summary>
        /// Only the Insurance branch reads this, where it scopes the claims request.
        /// </summary>
        private string _accountingCompanyId;

        /// <summary>
        /// Defaults to false and must be set before loading. Only the DisciplineSubtype branch
        /// passes it on.
        /// </summary>
        public bool ExcludeDeletedCompanyServices;
        /// <summary>
        /// Initializes a new instance of the <see cref="AuxiliaryListLookupPreviewViewModel"/> class.
        /// </summary>
        /// <param name="searchText">The search text.</param>
        /// <param name="auxiliaryName">Name of the auxiliary.</param>
        /// <param name="accountingCompanyId">The accounting company identifier.</param>
        public AuxiliaryListLookupPreviewViewModel(string searchText, Auxiliary auxiliaryName, string accountingCompanyId) : base(false)
        {
            // These are set through private setters, so the constructor is the only place the kind
            // and the company are chosen.
            AuxName = auxiliaryName;
            AccountingCompanyId = accountingCompanyId;
            SearchText = searchText;
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        /// <returns>ScrollResult&lt;List&lt;AuxiliaryListLookupWrapper&gt;&gt;.</returns>
        protected override async Task<ScrollResult<List<AuxiliaryListLookupWrapper>>> GetItems(PagedRequest request,
            CancellationToken token)
        {
            // Most branches pass this freshly created token to the service. The CrewRank,
            // DisciplineSubtype and EntityService branches pass the method's token parameter
            // instead.
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            // A cancelled load is caught below and returns an empty result instead of propagating
            // the exception.
            try
            {
                // Remains null when AuxName matches no branch, and the null-conditional check
                // further down turns that into an empty result.
                PagedResponse<List<AuxiliaryResponse>> data = null;

                // Insurance is the only kind whose request includes AccountingCompanyId. The
                // search filter is nested inside the claims request.
                if (AuxName == Auxiliary.Insurance)
                {
                    // Each branch builds the same filter shape, with quick search turned off and
                    // the current search text and short code.
                    var searchRequest = new AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = false,
                        SearchText = SearchText,
                        ShortCode = ShortCode
                    };

                    // The paging request is combined with the kind-specific request object, so the
                    // service receives both the page position and the filter.
                    data = await VMService.DataService.AccountsServiceCoreAPI.GetInsuranceClaimsByCoyIdPaged(new CorePagedRequest<GetInsuranceClaimsByCoyIdRequest>(request, new GetInsuranceClaimsByCoyIdRequest
                    {
                        AccountingCompanyId = AccountingCompanyId,
                        SearchRequest = searchRequest
                    }), cancelToken);
                }
                else if (AuxName == Auxiliary.General)
                {
                    var searchRequest = new AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = false,
                        SearchText = SearchText,
                        ShortCode = ShortCode
                    };
                    // General uses AuxCodeType.General with IsVesselAux true. Service and Entity
                    // also set it true, while the kinds from Area onward set it false.
                    data = await VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new CorePagedRequest<GetGeneralAuxListByTypePagedRequest>(request, new GetGeneralAuxListByTypePagedRequest
                    {
                        AuxCodeType = AuxCodeType.General,
                        SearchRequest = searchRequest,
                        IsVesselAux = true
                    }), cancelToken);
                }
                else if (AuxName == Auxiliary.Nationality)
                {
                    var searchRequest = new AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = false,
                        SearchText = SearchText,
                        ShortCode = ShortCode
                    };
                    // The nationality lookup takes only the search filter and not the paging
                    // request, so it returns its matches in a single call.
                    var dataTemp = await VMService.DataService.AccountsServiceCoreAPI.GetNationalityLookup(searchRequest, cancelToken);

                    // Wraps the unpaged list in a single-page response so it fits the same result
                    // path. For example, 12 nationalities give TotalPages 1, TotalRecords 12 and
                    // PageSize 1, and PageNumber is left at its default.
                    data = new PagedResponse<List<AuxiliaryResponse>>();
                    // Only Identifier and Description are copied, so ShortCode stays null.
                    // ShortCodeDesc then falls back to the identifier for these rows.
                    data.Result = dataTemp.Select(x => new AuxiliaryResponse
                    {
                        Identifier = x.Identifier,
                        Description = x.Description
                    }).ToList();
                    data.TotalPages = 1;
                    data.TotalRecords = dataTemp.Count();
                    data.PageSize = 1;
                }
                else if (AuxName == Auxiliary.CrewRank)
                {
                    // Crew ranks use their own request type, which carries the filter fields
                    // directly instead of an AuxiliarySearchRequestForLookUp.
                    data = await VMService.DataService.AccountsServiceCoreAPI.GetCrewRankListForAuxPaged(new CorePagedRequest<GetCrewRankListForAuxRequest>(request, new GetCrewRankListForAuxRequest
                    {
                        SearchText = SearchText,
                        ShortCode = ShortCode,
                        IsQuickSearch = false
                    }), token);
                }
                else if (AuxName == Auxiliary.DisciplineSubtype)
                {
                    // This is the only branch that forwards ExcludeDeletedCompanyServices to the
                    // service.
                    var searchRequest = new AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = false,
                        SearchText = SearchText,
                        ShortCode = ShortCode,
                        ExcludeDeletedCompanyServices = ExcludeDeletedCompanyServices
                    };
                    // The search filter itself is the paged payload here, with no wrapper request
                    // around it.
                    data = await VMService.DataService.AccountsServiceCoreAPI.GetVesselAuxListPaged(new CorePagedRequest<AuxiliarySearchRequestForLookUp>(request, searchRequest), token);
                }
                else if (AuxName == Auxiliary.Service)
                {
                    var searchRequest = new AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = false,
                        SearchText = SearchText,
                        ShortCode = ShortCode
                    };

                    // Service maps to AuxCodeType.VesselAccounts rather than a code type of the
                    // same name.
                    data = await VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new CorePagedRequest<GetGeneralAuxListByTypePagedRequest>(request, new GetGeneralAuxListByTypePagedRequest
                    {
                        AuxCodeType = AuxCodeType.VesselAccounts,
                        SearchRequest = searchRequest,
                        IsVesselAux = true
                    }), cancelToken);
                }
                else if (AuxName == Auxiliary.Entity)
                {
                    var searchRequest = new AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = false,
                        SearchText = SearchText,
                        ShortCode = ShortCode
                    };

                    data = await VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new CorePagedRequest<GetGeneralAuxListByTypePagedRequest>(request, new GetGeneralAuxListByTypePagedRequest
                    {
                        AuxCodeType = AuxCodeType.Entity,
                        SearchRequest = searchRequest,
                        IsVesselAux = true
                    }), cancelToken);
                }
                else if (AuxName == Auxiliary.EntityService)
                {
                    var searchRequest = new AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = false,
                        SearchText = SearchText,
                        ShortCode = ShortCode
                    };

                    // Entity services use a dedicated paged call that takes the search filter
                    // directly.
                    data = await VMService.DataService.AccountsServiceCoreAPI.GetEntityVesselAuxListPaged(new CorePagedRequest<AuxiliarySearchRequestForLookUp>(request, searchRequest), token);
                }
                else if (AuxName == Auxiliary.Area)
                {
                    var searchRequest = new AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = false,
                        SearchText = SearchText,
                        ShortCode = ShortCode
                    };

                    // From here on, each kind passes the same kind of general-list request. Only
                    // AuxCodeType differs between them, and IsVesselAux is false for all of them.
                    data = await VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new CorePagedRequest<GetGeneralAuxListByTypePagedRequest>(request, new GetGeneralAuxListByTypePagedRequest
                    {
                        AuxCodeType = AuxCodeType.Area,
                        SearchRequest = searchRequest,
                        IsVesselAux = false
                    }), cancelToken);
                }
                else if (AuxName == Auxiliary.Branch)
                {
                    var searchRequest = new AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = false,
                        SearchText = SearchText,
                        ShortCode = ShortCode
                    };

                    data = await VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new CorePagedRequest<GetGeneralAuxListByTypePagedRequest>(request, new GetGeneralAuxListByTypePagedRequest
                    {
                        AuxCodeType = AuxCodeType.Branch,
                        SearchRequest = searchRequest,
                        IsVesselAux = false
                    }), cancelToken);
                }
                else if (AuxName == Auxiliary.BusinessActivity)
                {
                    var searchRequest = new AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = false,
                        SearchText = SearchText,
                        ShortCode = ShortCode
                    };

                    data = await VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new CorePagedRequest<GetGeneralAuxListByTypePagedRequest>(request, new GetGeneralAuxListByTypePagedRequest
                    {
                        AuxCodeType = AuxCodeType.BusinessActivity,
                        SearchRequest = searchRequest,
                        IsVesselAux = false
                    }), cancelToken);
                }
                else if (AuxName == Auxiliary.Department)
                {
                    var searchRequest = new AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = false,
                        SearchText = SearchText,
                        ShortCode = ShortCode
                    };

                    data = await VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new CorePagedRequest<GetGeneralAuxListByTypePagedRequest>(request, new GetGeneralAuxListByTypePagedRequest
                    {
                        AuxCodeType = AuxCodeType.Department,
                        SearchRequest = searchRequest,
                        IsVesselAux = false
                    }), cancelToken);
                }
                else if (AuxName == Auxiliary.FunctionalCurrency)
                {
                    var searchRequest = new AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = false,
                        SearchText = SearchText,
                        ShortCode = ShortCode
                    };

                    data = await VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new CorePagedRequest<GetGeneralAuxListByTypePagedRequest>(request, new GetGeneralAuxListByTypePagedRequest
                    {
                        AuxCodeType = AuxCodeType.FunctionalCurrency,
                        SearchRequest = searchRequest,
                        IsVesselAux = false
                    }), cancelToken);
                }
                else if (AuxName == Auxiliary.SubArea)
                {
                    var searchRequest = new AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = false,
                        SearchText = SearchText,
                        ShortCode = ShortCode
                    };

                    data = await VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new CorePagedRequest<GetGeneralAuxListByTypePagedRequest>(request, new GetGeneralAuxListByTypePagedRequest
                    {
                        AuxCodeType = AuxCodeType.SubArea,
                        SearchRequest = searchRequest,
                        IsVesselAux = false
                    }), cancelToken);
                }
                else if (AuxName == Auxiliary.Team)
                {
                    var searchRequest = new AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = false,
                        SearchText = SearchText,
                        ShortCode = ShortCode
                    };

                    data = await VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new CorePagedRequest<GetGeneralAuxListByTypePagedRequest>(request, new GetGeneralAuxListByTypePagedRequest
                    {
                        AuxCodeType = AuxCodeType.Team,
                        SearchRequest = searchRequest,
                        IsVesselAux = false
                    }), cancelToken);
                }
                else if (AuxName == Auxiliary.VesselOwnership)
                {
                    var searchRequest = new AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = false,
                        SearchText = SearchText,
                        ShortCode = ShortCode
                    };

                    data = await VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new CorePagedRequest<GetGeneralAuxListByTypePagedRequest>(request, new GetGeneralAuxListByTypePagedRequest
                    {
                        AuxCodeType = AuxCodeType.VesselOwnership,
                        SearchRequest = searchRequest,
                        IsVesselAux = false
                    }), cancelToken);
                }


                else if (AuxName == Auxiliary.VesselEntity)
                {
                    var searchRequest = new AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = false,
                        SearchText = SearchText,
                        ShortCode = ShortCode
                    };

                    data = await VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new CorePagedRequest<GetGeneralAuxListByTypePagedRequest>(request, new GetGeneralAuxListByTypePagedRequest
                    {
                        AuxCodeType = AuxCodeType.VesselEntity,
                        SearchRequest = searchRequest,
                        IsVesselAux = false
                    }), cancelToken);
                }
                else if (AuxName == Auxiliary.BudgetLine)
                {
                    var searchRequest = new AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = false,
                        SearchText = SearchText,
                        ShortCode = ShortCode
                    };

                    data = await VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new CorePagedRequest<GetGeneralAuxListByTypePagedRequest>(request, new GetGeneralAuxListByTypePagedRequest
                    {
                        AuxCodeType = AuxCodeType.BudgetLine,
                        SearchRequest = searchRequest,
                        IsVesselAux = false
                    }), cancelToken);
                }



                // The null-conditional check covers two cases: a kind that matched no branch, and
                // a response whose Result is null.
                if (data?.Result != null)
                {
                    // Each row is tagged with the current AuxName, so consumers of the wrapper can
                    // tell which kind of code it came from.
                    var auxData = data.Result
                        .Select(x => new AuxiliaryListLookupWrapper(x, AuxName)).ToList();

                    // The paging figures are passed through unchanged from the service response,
                    // or from the synthetic one built in the Nationality branch.
                    return new ScrollResult<List<AuxiliaryListLookupWrapper>>(auxData, data.TotalPages,
                        data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Reached on an unmatched kind, on a null result, or after a cancellation.
            return ScrollResult<List<AuxiliaryListLookupWrapper>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // Does nothing when no callback is assigned.
            OnSelectedItemChange?.Invoke();
        }

        public override void Cleanup()
        {
            // Drops the callback so the view model no longer keeps a reference to the subscriber
            // after cleanup.
            if (OnSelectedItemChange != null)
                OnSelectedItemChange = null;
            base.Cleanup();
        }
    }

    public partial class AuxiliaryListLookupWrapper : BaseScrollItem<AuxiliaryResponse>
    {
        /// <summary>
        /// Fixed at construction. It records which lookup kind produced this row.
        /// </summary>
        private readonly Auxiliary _auxiliaryName;

        public AuxiliaryListLookupWrapper(AuxiliaryResponse entity, Auxiliary auxiliaryName)
            : base(entity)
        {
            _auxiliaryName = auxiliaryName;
        }

        /// <summary>
        /// The kind of auxiliary code this item was listed for.
        /// </summary>
        public Auxiliary AuxType
        {
            // Read-only view of the kind the row was loaded for.
            get { return _auxiliaryName; }
        }

        /// <summary>
        /// Gets the short code or identifier together with the description.
        /// </summary>
        /// <value>The short code and description.</value>
        public string ShortCodeDesc
        {
            get
            {
                // The short code takes priority and the identifier is the fallback. For example,
                // ShortCode "AB" with Description "Alpha" gives "AB - Alpha", and ShortCode "AB"
                // with no description gives just "AB".
                if (!string.IsNullOrEmpty(Entity.ShortCode))
                {
                    if (!string.IsNullOrEmpty(Entity.Description))
                        return Entity.ShortCode + " - " + Entity.Description;
                    else
                        return Entity.ShortCode;
                }
                else
                {
                    // Used when the short code is null or empty, as with nationality rows.
                    // Identifier "7" with Description "Alpha" gives "7 - Alpha". If the
                    // description is also empty, only the identifier is returned, which may be
                    // null.
                    if (!string.IsNullOrEmpty(Entity.Description))
                        return Entity.Identifier + " - " + Entity.Description;
                    else
                        return Entity.Identifier;
                }
            }
        }
    }
}
