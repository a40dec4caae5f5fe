/*
 * Drives a three-step wizard (general, schedule, review) that builds and saves a master sales
 * invoice. One SalesInvoiceHeaderWrapperViewModel, created in Initialise, is handed to every step
 * as shared state. Refresh fills that wrapper from a dictionary of company and currency values,
 * and Finish turns it into a SalesInvoiceSaveRequest for the accounts service. PrepareCancel then
 * clears dirty flags and drops the detail lines before the wizard closes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.Custom.Common;
using Telerik.Windows.Controls.Input;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module;
using System.Windows.Controls.Primitives;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Dynamic;
using Unity;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateMasterInvoiceWizardViewModels
{
    /// <summary>
    ///  Main ViewModel Class 
    /// </summary>
    public class CreateMasterInvoiceWizardMainViewModel : WizardViewModel
    {
        #region Constructors

        /// <summary>
        /// Public Instantiate
        /// </summary>
        public CreateMasterInvoiceWizardMainViewModel() : base("Create Master Sales Invoice", "Create Master Sales Invoice", new ResourceIcon("CreateInvoiceGeometry"))
        {
            ///<summary>
            ///Setup the NavigationInfo for DesignSurface, because the NavigationContext is Mock
            ///</summary>
            if (base.IsInDesignMode)
            {
                base.NavigateTo(new NavigationInfo(NavigationContext.DesignContext(), false), null);
            }
        }
        #endregion //Constructors

        #region Protected Methods

        /// <summary>
        /// This method is called to initialise the class
        /// </summary>
        protected override void Initialise()
        {
            // SharedData is assigned before base.Initialise runs. CreateItems casts it directly
            // and hands it to every step, so it must already hold the wrapper when the steps are
            // built.
            SharedData = new SalesInvoiceHeaderWrapperViewModel(this.NavigationContext, new InvoiceHeaderTemporaryMain(), true);
            base.Initialise();
        }

        /// <summary>
        /// Create the wizard steps
        /// </summary>
        /// <param name="navigationContext">The navigation context to use</param>
        /// <returns>All the steps associated with this wizard</returns>
        protected override IEnumerable<WizardStepViewModel> CreateItems(INavigationContext navigationContext)
        {
            SpecialisedObservableCollection<WizardStepViewModel> items = new SpecialisedObservableCollection<WizardStepViewModel>();
            // The order of these Add calls sets the step order. Each step gets the same wrapper
            // instance, so edits made in one step show in the others. Each also gets
            // RaiseCommandChanges as a callback it can invoke on the wizard.
            items.Add(new MasterGeneralStepViewModel(this.NavigationContext, new Action(RaiseCommandChanges), (SalesInvoiceHeaderWrapperViewModel)SharedData));
            MasterScheduleStepViewModel scheduleStep = new MasterScheduleStepViewModel(this.NavigationContext, new Action(RaiseCommandChanges), (SalesInvoiceHeaderWrapperViewModel)SharedData);
            // When the schedule step raises SkipScheduleStep, SkipStep calls Next, which moves the
            // wizard past the schedule step.
            scheduleStep.SkipScheduleStep += SkipStep;
            items.Add(scheduleStep);
            items.Add(new MasterReviewStepViewModel(this.NavigationContext, new Action(RaiseCommandChanges), (SalesInvoiceHeaderWrapperViewModel)SharedData));
            return items;
        }

        /// <summary>
        /// Refresh the data
        /// </summary>
        /// <param name="parameter">Parameter to use when refreshing</param>
        protected override async void Refresh(object parameter)
        {
            // A parameter that is not a string-to-object dictionary loads nothing, but the method
            // still clears dirty flags and calls base.Refresh.
            if (parameter is Dictionary<string, object>)
            {
                var inputParameter = parameter as Dictionary<string, object>;

                if (inputParameter != null)
                {
                    if (SharedData != null)
                    {
                        var sharedInvoiceHeader = (SharedData as SalesInvoiceHeaderWrapperViewModel);
                        // Every key read here must be present and hold a string. A missing key
                        // throws KeyNotFoundException, and a non-string value throws
                        // InvalidCastException.
                        sharedInvoiceHeader.CoyId = (string)inputParameter["AccountingCompanyId"];
                        sharedInvoiceHeader.ChartHeaderId = (string)inputParameter["ChartHeaderId"];
                        sharedInvoiceHeader.SupplierCompanyName = (string)inputParameter["AccountingCompanyName"];
                        sharedInvoiceHeader.SupplierCompanyId = (string)inputParameter["SupplierCompanyId"];
                        // The customer company and accounting company fields are filled from the
                        // same SupplierCompanyId and AccountingCompanyId entries as the supplier
                        // fields. So both sides of the invoice carry the same ids.
                        sharedInvoiceHeader.CustomerCompanyId = (string)inputParameter["SupplierCompanyId"];
                        sharedInvoiceHeader.SupplierAccountingCompanyId = (string)inputParameter["AccountingCompanyId"];
                        sharedInvoiceHeader.CustomerAccountingCompanyId = (string)inputParameter["AccountingCompanyId"];
                        sharedInvoiceHeader.BaseCurrency = (string)inputParameter["BaseCurrency"];
                        // Because Refresh is async void, its caller regains control at this await
                        // and cannot observe errors from it. The steps that follow run only once
                        // loading finishes.
                        await sharedInvoiceHeader.LoadRequiredDetails(false);
                    }
                    RaisePropertyChanged(() => SharedData);

                    // Sends the wizard back to its first step, or to null if there are no steps,
                    // each time valid input is refreshed.
                    CurrentStep = Steps.FirstOrDefault();
                }
            }

            ClearAllIsDirty();
            base.Refresh(parameter);
        }

        /// <summary>
        /// Executes when the finish command is invoked
        /// </summary>
        protected override async Task Finish()
        {
            // The save runs only when SharedData is the wrapper and has detail lines. Otherwise
            // Finish goes straight to cleanup and closes.
            if (SharedData != null && SharedData is SalesInvoiceHeaderWrapperViewModel && (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails != null)
            {
                // IsAuxMissing becomes true if any detail line reports it. TotalAmount is the sum
                // of the lines' HeaderCurrencyAmount, so lines of 100 and 250.5 give 350.5.
                if ((SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails.Any(x => x.IsAuxMissing))
                {
                    (SharedData as SalesInvoiceHeaderWrapperViewModel).IsAuxMissing = true;
                }
                else
                {
                    (SharedData as SalesInvoiceHeaderWrapperViewModel).IsAuxMissing = false;
                }

                (SharedData as SalesInvoiceHeaderWrapperViewModel).TotalAmount = (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails.Sum(x => x.HeaderCurrencyAmount);
                // Releases any earlier token first, so this save runs under a fresh cancellation
                // token.
                base.ReleaseCurrentCancelationToken();

                var token = base.GetCurrentCancellationToken();
                PostingResult result = null;
                // Marks the wizard busy. RemoveIsBusy is called only after the outcome dialog has
                // been shown.
                AddIsBusy();
                try
                {
                    SalesInvoiceSaveRequest saveRequest = new SalesInvoiceSaveRequest();
                    saveRequest.InvoiceTemporaryHeader = (SharedData as SalesInvoiceHeaderWrapperViewModel).Entity;
                    saveRequest.InvoiceTemporaryDetail = (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails.Select(x => x.Entity).ToList();
                    // Row guids of deleted detail lines go into the request only when the list is
                    // non-empty.
                    if ((SharedData as SalesInvoiceHeaderWrapperViewModel).DeletedInvoiceDetailLineRowGuid != null && ((SharedData as SalesInvoiceHeaderWrapperViewModel).DeletedInvoiceDetailLineRowGuid.Any()))
                    {
                        saveRequest.InvoiceDetailLinesRowGuidToDelete = (SharedData as SalesInvoiceHeaderWrapperViewModel).DeletedInvoiceDetailLineRowGuid;
                    }
                    // The schedule goes into the request only when it exists and has at least one
                    // child invoice.
                    if ((SharedData as SalesInvoiceHeaderWrapperViewModel).ScheduleRequest != null && (SharedData as SalesInvoiceHeaderWrapperViewModel).ScheduleRequest.Entity != null && (SharedData as SalesInvoiceHeaderWrapperViewModel).ScheduleRequest.Entity.ChildInvoices != null && (SharedData as SalesInvoiceHeaderWrapperViewModel).ScheduleRequest.Entity.ChildInvoices.Any())
                    {
                        saveRequest.InvoiceScheduleDetail = (SharedData as SalesInvoiceHeaderWrapperViewModel).ScheduleRequest.Entity;
                    }
                    // If the save is cancelled, the exception is swallowed and result stays null.
                    // The user then sees the generic failure message.
                    result = await VMService.DataService.AccountsServiceCoreAPI.SaveSalesInvoice(saveRequest, token);
                }
                catch (OperationCanceledException)
                {
                    //For cancellations
                }
                // A non-null result with a null or empty ValidationErrors list counts as success,
                // and the user is shown the new invoice header id.
                if (result != null && (result.ValidationErrors == null || !result.ValidationErrors.Any()))
                {
                    VMService.DialogService.Alert(string.Format("Invoice saved successfully with Invoice Id '{0}'.",result.InvoiceHeaderId));
                }
                else
                {
                    // This branch is reached only when result is null or has errors. All
                    // validation messages are joined with single spaces into one alert.
                    if (result != null && result.ValidationErrors.Any())
                    {
                        VMService.DialogService.Alert(string.Join(" ", result.ValidationErrors));
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Invoice saving failed.");
                    }
                }
                RemoveIsBusy();
            }
            // Cleanup, the messenger reset and Close run whether or not a save was attempted or
            // succeeded.
            PrepareCancel();
            Messenger.Default.Send<SalesInvoiceHeaderWrapperViewModel>(null);//To reset the value in the child invoice navigation object.
            this.Close();
        }

        /// <summary>
        /// Clears the wrapper's dirty state and tears down its detail collection, leaving
        /// InvoiceDetails null. It also clears the navigation context and the wizard's own dirty
        /// flags. Finish builds its save request before calling this, because the detail lines are
        /// gone afterwards.
        /// </summary>
        public override void PrepareCancel()
        {
            if (SharedData != null && SharedData is SalesInvoiceHeaderWrapperViewModel)
            {
                (SharedData as SalesInvoiceHeaderWrapperViewModel).ClearIsDirty();
                if ((SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails != null)
                {
                    (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails.Cleanup();
                    (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails = null;
                }
            }
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                NavigationContext.ClearIsDirty();
            }
            ClearAllIsDirty();
        }
        /// <summary>
        /// Handler for the schedule step's SkipScheduleStep event. It advances the wizard one step.
        /// </summary>
        private void SkipStep()
        {
            this.Next();
        }
        #endregion //Protected Methods
    }
}
