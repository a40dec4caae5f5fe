/*
 * Dialog view model that edits the list of assigned customers for one company. Refresh takes the
 * company id and a refresh callback from the navigation dictionary, creates the customer
 * collection view model, and subscribes to its change events so the Save command's enabled state
 * is checked again. Saving validates the list, requires one default customer, and sends every
 * entry not flagged deleted, each stamped with the company id, in a single request. On success it
 * closes the dialog and runs the callback; otherwise it shows the server's message or a generic
 * error. Cleanup detaches those handlers before it releases the collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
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
    public partial class AddEditAssignedCustomersDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Callback set from "RefreshAssignedCustomersAfterSave" and run after a successful save.
        /// </summary>
        public Action RefreshAfterSave;
        private string _companyId;
        private AssignedCustomerCollectionViewModel _assignedCustomers;
        private SpecialisedObservableCollection<Lookup> _accountingCompanyTypesList;
        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        #endregion
        #region Public Properties
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand
        {
            get
            {
                // Created lazily; CanSave is queried again whenever RaiseCommandChanges runs.
                return _saveCommand ?? (_saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Save, CanSave));
            }
        }
        #endregion
        protected override void Refresh(object parameter)
        {
            // Both keys are required. A missing key makes the indexer throw KeyNotFoundException,
            // a value of another type makes the Action cast throw, and a parameter that is not a
            // dictionary gives a null reference.
            Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
            _companyId = parameters["CompanyId"] as string;
            RefreshAfterSave = (Action)parameters["RefreshAssignedCustomersAfterSave"];
            AssignedCustomers = new AssignedCustomerCollectionViewModel(NavigationContext, _companyId);
            // These subscriptions last until Cleanup and send both collection and item changes to
            // RaiseCommandChanges.
            AssignedCustomers.CollectionChanged += AssignedCustomer_CollectionChanged;
            AssignedCustomers.RaisePropertyChanged += AssignedCustomerRaisePropertyChanged;
            base.Refresh(parameter);
        }      
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                // Makes WPF query CanSave again, so the Save button follows the dirty state.
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        public override bool Validate()
        {
            bool result = true;
            // A null or empty list skips every check; result stays true and no alert is shown.
            if (AssignedCustomers != null && AssignedCustomers.Any())
            {
                result = AssignedCustomers.ValidateList();
                // When there is exactly one customer, it is marked default automatically, so the
                // default check that follows passes.
                if (AssignedCustomers.Count == 1)
                {
                    AssignedCustomers.ForEach(x => x.IsDefault = true);
                    result = true;
                }
                // The outcome is whether any customer is flagged default. For example, three
                // customers with none marked default give false and the alert below.
                result = (AssignedCustomers != null && AssignedCustomers.Any(x => x.IsDefault == true));
            }
            if (!result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "At least one assigned customer should be default");
            }

            // Base validation runs only when the default check passed, because && short-circuits.
            return (result) && base.Validate();
        }
        private bool CanSave()
        {
            // Uses the dirty state of the whole navigation context, not only of the collection.
            return (NavigationContext != null && NavigationContext.IsDirty);
        }
        [DisableInDesign]
        private async Task ExecuteSave()
        {
            UpdateResponse<string> result = null;
            // ValidateList runs first, so Validate and its alert are reached only when the list
            // itself is valid.
            if (AssignedCustomers != null && AssignedCustomers.ValidateList() && Validate())
            {
                AddIsBusy();
                var request = new Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request.SaveOcrAssignedCustomerRequest();
                request.AssignedCustomerList = new List<AssignedCustomersDetails>();
                request.CompanyId = _companyId;
                // Entries flagged deleted are left out, so the request carries only the customers
                // to keep.
                var assignedUserList = AssignedCustomers.Where(x => x.IsDeleted != true).ToList();
                foreach (var assignedCustomer in assignedUserList)
                {
                    var companyDeatils = assignedCustomer.Entity;
                    // Each entity is given the dialog's company id, replacing any value it already
                    // carries.
                    companyDeatils.CompanyId = _companyId;
                    request.AssignedCustomerList.Add(companyDeatils);
                }
                // Only cancellation is caught; it leaves result null, which is reported below as a
                // failed save.
                try
                {
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();
                    result = await VMService.DataService.ShipsureMaintainerService.SaveOcrAssignedCustomerDetails(request);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // The finally block clears the busy state whatever the call's outcome.
                    RemoveIsBusy();
                }


                if (result != null)
                {
                    if (result.OperationSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Assigned customers details saved successfully.");
                        CloseAfterSave();
                        if (RefreshAfterSave != null)
                        {
                            RefreshAfterSave();
                        }
                    }
                    else
                    {
                        // The server's own message is shown when the response has one; otherwise
                        // the generic failure text appears.
                        if (result.Result != null)
                            VMService.DialogService.AlertOnUI(MessageType.Error, result.Result.ToString());
                        else
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Assigned customers save failed.");

                    }

                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Assigned customers save failed.");
                }
            }
        }       
        /// <summary>
        /// Fills the accounting company type lookup from vetting attributes of type
        /// "AssignedCustomerCompanyType". It maps attribute id and name to Identifier and
        /// Description, skips null items, and appends to any list that already exists.
        /// </summary>
        private async void GetAccountingCompanyType()
        {
            if (AccountingCompanyTypesList == null)
            {
                AccountingCompanyTypesList = new SpecialisedObservableCollection<Lookup>();
            }

            List<VettingAttributeDetails> result = null;
            try
            {
                result = await VMService.DataService.ShipsureMaintainerService.GetVettingAttributesByType("AssignedCustomerCompanyType");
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

                        AccountingCompanyTypesList.Add(new Lookup()
                        {
                            Identifier = item.AttributeId,
                            Description = item.AttributeName
                        });
                    }
                }
            }
        }
        #region IDisposable implementation
        public override void Cleanup()
        {
            if (AssignedCustomers != null)
            {
                // The handlers are detached first, so the collection no longer points back to this
                // dialog once it is cleaned up.
                AssignedCustomers.CollectionChanged -= AssignedCustomer_CollectionChanged;
                AssignedCustomers.RaisePropertyChanged -= AssignedCustomerRaisePropertyChanged;
                AssignedCustomers.Cleanup();
                AssignedCustomers = null;
            }
            if (AccountingCompanyTypesList != null)
            {
                AccountingCompanyTypesList.Cleanup();
                AccountingCompanyTypesList = null;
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

        public AssignedCustomerCollectionViewModel AssignedCustomers
        {
            get { return _assignedCustomers; }
            set
            {
                _assignedCustomers = value;
                RaisePropertyChanged(() => AssignedCustomers);
            }
        }

        public SpecialisedObservableCollection<Lookup> AccountingCompanyTypesList
        {
            get { return _accountingCompanyTypesList; }
            set
            {
                _accountingCompanyTypesList = value;
                RaisePropertyChanged(() => AccountingCompanyTypesList);
            }
        }

        /// <summary>
        /// Wraps ExecuteSave, since RelayCommand takes a void action.
        /// </summary>
        private async void Save()
        {
            await ExecuteSave();
        }

        private void AssignedCustomer_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Item-level changes raise the property again and refresh the command state, so CanSave is
        /// checked after each edit.
        /// </summary>
        private void AssignedCustomerRaisePropertyChanged()
        {
            RaisePropertyChanged(() => AssignedCustomers);
            RaiseCommandChanges();
        }
    }
}
