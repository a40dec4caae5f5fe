/*
 * Drives an order-authorisation screen for one purchase order. It loads who has authorised the
 * order, the limit details, whether authorisation is pending, the authorisation level, the user's
 * authorisation rights with their role names, and the supplier. Refresh takes the order from the
 * navigation dictionary, clears per-order data, then starts two paths at once: InitialiseAsync
 * loads authorisers and limit details, and NavigateRefresh runs the pending, rights, user and
 * level lookups. NavigateRefresh then loads the supplier and turns rights priorities into
 * role-name lists, including the next role to authorise. The loaders leave their results in fields
 * that NavigateRefresh and Cleanup read later. Cancellation exceptions are swallowed, so a
 * cancelled load leaves its target empty or unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServices;

namespace EvraTo.Framework.Common.Module.ViewModel.PurchaseOrderTracker
{
    public class AuthorisationOrderTrackingViewModel : BaseNavigationViewModel
    {
        #region Variable Declaration
        /// <summary>
        /// First entry returned by the authorise-flag lookup; NavigateRefresh maps its AuthLevel to
        /// the rights priority whose roles are next to authorise.
        /// </summary>
        private EvraTo.Framework.Common.Model.Purchasing.FoAuthoriseFlagResponse _authLevelResponse;
        private List<string> _nextAuthorisationRole;
        private bool _isNextAuth;
        private List<string> _officeAndVesselLimitRoles;
        private List<string> _authLevel1LimitRoles;
        private List<string> _authLevel3LimitRoles;
        private List<string> _authLevel2LimitRoles;
        /// <summary>
        /// Names for the role identifiers found in _orderAuthorisationRights; NavigateRefresh maps
        /// identifiers to display names by matching roleIdentifier.
        /// </summary>
        private List<RoleDetailResponse> _roleDetails;
        private User _currentUser;
        private bool _isClientAuthorise;
        /// <summary>
        /// The current user's authorisation rights for purchasing; each entry pairs a
        /// RoleIdentifier with a Priority, and priorities 1 to 5 are grouped into the role lists.
        /// </summary>
        private List<AuthorizationRightsResponse> _orderAuthorisationRights;
        private PendingOrderAuthorisationDetail _currentPendingOrderAuthorisationDetail;
        private List<AuthoriserDetail> _authorisedByList;
        private OrderAuthorisationLimitDetailViewModel _additionalInformation;
        private bool _isRequriedProformaInfoVisible;
        private bool _isCrossAnyLimitCurrently;
        private SupplierViewModel _companyInfo;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the _nextAuthorisationRole
        /// </summary>
        public List<string> NextAuthorisationRole
        {
            get { return _nextAuthorisationRole; }
            set { Set(() => NextAuthorisationRole, ref _nextAuthorisationRole, value); }
        }

        /// <summary>
        /// Gets or sets whether a next authorisation level is set
        /// </summary>
        public bool IsNextAuth
        {
            get { return _isNextAuth; }
            set { Set(() => IsNextAuth, ref _isNextAuth, value); }
        }

        /// <summary>
        /// Gets or sets the office and vessel limit roles
        /// </summary>
        public List<string> OfficeAndVesselLimitRoles
        {
            get { return _officeAndVesselLimitRoles; }
            set { Set(() => OfficeAndVesselLimitRoles, ref _officeAndVesselLimitRoles, value); }
        }

        /// <summary>
        /// Gets or sets the authorisation level 1 limit roles
        /// </summary>
        public List<string> AuthLevel1LimitRoles
        {
            get { return _authLevel1LimitRoles; }
            set { Set(() => AuthLevel1LimitRoles, ref _authLevel1LimitRoles, value); }
        }

        /// <summary>
        /// Gets or sets the authorisation level 3 limit roles
        /// </summary>
        public List<string> AuthLevel3LimitRoles
        {
            get { return _authLevel3LimitRoles; }
            set { Set(() => AuthLevel3LimitRoles, ref _authLevel3LimitRoles, value); }
        }

        /// <summary>
        /// Gets or sets the authorisation level 2 limit roles
        /// </summary>
        public List<string> AuthLevel2LimitRoles
        {
            get { return _authLevel2LimitRoles; }
            set { Set(() => AuthLevel2LimitRoles, ref _authLevel2LimitRoles, value); }
        }

        public bool IsClientAuthorise
        {
            get { return _isClientAuthorise; }
            set { Set(() => IsClientAuthorise, ref _isClientAuthorise, value); }
        }

        /// <summary>
        /// Gets or sets current pending order authorization Detail
        /// </summary>
        public PendingOrderAuthorisationDetail CurrentPendingOrderAuthorisationDetail
        {
            get { return _currentPendingOrderAuthorisationDetail; }
            set
            {
                // Command state is re-evaluated only when Set reports that the value actually
                // changed, so assigning the same detail again does not raise command changes.
                if (Set(() => CurrentPendingOrderAuthorisationDetail, ref _currentPendingOrderAuthorisationDetail, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets authorisers list
        /// </summary>
        public List<AuthoriserDetail> AuthorisedByList
        {
            get { return _authorisedByList; }
            set { Set(() => AuthorisedByList, ref _authorisedByList, value); }
        }

        /// <summary>
        /// Gets or sets additional information details
        /// </summary>
        public OrderAuthorisationLimitDetailViewModel AdditionalInformation
        {
            get { return _additionalInformation; }
            set { Set(() => AdditionalInformation, ref _additionalInformation, value); }
        }

        /// <summary>
        /// Gets or sets is required proforma information is visible or not
        /// </summary>
        public bool IsRequriedProformaInfoVisible
        {
            get { return _isRequriedProformaInfoVisible; }
            set { Set(() => IsRequriedProformaInfoVisible, ref _isRequriedProformaInfoVisible, value); }
        }

        /// <summary>
        /// Gets or sets is cross any limit currently or not
        /// </summary>
        public bool IsCrossAnyLimitCurrently
        {
            get { return _isCrossAnyLimitCurrently; }
            set { Set(() => IsCrossAnyLimitCurrently, ref _isCrossAnyLimitCurrently, value); }
        }

        /// <summary>
        /// Gets or sets the _companyInfo
        /// </summary>
        public SupplierViewModel CompanyInfo
        {
            get { return _companyInfo; }
            set { Set(() => CompanyInfo, ref _companyInfo, value); }
        }

        /// <summary>
        /// Order the screen works on; Refresh sets it from the "SharedObject" navigation entry, and
        /// every request takes its company id and order number from it.
        /// </summary>
        OrderPreviewViewModel _parameter;
        /// <summary>
        /// Gets or sets the parameter
        /// </summary>
        public OrderPreviewViewModel Parameter
        {
            get { return _parameter; }
            set { Set(() => Parameter, ref _parameter, value); }
        }
        #endregion

        /// <summary>
        /// Read once from application settings when the instance is constructed.
        /// </summary>
        string _orderAuthorizationConfigType = EndPoints.GetAppSetting("OrderAuthorizationConfig");
        #region Constructor        
        /// <summary>
        /// Passes the same text as both titles and uses it as the icon resource key.
        /// </summary>
        public AuthorisationOrderTrackingViewModel()
           : base("Authorise Order", "Authorise Order", new ResourceIcon("Authorise Order"))
        {

        }
        #endregion

        #region Initialisation               

        /// <summary>
        /// Loads the authorisers and limit details together; nothing is requested when no order is
        /// set, but commands are still re-evaluated.
        /// </summary>
        private async Task InitialiseAsync()
        {
            if (Parameter != null)
            {
                AddIsBusy();
                // Any earlier token is released before a new one is created, so the loads get a
                // fresh token for this refresh.
                ReleaseCurrentCancelationToken();

                var cancelToken = CreateCurrentCancelationToken();

                try
                {
                    // Both loaders run concurrently on the same token; a cancellation in either
                    // surfaces here as OperationCanceledException and is ignored.
                    await Task.WhenAll(
                        GetOrderAuthoriserList(cancelToken),
                        GetOrderAuthorisationAdditionalInformation(cancelToken));
                }
                catch (OperationCanceledException)
                {

                }

                RemoveIsBusy();
            }

            // Runs even when Parameter is null so command availability follows the cleared state.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Runs the pending check, the rights lookup, the user lookup and the level lookup in
        /// parallel, and is awaited by NavigateRefresh before it builds the role lists.
        /// </summary>
        private async Task CheckOrderAuthorisationPending()
        {
            if (Parameter != null)
            {
                AddIsBusy();

                // ReleaseCurrentCancelationToken is not called here; all four lookups share this
                // one token.
                var cancelToken = CreateCurrentCancelationToken();

                try
                {
                    // GetRoleForAuthorisation fetches role details only after its rights call
                    // completes, so both _orderAuthorisationRights and _roleDetails are ready when
                    // this await finishes.
                    await Task.WhenAll(
                        OnCheckOrderAuthorisationPending(Parameter, cancelToken),
                        GetRoleForAuthorisation(cancelToken),
                        GetUserDetails(cancelToken), GetAuthLevel(cancelToken));
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // The finally block keeps each AddIsBusy matched by a RemoveIsBusy even when a
                    // lookup is cancelled.
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Sets IsNextAuth and _authLevelResponse from the authorise-flag lookup for this order;
        /// nothing happens unless both company id and order number are non-blank.
        /// </summary>
        private async Task GetAuthLevel(CancellationToken token)
        {
            if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.AccountingCompanyId)
                && !string.IsNullOrWhiteSpace(Parameter.OrderNumber))
            {
                // Reset first, so a failed, cancelled or empty lookup leaves IsNextAuth false.
                IsNextAuth = false;
                var response = new List<EvraTo.Framework.Common.Model.Purchasing.FoAuthoriseFlagResponse>();
                PoFrightOrderDetailsReq request = new PoFrightOrderDetailsReq()
                {
                    CoyId = Parameter.AccountingCompanyId,
                    OrderNo = new List<string>() { Parameter.OrderNumber },
                };

                AddIsBusy();
                try
                {
                    response = await VMService.DataService.PurchaseOrderAPI.getFOAuthoriseFlag(request, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // On cancellation the response stays the empty list, and a null reply is also
                // tolerated, so _authLevelResponse keeps its previous value in both cases.
                if (response != null && response.Any())
                {
                    _authLevelResponse = response.FirstOrDefault();
                    // IsNextAuth is true for any non-zero AuthLevel; for example, AuthLevel 2
                    // gives true, and null or 0 gives false.
                    if (_authLevelResponse.AuthLevel == null || _authLevelResponse.AuthLevel == 0)
                    {
                        IsNextAuth = false;
                    }
                    else
                    {
                        IsNextAuth = true;
                    }
                }
            }
        }

        /// <summary>
        /// Builds AdditionalInformation from the order's limit details and derives the two
        /// visibility flags from it; Parameter is dereferenced without a check because
        /// InitialiseAsync calls this only when it is set.
        /// </summary>
        private async Task GetOrderAuthorisationAdditionalInformation(CancellationToken cancelToken)
        {
            OrderAuthorisationLimitDetail limitDetail = null;

            try
            {
                var request = new GetOrderAuthLimitDetailRequest()
                {
                    AccountingCompanyId = Parameter.AccountingCompanyId,
                    OrderNumber = Parameter.OrderNumber
                };



                limitDetail = await VMService.DataService.PurchasingDataserviceAPI.GetOrderAuthLimitDetail(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            // When the request is cancelled or returns nothing, AdditionalInformation stays null
            // and neither flag is changed.
            if (limitDetail != null)
            {
                AdditionalInformation = new OrderAuthorisationLimitDetailViewModel(limitDetail, NavigationContext);
                // Uses CurrentPendingOrderAuthorisationDetail as it stands at this moment; that
                // value is written by OnCheckOrderAuthorisationPending on the NavigateRefresh
                // path, which runs alongside this one.
                IsRequriedProformaInfoVisible = CurrentPendingOrderAuthorisationDetail != null && CurrentPendingOrderAuthorisationDetail.IsProformaAuthorisationProcessed != null;
                // True only for an order that is not Finalized and that either crosses a limit or
                // has proforma information to show; a Finalized order always gives false.
                IsCrossAnyLimitCurrently = Parameter != null && Parameter.OrderStage != PurchaseOrderStage.Finalized && (AdditionalInformation.IsCrossAnyLimitCurrently || IsRequriedProformaInfoVisible);
            }
        }

        /// <summary>
        /// AuthorisedByList is assigned only when at least one authoriser comes back; otherwise it
        /// stays null, as CleanupViewModelData left it.
        /// </summary>
        private async Task GetOrderAuthoriserList(CancellationToken cancelToken)
        {
            List<AuthoriserDetail> authoriser = new List<AuthoriserDetail>();

            try
            {
                var request = new GetOrderAuthorisersRequest()
                {
                    AccountingCompanyId = Parameter.AccountingCompanyId,
                    OrderNumber = Parameter.OrderNumber
                };

                authoriser = await VMService.DataService.PurchasingDataserviceAPI.GetOrderAuthorisers(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // ignore task cancel exceptions
            }

            if (authoriser != null && authoriser.Any())
            {
                AuthorisedByList = authoriser;
            }
        }

        /// <summary>
        /// Asks for the pending authorisation only for an order in review or finalised that has not
        /// been received, with company id, order number and entity present; any other order clears
        /// the detail.
        /// </summary>
        private async Task OnCheckOrderAuthorisationPending(OrderPreviewViewModel order, CancellationToken cancelToken)
        {
            if (order != null && !string.IsNullOrWhiteSpace(order.AccountingCompanyId) && !string.IsNullOrWhiteSpace(order.OrderNumber) && order.Entity != null
                && (order.Entity.OrderStage == PurchaseOrderStage.InReview || order.Entity.OrderStage == PurchaseOrderStage.Finalized) && !(order.Entity.OrderStatus == PurchaseOrderStatus.Received))
            {
                // There is no catch here, so cancellation propagates to the Task.WhenAll in
                // CheckOrderAuthorisationPending and is swallowed there.
                CurrentPendingOrderAuthorisationDetail = await VMService.DataService.PurchasingDataserviceAPI.CheckOrderAuthorisationPending(new CheckOrderAuthorisationPendingRequest(){ AccountingCompanyId = order.AccountingCompanyId, OrderNumber =  order.OrderNumber }, cancelToken);
            }
            else
            {
                CurrentPendingOrderAuthorisationDetail = null;
            }
        }

        /// <summary>
        /// Stores the session user in _currentUser; the token is not passed to GetCurrentUser.
        /// </summary>
        private async Task GetUserDetails(CancellationToken cancelToken)
        {
            try
            {
               _currentUser = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) {
            // ignore task cancel exceptions
            }
        }

        /// <summary>
        /// Loads the user's rights for the purchasing authorisation workflow, then their role
        /// details. The second call is sequential because it needs the role identifiers from the
        /// first.
        /// </summary>
        private async Task GetRoleForAuthorisation(CancellationToken cancelToken)
        {
            try
            {                
                GetMaxAuthLevelOfUserByWorkRequest request = new GetMaxAuthLevelOfUserByWorkRequest();
                request.Module = ModuleEnum.SS_Purchasing;
                request.Functionality=WorkFlowFunctionalityEnum.Authorisation;
                _orderAuthorisationRights = await VMService.DataService.SSSharedAPI.GetAuthorizationRights(request, cancelToken);
            }
            catch (OperationCanceledException) {
            // ignore task cancel exceptions.
            }

            // The field is tested rather than a local; it is not reset by CleanupViewModelData, so
            // a cancelled call leaves the list from an earlier load in place.
            if (_orderAuthorisationRights != null && _orderAuthorisationRights.Any())
            {
                await GetRoleDetails(cancelToken);
            }
        }

        private async Task GetRoleDetails(CancellationToken token)
        {
            // Null identifiers are dropped and duplicates removed, so a role held at several
            // priorities is requested once.
            var roleIds = _orderAuthorisationRights.Where(x => x.RoleIdentifier != null).Select(x => x.RoleIdentifier).Distinct().ToList();
            
            RoleDetailRequest request = new RoleDetailRequest()
            {
                roleIdentifiers = roleIds
            };

            try
            {
                _roleDetails = await VMService.DataService.VSSSecurityAPI.GetRoleDetails(request, token);
            }
            catch (OperationCanceledException) {
            // ignore task cancel exceptions.
            }
        }
        
        /// <summary>
        /// Fills CompanyInfo with the order's supplier; nothing is requested when the entity or
        /// supplier id is missing, and CompanyInfo is left unchanged when no supplier is returned.
        /// </summary>
        private async Task GetSupplier(OrderPreviewViewModel parameter, CancellationToken cancelToken)
        {
            try
            {

                if (parameter.Entity != null && !string.IsNullOrWhiteSpace(parameter.Entity.SupplierId))
                {
                    CompanyInfoDetail request = new CompanyInfoDetail()
                    {
                        CmpId = parameter.Entity.SupplierId,
                    };

                    var supplier = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierDetailById(request, cancelToken);

                    if (supplier != null)
                    {
                        CompanyInfo = new SupplierViewModel(supplier, NavigationContext, true, true);
                    }
                }
            }
            catch (OperationCanceledException)
            {
            // ignore task cancel exceptions
            }
        }
        #endregion

        #region View Operation Methods

        /// <summary>
        /// Accepts either a navigation dictionary or another object. Only a dictionary updates
        /// Parameter, and a dictionary without "SharedObject" sets it to null.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            var parameters = parameter as Dictionary<string, object>;
            if (parameters != null)
            {
                Parameter = parameters.ContainsKey("SharedObject") ? (OrderPreviewViewModel)parameters["SharedObject"] : null;
            }
            if (parameter != null)
            {
                // Per-order data is cleared before the new loads start, so results from the
                // previous order do not show while the new ones arrive.
                CleanupViewModelData();
                // The task is discarded, so Refresh does not wait; NavigateRefresh starts straight
                // away and the requests of both paths overlap.
                _ = InitialiseAsync();
                NavigateRefresh(Parameter);
            }
        }

        /// <summary>
        /// Being async void, callers cannot await it or observe its failures; it waits for the
        /// pending, rights and level lookups before it reads their fields.
        /// </summary>
        public async void NavigateRefresh(object parameter)
        {
            if (parameter != null)
            {
                var order = parameter as OrderPreviewViewModel;

                // Get the next role for authorisation
                await CheckOrderAuthorisationPending();
                // A further token is created for the supplier lookup once the parallel checks have
                // finished.
                var cancelToken = CreateCurrentCancelationToken();
                await GetSupplier(order, cancelToken);

                // populate all the fllowing roles 
                if (_orderAuthorisationRights != null && _orderAuthorisationRights.Any() && _roleDetails != null && _roleDetails.Any() )
                {
                    // Each role list is filled only when some right has that priority; a list with
                    // no matching right keeps its previous value.
                    List<string> roleId = new List<string>();
                    // Priorities map as follows: 1 or 2 give the office and vessel roles, 3 gives
                    // level 1, 4 gives level 2 and 5 gives level 3. Names come back in
                    // _roleDetails order, and identifiers with no matching detail are dropped.
                    if (_orderAuthorisationRights.Any(x => x.Priority == 1 || x.Priority == 2))
                    {
                         roleId = _orderAuthorisationRights.Where(x => x.Priority == 1 || x.Priority == 2).Select(x => x.RoleIdentifier).Distinct().ToList();

                        OfficeAndVesselLimitRoles = _roleDetails.Where(x => roleId.Contains(x.roleIdentifier)).Select(x => x.roleName).ToList();
                        roleId = null;
                    }

                    if (_orderAuthorisationRights.Any(x => x.Priority == 3))
                    {
                        roleId = _orderAuthorisationRights.Where(x => x.Priority == 3).Select(x => x.RoleIdentifier).Distinct().ToList();

                        AuthLevel1LimitRoles = _roleDetails.Where(x => roleId.Contains(x.roleIdentifier)).Select(x => x.roleName).ToList();
                        roleId = null;
                    }

                    if (_orderAuthorisationRights.Any(x => x.Priority == 4))
                    {
                        roleId = _orderAuthorisationRights.Where(x => x.Priority == 4).Select(x => x.RoleIdentifier).Distinct().ToList();

                        AuthLevel2LimitRoles = _roleDetails.Where(x => roleId.Contains(x.roleIdentifier)).Select(x => x.roleName).ToList();
                        roleId = null;
                    }

                    if (_orderAuthorisationRights.Any(x => x.Priority == 5))
                    {
                        roleId = _orderAuthorisationRights.Where(x => x.Priority == 5).Select(x => x.RoleIdentifier).Distinct().ToList();

                        AuthLevel3LimitRoles = _roleDetails.Where(x => roleId.Contains(x.roleIdentifier)).Select(x => x.roleName).ToList();
                        roleId = null;
                    }

                    // A null AuthLevel passes this test but matches none of the cases below, so
                    // NextAuthorisationRole is left unchanged.
                    if (_authLevelResponse != null && _authLevelResponse.AuthLevel != 0)
                    {
                        // The next role list is the role group one step above the current level.
                        // For example, rights {R1:1, R2:3, R3:3} with names A, B, C and AuthLevel
                        // 2 select priority 3, giving NextAuthorisationRole [B, C], the same as
                        // AuthLevel1LimitRoles.
                        if (_authLevelResponse.AuthLevel == 1)
                        {
                            if (_orderAuthorisationRights.Any(x => x.Priority == 1 || x.Priority == 2))
                            {
                                roleId = _orderAuthorisationRights.Where(x => x.Priority == 1 || x.Priority == 2).Select(x => x.RoleIdentifier).Distinct().ToList();
                                NextAuthorisationRole = _roleDetails.Where(x => roleId.Contains(x.roleIdentifier)).Select(x => x.roleName).ToList();
                                roleId = null;
                            }
                        }
                        if (_authLevelResponse.AuthLevel == 2)
                        {
                            if (_orderAuthorisationRights.Any(x => x.Priority == 3))
                            {
                                roleId = _orderAuthorisationRights.Where(x => x.Priority == 3).Select(x => x.RoleIdentifier).Distinct().ToList();
                                NextAuthorisationRole = _roleDetails.Where(x => roleId.Contains(x.roleIdentifier)).Select(x => x.roleName).ToList();
                                roleId = null;
                            }
                        }
                        if (_authLevelResponse.AuthLevel == 3)
                        {
                            if (_orderAuthorisationRights.Any(x => x.Priority == 4))
                            {
                                roleId = _orderAuthorisationRights.Where(x => x.Priority == 4).Select(x => x.RoleIdentifier).Distinct().ToList();
                                NextAuthorisationRole = _roleDetails.Where(x => roleId.Contains(x.roleIdentifier)).Select(x => x.roleName).ToList();
                                roleId = null;
                            }
                        }
                        // AuthLevel 4 maps to priority 5. Levels above 4 select nothing.
                        if (_authLevelResponse.AuthLevel == 4)
                        {
                            if (_orderAuthorisationRights.Any(x => x.Priority == 5))
                            {
                                roleId = _orderAuthorisationRights.Where(x => x.Priority == 5).Select(x => x.RoleIdentifier).Distinct().ToList();
                                NextAuthorisationRole = _roleDetails.Where(x => roleId.Contains(x.roleIdentifier)).Select(x => x.roleName).ToList();
                                roleId = null;
                            }
                        }
                    }



                }
            }
        }

        /// <summary>
        /// Re-evaluates command availability whenever the navigation context's busy state changes.
        /// </summary>
        private void Context_IsBusyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Releases everything held for the order, including the per-order data from
        /// CleanupViewModelData, then detaches from the context's busy event before base.Cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            CleanupViewModelData();

            // Cleanup updated objects.
            if (_currentUser != null)
            {
                _currentUser = null;
            }

            if (_orderAuthorisationRights != null)
            {
                // The list is cleared before the reference is dropped, so any other holder of the
                // same instance sees it empty.
                _orderAuthorisationRights.Clear();
                _orderAuthorisationRights = null;
            }

            if (CurrentPendingOrderAuthorisationDetail != null)
            {
                CurrentPendingOrderAuthorisationDetail = null;
            }

            if (NavigationContext != null)
            {
                NavigationContext.IsBusyChanged -= Context_IsBusyChanged;
            }

            if (CompanyInfo != null)
            {
                // The supplier view model is cleaned up before it is released, so its own
                // resources are released too.
                CompanyInfo.Cleanup();
                CompanyInfo = null;
            }

            if (Parameter != null)
            {
                Parameter = null;
            }

            if (_authLevelResponse != null)
            {
                _authLevelResponse = null;
            }

            // Runs last, after this instance has released its own state.
            base.Cleanup();
        }

        /// <summary>
        /// cleanup on refresh
        /// </summary>
        private void CleanupViewModelData()
        {
            // Lists are emptied in place before being nulled, and AdditionalInformation gets its
            // own Cleanup; _orderAuthorisationRights and the role-name lists are not touched here.
            if (AuthorisedByList != null)
            {
                AuthorisedByList.Clear();
                AuthorisedByList = null;
            }

            if (AdditionalInformation != null)
            {
                AdditionalInformation.Cleanup();
                AdditionalInformation = null;
            }

            if (_roleDetails != null)
            {
                _roleDetails.Clear();
                _roleDetails = null;
            }
        }
        #endregion
    }
}
