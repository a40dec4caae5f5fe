/*
 * Lets the user pick one contact of a company and hands it back to the caller through a callback.
 * Refresh reads the company id and the callback from a dictionary parameter, loads the shared
 * contact list and subscribes to its selection and refresh events. Those events re-evaluate the
 * link command, which is enabled while any contact is selected. Linking passes the first selected
 * contact to the callback and closes the dialog. Closing clears the dirty flag on this view model,
 * its navigation context and each dirty ancestor context.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Contacts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    public partial class LinkCompanyContactDialogViewModel : BaseNavigationViewModel
    {
        #region Private Field

        /// <summary>
        /// Company whose contacts are listed; read from the "CompanyId" entry of the refresh
        /// parameter.
        /// </summary>
        private string _companyId;

        private CompanyCommonContactCollectionViewModel _companyContactList;

        //acion to get selected contact back to caller.
        public Action<CompanyContactViewModel> SelectedContact;

        #endregion

        #region Public Property

        //common contact list 
        public CompanyCommonContactCollectionViewModel CompanyContactList
        {
            get { return _companyContactList; }
            set
            {
                Set(() => CompanyContactList, ref _companyContactList, value);
            }
        }

        #endregion

        #region CommmandMethods

        private RelayCommand _linkContactCommand;

        public RelayCommand LinkContactCommand => _linkContactCommand ?? (_linkContactCommand = new RelayCommand(LinkContact, CanLinkContact));

        #endregion

        #region RefreshAsync

        /// <summary>
        /// Only a Dictionary&lt;string, object&gt; parameter is read; a null or other parameter
        /// leaves the list empty but still created, so the command can evaluate it.
        /// </summary>
        protected override void Refresh(object parameter)
		{
			if (CompanyContactList == null) CompanyContactList = new CompanyCommonContactCollectionViewModel(NavigationContext);

			if (parameter != null)
			{
				var param = parameter as Dictionary<string, object>;
				if (param != null)
				{
					// A missing key or a value of the wrong type yields null rather than an
					// exception, because of the ContainsKey check and the "as" casts.
					_companyId = param.ContainsKey("CompanyId") ? param["CompanyId"] as string : null;
					SelectedContact = param.ContainsKey("SelectedAction") ? param["SelectedAction"] as Action<CompanyContactViewModel> : null;
					CompanyContactList.CompanyId = _companyId;
					CompanyContactList.Refresh();
                    CompanyContactList.OnSelectedItemChanged += OnSelectedContactChange;
                    CompanyContactList.OnRefreshComplete += OnRefreshComplete;
                }
			}
		}

		#endregion

		#region CommandActions

        private void OnSelectedContactChange(CompanyContactViewModel contact)
        {
            RaiseCommandChanges();
        }

        private void OnRefreshComplete()
        {
            RaiseCommandChanges();
        }

		public override void RaiseCommandChanges()
		{
			if (LinkContactCommand != null)
			{
				LinkContactCommand.RaiseCanExecuteChanged();
			}
		}

		#endregion
		/// <summary>
		///     Overriding close method and clearing Isdirty
		/// </summary>
		public override void Close()
        {
            ClearIsDirty();
            if(NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                // Clearing parent navigation context IsDirty
                ClearParentNavigationContextDirty(NavigationContext.ParentNavigationContext);
            }
            base.Close();
        }

        #region Condition Methods

        /// <summary>
        /// Enumerates the whole contact list, so the command stays disabled until at least one item
        /// reports IsSelected.
        /// </summary>
        private bool CanLinkContact()
        {
            return CompanyContactList != null
                && CompanyContactList.Any(x => x.IsSelected);
        }

		#endregion

		#region Action Methods

		private void LinkContact()
        {
            if (CanLinkContact())
            {
                // Without a callback nothing is returned and the dialog stays open.
                if (SelectedContact != null)
                {
                    // Only the first selected contact is returned, even when several are selected.
                    SelectedContact(CompanyContactList.FirstOrDefault(x => x.IsSelected));
                    CloseAfterSave();
                }

			}
		}
        #endregion

        #region Private Method

        /// <summary>
        /// Walks up the parent chain and stops at the first context that is null or not dirty, so a
        /// clean context leaves any dirty ancestors above it untouched.
        /// </summary>
        private void ClearParentNavigationContextDirty(INavigationContext navigationContext)
        {
            while(navigationContext != null && navigationContext.IsDirty)
            {
                navigationContext.ClearIsDirty();
                ClearParentNavigationContextDirty(navigationContext.ParentNavigationContext);
            }
        }
        #endregion
    }
}
