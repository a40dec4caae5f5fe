/*
 * Adds pay adjustments for one crew member in a pay period. Refresh reads client id, status,
 * currency, off-signer flag, crew detail and pay id from a dictionary parameter and builds the
 * adjustment collection from them. The save command is enabled only while that collection has
 * items; saving validates the rows, refuses crews excluded from the pay period, sends the
 * adjustments, then notifies the parent navigation context and closes, or lists the adjustments
 * that already existed.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class AddAdjustmentNavigateDialogViewModel_MV : BaseNavigationViewModel
    {
        #region Command

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access; Cleanup nulls it, so the next access builds a new
                // command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveData, CanSaveData));
            }
        }
        #endregion
        #region Properties

        private Data.CrewTransactionAdjustmentCollectionViewModel_MV _crewAdjustmentList;
        public Data.CrewTransactionAdjustmentCollectionViewModel_MV CrewAdjustmentList
        {
            get { return _crewAdjustmentList; }
            set { Set(() => CrewAdjustmentList, ref _crewAdjustmentList, value); }
        }

        private CrewTransactionContracViewModel _crewDetails;
        public CrewTransactionContracViewModel CrewDetails
        {
            get { return _crewDetails; }
            set { Set(() => CrewDetails, ref _crewDetails, value); }
        }

        private string _nationality;
        public string Natinality
        {
            get { return _nationality; }
            set { Set(() => Natinality, ref _nationality, value); }
        }

        private string _currency;
        public string Currency
        {
            get { return _currency; }
            set { Set(() => Currency, ref _currency, value); }
        }

        private bool _isForDirectEmployment;
        public bool IsForDirectEmployment
        {
            get { return _isForDirectEmployment; }
            set { Set(() => IsForDirectEmployment, ref _isForDirectEmployment, value); }
        }

        private string _clientId;
        private string _payId;
        /// <summary>
        /// Null when the dictionary value is not a PayrollStatus, and in that case the crew detail
        /// is not read from the input.
        /// </summary>
        private PayrollStatus? _status;
        private bool _isCrewOffsigner;
        #endregion

        #region Constructor
        public AddAdjustmentNavigateDialogViewModel_MV()
            : base("Add Adjustment", "Add Adjustment")
        {

        }
        #endregion
        /// <summary>
        /// ClientId, Status, Currency, IsCrewOffsigner, PayId and (when status is set) CrewDetail
        /// must be present; IsForDirectEmployment may be absent and then counts as false.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var input = parameter as Dictionary<string, object>;
                _clientId = input[Constant.ClientId] as string;
                _status = input[Constant.Status] as PayrollStatus?;
                Currency = input[Constant.Currency] as string;
                // The direct cast throws if the off-signer value is missing or not a bool.
                _isCrewOffsigner = (bool)input[Constant.IsCrewOffsigner];

                IsForDirectEmployment = input.ContainsKey(Constant.IsForDirectEmployment) ? (bool)input[Constant.IsForDirectEmployment] : false;
                if (_status.HasValue)
                {
                    CrewDetails = input[Constant.CrewDetail] as CrewTransactionContracViewModel;
                }

                _payId = input[Constant.PayId] as string;
            }

            // Without crew details no collection is built, so CanSaveData stays false; the
            // collection gets this view model's RaiseCommandChanges along with the crew's PPCId
            // and PPHId.
            if (CrewDetails != null)
                CrewAdjustmentList = new Data.CrewTransactionAdjustmentCollectionViewModel_MV(
                    NavigationContext,
                    RaiseCommandChanges,
                    _clientId,
                    CrewDetails.PPCId,
                    _payId,
                    _status,
                    CrewDetails.PPHId
                    );

            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                // Only raised once the command exists, since nothing is bound to it before that.
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #region Command Method

        #region Save
        private async void SaveData()
        {
            if (CrewAdjustmentList != null && CrewAdjustmentList.Any())
            {
                // Any stops at the first row whose Validate returns false; if one fails nothing is
                // saved and no message is shown here.
                var isInvalid = CrewAdjustmentList.ToList().Any(x => !x.Validate());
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
        #endregion

        #endregion

        #region CallCoreAPI
        private async Task SaveDataAsync()
        {
            var entityList = CrewAdjustmentList.Select(x => x.Entity).ToList();
            // A fresh token is taken after releasing the current one and shared by the exclusion
            // check and the save.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // If this crew's PPCId is in the exclusion list for the pay id, the user is
                // alerted and nothing is saved; finally still clears the busy state.
                var excludedPpcIds = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(_payId, false, token);
                if (CrewDetails != null && excludedPpcIds != null && excludedPpcIds.Any(x => x.PpcId == CrewDetails.PPCId))
                {
                    VMService.DialogService.Alert($"Operation cannot been performed for the crew '{CrewDetails.CrewFullName}' as it have been excluded for the current pay period.");
                    return;
                }

                List<PayrollPeriodTransactionDetail> result = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveCrewAdjustments_MV(new Framework.Common.Model.GrossPayroll.SaveCrewAdjustmentsRequest()
                {
                    AdjustmentList = entityList,
                    IsForBulkAdjustment = false,
                    IsForOffSigners = _isCrewOffsigner
                }, token);

                // Null means the save failed, an empty list means every adjustment was added, and
                // a non-empty list holds the adjustments that already existed.
                if (result != null)
                {
                    if (!result.Any())
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, $"Adjustment for {CrewDetails.CrewFullName} have been added successfully.");

                        if (_isCrewOffsigner)
                        {
                            // Messages go to recipients registered with the parent context's ID as
                            // token: off-signers get a null CrewDetailsOffsignersDetailViewModel
                            // message, others a list holding the crew's PPCId.
                            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<GrossPayroll.ViewModel.Start.CrewDetailsOffsignersDetailViewModel>(null, NavigationContext.ParentNavigationContext.ID);
                        }
                        else
                        {
                            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<List<string>>(new List<string>() { CrewDetails.PPCId }, NavigationContext.ParentNavigationContext.ID);
                        }
                        CloseAfterSave();
                    }
                    else
                    {
                        // Each returned PayScaleNameId is matched to a row's PayScaleItemId for
                        // its name; two returned items named A and B give "A, B".
                        string adjustmentNames = string.Empty;
                        var count = 0;
                        foreach (var item in result)
                        {
                            // FirstOrDefault is followed straight by a member access, so every
                            // returned item must have a matching row in AdjustmentList.
                            var itemName = CrewAdjustmentList.AdjustmentList.Where(z => z.PayScaleItemId == item.PayScaleNameId).FirstOrDefault().PayScaleItemName;
                            if (count == 0)
                            {
                                adjustmentNames = adjustmentNames + itemName;
                            }
                            else
                            {
                                adjustmentNames = adjustmentNames + ", " + itemName;
                            }
                            count = count + 1;
                        }
                        VMService.DialogService.Alert($"Following adjustment(s) are already added for this crew: \n {adjustmentNames}");
                    }

                }
                else
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Save operation failed. Please try again later.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region DoCleanup
        /// <summary>
        /// The collection and crew details are cleaned up before being dropped; the collection is
        /// cleared through its property, which raises change notification, while the crew details
        /// are cleared through the field.
        /// </summary>
        public override void Cleanup()
        {
            if (_crewAdjustmentList != null)
            {
                _crewAdjustmentList.Cleanup();
                CrewAdjustmentList = null;
            }

            if (_crewDetails != null)
            {
                _crewDetails.Cleanup();
                _crewDetails = null;
            }

            _saveCommand = null;
            base.Cleanup();
        }

        #endregion

    }
}
