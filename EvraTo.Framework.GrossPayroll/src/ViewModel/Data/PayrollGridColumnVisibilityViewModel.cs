/*
 * Holds eleven boolean flags, each raising change notification through Set when its value changes.
 * Reset turns them all off again.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class PayrollGridColumnVisibilityViewModel : BaseViewModel
    {
        private bool _flagOnBoardCrewContract;

        public bool FlagOnBoardCrewContract
        {
            get { return _flagOnBoardCrewContract; }
            set { Set(() => FlagOnBoardCrewContract, ref _flagOnBoardCrewContract, value); }
        }

        private bool _flagErrorList;

        public bool FlagErrorList
        {
            get { return _flagErrorList; }
            set { Set(() => FlagErrorList, ref _flagErrorList, value); }
        }

        private bool _flagBalance;

        public bool FlagBalance
        {
            get { return _flagBalance; }
            set { Set(() => FlagBalance, ref _flagBalance, value); }
        }

        private bool _flagPreviousBalance;

        public bool FlagPreviousBalance
        {
            get { return _flagPreviousBalance; }
            set { Set(() => FlagPreviousBalance, ref _flagPreviousBalance, value); }
        }

        private bool _flagFinalBalance;

        public bool FlagFinalBalance
        {
            get { return _flagFinalBalance; }
            set { Set(() => FlagFinalBalance, ref _flagFinalBalance, value); }
        }

        /// <summary>
        /// The field name says sent to master, while the property exposing it is FlagFileToMaster.
        /// </summary>
        private bool _flagFileSentToMaster;

        public bool FlagFileToMaster
        {
            get { return _flagFileSentToMaster; }
            set { Set(() => FlagFileToMaster, ref _flagFileSentToMaster, value); }
        }

        private bool _flagCurrency;

        public bool FlagCurrency
        {
            get { return _flagCurrency; }
            set { Set(() => FlagCurrency, ref _flagCurrency, value); }
        }

        private bool _flagIsOnBoard;

        public bool FlagIsOnBoard
        {
            get { return _flagIsOnBoard; }
            set { Set(() => FlagIsOnBoard, ref _flagIsOnBoard, value); }
        }

        private bool _flagTotalEarning;

        public bool FlagTotalEarning
        {
            get { return _flagTotalEarning; }
            set { Set(() => FlagTotalEarning, ref _flagTotalEarning, value); }
        }

        private bool _flagTotalDeduction;

        public bool FlagTotalDeduction
        {
            get { return _flagTotalDeduction; }
            set { Set(() => FlagTotalDeduction, ref _flagTotalDeduction, value); }
        }

        private bool _flagContributions;

        public bool FlagContributions
        {
            get { return _flagContributions; }
            set { Set(() => FlagContributions, ref _flagContributions, value); }
        }

        /// <summary>
        /// Sets every one of the eleven flags to false through its property. Flags that were true
        /// therefore raise notification, and the object ends in the same state as when it was
        /// constructed, where all flags default to false.
        /// </summary>
        public void Reset()
        {
            FlagOnBoardCrewContract = false;
            FlagTotalDeduction = false;
            FlagTotalEarning = false;
            FlagIsOnBoard = false;
            FlagCurrency = false;
            FlagFileToMaster = false;
            FlagFinalBalance = false;
            FlagPreviousBalance = false;
            FlagBalance = false;
            FlagErrorList = false;
            FlagContributions = false;
        }
    }
}
