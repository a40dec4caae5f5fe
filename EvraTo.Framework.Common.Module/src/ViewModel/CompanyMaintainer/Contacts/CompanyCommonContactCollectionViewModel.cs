/*
 * Lists the contacts of one company and lets the user delete the selected one after confirming. A
 * refresh fetches contacts by CompanyId, so CompanyId must be set before it runs, and contacts
 * flagged as deleted are left out. IsReadOnly gates add, edit and delete. A confirmed delete that
 * succeeds clears the navigation context's dirty flag and triggers a reload. OnRefreshComplete is
 * invoked at the end of every refresh, including a cancelled one, and Cleanup drops it.
 */
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Linq;
using System.Threading;
using EvraTo.Framework.Common.Model;
using System;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Contacts
{
    public partial class CompanyCommonContactCollectionViewModel : BaseEntityCollection<CompanyContactViewModel>
    {
        public CompanyCommonContactCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Runs in the finally block of Refresh, so it fires whether the fetch completed, was
        /// cancelled or failed. Cleanup nulls it so this collection no longer holds the owner's
        /// delegate.
        /// </summary>
        public Action OnRefreshComplete;

        /// <summary>
        /// Passed unchanged to the contact query, so a refresh before CompanyId is set queries with
        /// null.
        /// </summary>
        private string _companyId;
        private bool _isReadOnly = false;

        protected override bool CanAdd()
        {
            return !IsReadOnly;
        }

        protected override bool CanEdit()
        {
            return !IsReadOnly && SelectedItem != null;
        }

        /// <summary>
        /// Only shows the confirmation dialog and returns at once. The deletion runs later in the
        /// Closed callback, after the user answers.
        /// </summary>
        protected override async Task ExecuteDelete(CompanyContactViewModel item)
        {
            // seek confirmation before delete
            var dialogParameters = new DialogParameters
            {
                Content =
                    $"Are you sure you want to delete the selected item?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async value =>
                {
                    // stop if action was not confirmed
                    if (!Equals(value, true))
                    {
                        // The answer is compared with Equals against true, so "No", a dismissed
                        // dialog or a null value all stop here with nothing changed.
                        return;
                    }

                    // The service exception is caught so RemoveIsBusy is always reached. In that
                    // case success stays false and the failure alert is shown.
                    AddIsBusy();
                    var success = false;
                    try
                    {
                        // A default token, so this delete cannot be cancelled once started.
                        CancellationToken token = default(CancellationToken);
                        // The id is read from SelectedItem when the dialog closes, not from the
                        // item argument.
                        success =
                            await
                                VMService.DataService.PurchasingDataserviceAPI.DeleteContactByContactId(
                                    SelectedItem.Entity.CompanyContactId, token);
                    }
                    catch (Exception exapi)
                    {

                    }
                    RemoveIsBusy();

                    if (success)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information,
                            string.Format("{0} deleted successfully", "Company Contact"));
                        // Clearing the dirty flag after a successful delete stops the context from
                        // treating the removal as pending work.
                        if (NavigationContext != null)
                        {
                            NavigationContext.ClearIsDirty();
                        }
                        Refresh();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error,
                            string.Format("{0} delete failed", "Company Contact"));
                    }
                }
            };

            VMService.DialogService.Confirm(dialogParameters);
        }

        protected override bool CanDelete()
        {
            return !IsReadOnly && SelectedItem != null;
        }

        /// <summary>
        /// Loads the contacts for _companyId and keeps those whose IsDeleted is null or false. For
        /// example, three contacts flagged null, false and true add two view models. A null or
        /// empty list adds nothing.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            try
            {
                var contactList =
                    await
                        VMService.DataService.PurchasingDataserviceAPI.GetContactListByCompanyId(_companyId,
                            token);
                if (contactList != null && contactList.Any())
                {
                    AddRange(contactList.Where(x => !x.IsDeleted.HasValue || !x.IsDeleted.Value)
                        .Select(s => new CompanyContactViewModel(s, NavigationContext))
                        .ToList());
                }
            }
            catch (OperationCanceledException opcex)
            {
            }
            finally
            {
                if (OnRefreshComplete != null)
                {
                    OnRefreshComplete();
                }
            }
        }

        /// <summary>
        /// Drops the refresh callback before base cleanup so it cannot fire for a collection that
        /// is being torn down.
        /// </summary>
        public override void Cleanup()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Read by CanAdd, CanEdit and CanDelete; while it is true all three return false.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                RaisePropertyChanged(() => IsReadOnly);
            }
        }

        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                RaisePropertyChanged(() => CompanyId);
            }
        }
    }

}
