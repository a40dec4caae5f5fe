/*
 * Holds four counts of offsigners for a dashboard: paid, outstanding, today and future. Each is an
 * independent int set through the base class Set helper, and nothing here checks that they add up
 * to any total.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll
{
	public class DashboardOffsignerDetails : BaseViewModel
	{    
      /// <summary>
      /// All four counts start at zero until assigned.
      /// </summary>
      private int _countOfPaidOffsigner;
		public int CountOfPaidOffsiger
		{
			get { return _countOfPaidOffsigner; }
			set { Set(() => CountOfPaidOffsiger, ref _countOfPaidOffsigner, value); }
		}

		private int _countOfOutstandinfOffsigner;
		public int CountOfOutstandingOffsigner
		{
			get { return _countOfOutstandinfOffsigner; }
			set { Set(() => CountOfOutstandingOffsigner, ref _countOfOutstandinfOffsigner, value); }
		}

		private int _countOfTodayOffsigner;
		public int CountOfTodayOffsigner
		{
			get { return _countOfTodayOffsigner; }
			set { Set(() => CountOfTodayOffsigner, ref _countOfTodayOffsigner, value); }
		}

		private int _countOfFutureOffsigner;
		public int CountOfFutureOffsigner
		{
			get { return _countOfFutureOffsigner; }
			set { Set(() => CountOfFutureOffsigner, ref _countOfFutureOffsigner, value); }
		}
	}
}
