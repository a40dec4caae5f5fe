/*
 * A dialog view model for adding or editing one rate schedule. Refresh takes a dictionary holding
 * the schedule entity, an attribute manager and attribute definitions. It copies the entity into a
 * new ScheduleDetail, picks the title and dates by whether the entity has an id, and sets the
 * schedule type text from the manager's flags. Save validates, writes the active flag into the
 * manager, copies the manager's value onto the schedule and sends it to the accounts service. On
 * success it clears dirty state, broadcasts an Added message and closes; Refresh must run first,
 * since Save relies on the fields it sets.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Messaging;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules
{
    public class AddRateScheduleDialogViewModel : BaseNavigationViewModel
    {
        #region attributes

        /// <summary>
        /// Supplied by the caller through Refresh; Save adds or removes the IsActive flag here and
        /// copies the resulting value onto the schedule.
        /// </summary>
        private AttributeManager<InvScheduleOfRateAttribute> _attributeManager;
        private InvoiceRateScheduleMainViewModel _scheduleDetail;

        private string _rateScheduleType;

        private RelayCommand _saveCommand;
        #endregion

        #region properties
        public InvoiceRateScheduleMainViewModel ScheduleDetail
        {
            get { return _scheduleDetail; }
            set { Set(() => ScheduleDetail, ref _scheduleDetail, value); }
        }

        public string RateScheduleType
        {
            get { return _rateScheduleType; }
            private set { Set(() => RateScheduleType, ref _rateScheduleType, value); }
        }

        #endregion

        #region commands

        public RelayCommand SaveCommand
        {
            // Created on first access; CanSave is checked again each time RaiseCommandChanges
            // runs.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        /// <summary>
        /// Attribute definitions from the parameters, used to read the stored IsActive flag and
        /// passed to the wrapper sent after a successful save.
        /// </summary>
        private List<TableAttribute> _listOfAttribute = null;

        #region construct

        public AddRateScheduleDialogViewModel() : base("Add Rate Schedule", "Add Rate Schedule", null)
        {
            // Fills sample values for the designer only; at runtime ScheduleDetail stays null
            // until Refresh.
            if (IsInDesignMode)
            {
                RateScheduleType = "Recharge and Precoding Schedule";

                ScheduleDetail = new InvoiceRateScheduleMainViewModel(
                    new Contracts.DtoClasses.InvoiceRateScheduleMain()
                    {
                        BeginDate = DateTime.Today,
                        EndDate = DateTime.Today,
                        ScheduleName = "Schedule test 1",
                    }, Common.Services.Default.NavigationContext.DesignContext());
            }
        }

        #endregion

        #region overridden
        protected override void Refresh(object parameter)
        {
            // A fresh detail is created on every refresh, even when the parameter is not a
            // dictionary; with parameters, its Entity is replaced below.
            ScheduleDetail = new InvoiceRateScheduleMainViewModel(new Contracts.DtoClasses.InvoiceRateScheduleMain(), NavigationContext, false);

            InvoiceRateScheduleMainViewModel scheduleView = new InvoiceRateScheduleMainViewModel(new Contracts.DtoClasses.InvoiceRateScheduleMain(), NavigationContext, false);

            if (parameter is Dictionary<string, object> parameters)
            {
                // All three keys must be present: a missing key makes the indexer throw
                // KeyNotFoundException, and a value of another type throws InvalidCastException.
                ScheduleDetail.Entity = ((InvoiceRateScheduleMainViewModel)parameters["RateScheduleEntity"]).Entity;

                _attributeManager = (AttributeManager<InvScheduleOfRateAttribute>)parameters["AttributeManager"];
                _listOfAttribute = (List<TableAttribute>)parameters["attributeDefinitionsForInvSRDetails"];

                if (ScheduleDetail != null)
                {
                    // Lets edits in the detail re-evaluate whether Save is enabled.
                    ScheduleDetail.OnValuesChanged = RaiseCommandChanges;

                    // A non-null IsrId marks a stored schedule, so the dialog switches to edit
                    // mode and copies the saved name and dates into the editable fields.
                    if (ScheduleDetail.IsrId != null)
                    {
                        Title = "Edit Rate Schedule";
                        ScheduleDetail.ScheduleName = ScheduleDetail.Entity.ScheduleName;
                        ScheduleDetail.ScheduleStartDate = ScheduleDetail.BeginDate;
                        ScheduleDetail.ScheduleEndDate = ScheduleDetail.EndDate;

                        // With no flags set, the schedule loads as inactive.
                        bool isActive = new AttributeManager<InvScheduleOfRateAttribute>(_listOfAttribute, ScheduleDetail.Entity.Attribute)
                            .AttributeExists(InvScheduleOfRateAttribute.IsActive);

                        // The active state is read from the entity's own attribute value, not from
                        // the caller's manager.
                        if (isActive)
                        {
                            ScheduleDetail.IsActive = true;
                        }
                        else
                        {
                            ScheduleDetail.IsActive = false;
                        }
                    }
                    else
                    {
                        Title = "Add Rate Schedule";
                        ScheduleDetail.ScheduleStartDate = DateTime.Now;
                        // A new schedule spans one year less a day. For example, starting on day
                        // D, it ends on the day before D one year later.
                        ScheduleDetail.ScheduleEndDate = DateTime.Now.AddYears(1).AddDays(-1);
                    }

                    // The type label depends on the caller's manager: with ChargesPadding set,
                    // this is a recharge and precoding schedule.
                    if (_attributeManager.AttributeExists(InvScheduleOfRateAttribute.ChargesPadding))
                    {
                        RateScheduleType = "Recharge and Precoding Schedule";
                    }
                    else
                    {
                        RateScheduleType = "Invoice Issuing Schedule";
                    }

                    bool isVisible = _attributeManager.AttributeExists(InvScheduleOfRateAttribute.InternalHandlingFee);

                    bool permission = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "55EA40F5-5D94-474E-AD87-F1090352B2B9").Permission;

                    ScheduleDetail.SetStartMarkDirty();
                }
            }

            // The base refresh runs after the detail and title are prepared.
            base.Refresh(parameter);
        }
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        public override bool CanClose()
        {
            // Closing is refused while a save is awaiting the service, because the busy state is
            // raised around that call.
            return !IsBusy;
        }
        #endregion

        private bool CanSave()
        {
            // Enabled when either the detail or the dialog has unsaved changes. If there is no
            // detail and the dialog is clean, it returns false.
            return (ScheduleDetail?.IsDirty ?? false) || IsDirty;
        }

        /// <summary>
        /// Runs as the command handler; exceptions other than OperationCanceledException are not
        /// caught here.
        /// </summary>
        private async void Save()
        {
            if (ScheduleDetail.Validate())
            {
                // Removing the flag when inactive and adding it when active keeps the stored flag
                // in step with the detail, whatever the manager held before.
                if (!ScheduleDetail.IsActive)
                {
                    _attributeManager.RemoveAttribute(InvScheduleOfRateAttribute.IsActive);
                }
                else
                {
                    _attributeManager.AddAttribute(InvScheduleOfRateAttribute.IsActive);
                }

                // The combined flag value is cast to int to fit the entity's Attribute field.
                ScheduleDetail.Attribute = (int)_attributeManager.CurrentAttributeValue;

                // The name is captured before the service call so the change message can carry it.
                var scheduleName = ScheduleDetail.ScheduleName;

                // Releases the previous token first, so each save runs with its own cancellation
                // token.
                ReleaseCurrentCancelationToken();

                var token = GetCurrentCancellationToken();

                string errorMessage = null;
                AddIsBusy();
                try
                {
                    errorMessage = await VMService.DataService.AccountsServiceCoreAPI.AddRateSchedule(ScheduleDetail.Entity, token);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation only clears the busy state; no alert is shown and the dialog
                    // stays open.
                    RemoveIsBusy();
                    return;
                }
                RemoveIsBusy();
                // A null result means success. Any other string is shown as an error and the
                // dialog stays open with its edits.
                if (errorMessage == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Rate schedule saved sucessfully.");
                    ScheduleDetail.ClearIsDirty();

                    // Listeners receive a new wrapper holding only the schedule name, tagged as
                    // Added and scoped to this navigation context's ID.
                    Messenger.Default.Send(new EntityChangedMessage<InvoiceRateScheduleMainWrapperViewModel>(
                            new InvoiceRateScheduleMainWrapperViewModel(new Contracts.DtoClasses.InvoiceRateScheduleMain() { ScheduleName = scheduleName }, 
                            NavigationContext, _listOfAttribute), ChangeTypes.Added, NavigationContext.ID));

                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, errorMessage);
                }
            }
        }

        public override void Cleanup()
        {
            // Cleans up the detail before dropping references, then lets the base class clean up
            // last.
            if (_scheduleDetail != null)
            {
                _scheduleDetail.Cleanup();
                _scheduleDetail = null;
            }

            _saveCommand = null;
            _listOfAttribute = null;
            _attributeManager = null;

            base.Cleanup();
        }
    }
}
