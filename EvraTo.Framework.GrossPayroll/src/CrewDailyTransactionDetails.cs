/*
 * Holds one daily transaction line for a crew member: a date, a type, a transaction text, an
 * amount with its currency, a second amount in TransFuncAmount, and a note. Each is set through
 * the base class Set helper.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll
{
    using EvraTo.DataServices.Shared.Contracts.Common;

    public class CrewDailyTransactionDetails : BaseViewModel
	{
		/// <summary>
		/// The date is kept as a string, so any formatting or parsing happens wherever it is
		/// assigned.
		/// </summary>
		private string _date;
		public string TransDate
		{
			get { return _date; }
			set { Set(() => TransDate, ref _date, value); }
		}

		private string _transType;
		public string TransType
		{
			get { return _transType; }
			set { Set(() => TransType, ref _transType, value); }
		}

		private string _transaction;
		public string Transaction
		{
			get { return _transaction; }
			set { Set(() => Transaction, ref _transaction, value); }
		}

		/// <summary>
		/// Both amounts are ints and hold whole numbers only.
		/// </summary>
		private int _transAmount;
		public int TransAmount
		{
			get { return _transAmount; }
			set { Set(() => TransAmount, ref _transAmount, value); }
		}

		private string _transCur;
		public string TransCur
		{
			get { return _transCur; }
			set { Set(() => TransCur, ref _transCur, value); }
		}

		private int _transFuncAmount;
		public int TransFuncAmount
		{
			get { return _transFuncAmount; }
			set { Set(() => TransFuncAmount, ref _transFuncAmount, value); }
		}

        private string _transNote;

		public string TransNote
		{
            get { return _transNote; }
            set { Set(() => TransNote, ref _transNote, value); }
		}       
    }
}
