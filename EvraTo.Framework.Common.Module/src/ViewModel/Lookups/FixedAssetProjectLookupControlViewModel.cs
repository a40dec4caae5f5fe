/*
 * Drives a single-value fixed asset project picker. Typed text is searched page by page against
 * the accounts service for one accounting company. A full lookup dialog can also be opened for the
 * same company and text. A project chosen in that dialog arrives as a messenger message under this
 * control's navigation context ID, becomes SelectedItem, and OnSelectedItemChanged then hands it
 * to the caller's callback. Cleanup releases both the callback and the messenger registration, and
 * must run so that messages stop reaching a discarded control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using System.Threading.Tasks;
using System.Threading;


using EvraTo.DataServices.Shared.Contracts;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Accounts;

using EvraTo.DataServices.Shared;
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class FixedAssetProjectLookupControlViewModel: BaseLookupViewModel<FixedAssetProjectLookupWrapper>
    {
        #region properties and fields


        private string _accountingCompanyId;
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            private set { _accountingCompanyId = value; }
        }

        /// <summary>
        /// Caller's selection callback. The base receives null instead, so this field is the only
        /// route by which selections reach the caller.
        /// </summary>
        private Action<FixedAssetProjectLookupWrapper> _fixedAssetProjectAction;

        #endregion

        #region Constructor
        public FixedAssetProjectLookupControlViewModel(INavigationContext context, string accountingCompanyId, Action<FixedAssetProjectLookupWrapper> fixedAssetProjectAction)
           : base(context, null) 
        {
            AllowLookup = true;

            _fixedAssetProjectAction = fixedAssetProjectAction;
            AccountingCompanyId = accountingCompanyId;

            // The token is this context's ID, so only messages sent to that ID update this
            // control; the lookup dialog sends to its parent context's ID.
            Messenger.Default.Register<FixedAssetProjectLookupWrapper>(this, NavigationContext.ID, SelectedItemChanged);
        }


        public FixedAssetProjectLookupControlViewModel(INavigationContext context, string accountingCompanyId, Action<FixedAssetProjectLookupWrapper> fixedAssetProjectAction, FixedAssetProjectLookupWrapper selectedItem)
            : base(context, null)
        {
            // SelectedItem is set before the callback field, so if the setter raises
            // OnSelectedItemChanged, the initial item is not passed to the callback.
            SelectedItem = selectedItem;
            AllowLookup = true;

            _fixedAssetProjectAction = fixedAssetProjectAction;
            AccountingCompanyId = accountingCompanyId;

            Messenger.Default.Register<FixedAssetProjectLookupWrapper>(this, NavigationContext.ID, SelectedItemChanged);
        }


        #endregion

        #region Methods and Commands

        protected async override Task<ScrollResult<List<FixedAssetProjectLookupWrapper>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {

            // Stays null if the search is cancelled, which leads to the empty result below.
            PagedResponse<List<FixedAssetProjectLookupSearchResponse>> data = null;
          
            try
            {
                // The same text goes into both SearchText and ShortCode with IsQuickSearch set, so
                // one typed value is matched as either field.
                FixedAssetProjectLookupSearchRequest searchRequest = new FixedAssetProjectLookupSearchRequest()
                {
                   CoyId = AccountingCompanyId,
                   IsQuickSearch = true,
                   SearchText = searchText,
                   ShortCode = searchText,
                };

                data = await VMService.DataService.AccountsServiceCoreAPI.SearchFixedAssetProjectPaged(new CorePagedRequest<FixedAssetProjectLookupSearchRequest>(request, searchRequest), token);
            }
            catch (OperationCanceledException)
            { }


            // Null data or a null Result, for example after cancellation, yields an empty page
            // instead of null.
            if (data != null && data.Result != null)
            {

                return new ScrollResult<List<FixedAssetProjectLookupWrapper>>(data.Result.Select(x => new FixedAssetProjectLookupWrapper(x)).ToList(), data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<FixedAssetProjectLookupWrapper>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                VMService.ModuleNavigationService.Common.FixedAssetProjectLookupView(NavigationContext, AccountingCompanyId, CurrentTextSearch);
            }
        }

        private void SelectedItemChanged(FixedAssetProjectLookupWrapper selectedProject)
        {
            // Null messages are ignored, so a message never clears an existing selection.
            if (selectedProject != null)
            {
                SelectedItem = selectedProject;
            }
        }

        protected override void OnSelectedItemChanged()
        {
            // The callback runs before the base notification; after Cleanup it is null and
            // skipped.
            if (_fixedAssetProjectAction!=null)
            {
                _fixedAssetProjectAction(SelectedItem);
            }
            base.OnSelectedItemChanged();
        }

        public override void Cleanup()
        {
            if (_fixedAssetProjectAction != null)
            {
                _fixedAssetProjectAction = null;
            }

            // Uses the same token and handler as the constructor, so later messages no longer
            // reach this instance.
            Messenger.Default.Unregister<FixedAssetProjectLookupWrapper>(this, NavigationContext.ID, SelectedItemChanged);
            base.Cleanup();
        }



        #endregion
    }

}
