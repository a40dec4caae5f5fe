/*
 * Holds one crew member's dashboard row: sign-on and sign-off dates, an on-board flag, crew,
 * client and vessel names, rank, totals for earnings, deductions, expenses and contributions,
 * comments, and a file-sent flag. Every property is stored as given through the base class Set
 * helper. IsOnBoard is not derived from the dates, and no total is computed from the others.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll
{
    using System;

    using EvraTo.DataServices.Shared.Contracts.Common;

    public class DashboardCrewDetails : BaseViewModel
	{
		/// <summary>
		/// Both dates are non-nullable DateTime values and read DateTime.MinValue until assigned.
		/// </summary>
		private DateTime _signOff;
		public DateTime SignOff
		{
			get { return _signOff; }
			set { Set(() => SignOff, ref _signOff, value); }
		}

		private DateTime _signOn;
		public DateTime SignOn
		{
			get { return _signOn; }
			set { Set(() => SignOn, ref _signOn, value); }
		}

		private bool _isOnBoard;
		public bool IsOnBoard
        {
			get { return _isOnBoard; }
			set { Set(() => IsOnBoard, ref _isOnBoard, value); }
		}

		private string _crewName;
		public string CrewName
		{
			get { return _crewName; }
			set { Set(() => CrewName, ref _crewName, value); }
		}

		private string _clientName;
		public string ClientName
		{
			get { return _clientName; }
			set { Set(() => ClientName, ref _clientName, value); }
		}


		private string _vesselName;
		public string VesselName
		{
			get { return _vesselName; }
			set { Set(() => VesselName, ref _vesselName, value); }
		}

		private string _rank;
		public string Rank
		{
			get { return _rank; }
			set { Set(() => Rank, ref _rank, value); }
		}

		/// <summary>
		/// The four money totals are ints holding whole numbers. No net figure is kept here.
		/// </summary>
		private int _totalEarning;
		public int TotalEarning
		{
			get { return _totalEarning; }
			set { Set(() => TotalEarning, ref _totalEarning, value); }
		}

		private int _totalDeducation;
		public int TotalDeduction
		{
			get { return _totalDeducation; }
			set { Set(() => TotalDeduction, ref _totalDeducation, value); }
		}

		private int _expenses;
		public int Expenses
		{
			get { return _expenses; }
			set { Set(() => Expenses, ref _expenses, value); }
		}

		private int _contribution;
		public int Contribution
		{
			get { return _contribution; }
			set { Set(() => Contribution, ref _contribution, value); }
		}

		private string _comments;
		public string Comments
		{
			get { return _comments; }
			set { Set(() => Comments, ref _comments, value); }
		}

        /// <summary>
        /// The explicit false matches the default value for bool.
        /// </summary>
        private bool _flagFileSent = false ;
        public bool FlagFileSent
        {
            get { return _flagFileSent; }
            set { Set(() => FlagFileSent, ref _flagFileSent, value); }
        }
    }
}
