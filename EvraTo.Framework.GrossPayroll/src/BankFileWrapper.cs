/*
 * Holds one row of bank file data: a paycenter, the file name, an allotment count, a total amount
 * and whether the file was generated, each set through the base class Set helper.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll
{
	public class BankFileWrapper : BaseViewModel
	{
		private string _paycenter;
		public string Paycenter
		{
			get { return _paycenter; }
			set { Set(() => Paycenter, ref _paycenter, value); }
		}

		private string _bankFile;
		public string BankFile
		{
			get { return _bankFile; }
			set { Set(() => BankFile, ref _bankFile, value); }
		}

		private decimal _allotmentCount;
		public decimal AllotmentCount
		{
			get { return _allotmentCount; }
			set { Set(() => AllotmentCount, ref _allotmentCount, value); }
		}

		private decimal _totalAmount;
		public decimal TotalAmount
		{
			get { return _totalAmount; }
			set { Set(() => TotalAmount, ref _totalAmount, value); }
		}

		/// <summary>
		/// Being nullable, this flag has three states: null for unknown, true for generated and
		/// false for not generated. It starts as null.
		/// </summary>
		private bool? _isBankFileGenerated;
		public bool? IsBankFileGenerated
		{
			get { return _isBankFileGenerated; }
			set { Set(() => IsBankFileGenerated, ref _isBankFileGenerated, value); }
		}
	}
}
