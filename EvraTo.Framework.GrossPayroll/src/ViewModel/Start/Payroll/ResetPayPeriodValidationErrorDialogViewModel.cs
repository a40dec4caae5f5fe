/*
 * Backs a "Reset Pay Period" dialog that shows the crew left out of a pay period reset. Refresh
 * takes the excluded crew collection from a dictionary and exposes it through ExcludedCrewList.
 * The reset command sends true on the "ResetPayPeriodToken" channel of the default MVVM Light
 * messenger and then closes the dialog. The reset itself is left to whatever handler listens on
 * that token.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class ResetPayPeriodValidationErrorDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        private SpecialisedObservableCollection<PayrollPeriodResetCrewDetailsViewModel> _excludedCrewList;
        private RelayCommand _ResetCommand = null;

        #endregion

        #region Properties
        public SpecialisedObservableCollection<PayrollPeriodResetCrewDetailsViewModel> ExcludedCrewList
        {
            get
            {
                return _excludedCrewList;
            }
            set
            {
                this.Set(() => this.ExcludedCrewList, ref _excludedCrewList, value);
            }
        }
        public RelayCommand ResetCommand
        {
            get
            {
                // The command is built on first access and then reused. Cleanup nulls it, so a
                // later access builds a new one.
                return _ResetCommand ?? (_ResetCommand = new RelayCommand(this.Reset));
            }
        }

        #endregion

        #region Constructor
        public ResetPayPeriodValidationErrorDialogViewModel() : base("Reset Pay Period", "Reset Pay Period", null) { }

        #endregion

        #region Refresh

        protected override void Refresh(object parameter)
        {
            // Both keys are read with the indexer, so a dictionary that lacks "PayId" or
            // "ExcludedCrewList" throws KeyNotFoundException. A value of the wrong type becomes
            // null through as.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;
                if (inputParameter != null && inputParameter is Dictionary<string, object>)
                {
                    string payId = inputParameter["PayId"] as string;
                    ExcludedCrewList = inputParameter["ExcludedCrewList"] as SpecialisedObservableCollection<PayrollPeriodResetCrewDetailsViewModel>;
                }
            }

            // The base refresh runs only after the list is assigned, so the list is already set
            // when base logic runs.
            base.Refresh(parameter);
        }
        #endregion

        private void Reset()
        {
            Messenger.Default.Send(true, "ResetPayPeriodToken");
            this.CloseAfterSave();
        }

        public override void Cleanup()
        {
            if (_excludedCrewList != null)
            {
                // The collection is the same instance the caller placed in the dictionary, so its
                // own Cleanup affects the caller's copy too.
                _excludedCrewList.Cleanup();
                _excludedCrewList = null;
            }

            _ResetCommand = null;
            base.Cleanup();
        }

    }
}
