/*
 * Holds one undo/redo entry for crew hours: the time of the change, the hour-state view model it
 * refers to and a string id. Every property goes through the base Set helper under its own name.
 */
using System;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase.WorkAndRest;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Data
{
    public class CrewHoursUndoRedoViewModel : BaseViewModel
    {
        #region Fields
        private DateTime _transactionDate;
        private CrewHourStateViewModel _hourStat;
        private string _wrkId;
        #endregion

        #region Properties

        public DateTime TransactionDate
        {
            get => _transactionDate;
            set => Set(() => TransactionDate, ref _transactionDate, value);
        }
        public CrewHourStateViewModel HourStat
        {
            get => _hourStat;
            set => Set(() => HourStat, ref _hourStat, value);
        }
        public string WrkId
        {
            get => _wrkId;
            set => Set(() => WrkId, ref _wrkId, value);
        }
        #endregion
        #region Cleanup

        /// <summary>
        /// The hour state is cleaned up before the reference is dropped, so its own resources are
        /// released first. Clearing it through the property setter also lets bound views see the
        /// change before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (HourStat != null)
            {
                HourStat.Cleanup();
                HourStat = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
