/*
 * Collects a conversion rate for each currency and writes it onto a set of ledger entry view
 * models. Refresh takes the entries, the rate rows and a completion callback from a dictionary
 * passed in by the caller. Save first checks that every row has a positive rate. If so, it copies
 * each rate to the entries whose currency id equals that row's currency name, runs the callback
 * and closes; otherwise it shows one of two messages and leaves the dialog open. Cleanup empties
 * and releases both lists and the command.
 */
using EvraTo.Framework.Common.ModuleNavigation.Ledger;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;


namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class LedgerEntryAlternativeRatesViewModel : BaseNavigationViewModel
    {

        private List<AlternativeRates> alternative;
        private List<GeneralLedgerAddEditViewModel> _item;
        private Action _alternateRateApplied;

        public List<AlternativeRates> Alternative
        {
            get => alternative;
            set => Set(() => Alternative, ref alternative, value);
        }

        public List<GeneralLedgerAddEditViewModel> Item
        {
            get => _item;
            set => Set(() => Item, ref _item, value);
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));


        public LedgerEntryAlternativeRatesViewModel() : base("Alternative Rates", "Alternative Rates")

        {
            if (this.IsInDesignMode)
            {
                this.Alternative = new List<AlternativeRates>();
                this.Alternative.Add(new AlternativeRates()
                {
                    CurrencyName = "USD",
                    ConversionRateString = "10",
                });
            }
        }

        /// <summary>
        /// Returns true for a null or empty list and false at the first row with no rate or a rate
        /// of zero or below; rows of 1.25 and 0 give false at the second row.
        /// </summary>
        private bool CheckAlternativeRates()
        {
            if (Alternative != null)
            {
                foreach (var alternativeItem in this.Alternative)
                {
                    if (!alternativeItem.ConversionRates.HasValue || alternativeItem.ConversionRates.Value <= 0)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        private bool CanSave()
        {
            return true;
        }

        public override void RaiseCommandChanges()
        {
            // Does nothing until SaveCommand has been read once, because the command is built
            // lazily.
            _saveCommand?.RaiseCanExecuteChanged();
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var data = parameter as Dictionary<string, object>;
                // The entries are copied into a new list, but the rate list below keeps the
                // caller's reference, so Cleanup's Clear empties the caller's rate list too.
                this.Item = new List<GeneralLedgerAddEditViewModel>(data[Constants.Items] as IList<GeneralLedgerAddEditViewModel>);
                this.Alternative = data[Constants.alternatives] as List<AlternativeRates>;
                _alternateRateApplied = data[Constants.alternateRateSuccessfulAction] as Action;
                this.RaiseCommandChanges();
            }
        }

        protected void Save()
        {

            if (CheckAlternativeRates())
            {
                // Each entry is compared with every row, so if two rows share a currency name the
                // later row's rate wins; entries with no matching row keep their current
                // AlternateRate.
                foreach (var item in this.Item)
                {
                    foreach (var alternativeItem in this.Alternative)
                    {
                        if (item.Entity.CurrencyId == alternativeItem.CurrencyName)
                        {
                            item.AlternateRate = alternativeItem.ConversionRates;

                        }
                    }
                }
                _alternateRateApplied.Invoke();
                this.Close();
            }
            else if (this.Alternative.Where(x=>x.ConversionRates.HasValue && x.ConversionRates.Value<=0).Any())
            {
                // Reached when at least one row holds zero or a negative rate, even if other rows
                // are empty; only when no entered rate is non-positive does the "not filled"
                // message below show instead.
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, Messages.AlternativeRateGreaterThanZeroMessage);
            }
            else
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, Messages.AlternativeRatesNotFilledMessage);

        }

        /// <summary>
        /// Dropping the command means a later read of SaveCommand builds a fresh one.
        /// </summary>
        public override void Cleanup()
        {
            if (Alternative != null)
            {
                this.Alternative.Clear();
                this.Alternative = null;
            }
            if (this.Item != null)
            {
                this.Item.Clear();
                this.Item = null;
            }
            _saveCommand = null;

            base.Cleanup();
        }
    }
}
