/*
 * Holds one crew payment row handled through a purchase center. It carries crew name, rank and
 * nationality, the Bnf account name, bank name and account number, an amount, fund-requested and
 * fund-received flags, and a selection flag. Each property stands alone behind the base class Set
 * helper, with no checks between them.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll
{
	public class PaymentViaPurchaseCenterWrapperViewModel : BaseViewModel
	{
		private string _crewName;
		public string CrewName
		{
			get { return _crewName; }
			set { Set(() => CrewName, ref _crewName, value); }
		}

		private string _crewRank;
		public string CrewRank
		{
			get { return _crewRank; }
			set { Set(() => CrewRank, ref _crewRank, value); }
		}

		private string _nationality;
		public string Nationality
		{
			get { return _nationality; }
			set { Set(() => Nationality, ref _nationality, value); }
		}

		/// <summary>
		/// Keeping the account number as a string preserves leading zeros and any non-digit
		/// characters exactly as given.
		/// </summary>
		private string _bnfAccountName;
		public string BnfAccountName
		{
			get { return _bnfAccountName; }
			set { Set(() => BnfAccountName, ref _bnfAccountName, value); }
		}

		private string _bnfBankName;
		public string BnfBankName
		{
			get { return _bnfBankName; }
			set { Set(() => BnfBankName, ref _bnfBankName, value); }
		}

		private string _bnfAccountNo;
		public string BnfAccountNo
		{
			get { return _bnfAccountNo; }
			set { Set(() => BnfAccountNo, ref _bnfAccountNo, value); }
		}

		private double _amount;
		public double Amount
		{
			get { return _amount; }
			set { Set(() => Amount, ref _amount, value); }
		}

		/// <summary>
		/// The requested and received flags are independent, so setting one leaves the other
		/// unchanged.
		/// </summary>
		private bool _isFundRequested;
		public bool IsFundRequested
		{
			get { return _isFundRequested; }
			set { Set(() => IsFundRequested, ref _isFundRequested, value); }
		}

		private bool _isFundRecieved;
		public bool IsFundRecieved
		{
			get { return _isFundRecieved; }
			set { Set(() => IsFundRecieved, ref _isFundRecieved, value); }
		}

		private bool _isSelected;
		public bool IsSelected
		{
			get { return _isSelected; }
			set { Set(() => IsSelected, ref _isSelected, value); }
		}
	}
}
