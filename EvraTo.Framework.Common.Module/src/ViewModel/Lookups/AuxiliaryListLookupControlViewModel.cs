/*
 * Drives a lookup control where the user picks one auxiliary code of a single kind, fixed at
 * construction as AuxName, for an accounting company. GetItems turns search text and paging into a
 * call to the accounts core API chosen by that kind, and tags each result wrapper with the same
 * kind. Lookup opens the full lookup view and passes the control's ID, the same ID used as the
 * messenger token for incoming selections, which are accepted only when their AuxType matches
 * AuxName. OnSelectedItemChanged forwards the kind and item to the owner's callback, the
 * IDataErrorInfo indexer reports a missing selection per kind, and Cleanup detaches the callback
 * and the messenger registration.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// THe View Model for the Auxiliary List Lookup.
    /// </summary>
    public partial class AuxiliaryListLookupControlViewModel : BaseLookupViewModel<AuxiliaryListLookupWrapper>, IDataErrorInfo
    {
        #region Private Fields

        /// <summary>
        /// When false, the validation indexer never reports an error for this control, whatever
        /// SelectedItem holds.
        /// </summary>
        private bool _isValidationRequired;
        /// <summary>
        /// The auxiliary kind this control serves; it selects the service call in GetItems, the
        /// message text in the indexer, and the filter applied to incoming messenger selections.
        /// </summary>
        private Auxiliary _auxName;
        private string _accountingCompanyId;
        /// <summary>
        /// Starts true in the constructor and is cleared by the first validation query for
        /// SelectedItem, so that first query always passes even when nothing is selected yet.
        /// </summary>
        private bool _isSelectedItemFirstSelection;
        /// <summary>
        /// Owner callback receiving the aux kind and the new item on each OnSelectedItemChanged;
        /// nulled in Cleanup so a disposed control no longer reaches its owner.
        /// </summary>
        private Action<Auxiliary, AuxiliaryListLookupWrapper> _auxiliaryAction;
        private bool _isEditableTextFocused;
        private bool _isReadOnly;

        /// <summary>
        /// The _exclude deleted company services flag.
        /// </summary>
        private bool? _excludeDeletedCompanyServices;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the aux name.
        /// </summary>
        public Auxiliary AuxName
        {
            get => this._auxName;
            private set => this._auxName = value;
        }

        /// <summary>
        /// Gets the accounting company id.
        /// </summary>
        public string AccountingCompanyId
        {
            get => this._accountingCompanyId;
            private set => this._accountingCompanyId = value;
        }

        public bool IsAdd { get; }

        public bool IsCloudAccount { get; }

        #endregion

        #region ValidationCheck

        /// <summary>
        /// The [].
        /// </summary>
        /// <param name="columnName">The column name.</param>
        /// <returns>The <see cref="string"/>.</returns>
        public string this[string columnName]
        {
            // Called by IDataErrorInfo-aware bindings with a property name; a null or empty return
            // means no error. Example with validation required, AuxName Vessel and nothing
            // selected: the first query returns null and clears the first-selection flag, and the
            // next query returns the Vessel message.
            get
            {
                // Only SelectedItem is validated; any other column name falls through to the null
                // return.
                if (columnName == "SelectedItem")
                {
                    // Both the first query and a control built with isValidationRequired false
                    // skip the checks entirely.
                    if (!this._isSelectedItemFirstSelection && this._isValidationRequired)
                    {
                        // Every listed case gives the same null check and differs only in its
                        // message; a kind with no case here returns no error.
                        switch (this.AuxName)
                        {
                            case Auxiliary.InsuranceClaims:
                                if (this.SelectedItem == null)
                                {
                                    return "Insurance claims aux is missing.";
                                }

                                break;
                            case Auxiliary.General1:
                                if (this.SelectedItem == null)
                                {
                                    return "General 1 aux is missing.";
                                }

                                break;
                            case Auxiliary.General2:
                                if (this.SelectedItem == null)
                                {
                                    return "General 3 aux is missing.";
                                }

                                break;
                            case Auxiliary.Nationality:
                                if (this.SelectedItem == null)
                                {
                                    return "Nationality aux is missing.";
                                }

                                break;
                            case Auxiliary.Rank:
                                if (this.SelectedItem == null)
                                {
                                    return "Rank aux is missing.";
                                }

                                break;
                            case Auxiliary.Season:
                                if (this.SelectedItem == null)
                                {
                                    return "Seasonal aux is missing.";
                                }

                                break;
                            case Auxiliary.Vessel:
                                if (this.SelectedItem == null)
                                {
                                    return "Vessel aux is missing.";
                                }

                                break;
                            case Auxiliary.Group:
                                if (this.SelectedItem == null)
                                {
                                    return "Group aux is missing.";
                                }

                                break;
                            case Auxiliary.Entity:
                                if (this.SelectedItem == null)
                                {
                                    return "Vessel aux is missing.";
                                }

                                break;

                            case Auxiliary.Employee:
                                if (this.SelectedItem == null)
                                {
                                    return "Employee aux is missing.";
                                }

                                break;

                            case Auxiliary.Department:
                                if (this.SelectedItem == null)
                                {
                                    return "Department Aux is missing.";
                                }

                                break;

                            case Auxiliary.Project:
                                if (this.SelectedItem == null)
                                {
                                    return "Project aux is missing.";
                                }

                                break;

                            case Auxiliary.HFMC1:
                                if (this.SelectedItem == null)
                                {
                                    return "HFM C1 is missing.";
                                }

                                break;

                            case Auxiliary.HFMC3:
                                if (this.SelectedItem == null)
                                {
                                    return "HFM C3 is missing.";
                                }

                                break;

                            case Auxiliary.Aux7:
                                if (this.SelectedItem == null)
                                {
                                    return "Aux 7 is missing.";
                                }

                                break;

                            case Auxiliary.Aux8:
                                if (this.SelectedItem == null)
                                {
                                    return "Aux 8 is missing.";
                                }

                                break;

                            case Auxiliary.Aux9:
                                if (this.SelectedItem == null)
                                {
                                    return "Aux 9 is missing.";
                                }

                                break;

                            case Auxiliary.Expense:
                                if (this.SelectedItem == null)
                                {
                                    return "Expense aux is missing.";
                                }

                                break;
                        }
                    }

                    // Reached only when no message was returned, and on the first query this is
                    // what arms later checks.
                    this._isSelectedItemFirstSelection = false;
                }

                return null;
            }
        }
        #endregion

        /// <summary>
        /// Gets a value indicating whether is editable text focused.
        /// </summary>
        public bool IsEditableTextFocused
        {
            get => this._isEditableTextFocused;
            private set => this._isEditableTextFocused = value;
        }

        /// <summary>
        /// Gets the exclude deleted company services flag.
        /// </summary>
        public bool? ExcludeDeletedCompanyServices { get { return this._excludeDeletedCompanyServices; } set { this._excludeDeletedCompanyServices = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether the lookup is read only; a read-only lookup allows no lookup.
        /// </summary>
        public bool IsReadOnly
        {
            get => this._isReadOnly;
            // Keeps AllowLookup the inverse of IsReadOnly, so making the control read-only also
            // blocks Lookup through CanLookup.
            set
            {
                this._isReadOnly = value;
                this.AllowLookup = !value;
            }
        }

        #region Constructor/s

        /// <summary>
        /// Initializes a new instance of the <see cref="AuxiliaryListLookupControlViewModel"/> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="selectedAuxCode">
        /// The selected aux code.
        /// </param>
        /// <param name="auxiliaryName">
        /// The auxiliary name.
        /// </param>
        /// <param name="accountingCompanyId">
        /// The accounting company id.
        /// </param>
        /// <param name="auxiliaryAction">
        /// The auxiliary action.
        /// </param>
        /// <param name="isValidationRequired">
        /// The is validation required.
        /// </param>
        public AuxiliaryListLookupControlViewModel(INavigationContext context, AuxiliaryListLookupWrapper selectedAuxCode, Auxiliary auxiliaryName, string companyId, Action<Auxiliary, AuxiliaryListLookupWrapper> actionOnSelectionChange, bool isValidationRequired = true, bool isAdd = false, bool isCloudAccount = false)
            : base(context, null, false)
        {
            // Marks the next validation query as the first, so a new control with no preselected
            // item shows no error until the binding asks again.
            this._isSelectedItemFirstSelection = true;
            this._isValidationRequired = isValidationRequired;
            // The callback and the aux type are stored before the initial item is assigned, so any
            // change notification raised by that assignment can already reach the owner with this
            // control's aux type.
            this._auxiliaryAction = actionOnSelectionChange;
            this.AuxName = auxiliaryName;
            // AccountingCompanyId is assigned after this line, so it is still null while the
            // SelectedItem assignment runs.
            this.SelectedItem = selectedAuxCode;
            this.AccountingCompanyId = companyId;
            // AllowLookup is set directly here, not through IsReadOnly, so _isReadOnly stays false
            // until a caller sets it.
            this.AllowLookup = true;
            this.IsAdd = isAdd;
            this.IsCloudAccount = isCloudAccount;
            // Subscribes to AuxiliaryListLookupWrapper messages sent with this control's ID as the
            // MvvmLight token; messages under other tokens are not delivered here. Cleanup removes
            // this same registration.
            Messenger.Default.Register<AuxiliaryListLookupWrapper>(this, this.ID, this.SelectedItemChanged);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuxiliaryListLookupControlViewModel"/> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="selectedAuxCode">
        /// The selected aux code.
        /// </param>
        /// <param name="auxiliaryName">
        /// The auxiliary name.
        /// </param>
        /// <param name="accountingCompanyId">
        /// The accounting company id.
        /// </param>
        /// <param name="auxiliaryAction">
        /// The auxiliary action.
        /// </param>
        /// <param name="isEditableTextFocused">
        /// The is editable text focused.
        /// </param>
        /// <param name="isValidationRequired">
        /// The is validation required.
        /// </param>
        public AuxiliaryListLookupControlViewModel(INavigationContext context, AuxiliaryListLookupWrapper selectedAuxCode, Auxiliary auxiliaryName, string accountingCompanyId, Action<Auxiliary, AuxiliaryListLookupWrapper> auxiliaryAction, bool isEditableTextFocused, bool isValidationRequired)
            : this(context, selectedAuxCode, auxiliaryName, accountingCompanyId, auxiliaryAction, isValidationRequired)
        {
            // Runs after the chained constructor completes, which leaves isAdd and isCloudAccount
            // at their false defaults.
            this.IsEditableTextFocused = isEditableTextFocused;
        }

        #endregion

        #region Base Method Overrides

        /// <summary>
        /// The get items.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <param name="searchText">
        /// The search text.
        /// </param>
        /// <param name="token">
        /// The token.
        /// </param>
        /// <returns>
        /// The <see cref="Task{TResult}"/>.
        /// </returns>
        protected override async Task<ScrollResult<List<AuxiliaryListLookupWrapper>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // The Rank, Vessel and Entity branches below pass the caller's token, while every
            // other branch passes this token.
            var cancelToken = this.CreateCurrentCancelationToken();
            // Stays null when AuxName matches no branch or the call is cancelled, and the method
            // then returns an empty result.
            PagedResponse<List<AuxiliaryResponse>> data = null;
            try
            {
                // Each branch builds a quick search with the same text as both SearchText and
                // ShortCode, so the service can match on either field.
                if (this.AuxName == Auxiliary.InsuranceClaims)
                {
                    var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText,
                    };
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetInsuranceClaimsByCoyIdPaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.Accounts.GetInsuranceClaimsByCoyIdRequest>(request, new Framework.Common.Model.Accounts.GetInsuranceClaimsByCoyIdRequest { AccountingCompanyId = this.AccountingCompanyId, SearchRequest = searchRequest }), cancelToken);
                }
                else if (this.AuxName == Auxiliary.Season)
                {
                    var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText,
                    };
                    // Season, General1 and General2 send IsVesselAux true, while Department,
                    // Employee, Project, Group, HFMC1, HFMC3, Aux7, Aux8, Aux9 and Expense send
                    // false; apart from that, the general branches differ only in AuxCodeType.
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest>(request, new Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest { AuxCodeType = AuxCodeType.Season, SearchRequest = searchRequest, IsVesselAux = true }), cancelToken);
                }
                else if (this.AuxName == Auxiliary.General1)
                {
                    var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText,
                    };
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest>(request, new Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest { AuxCodeType = AuxCodeType.General1, SearchRequest = searchRequest, IsVesselAux = true }), cancelToken);
                }
                else if (this.AuxName == Auxiliary.Nationality)
                {
                    var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp
                        {
                            IsQuickSearch = true,
                            SearchText = searchText,
                            ShortCode = searchText,
                        };
                    // The nationality lookup takes no PagedRequest, so it returns its whole match
                    // list at once and the paging values in request are not used.
                    var dataTemp = await this.VMService.DataService.AccountsServiceCoreAPI.GetNationalityLookup(searchRequest, cancelToken);
                    // Builds a single page from the full list, copying only Identifier and
                    // Description. Example: 12 matches give TotalRecords 12 and TotalPages 1, and
                    // PageNumber keeps its default because it is never set.
                    data = new PagedResponse<List<AuxiliaryResponse>>();
                    data.Result = dataTemp.Select(x => new AuxiliaryResponse { Identifier = x.Identifier, Description = x.Description })
                        .ToList();
                    data.TotalPages = 1;
                    data.TotalRecords = dataTemp.Count();
                    data.PageSize = 1;
                }
                else if (this.AuxName == Auxiliary.Rank)
                {
                    // The crew-rank request takes the search fields directly, with no
                    // AuxiliarySearchRequestForLookUp wrapper.
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetCrewRankListForAuxPaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.Accounts.GetCrewRankListForAuxRequest>(request, new Framework.Common.Model.Accounts.GetCrewRankListForAuxRequest { SearchText = searchText, ShortCode = searchText, IsQuickSearch = true }), token);
                }
                else if (this.AuxName == Auxiliary.Vessel)
                {
                    // Vessel is the only branch that forwards ExcludeDeletedCompanyServices, and
                    // it passes the nullable value unchanged, null included.
                    var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText,
                        ExcludeDeletedCompanyServices = this.ExcludeDeletedCompanyServices
                    };
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetVesselAuxListPaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp>(request, searchRequest), token);
                }
                else if (this.AuxName == Auxiliary.General2)
                {
                    var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText,
                    };
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest>(request, new Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest { AuxCodeType = AuxCodeType.General2, SearchRequest = searchRequest, IsVesselAux = true }), cancelToken);
                }
                else if (this.AuxName == Auxiliary.Entity)
                {
                    var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText,
                    };
                    // Entity uses its own vessel-entity service, although its search request is
                    // built the same way as Vessel's, without the deleted-services flag.
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetEntityVesselAuxListPaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp>(request, searchRequest), token);
                }
                else if (this.AuxName == Auxiliary.Department)
                {
                    var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText,
                    };
                    // From here to Expense, each branch shares one endpoint and selects its list
                    // through AuxCodeType.
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest>(request, new Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest { AuxCodeType = AuxCodeType.Department, SearchRequest = searchRequest, IsVesselAux = false }), cancelToken);
                }
                else if (this.AuxName == Auxiliary.Employee)
                {
                    var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText,
                    };
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest>(request, new Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest { AuxCodeType = AuxCodeType.Employee, SearchRequest = searchRequest, IsVesselAux = false }), cancelToken);
                }
                else if (this.AuxName == Auxiliary.Project)
                {
                    var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText,
                    };
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest>(request, new Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest { AuxCodeType = AuxCodeType.Project, SearchRequest = searchRequest, IsVesselAux = false }), cancelToken);
                }
                else if (this.AuxName == Auxiliary.Group)
                {
                    var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText,
                    };
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest>(request, new Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest { AuxCodeType = AuxCodeType.Group, SearchRequest = searchRequest, IsVesselAux = false }), cancelToken);
                }
                else if (this.AuxName == Auxiliary.HFMC1)
                {
                    var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText,
                    };
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest>(request, new Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest { AuxCodeType = AuxCodeType.HFMC1, SearchRequest = searchRequest, IsVesselAux = false }), cancelToken);
                }
                else if (this.AuxName == Auxiliary.HFMC3)
                {
                    var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText,
                    };
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest>(request, new Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest { AuxCodeType = AuxCodeType.HFMC3, SearchRequest = searchRequest, IsVesselAux = false }), cancelToken);
                }
                else if (this.AuxName == Auxiliary.Aux7)
                {
                    var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText,
                    };
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest>(request, new Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest { AuxCodeType = AuxCodeType.Aux7, SearchRequest = searchRequest, IsVesselAux = false }), cancelToken);
                }
                else if (this.AuxName == Auxiliary.Aux8)
                {
                    var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText,
                    };
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest>(request, new Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest { AuxCodeType = AuxCodeType.Aux8, SearchRequest = searchRequest, IsVesselAux = false }), cancelToken);
                }
                else if (this.AuxName == Auxiliary.Aux9)
                {
                    var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText,
                    };
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest>(request, new Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest { AuxCodeType = AuxCodeType.Aux9, SearchRequest = searchRequest, IsVesselAux = false }), cancelToken);
                }
                else if (this.AuxName == Auxiliary.Expense)
                {
                    var searchRequest = new EvraTo.Contracts.Custom.Common.AuxiliarySearchRequestForLookUp
                    {
                        IsQuickSearch = true,
                        SearchText = searchText,
                        ShortCode = searchText,
                    };
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetGeneralAuxListByTypePaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest>(request, new Framework.Common.Model.Accounts.GetGeneralAuxListByTypePagedRequest { AuxCodeType = AuxCodeType.Expense, SearchRequest = searchRequest, IsVesselAux = false }), cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Also guards a response that arrives with a null Result, which yields an empty result
            // instead of an exception.
            if (data != null && data.Result != null)
            {
                // Each wrapper is tagged with AuxName; this tag is what SelectedItemChanged later
                // compares. Paging values are passed on from the service response unchanged.
                return new ScrollResult<List<AuxiliaryListLookupWrapper>>(data.Result.Select(x => new AuxiliaryListLookupWrapper(x, this.AuxName)).ToList(), data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            // A cancellation is caught above and ends up here as an empty page. Other exceptions
            // are not caught and propagate to the caller.
            return ScrollResult<List<AuxiliaryListLookupWrapper>>.EmptyResult();
        }

        /// <summary>
        /// The lookup.
        /// </summary>
        protected override void Lookup()
        {
            // CanLookup is defined outside this class; IsReadOnly affects it only through
            // AllowLookup.
            if (this.CanLookup())
            {
                // Passes this.ID, the same value used as the messenger token in the constructor,
                // along with the current search text. A null ExcludeDeletedCompanyServices is sent
                // as false here, whereas GetItems forwards it as null.
                this.VMService.ModuleNavigationService.Common.AuxiliaryListLookupView(this.NavigationContext, this.AuxName, this.AccountingCompanyId, this.CurrentTextSearch, this.ID, this.ExcludeDeletedCompanyServices.GetValueOrDefault());
            }
        }

        /// <summary>
        /// Handles the Selected Item Changed event.
        /// </summary>
        /// <param name="selectedAuxCode">The selected Auxiliary Code.</param>
        private void SelectedItemChanged(AuxiliaryListLookupWrapper selectedAuxCode)
        {
            // A null message is ignored, so the messenger cannot clear the current selection.
            if (selectedAuxCode != null)
            {
                // A wrapper of another aux kind is dropped. For example, a Vessel control ignores
                // a Rank item even if it arrives under the same token.
                if (this.AuxName == selectedAuxCode.AuxType)
                {
                    this.SelectedItem = selectedAuxCode;
                }
            }
        }

        /// <summary>
        /// Handles the SelectedItem changed event.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // The callback is optional, and it is null again after Cleanup.
            if (this._auxiliaryAction != null)
            {
                // The owner is told before base handling runs and receives the kind too, so one
                // handler can serve several aux lookups.
                this._auxiliaryAction(this.AuxName, this.SelectedItem);
            }

            // Base handling runs after the owner callback, so any base-side effects come after the
            // owner sees the new item.
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Cleans up the view model.
        /// </summary>
        public override void Cleanup()
        {
            if (this._auxiliaryAction != null)
            {
                // Dropping the callback first means a selection change raised later, including one
                // during base cleanup, no longer reaches the owner.
                this._auxiliaryAction = null;
            }

            // Unregisters with the same message type, token and handler as the constructor,
            // matching that registration exactly.
            Messenger.Default.Unregister<AuxiliaryListLookupWrapper>(this, this.ID, this.SelectedItemChanged);
            // Base cleanup runs last, after this class has detached its own callback and messenger
            // registration.
            base.Cleanup();
        }

        #endregion
    }
}
