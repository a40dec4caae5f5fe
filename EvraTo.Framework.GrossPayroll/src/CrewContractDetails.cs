/*
 * Holds one crew member's contract row: rank, department, nationality, name, sign-on and
 * due-relief dates, extension, notes, reliever, status, days left and cost. Every property is a
 * plain stored value passed through the base class Set helper. None is computed from another, so
 * DaysLeft is not derived from DueRelief here.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll
{
	public class CrewContractDetails : BaseViewModel
	{
		private string _rank;
		public string Rank
		{
			get { return _rank; }
			set { Set(() => Rank, ref _rank, value); }
		}

		private string _dept;
		public string Dept
		{
			get { return _dept; }
			set { Set(() => Dept, ref _dept, value); }
		}

		private string _nat;
		public string Nat
		{
			get { return _nat; }
			set { Set(() => Nat, ref _nat, value); }
		}

		private string _crewName;
		public string CrewName
		{
			get { return _crewName; }
			set { Set(() => CrewName, ref _crewName, value); }
		}

		/// <summary>
		/// DateTime is a value type, so SignOn and DueRelief read DateTime.MinValue until they are
		/// assigned, rather than null.
		/// </summary>
		private DateTime _signOn;
		public DateTime SignOn
		{
			get { return _signOn; }
			set { Set(() => SignOn, ref _signOn, value); }
		}

		private DateTime _dueRefief;
		public DateTime DueRelief
		{
			get { return _dueRefief; }
			set { Set(() => DueRelief, ref _dueRefief, value); }
		}

		private string _ext;
		public string Ext
		{
			get { return _ext; }
			set { Set(() => Ext, ref _ext, value); }
		}

		private string _notes;
		public string Notes
		{
			get { return _notes; }
			set { Set(() => Notes, ref _notes, value); }
		}

		private string _reliver;
		public string Reliever
		{
			get { return _reliver; }
			set { Set(() => Reliever, ref _reliver, value); }
		}

		private string _status;
		public string Status
		{
			get { return _status; }
			set { Set(() => Status, ref _status, value); }
		}

		private int _daysLeft;
		public int DaysLeft
		{
			get { return _daysLeft; }
			set { Set(() => DaysLeft, ref _daysLeft, value); }
		}

		/// <summary>
		/// Cost is an int, so it holds whole units only.
		/// </summary>
		private int _cost;
		public int Cost
		{
			get { return _cost; }
			set { Set(() => Cost, ref _cost, value); }
		}
	}
}
