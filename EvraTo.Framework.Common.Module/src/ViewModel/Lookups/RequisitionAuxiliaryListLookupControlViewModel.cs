/*
 * Drives a lookup control where the user picks one auxiliary code of a single type, fixed at
 * construction, and each type is searched through its own data-service call. The base lookup calls
 * GetItems with a page request and search text, and the matching rows come back wrapped with this
 * control's auxiliary type inside a scroll result. Lookup opens a separate list view and passes
 * this control's ID. Items sent back on the messenger under that same ID token arrive in
 * SelectedItemChanged, which accepts only items of the matching type. OnSelectedItemChanged
 * reports each selection to the owner's callback, the IDataErrorInfo indexer flags an empty
 * selection once the first validation read is past, and Cleanup drops both the callback and the
 * messenger registration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.PropertyManager;
using EvraTo.Framework.Common;
using GalaSoft.MvvmLight.Messaging;


namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class RequisitionAuxiliaryListLookupControlViewModel : BaseLookupViewModel<AuxiliaryListLookupWrapper>, IDataErrorInfo
    {
        #region | Fields |
        /// <summary>
        /// When false, the indexer never reports a missing selection; the main constructor defaults
        /// it to true.
        /// </summary>
        private bool _isValidationRequired;
        private Auxiliary _auxName;
        private string _accountingCompanyId;
        /// <summary>
        /// Set true in the constructor and cleared by the first read of the indexer for
        /// SelectedItem, so that first validation pass reports nothing even if no starting code was
        /// given.
        /// </summary>
        private bool _isSelectedItemFirstSelection;
        /// <summary>
        /// Owner callback that receives the auxiliary type and the new selection, which may be
        /// null, on each OnSelectedItemChanged. It is null after Cleanup, and the call is skipped
        /// while it is null.
        /// </summary>
        private Action<Auxiliary, AuxiliaryListLookupWrapper> _auxiliaryAction;
        private bool _isEditableTextFocused;
        #endregion

        #region | Properties |
        /// <summary>
        /// Auxiliary type this control serves. It is set only in the constructor and picks the
        /// service call in GetItems and the message in the indexer. It also decides which messenger
        /// items are accepted.
        /// </summary>
        public Auxiliary AuxName
        {
            get { return _auxName; }
            private set { _auxName = value; }
        }

        /// <summary>
        /// Company identifier, used only by the InsuranceClaims query in GetItems and handed to the
        /// list view opened by Lookup.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            private set { _accountingCompanyId = value; }
        }

        /// <summary>
        /// IDataErrorInfo validation. Only the SelectedItem column is checked: it returns a message
        /// when no code is selected for a listed auxiliary type, and null otherwise. Reading it
        /// also changes _isSelectedItemFirstSelection, so repeated reads can give different
        /// answers.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == "SelectedItem")
                {
                    // Skipped on the first read after construction and whenever validation is off.
                    // For example, a control built with a null code returns null on its first read
                    // and the type's missing message on its second.
                    if (!_isSelectedItemFirstSelection && _isValidationRequired)
                    {
                        // Each listed type returns its own text when nothing is selected and
                        // breaks out when something is. A type with no case here falls through to
                        // the null return.
                        switch (this.AuxName)
                        {
                            // Insurance claims get their own message; the other cases follow the
                            // same pattern with their own wording.
                            case Auxiliary.InsuranceClaims:
                                if (this.SelectedItem == null)
                                {
                                    return "Insurance claims aux is missing.";
                                }
                                else
                                {
                                    break;
                                }
                            case Auxiliary.General1:
                                if (this.SelectedItem == null)
                                {
                                    return "General 1 aux is missing.";
                                }
                                else
                                {
                                    break;
                                }
                            case Auxiliary.General3:
                                if (this.SelectedItem == null)
                                {
                                    return "General 3 aux is missing.";
                                }
                                else
                                {
                                    break;
                                }
                            case Auxiliary.Nationality:
                                if (this.SelectedItem == null)
                                {
                                    return "Nationality aux is missing.";
                                }
                                else
                                {
                                    break;
                                }
                            case Auxiliary.Rank:
                                if (this.SelectedItem == null)
                                {
                                    return "Rank aux is missing.";
                                }
                                else
                                {
                                    break;
                                }
                            case Auxiliary.Seasonal:
                                if (this.SelectedItem == null)
                                {
                                    return "Seasonal aux is missing.";
                                }
                                else
                                {
                                    break;
                                }
                            case Auxiliary.VesselType:
                                if (this.SelectedItem == null)
                                {
                                    return "Vessel aux is missing.";
                                }
                                else
                                {
                                    break;
                                }
                            case Auxiliary.Group:
                                if (this.SelectedItem == null)
                                {
                                    return "Group aux is missing.";
                                }
                                else
                                {
                                    break;
                                }
                            case Auxiliary.Vessel:
                                if (this.SelectedItem == null)
                                {
                                    return "Vessel aux is missing.";
                                }
                                else
                                {
                                    break;
                                }
                            case Auxiliary.Employee:
                                if (this.SelectedItem == null)
                                {
                                    return "Employee aux is missing.";
                                }
                                else
                                {
                                    break;
                                }
                            case Auxiliary.Department:
                                if (this.SelectedItem == null)
                                {
                                    return "Department Aux is missing.";
                                }
                                else
                                {
                                    break;
                                }
                            case Auxiliary.Project:
                                if (this.SelectedItem == null)
                                {
                                    return "Project aux is missing.";
                                }
                                else
                                {
                                    break;
                                }
                            case Auxiliary.HfmC1:
                                if (this.SelectedItem == null)
                                {
                                    return "HFM C1 is missing.";
                                }
                                else
                                {
                                    break;
                                }
                            case Auxiliary.HfmC3:
                                if (this.SelectedItem == null)
                                {
                                    return "HFM C3 is missing.";
                                }
                                else
                                {
                                    break;
                                }
                            case Auxiliary.Aux7:
                                if (this.SelectedItem == null)
                                {
                                    return "Aux 7 is missing.";
                                }
                                else
                                {
                                    break;
                                }
                            case Auxiliary.Aux8:
                                if (this.SelectedItem == null)
                                {
                                    return "Aux 8 is missing.";
                                }
                                else
                                {
                                    break;
                                }
                            case Auxiliary.Aux9:
                                if (this.SelectedItem == null)
                                {
                                    return "Aux 9 is missing.";
                                }
                                else
                                {
                                    break;
                                }
                            case Auxiliary.Expense:
                                if (this.SelectedItem == null)
                                {
                                    return "Expense aux is missing.";
                                }
                                else
                                {
                                    break;
                                }
                        }
                    }
                    // Cleared on every read of the SelectedItem column, even when validation was
                    // skipped, so only the very first read is exempt.
                    _isSelectedItemFirstSelection = false;
                }
                // Null tells the binding there is no error, for this column and for any other
                // column name.
                return null;
            }
        }

        /// <summary>
        /// Only the longer constructor sets this; with the main constructor it keeps the default
        /// false.
        /// </summary>
        public bool IsEditableTextFocused
        {
            get { return _isEditableTextFocused; }
            private set { _isEditableTextFocused = value; }
        }

        #endregion

        #region | Constructors |

        /// <summary>
        /// Builds a control for one auxiliary type with an optional starting code and the owner
        /// callback. Validation is on unless the caller turns it off.
        /// </summary>
        public RequisitionAuxiliaryListLookupControlViewModel(INavigationContext context, AuxiliaryListLookupWrapper selectedAuxCode, Auxiliary auxiliaryName,
            string accountingCompanyId, Action<Auxiliary, AuxiliaryListLookupWrapper> auxiliaryAction, bool isValidationRequired = true)
            : base(context)
        {
            // Raised before SelectedItem is assigned, so the first validation read, which may
            // follow this initial assignment, reports no error.
            _isSelectedItemFirstSelection = true;
            this._isValidationRequired = isValidationRequired;
            this._auxiliaryAction = auxiliaryAction;
            this.SelectedItem = selectedAuxCode;
            this.AuxName = auxiliaryName;
            this.AccountingCompanyId = accountingCompanyId;

            AllowLookup = true;
            // Listens for AuxiliaryListLookupWrapper messages sent with this control's ID as the
            // token. Lookup hands the same ID to the list view, and Cleanup removes this
            // registration with the same arguments.
            Messenger.Default.Register<AuxiliaryListLookupWrapper>(this, ID, SelectedItemChanged);
        }

        /// <summary>
        /// Does the same as the main constructor, then records whether the editable text should be
        /// focused. Here validation has no default and must be passed.
        /// </summary>
        public RequisitionAuxiliaryListLookupControlViewModel(INavigationContext context, AuxiliaryListLookupWrapper selectedAuxCode,
           Auxiliary auxiliaryName, string accountingCompanyId, Action<Auxiliary, AuxiliaryListLookupWrapper> auxiliaryAction,
            bool isEditableTextFocused, bool isValidationRequired)
            : this(context, selectedAuxCode, auxiliaryName, accountingCompanyId, auxiliaryAction, isValidationRequired)
        {
            this.IsEditableTextFocused = isEditableTextFocused;
        }
        #endregion

        #region | Method/s |

        /// <summary>
        /// Fetches one page of codes of type AuxName that match searchText, using a separate
        /// service call for each type. Cancellation is swallowed. A null response, a null result
        /// list, or a type with no branch all give an empty scroll result.
        /// </summary>
        protected override async Task<ScrollResult<List<AuxiliaryListLookupWrapper>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request,
            string searchText, CancellationToken token)
        {
            // cancelToken comes from the base class and most branches pass it; the Rank, Vessel
            // and VesselType branches pass the token argument instead. Cancelling either one ends
            // in the empty catch below.
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryResponse>> data = null;
            try
            {
                // Insurance claims are scoped to AccountingCompanyId. The search request built
                // here carries searchText, but only its SearchText reaches the service, as in
                // every branch that builds one except VesselType.
                if (AuxName == Auxiliary.InsuranceClaims)
                {
                    EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText
                    };

                    data = await VMService.DataService.VesselServiceAPI.GetInsuranceClaimsByCoyIdPaged(request, AccountingCompanyId,
                        searchRequest.SearchText, cancelToken);
                }
                else if (AuxName == Auxiliary.Seasonal)
                {
                    EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText
                    };
                    // General aux types share one endpoint and are told apart by the AuxCodeType
                    // member name as a string; for example, AuxCodeType.Seasonal.ToString() gives
                    // "Seasonal".
                    data = await VMService.DataService.AccountServiceAPI.GetGeneralAuxListByTypePaged(request, AuxCodeType.Seasonal.ToString(),
                        searchRequest.SearchText, cancelToken);
                }
                else if (AuxName == Auxiliary.Nationality)
                {
                    EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText
                    };

                    // Nationalities come from an unpaged lookup filtered only by search text; the
                    // paged request is not used in this branch.
                    List<Lookup> dataTemp = await VMService.DataService.AccountServiceAPI.GetNationalityLookup(searchRequest.SearchText, cancelToken);
                    // The lookup rows are reshaped into a single page so they go through the same
                    // wrapping below. With 40 nationalities, for example, TotalPages is 1,
                    // TotalRecords is 40 and PageSize is 1.
                    data = new EvraTo.DataServices.Shared.PagedResponse<List<AuxiliaryResponse>>();
                    data.Result = dataTemp.Select(x => new AuxiliaryResponse()
                    {
                        Identifier = x.Identifier,
                        Description = x.Description,
                    }).ToList();
                    data.TotalPages = 1;
                    data.TotalRecords = dataTemp.Count();
                    data.PageSize = 1;
                }
                else if (AuxName == Auxiliary.Rank)
                {
                    // Rank passes searchText straight to the service, without building a search
                    // request object.
                    data = await VMService.DataService.AccountServiceAPI.GetCrewRankListForAuxPaged(request, searchText, token);
                }
                else if (AuxName == Auxiliary.Vessel)
                {
                    EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText
                    };

                    data = await VMService.DataService.ProcurementServiceAPI.GetVesselAuxListPaged(request, searchRequest.SearchText, token);
                }
                else if (AuxName == Auxiliary.General1)
                {
                    EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText
                    };

                    data = await VMService.DataService.AccountServiceAPI.GetGeneralAuxListByTypePaged(request, AuxCodeType.General1.ToString(),
                        searchRequest.SearchText, cancelToken);
                }
                else if (AuxName == Auxiliary.General3)
                {

                    EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText
                    };

                    data = await VMService.DataService.AccountServiceAPI.GetGeneralAuxListByTypePaged(request, AuxCodeType.General2.ToString(),
                        searchRequest.SearchText, cancelToken);
                }

                else if (AuxName == Auxiliary.VesselType)
                {
                    EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText
                    };

                    // Only this branch sends the whole search request, ShortCode and IsQuickSearch
                    // included, wrapped with the page request in a CorePagedRequest.
                    data = await VMService.DataService.AccountsServiceCoreAPI.GetEntityVesselAuxListPaged(new Framework.Common.Model.Common.CorePagedRequest<AuxiliarySearchRequestForLookUp>(request, searchRequest), token);
                }

                else if (AuxName == Auxiliary.Department)
                {
                    EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText
                    };

                    data = await VMService.DataService.AccountServiceAPI.GetGeneralAuxListByTypePaged(request, AuxCodeType.Department.ToString(),
                        searchRequest.SearchText, cancelToken);
                }
                else if (AuxName == Auxiliary.Employee)
                {
                    EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText
                    };

                    data = await VMService.DataService.AccountServiceAPI.GetGeneralAuxListByTypePaged(request, AuxCodeType.Employee.ToString(),
                        searchRequest.SearchText, cancelToken);
                }

                else if (AuxName == Auxiliary.Project)
                {
                    EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText
                    };

                    data = await VMService.DataService.AccountServiceAPI.GetGeneralAuxListByTypePaged(request, AuxCodeType.Project.ToString(),
                        searchRequest.SearchText, cancelToken);
                }
                else if (AuxName == Auxiliary.Group)
                {
                    EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText
                    };

                    data = await VMService.DataService.AccountServiceAPI.GetGeneralAuxListByTypePaged(request, AuxCodeType.GroupAux.ToString(),
                        searchRequest.SearchText, cancelToken);
                }
                else if (AuxName == Auxiliary.Expense)
                {
                    EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText
                    };

                    data = await VMService.DataService.AccountServiceAPI.GetGeneralAuxListByTypePaged(request, AuxCodeType.Expense.ToString(),
                        searchRequest.SearchText, cancelToken);
                }
                else if (AuxName == Auxiliary.Aux7)
                {
                    EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText
                    };

                    data = await VMService.DataService.AccountServiceAPI.GetGeneralAuxListByTypePaged(request, AuxCodeType.Aux7PortExpense.ToString(),
                        searchRequest.SearchText, cancelToken);
                }
                else if (AuxName == Auxiliary.Aux8)
                {
                    EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText
                    };

                    data = await VMService.DataService.AccountServiceAPI.GetGeneralAuxListByTypePaged(request, AuxCodeType.Aux8PortAgency.ToString(),
                        searchRequest.SearchText, cancelToken);
                }
                else if (AuxName == Auxiliary.Aux9)
                {
                    EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText
                    };

                    data = await VMService.DataService.AccountServiceAPI.GetGeneralAuxListByTypePaged(request, AuxCodeType.Aux9PortExpense.ToString(),
                        searchRequest.SearchText, cancelToken);
                }
                else if (AuxName == Auxiliary.HfmC1)
                {
                    EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText
                    };

                    data = await VMService.DataService.AccountServiceAPI.GetGeneralAuxListByTypePaged(request, AuxCodeType.HFMC1.ToString(),
                        searchRequest.SearchText, cancelToken);
                }

                else if (AuxName == Auxiliary.HfmC3)
                {
                    EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp()
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText
                    };

                    data = await VMService.DataService.AccountServiceAPI.GetGeneralAuxListByTypePaged(request, AuxCodeType.HFMC3.ToString(),
                        searchRequest.SearchText, cancelToken);
                }
            }
            catch (OperationCanceledException) {}

            // data is still null when no branch matched or when the call was cancelled before it
            // returned.
            if (data != null && data.Result != null)
            {
                // Each response is wrapped with this control's AuxName, so its AuxType matches the
                // check in SelectedItemChanged. The paging figures are passed through as the
                // service returned them.
                return new ScrollResult<List<AuxiliaryListLookupWrapper>>(
                    data.Result.Select(x => new AuxiliaryListLookupWrapper(x, this.AuxName)).ToList(),
                    data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            else
            {
                // An empty result keeps the base lookup working after a cancelled or unmatched
                // search instead of handing it a null.
                return ScrollResult<List<AuxiliaryListLookupWrapper>>.EmptyResult();
            }
        }

        /// <summary>
        /// Opens the full list view for AuxName, the company and the current search text. It passes
        /// ID so the chosen item can come back as a message under the token registered in the
        /// constructor. It does nothing when CanLookup returns false.
        /// </summary>
        protected override void Lookup()
        {
            if (CanLookup())
            {
                VMService.ModuleNavigationService.Common.AuxiliaryListLookupView(NavigationContext, AuxName, AccountingCompanyId, CurrentTextSearch, ID);
            }
        }

        /// <summary>
        /// Messenger handler. It ignores null messages and items whose AuxType differs from
        /// AuxName, even when they carry this ID, and assigns any other item as the selection.
        /// </summary>
        private void SelectedItemChanged(AuxiliaryListLookupWrapper selectedAuxCode)
        {
            if (selectedAuxCode != null)
            {
                if (this.AuxName == selectedAuxCode.AuxType)
                {
                    this.SelectedItem = selectedAuxCode;
                }
            }
        }

        /// <summary>
        /// Reports the new selection, which may be null, to the owner before the base handling
        /// runs.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (_auxiliaryAction != null)
            {
                _auxiliaryAction(this.AuxName, this.SelectedItem);
            }

            // The base handling runs after the callback, so the owner has already seen the new
            // value by then.
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Drops the owner callback so no later selection change reaches it. It then unregisters
        /// with the same type, token and handler used in the constructor, so messages sent with
        /// this ID stop reaching this instance, and finally lets the base class clean up.
        /// </summary>
        public override void Cleanup()
        {
            if (_auxiliaryAction != null)
            {
                _auxiliaryAction = null;
            }
            Messenger.Default.Unregister<AuxiliaryListLookupWrapper>(this, ID, SelectedItemChanged);
            base.Cleanup();
        }
        #endregion
    }
}
