/*
 * Dialog view model that copies an existing invoice rate schedule under a new name. Refresh reads
 * the source schedule and its attribute definitions from a dictionary parameter, fills
 * ScheduleDetail and picks a display label for the schedule type. Save validates the request and
 * then asks a yes/no question; the answer decides whether the list of companies is also copied,
 * and the copy runs either way. A null string from the copy service means success: an Added
 * EntityChangedMessage is broadcast, and the dialog closes and cleans up. A non-null string is
 * shown as an error.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model;

using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules
{
    public class CopyRateScheduleDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the source schedule in Refresh. It decides which schedule type label is
        /// shown.
        /// </summary>
        private AttributeManager<InvScheduleOfRateAttribute> _attributeManager;
        /// <summary>
        /// Passed on to the new wrapper in the Added message, so listeners get the same attribute
        /// definitions as the source.
        /// </summary>
        private List<TableAttribute> _listOfAttribute = null;
        
        private string _rateScheduleType;
        public string RateScheduleType
        {
            get { return _rateScheduleType; }
            private set
            {
                Set(() => RateScheduleType, ref _rateScheduleType, value);
            }
        }
        private string _copiedfrom;
        public string CopiedFrom
        {
            get { return _copiedfrom; }
            private set
            {
                Set(() => CopiedFrom, ref _copiedfrom, value);
            }
        }

        private CopyInvoiceRateScheduleRequestViewModel _scheduleDetail;

        /// <summary>
        /// Created in the constructor so that Refresh always has an object to fill. Cleanup sets it
        /// to null.
        /// </summary>
        public CopyInvoiceRateScheduleRequestViewModel ScheduleDetail
        {
            get { return _scheduleDetail; }
            set { Set(() => ScheduleDetail, ref _scheduleDetail, value); }

        }
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access. Its CanExecute is re-evaluated only when
                // RaiseCommandChanges runs.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }



        public CopyRateScheduleDialogViewModel()
            : base("Copy Rate Schedule", "Copy Rate Schedule")
        {
            // Design mode shows fixed sample values instead of an empty request.
            if (IsInDesignMode)
            {
                RateScheduleType = "Recharge and Precoding Schedule";
                CopiedFrom = "Schedule1";
                ScheduleDetail = new CopyInvoiceRateScheduleRequestViewModel(new CopyInvoiceRateScheduleRequest { InvoiceScheduleName = "Schedule test 1" }, NavigationContext.DesignContext());

            }
            else
            {
                ScheduleDetail = new CopyInvoiceRateScheduleRequestViewModel(new CopyInvoiceRateScheduleRequest(), NavigationContext,false);
            }
        }


        protected override void Refresh(object parameter)
        {
            // A parameter that is not a Dictionary<string, object> is ignored, but base.Refresh
            // still runs.
            if (parameter != null )
            {
                var param = parameter as Dictionary<string, object>;

                if(param != null)
                {
                    // Both dictionary keys must be present with the expected types. Otherwise the
                    // indexer throws KeyNotFoundException or the cast throws InvalidCastException.
                    var selectedItem = (InvoiceRateScheduleMainWrapperViewModel)(param["RateScheduleEntity"]);
                    _attributeManager = selectedItem.attributeManager;
                    ScheduleDetail.SourceInvoiceScheduleRateId = selectedItem.IsrId;
                    ScheduleDetail.CoyId = selectedItem.CoyId;
                    ScheduleDetail.IsOverwrite = false;
                    CopiedFrom = selectedItem.ScheduleName;
                    _listOfAttribute = (List<TableAttribute>)(param["attributeDefinitionsForInvSRDetails"]);

                    // Only the InvoiceRechargeAndPrecoding attribute decides the label. Any other
                    // schedule is shown as an invoice issuing schedule.
                    if (_attributeManager.AttributeExists(InvScheduleOfRateAttribute.InvoiceRechargeAndPrecoding))
                    {
                        RateScheduleType = "Recharge and Precoding Schedule";
                    }
                    else
                    {
                        RateScheduleType = "Invoice Issuing Schedule";
                    }

                    ScheduleDetail.SetStartMarkDirty();
                }

            }
            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            // Null check needed because the command only exists after SaveCommand has been read.
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private bool CanSave()
        {
            // Null or empty names disable saving, but a name of only spaces passes this check.
            return ScheduleDetail != null ? ScheduleDetail.InvoiceScheduleName != null && ScheduleDetail.InvoiceScheduleName != string.Empty : false;
        }

        private void Save()
        {
            // When validation fails, no confirmation is shown and nothing is sent.
            if (ScheduleDetail.Validate())
            {
                DialogParameters parameters = new DialogParameters();

                parameters.CancelButtonContent = "No";
                parameters.OkButtonContent = "Yes";
                parameters.Content = "Are you sure you want to copy the list of companies using this schedule onto the new schedule?";

                // Runs after the confirmation closes. Both answers copy the schedule; only "Yes"
                // (true) also copies the companies, and a null answer counts as "No".
                parameters.Closed = async (bool? userSelection) =>
                {
                    // Captured before the await so the Added message uses the name that was
                    // submitted.
                    var scheduleName = ScheduleDetail.InvoiceScheduleName;
                    ScheduleDetail.IsCopyIndirect = userSelection.HasValue && userSelection.Value;

                    // Checked again inside the callback, so nothing is sent if the name is empty
                    // at this point.
                    if (CanSave())
                    {
                        // Releases the current token and takes a new one, which is handed to the
                        // service call.
                        ReleaseCurrentCancelationToken();
                        var token = GetCurrentCancellationToken();

                        string result = null;
                        AddIsBusy();
                        try
                        {
                            result = await VMService.DataService.AccountsServiceCoreAPI.CopyInvoiceRateSchedule(ScheduleDetail.Entity, token);
                        }
                        catch (OperationCanceledException)
                        {
                            return;
                        }
                        // RemoveIsBusy is in a finally block, so the busy count is lowered
                        // also when the call is cancelled.
                        finally
                        {
                            RemoveIsBusy();
                        }

                        // A cancelled request returns above, so it is never reported as a
                        // successful save.
                        if (result == null)
                        {
                            // The broadcast wrapper carries only the new schedule name and is
                            // tagged with this dialog's navigation context ID.
                            Messenger.Default.Send<EntityChangedMessage<InvoiceRateScheduleMainWrapperViewModel>>(
                  new EntityChangedMessage<InvoiceRateScheduleMainWrapperViewModel>(
                      new InvoiceRateScheduleMainWrapperViewModel(new InvoiceRateScheduleMain { ScheduleName = scheduleName }, NavigationContext, _listOfAttribute),
                      ChangeTypes.Added,
                      NavigationContext.ID));

                            VMService.DialogService.AlertOnUI(MessageType.Info, "Rate schedule saved sucessfully.");
                            // This extra warning appears only when the company list was copied.
                            if (userSelection.HasValue && userSelection.Value)
                            {
                                VMService.DialogService.Alert("Because you copied the list of companies, you should either deactivate the old schedule or should change the Begin and End dates of the new schedule, so that there are no conflicts between the two.");
                            }
                            // Cleanup comes after every use of ScheduleDetail, because it disposes
                            // ScheduleDetail and sets it to null.
                            Close();
                            Cleanup();
                        }
                        else
                        {
                            // Any non-null result is shown to the user as the error text, and the
                            // dialog stays open.
                            VMService.DialogService.AlertOnUI(MessageType.Error, result);
                        }


                    }
                };

                VMService.DialogService.Confirm(parameters);
            }
        }

        public override void Cleanup()
        {
            // Cleans up the child view model before dropping it, then releases the command and
            // attribute data before base cleanup.
            if(_scheduleDetail !=null)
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
