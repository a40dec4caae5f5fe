/*
 * Loads and edits one company's credit control settings in a tab: the current details, their
 * history, pending requests and the list of hold reasons. Refresh records the company id and
 * starts four independent loads that read the shared _companyId, while the current details view
 * model reports its property changes back so Save and Cancel are re-evaluated. Save validates,
 * sends the details entity, clears both dirty flags and reloads the tab. Cancel asks before
 * discarding edits and then reloads with the parameter kept from the last refresh. The tab's
 * shared cancellation token is replaced by both the hold-reason load and Save.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;

using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    public partial class CommonCreditControlViewModel : TabItemViewModel<CompanyMaintainerParameterWrapper>
    {
        #region Constructors

        /// <summary>
        /// Falls back to USD when global settings or their group currency are missing.
        /// </summary>
        public CommonCreditControlViewModel(INavigationContext navigationContext) : base(navigationContext, "CREDIT CONTROL", false)
        {
            var currencyUsed = VMService.ModuleService.GlobalSettings;

            // GlobalSettings is read only here, so GroupCurrency stays fixed for the life of the
            // tab. For example, a GroupCurrency of "EUR" is kept, while null settings or a blank
            // value such as "  " give "USD".
            GroupCurrency = currencyUsed != null && !string.IsNullOrWhiteSpace(currencyUsed.GroupCurrency) ? currencyUsed.GroupCurrency : "USD";
        }

        #endregion

        #region Commands

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                // No CanExecute delegate is given, so Cancel is always enabled regardless of dirty
                // state or permissions.
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Unlike the billing tab, a parameter with a null Entity throws here.
        /// </summary>
        public override void Refresh(CompanyMaintainerParameterWrapper parameter)
        {
            // A null parameter keeps the company id and parameter from the last call, so the loads
            // below fetch the same company again.
            if (parameter != null)
            {
                _companyId = parameter.Entity.CmpId;
                _currentParameter = parameter;
                this.CallSetURL(parameter);
            }

            // The four loads run without being awaited, so the base refresh runs before the data
            // arrives; each load handles its own busy count.
            Task.WhenAll(GetCreditDetails(), GetHistoryDetails(), GetRequestDetails(), GetCompanyHoldReasons());

            base.Refresh(parameter);
        }

        protected override void OnSelected()
        {
            // Before the first Refresh with a parameter there is nothing stored, so selecting the
            // tab sets no URL.
            if (_currentParameter != null && _currentParameter.Entity != null)
            {
                this.CallSetURL(_currentParameter);
            }

            base.OnSelected();
        }


        /// <summary>
        /// A failed fetch still yields an empty details view model, so bindings never see null
        /// after this call.
        /// </summary>
        public async Task GetCreditDetails()
        {
            // Each AddIsBusy here is matched by RemoveIsBusy in finally, so the pairing holds even
            // when the fetch throws.
            AddIsBusy();
            CreditControlDetails creditControl = null;
            try
            {
                // No cancellation token is passed, and any exception is swallowed, leaving
                // creditControl null and taking the empty-details branch.
                creditControl = await VMService.DataService.ShipsureMaintainerService.GetCreditControlDetailsByCompanyId(new BankAccountRequest() { CompanyId = _companyId });
            }
            catch (Exception e)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (creditControl != null)
            {
                CreditControlDetails = new CreditControlDetailsViewModel(creditControl, NavigationContext);
            }
            else
            {
                CreditControlDetails = new CreditControlDetailsViewModel();
            }

            // Subscribes on each load; the details object is replaced on every refresh, so the
            // previous instance stays subscribed.
            CreditControlDetails.PropertyChanged += CreditControlDetails_PropertyChanged;
        }

        public async Task GetHistoryDetails()
        {
            AddIsBusy();
            List<CreditControlDetails> creditControlDetails = null;
            try
            {
                // This fetch takes the bare id, while the details and request fetches wrap it in
                // request objects; a null result or any exception ends in an empty list.
                creditControlDetails = await VMService.DataService.ShipsureMaintainerService.GetCreditControlHistoryDetailsByCompanyId(_companyId);
            }
            catch (Exception e)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (creditControlDetails != null)
            {
                CreditControlHistoryDetails = creditControlDetails;
            }
            else
            {
                CreditControlHistoryDetails = new List<CreditControlDetails>();
            }
        }

        public async Task GetRequestDetails()
        {
            AddIsBusy();
            List<CreditControlDetails> requestDetails = null;
            try
            {
                requestDetails = await VMService.DataService.ShipsureMaintainerService.GetCreditControlRequestDetailsByCompanyId(new CreditControlRequestDetails() { CompanyId = _companyId });
            }
            catch (Exception e)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // An empty list and a failed call both end in an empty collection.
            if (requestDetails != null && requestDetails.Any())
            {
                // Each request record gets its own view model. Only CreditControlDetails is
                // subscribed to, so edits here do not re-query the commands.
                CreditControlRequestDetails = new SpecialisedObservableCollection<CreditControlDetailsViewModel>(requestDetails.Select(x => new CreditControlDetailsViewModel(x, NavigationContext)));
            }
            else
            {
                CreditControlRequestDetails = new SpecialisedObservableCollection<CreditControlDetailsViewModel>();
            }
        }

        /// <summary>
        /// Saving needs an entity plus unsaved changes on both the details and the navigation
        /// context.
        /// </summary>
        private bool CanSave()
        {
            return CreditControlDetails != null && CreditControlDetails.Entity != null && CreditControlDetails.IsDirty && NavigationContext != null && NavigationContext.IsDirty;
        }

        private async void Save()
        {
            // The && chain short-circuits, so the tab's own Validate runs only when the details
            // pass. A failure in either shows no message from this method.
            if (CreditControlDetails != null && CreditControlDetails.Validate() && Validate())
            {
                // CanSave failing here is reported as the email rule, though it also fails for a
                // clean or missing entity.
                if (CanSave())
                {
                    // The id is stamped just before sending so the saved entity always belongs to
                    // the company shown.
                    CreditControlDetails.CompanyId = _companyId;

                    // Replaces the tab's shared token, as GetCompanyHoldReasons does. The save
                    // call below does not take this token.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    AddIsBusy();
                    // The response stays null after a cancellation or any other exception, and
                    // that case is reported as a failed save.
                    UpdateResponse<bool> response = null;
                    try
                    {
                        response = await VMService.DataService.ShipsureMaintainerService.SaveCreditControlDetails(CreditControlDetails.Entity);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // Success is judged by OperationSuccess, not by the response's Result value.
                    if (response != null && response.OperationSuccess)
                    {
                        // With credit control set, the save is sent as a request and the message
                        // says so.
                        string message = CreditControlDetails.IsCreditControl ? string.Format("{0} request sent successfully", "Credit Control Details") : string.Format("{0} saved successfully", "Credit Control Details");
                        
                        VMService.DialogService.AlertOnUI(MessageType.Success, message);
                        
                        if (CreditControlDetails != null)
                        {
                            // Both flags are cleared, so CanSave turns false and Cancel will not
                            // prompt until the next edit.
                            CreditControlDetails.ClearIsDirty();
                        }

                        if (NavigationContext != null)
                        {
                            NavigationContext.ClearIsDirty();
                        }

                        // Reloads with a minimal editable parameter holding only the company id,
                        // rather than the one kept from the last refresh.
                        CompanyMaintainerParameterWrapper parameter = new CompanyMaintainerParameterWrapper()
                        {
                            Entity = new EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.VettingApproverSummary() { CmpId = _companyId },
                            IsFromCompanyMaintainer = false,
                        };

                        // Refresh stores this parameter as _currentParameter, so a later Cancel or
                        // tab selection uses this minimal parameter and not the one first passed
                        // in.
                        Refresh(parameter);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} save failed", "Company Payment Terms"));
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Either Remittance Advice Email or Sales Invoice Email is mandatory.");
                }
            }
        }

        private void Cancel()
        {
            // Skips the abandon prompt if no details have loaded yet.
            if (CreditControlDetails != null && CreditControlDetails.IsDirty)
            {
                var parameters = new DialogParameters()
                {
                    Content = "Do you want to abandon your unsaved changes?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = value =>
                    {
                        if (!Equals(value, true))
                            return;

                        // Only the navigation flag needs clearing, because the reload replaces
                        // CreditControlDetails along with its own dirty state.
                        NavigationContext.ClearIsDirty();
                        Refresh(_currentParameter);
                    }
                };

                VMService.DialogService.Confirm(parameters);
            }
            else
            {
                // Reached when details are absent or clean. Any dirty state held only by the
                // navigation context is discarded here without a prompt.
                NavigationContext.ClearIsDirty();
                Refresh(_currentParameter);
            }
        }

        private void RaiseCommandChanges()
        {
            // Reading SaveCommand through its getter creates the command if needed, so this check
            // always passes. The cancel command is checked by its field and skipped if it has
            // never been bound.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets the company hold reasons.
        /// </summary>
        private async Task GetCompanyHoldReasons()
        {
            // This replaces the shared tab token, so a save or other load started earlier loses
            // cancellation through it.
            ReleaseCurrentCancelationToken();
            // This token is used only by the hold-reason fetch below, even on refreshes where the
            // cached list means no fetch happens.
            var token = CreateCurrentCancelationToken();

            // Hold reasons are fetched once and reused on later refreshes until Cleanup clears
            // them.
            if (_companyHoldReasons == null)
            {
                AddIsBusy();
                try
                {
                    // A cancelled fetch leaves the list null, so the next refresh tries again.
                    CompanyHoldReasons = await VMService.DataService.PurchasingDataserviceAPI.GetPurchAttributeByLookupCode(new GetPurchAttributeByLookupCodeRequest()
                    {
                        LookupCodeList = new List<PurchAttributeLookupCode>
                        {
                            PurchAttributeLookupCode.CmpHoldRefused
                        }
                    }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// Set by Refresh and by the CompanyId setter. All four loads and Save read it when they
        /// run, not when they are started.
        /// </summary>
        private string _companyId;
        /// <summary>
        /// Kept for Cancel and OnSelected. Save replaces it, via Refresh, with its own minimal
        /// parameter.
        /// </summary>
        private CompanyMaintainerParameterWrapper _currentParameter;

        //Data
        private CreditControlDetailsViewModel _creditControlDetails;
        private SpecialisedObservableCollection<CreditControlDetailsViewModel> _creditControlRequestDetails;

        private List<CreditControlDetails> _creditControlHistoryDetails;

        // Purchasing Dialog Data
        private List<PurchasingAttributeLookupCodeDetail> _companyHoldReasons;

        private string _groupCurrency;

        #endregion

        #region Private Members

        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;

        /// <summary>
        /// Nulling CompanyHoldReasons here lets a later GetCompanyHoldReasons fetch the list again.
        /// The details and the request collection get their own Cleanup before release.
        /// </summary>
        public override void Cleanup()
        {
            if (CreditControlHistoryDetails != null)
            {
                CreditControlHistoryDetails.Clear();
                CreditControlHistoryDetails = null;
            }

            if (CreditControlDetails != null)
            {
                CreditControlDetails.Cleanup();
                CreditControlDetails = null;
            }

            if (CreditControlRequestDetails != null)
            {
                CreditControlRequestDetails.Cleanup();
                CreditControlRequestDetails = null;
            }

            if (CompanyHoldReasons != null)
            {
                CompanyHoldReasons.Clear();
                CompanyHoldReasons = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Setting the id does not trigger a load; it takes effect on the next load or Save.
        /// </summary>
        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                RaisePropertyChanged(() => CompanyId);
            }
        }

        public CreditControlDetailsViewModel CreditControlDetails
        {
            get { return _creditControlDetails; }
            set
            {
                _creditControlDetails = value;
                RaisePropertyChanged(() => CreditControlDetails);
            }
        }

        public List<CreditControlDetails> CreditControlHistoryDetails
        {
            get { return _creditControlHistoryDetails; }
            set
            {
                _creditControlHistoryDetails = value;
                RaisePropertyChanged(() => CreditControlHistoryDetails);
            }
        }

        public List<PurchasingAttributeLookupCodeDetail> CompanyHoldReasons
        {
            get { return _companyHoldReasons; }
            set
            {
                _companyHoldReasons = value;
                RaisePropertyChanged(() => CompanyHoldReasons);
            }
        }

        public string GroupCurrency
        {
            get { return _groupCurrency; }
            set
            {
                _groupCurrency = value;
                RaisePropertyChanged(() => GroupCurrency);
            }
        }

        public SpecialisedObservableCollection<CreditControlDetailsViewModel> CreditControlRequestDetails
        {
            get { return _creditControlRequestDetails; }
            set
            {
                _creditControlRequestDetails = value;
                RaisePropertyChanged(() => CreditControlRequestDetails);
            }
        }

        /// <summary>
        /// Any property change on the current details re-queries Save, so Save enables once the
        /// details become dirty and the navigation context is also dirty.
        /// </summary>
        private void CreditControlDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
    }
}
