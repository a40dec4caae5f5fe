/*
 * A dialog view model for adding pay adjustments to one extra crew member in a payroll. Refresh
 * reads the navigation parameters and builds CrewDetails; how it does so depends on the payroll
 * status. It then creates the adjustment collection for that crew's PECId. Saving validates every
 * entry and sends the entity list to the gross payroll service. An empty reply means success and
 * triggers a refresh message and close, while a non-empty reply lists the pay scale items that
 * already exist for the crew.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class AddExtraCrewAdjustmentDialogViewModel_MV : BaseNavigationViewModel
    {
        #region Local Members

        /// <summary>
        /// Created on first access. It is enabled only while CrewAdjustmentList exists and has at
        /// least one entry.
        /// </summary>
        private RelayCommand _saveCommand;
        ExtraCrewTransactionAdjustmentCollectionViewModel_MV _crewAdjustmentList;
        ExtraCrewTransactionSummaryResponseViewModelWrapper _crewDetails;
        string _nationality;
        private string _currency;
        string _clientId;
        string _payId;
        /// <summary>
        /// Nullable payroll status taken from the navigation parameters. It decides how the
        /// CrewDetail parameter is read, and it is also passed on to the adjustment collection.
        /// </summary>
        DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? _status;

        #endregion

        #region Commands

        public RelayCommand SaveCommand
        {
            get
            {
                // CanSaveData is checked again whenever RaiseCommandChanges calls
                // RaiseCanExecuteChanged on this instance.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveData, CanSaveData));
            }
        }

        #endregion

        #region Properties

        public ExtraCrewTransactionAdjustmentCollectionViewModel_MV CrewAdjustmentList
        {
            get { return _crewAdjustmentList; }
            set { Set(() => CrewAdjustmentList, ref _crewAdjustmentList, value); }
        }

        public ExtraCrewTransactionSummaryResponseViewModelWrapper CrewDetails
        {
            get { return _crewDetails; }
            set { Set(() => CrewDetails, ref _crewDetails, value); }
        }

        public string Natinality
        {
            get { return _nationality; }
            set { Set(() => Natinality, ref _nationality, value); }
        }

        public string Currency
        {
            get { return _currency; }
            set { Set(() => Currency, ref _currency, value); }
        }

        #endregion

        #region Constructor

        public AddExtraCrewAdjustmentDialogViewModel_MV()
            : base("Extra Crew Add Adjustment", "Extra Crew Add Adjustment")
        { }

        #endregion

        #region Private Methods

        /// <summary>
        /// ClientId, Status, Currency and PayId are read with the dictionary indexer, so each key
        /// must be present in the parameter dictionary. CrewDetail is read too whenever Status has
        /// a value.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var parameters = parameter as Dictionary<string, object>;
                _clientId = parameters["ClientId"] as string;
                _status = parameters["Status"] as DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus?;
                this.Currency = parameters["Currency"] as string;
                // When Status is null, CrewDetails keeps its earlier value. On a first load that
                // value is null, so no adjustment list is built below.
                if (_status.HasValue)
                {
                    // For Draft or Calculated payrolls, CrewDetail already arrives as the wrapper
                    // type. For any other status it arrives as a
                    // PayrollExtraCrewSummaryResponseViewModel and is copied field by field into a
                    // new response.
                    if (_status == DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Draft
                        || _status == DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Calculated)
                    {
                        CrewDetails = parameters["CrewDetail"] as ExtraCrewTransactionSummaryResponseViewModelWrapper;
                    }
                    else
                    {
                        var details = parameters["CrewDetail"] as PayrollExtraCrewSummaryResponseViewModel;
                        
                        // PecId becomes PECId, which is later used both to load the adjustments
                        // and as the header id when saving. PaymentStatusId is stored as
                        // CrewStatus.
                        var response = new Contracts.Custom.GrossPayroll.ExtraCrewTransactionSummaryResponse()
                        {
                            CrewFirstName = details.FirstName,
                            CrewLastName = details.LastName,
                            CrewMiddleName = details.MiddleName,
                            CrewId = details.CrewId,
                            RankDescription = details.RankDescription,
                            DepartmentName = details.DepartmentName,
                            CrewStatus = details.PaymentStatusId,
                            NatId = details.NatId,
                            PECId = details.PecId,
                        };

                        CrewDetails = new ExtraCrewTransactionSummaryResponseViewModelWrapper(response, this.NavigationContext);
                    }
                }

                _payId = parameters["PayId"] as string;
            }

            if (CrewDetails != null)
            {
                // The collection is rebuilt on every refresh that has crew details. It receives
                // RaiseCommandChanges so that edits to the list can refresh the enabled state of
                // SaveCommand.
                CrewAdjustmentList = new ExtraCrewTransactionAdjustmentCollectionViewModel_MV(NavigationContext, RaiseCommandChanges, _clientId, CrewDetails.PECId, _payId, _status);
            }
            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();

            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The guard repeats CanSaveData, because the command may run without a fresh check. Any
        /// stops at the first item whose Validate returns false, and in that case nothing is sent.
        /// </summary>
        private async void SaveData()
        {
            if (CrewAdjustmentList != null && CrewAdjustmentList.Any())
            {
                bool isInvalid = CrewAdjustmentList.ToList().Any(x => !x.Validate());

                if (!isInvalid)
                {
                    await SaveDataAsync();
                }
            }
        }

        private bool CanSaveData()
        {
            return CrewAdjustmentList != null && CrewAdjustmentList.Any();
        }

        private async System.Threading.Tasks.Task SaveDataAsync()
        {
            // The request carries the Entity of each row, in list order.
            var entityList = CrewAdjustmentList.Select(x => x.Entity).ToList();

            // A fresh cancellation token is taken for each save, after the current one has been
            // released.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            AddIsBusy();

            try
            {
                var request = new Contracts.Custom.GrossPayroll.ExtraCrewAdjustmentDetails {
                    PayId = _payId,
                    ExtraCrewTranHeaderId = CrewDetails.PECId,
                    TransactionDetails = entityList
                };

                // A null result means failure. An empty collection means every adjustment was
                // saved. Otherwise each item names, by PayScaleNameId, an adjustment the crew
                // already has.
                var result = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveExtraCrewAdjustments_MV(request, token);

                if (result != null)
                {
                    if (!result.Any())
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("Adjustment for {0} have been added successfully.", CrewDetails.CrewFullName));


                        // The PECId is sent in a list to the "RefreshSelectedExtraCrewsToken"
                        // token, so only recipients registered for List<string> on that token
                        // receive it.
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new List<string> { CrewDetails.PECId }, "RefreshSelectedExtraCrewsToken");

                        CloseAfterSave();
                    }
                    else
                    {
                        // Builds a comma-separated list of names. For example, two duplicates
                        // matching items named "Overtime" and "Bonus" produce "Overtime, Bonus".
                        string adjustmentNames = string.Empty;
                        int count = 0;
                        foreach (var item in result)
                        {
                            // Each name is found by matching the returned PayScaleNameId against
                            // PayScaleItemId in the collection's AdjustmentList.
                            var itemName = CrewAdjustmentList.AdjustmentList.Where(z => z.PayScaleItemId == item.PayScaleNameId).FirstOrDefault().PayScaleItemName;

                            if (count == 0)
                            {
                                adjustmentNames = adjustmentNames + itemName;
                            }
                            else
                            {
                                adjustmentNames = adjustmentNames + ", " + itemName;
                            }

                            count++;
                        }

                        VMService.DialogService.Alert(string.Format("Following adjustment(s) are already added for this crew: \n {0}", adjustmentNames));
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Save operation failed. Please try again later.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs after success, failure or cancellation alike, so each AddIsBusy is paired
                // with a removal.
                RemoveIsBusy();
            }
        }

        /// <summary>Cleanup on unload </summary>
        public override void Cleanup()
        {
            // The list is cleared through its property, which raises a change notification. The
            // details are cleared through the field, which does not.
            if (_crewAdjustmentList != null)
            {
                _crewAdjustmentList.Cleanup();
                this.CrewAdjustmentList = null;
            }
            if (_crewDetails != null)
            {
                _crewDetails.Cleanup();
                this._crewDetails = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
