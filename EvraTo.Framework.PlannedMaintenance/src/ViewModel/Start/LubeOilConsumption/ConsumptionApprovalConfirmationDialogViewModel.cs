/*
 * Drives a confirmation dialog for approving lube oil consumption. Refresh reads a
 * LubeOilNavigationParameter, which supplies the before-month-end flag to display and an OnSave
 * callback that receives the user's answer. Confirming passes true to the callback and then closes
 * after save, while Close passes false before closing. Refresh must run before either action, or
 * no callback is invoked. Cleanup drops the callback and the cached command.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    public class ConsumptionApprovalConfirmationDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the parameter's OnSave and null until Refresh receives a
        /// LubeOilNavigationParameter, so confirm and close report to nobody before then.
        /// </summary>
        private Action<bool> _onConfirmAction;
        private bool _isApprovalBeforeMonth;
        private RelayCommand _confirmCommand;

        public bool IsApprovalBeforeMonth
        {
            get => _isApprovalBeforeMonth;
            set => Set(() => IsApprovalBeforeMonth, ref _isApprovalBeforeMonth, value);
        }

        /// <summary>
        /// Built lazily on first access; because Cleanup nulls the field, a later access creates a
        /// new command.
        /// </summary>
        public RelayCommand ConfirmCommand => _confirmCommand ?? (_confirmCommand = new RelayCommand(Confirm));

        public ConsumptionApprovalConfirmationDialogViewModel() : base(
            "Confirm",
            "Confirm")
        {
        }

        /// <summary>
        /// A parameter of any other type, including null, is ignored and leaves the earlier flag
        /// and callback in place.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter is LubeOilNavigationParameter)
            {
                ExtractParameters(parameter as LubeOilNavigationParameter);
            }
        }

        public override void Close()
        {
            // Reports a cancel (false) to the caller before the base close runs.
            _onConfirmAction?.Invoke(false);
            base.Close();
        }

        private void ExtractParameters(LubeOilNavigationParameter parameter)
        {
            // A missing (null) month-end flag is shown as false.
            IsApprovalBeforeMonth = parameter.IsApprovalBeforeMonthEnd.GetValueOrDefault();
            _onConfirmAction = parameter.OnSave;
        }

        private void Confirm()
        {
            _onConfirmAction?.Invoke(true);
            CloseAfterSave();
        }

        public override void Cleanup()
        {
            _onConfirmAction = null;
            _confirmCommand = null;

            base.Cleanup();
        }
    }
}
