/*
 * Backs a dialog for editing the email addresses assigned to one company. Refresh takes the
 * company id and a refresh callback from a dictionary, builds the email collection and subscribes
 * to its change events, so the Save command re-checks CanSave whenever the list changes.
 * ExecuteSave validates the list, builds one request stamped with the company id, sends it to the
 * maintainer service and reports the outcome. On success it closes the dialog and runs the
 * callback. Cleanup removes the handlers and releases the collections, the command and the
 * callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.CustomAttribute;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using System.Collections.Specialized;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    public partial class AddEditAssignedEmailDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Set in Refresh and invoked only after a successful save and after the dialog has closed.
        /// Cleanup sets it to null.
        /// </summary>
        public Action RefreshAfterSave;
        /// <summary>
        /// Read with "as string", so a non-string value leaves this null, and the request and every
        /// email are then stamped with null.
        /// </summary>
        private string _companyId;
        private AssignedEmailCollectionViewModel _assignedEmails;
        private SpecialisedObservableCollection<Lookup> _oCRTypesList;
        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        #endregion
        #region Public Properties
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand
        {
            get
            {
                // Built on first read and reused until Cleanup drops it. CanSave is re-queried
                // through RaiseCanExecuteChanged in RaiseCommandChanges.
                return _saveCommand ?? (_saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Save, CanSave));
            }
        }
        #endregion
        /// <summary>
        /// "CompanyId" and "RefreshEmailAfterSave" are read by indexer, so a missing key throws.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // A parameter that is not a dictionary makes this null, so the next line throws a
            // NullReferenceException.
            Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
            _companyId = parameters["CompanyId"] as string;
            // This is a hard cast, so a value that is not an Action throws InvalidCastException,
            // unlike the "as string" read above.
            RefreshAfterSave = (Action)parameters["RefreshEmailAfterSave"];
            AssignedEmails = new AssignedEmailCollectionViewModel(NavigationContext, _companyId);
            // Both handlers end in RaiseCommandChanges, keeping the Save button's enabled state
            // current. Each subscription here has a matching removal in Cleanup.
            AssignedEmails.CollectionChanged += AssignedEmails_CollectionChanged;
            AssignedEmails.RaisePropertyChanged += AssignedEmailsRaisePropertyChanged;
            base.Refresh(parameter);
        }
       
        /// <summary>
        /// An empty email list passes; unlike the customer dialog there is no default rule.
        /// </summary>
        public override bool Validate()
        {
            bool result = true;
            if (AssignedEmails != null && AssignedEmails.Any())
            {
                // An invalid list makes result false, and the && below then skips base.Validate
                // entirely.
                result = AssignedEmails.ValidateList();
            }

            return result && base.Validate();
        }
        public override void RaiseCommandChanges()
        {
            // Reading SaveCommand creates the command if it does not exist yet, so this check
            // passes once the getter has run.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
       
        /// <summary>
        /// Appends the "OCRType" attributes to the list without clearing it first. RemoveIsBusy
        /// runs although this method makes no AddIsBusy call.
        /// </summary>
        private async void GetOCRCompanyTypeList()
        {
            if (OCRTypesList == null)
            {
                OCRTypesList = new SpecialisedObservableCollection<Lookup>();
            }

            List<VettingAttributeDetails> result = null;
            try
            {
                // Only cancellation is caught. Any other exception escapes this async void method
                // after the finally block has run.
                result = await VMService.DataService.ShipsureMaintainerService.GetVettingAttributesByType("OCRType");
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                foreach (var item in result)
                {
                    if (item != null)
                    {
                        // Each attribute becomes a Lookup: AttributeId is the key and
                        // AttributeName the displayed text.
                        OCRTypesList.Add(new Lookup()
                        {
                            Identifier = item.AttributeId,
                            Description = item.AttributeName
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Save depends on the whole navigation context being dirty.
        /// </summary>
        private bool CanSave()
        {
            // Any unsaved change anywhere in the navigation context enables Save, even one outside
            // the email list.
            return (NavigationContext != null && NavigationContext.IsDirty);
        }
        [DisableInDesign]
        private async Task ExecuteSave()
        {
            UpdateResponse<string> result = null;
            // Only ValidateList is checked here, so the base validation in Validate is not part of
            // saving.
            if (AssignedEmails != null && AssignedEmails.ValidateList())
            {
                AddIsBusy();
                // A new request is built for each save, and the whole email list replaces what is
                // stored for the company.
                var request = new SaveOcrEmailAddressRequest();
                request.EmailList = new List<EmailAddressDetails>();
                request.CompanyId = _companyId;
                // Every email is sent, including any flagged deleted, each stamped with the
                // company id first.
                foreach (var assignedEmail in AssignedEmails)
                {
                    assignedEmail.CompanyId = _companyId;
                    request.EmailList.Add((assignedEmail).Entity);
                }
                try
                {
                    // The previous cancellation token is released before a new one is created for
                    // this call.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();
                    // A cancellation leaves result null and is reported as a failed save.
                    result = await VMService.DataService.ShipsureMaintainerService.SaveOcrCompanyEmailAddress(request);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // The busy indicator is cleared in finally, so it also goes away when the call
                    // is cancelled or throws.
                    RemoveIsBusy();
                }

                if (result != null)
                {
                    if (result.OperationSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Assigned emails details saved successfully.");
                        // Closing comes before the callback, so RefreshAfterSave runs with the
                        // dialog already gone.
                        CloseAfterSave();
                        if (RefreshAfterSave != null)
                        {
                            RefreshAfterSave();
                        }
                    }
                    else
                    {
                        // A server-supplied Result replaces the generic error text.
                        if (result.Result != null)
                            VMService.DialogService.AlertOnUI(MessageType.Error, result.Result.ToString());
                        else
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Assigned emails save failed.");

                    }
                }
                else
                {
                    // Reached when the call was cancelled, because the cancellation left result
                    // null.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Assigned emails save failed.");
                }
            }
        }
        #region IDisposable implementation
        /// <summary>
        /// Items are cleaned before their collections, and handlers removed before the collection
        /// is released.
        /// </summary>
        public override void Cleanup()
        {
            if (AssignedEmails != null)
            {
                AssignedEmails.CollectionChanged -= AssignedEmails_CollectionChanged;
                AssignedEmails.RaisePropertyChanged -= AssignedEmailsRaisePropertyChanged;
                AssignedEmails.CleanupItems();
                AssignedEmails.Cleanup();

                AssignedEmails = null;
            }
            if (OCRTypesList != null)
            {
                OCRTypesList.CleanupItems();
                OCRTypesList.Cleanup();
                // SelectedItem is cleared after the list's own cleanup, just before the reference
                // is dropped.
                OCRTypesList.SelectedItem = null;
                OCRTypesList = null;
            }

            if (_saveCommand != null)
            {

                _saveCommand = null;
            }
            if (RefreshAfterSave != null)
            {
                RefreshAfterSave = null;
            }


            base.Cleanup();
        }
        #endregion

        public AssignedEmailCollectionViewModel AssignedEmails
        {
            get { return _assignedEmails; }
            set
            {
                _assignedEmails = value;
                // Raising the change also covers the null set in Cleanup, so bindings let go of
                // the old collection.
                RaisePropertyChanged(() => AssignedEmails);
            }
        }

        public SpecialisedObservableCollection<Lookup> OCRTypesList
        {
            get { return _oCRTypesList; }
            set
            {
                _oCRTypesList = value;
                RaisePropertyChanged(() => OCRTypesList);
            }
        }

        /// <summary>
        /// RelayCommand takes an Action, so this async void wrapper awaits ExecuteSave. Exceptions
        /// other than cancellation surface here, with no caller to observe them.
        /// </summary>
        private async void Save()
        {
            await ExecuteSave();
        }

        private void AssignedEmails_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Adding or removing an email re-evaluates CanSave.
            RaiseCommandChanges();
        }

        private void AssignedEmailsRaisePropertyChanged()
        {
            // An item-level change reported by the collection is passed on as a change of
            // AssignedEmails, and the command states are refreshed.
            RaisePropertyChanged(() => AssignedEmails);
            RaiseCommandChanges();
        }
    }
}
