/*
 * Loads the email addresses and domains assigned to one company for OCR, fills in each record's
 * type description, and shows the records as editable rows. The constructor stores the company id
 * and calls Refresh. RefreshItems loads and wraps the records, resets OCRTypeSelectedItem to an
 * empty Lookup and subscribes to every row's PropertyChanged. Create and ExecuteDelete mark the
 * collection dirty, and deleted rows are dropped without being kept. Validation rejects a row
 * whose Email matches another row's Email. Cleanup clears the selection and the two public
 * callbacks.
 */
using GalaSoft.MvvmLight;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    public partial class AssignedEmailCollectionViewModel : BaseEditableCollection<EmailAddressDetailsViewModel>
    {
        private string _companyId;
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _oCRTypeSelectedItem;
        public Action RaiseExternalCommandChanges;
        public Action RaisePropertyChanged;

        public AssignedEmailCollectionViewModel(INavigationContext context, string companyId)
            : base(context)
        {
            _companyId = companyId;
            Refresh();
        }

        protected override void Cancel(EmailAddressDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null && !Contains(item))
            {
                item.Cleanup();
            }
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            await GetAssignedEmailsDetailsAsyc(token);

            // A new empty Lookup replaces the previous selection on each refresh and raises a
            // change notification through the property setter.
            OCRTypeSelectedItem = new Lookup();
            
            // Every row present after loading forwards its property changes to the owner.
            Items.ForEach(x => x.PropertyChanged += X_PropertyChanged);
        }

        private void X_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged?.Invoke();
        }

        protected override void RaiseCommandChanges()
        {
            RaiseExternalCommandChanges?.Invoke();
            RaisePropertyChanged?.Invoke();
            base.RaiseCommandChanges();
        }

        public override object Create()
        {
            // The collection is marked dirty as soon as a new row is started, before the row is
            // added.
            AddIsDirty();

            var item = new EmailAddressDetailsViewModel(NavigationContext, true);
                        
            // The new row becomes the selection straight away, so the row being edited is the
            // selected one.
            SelectedItem = item;

            return item;
        }

        protected override bool CanDelete()
        {
            return SelectedItem != null;
        }

        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                AddIsDirty();

                Remove(SelectedItem);
                // The selection is cleared first, so it stays null when no rows remain after the
                // removal.
                SelectedItem = null;

                if (Items != null && Items.Any())
                {
                    SelectedItem = Items.FirstOrDefault(x => x.IsDeleted == false);
                }
                RaiseCommandChanges();
            }
        }

        private async Task GetAssignedEmailsDetailsAsyc(CancellationToken token)
        {
            List<EmailAddressDetails> result = null;
            try
            {
                result = await VMService.DataService.ShipsureMaintainerService.GetOCRAssignedEmailAddressByCompanyId(_companyId);

                if (result != null)
                {
                    foreach (var item in result)
                    {
                        // TypeDescription is derived from TypeId by comparing it with the Domain
                        // and Email keys; any other TypeId keeps the description it was loaded
                        // with.
                        if (item.TypeId == EmailType.Domain.GetKeyValue())
                        {
                            item.TypeDescription = EmailType.Domain.GetDescription();
                        }
                        if (item.TypeId == EmailType.Email.GetKeyValue())
                        {
                            item.TypeDescription = EmailType.Email.GetDescription();
                        }
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs after success, cancellation or any other exception; after a swallowed
                // cancellation, result can still hold the fetched records.
                RemoveIsBusy();
            }

            // Any non-null result is wrapped, so an empty list simply adds no rows.
            if (result != null)
            {
                AddRange(result.Select(x => new EmailAddressDetailsViewModel(x, NavigationContext)));
            }
        }

        protected override bool ValidateItem(EmailAddressDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            if (item.Validate())
            {
                // Counts other rows (different ID) with the same non-empty Email; rows with an
                // empty Email never count as duplicates. Example: two rows with Email "a" and IDs
                // 1 and 2 cause a failure.
                var exists = Items.Count(c => c.Email == item.Email && item.ID != c.ID && !string.IsNullOrEmpty(c.Email)) >= 1;

                if (exists)
                {
                    // The message depends on the row being checked: Email type says "email", and
                    // any other type says "domain".
                    if (item.TypeId == EmailType.Email.GetKeyValue())
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Assigned email is already added.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Assigned domain is already added.");
                    }
                    return false;
                }
                else
                    return true; ;
            }
            else
                return false;

        }

        /// <summary>
        /// Runs each row's own Validate only; the duplicate check in ValidateItem is not repeated
        /// here.
        /// </summary>
        public bool ValidateList()
        {
            List<bool> validate = new List<bool>();

            foreach (var item in Items)
            {
                validate.Add(item.Validate());
            }

            var status = validate.All(x => x == true);
            return status;

        }

        public override void Cleanup()
        {
            if (OCRTypeSelectedItem != null)
                OCRTypeSelectedItem = null;

            if (RaiseExternalCommandChanges != null)
                RaiseExternalCommandChanges = null;

            if (RaisePropertyChanged != null)
                RaisePropertyChanged = null;

            base.Cleanup();
        }

        public EvraTo.DataServices.Shared.Contracts.Common.Lookup OCRTypeSelectedItem
        {
            get { return _oCRTypeSelectedItem; }
            set
            {
                _oCRTypeSelectedItem = value;
                // The base prefix is needed because the public Action field RaisePropertyChanged
                // hides the inherited method of the same name.
                base.RaisePropertyChanged(() => OCRTypeSelectedItem);
            }
        }
    }
}
