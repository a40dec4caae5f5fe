/*
 * Holds one offsigner row for a dashboard list: client, vessel, crew name, rank and date, all as
 * strings set through the base class Set helper.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll
{
	public class DashboardOffsigners : BaseViewModel
	{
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

		private string _crewName;
		public string CrewName
		{
			get { return _crewName; }
			set { Set(() => CrewName, ref _crewName, value); }
		}

		private string _rank;
		public string Rank
		{
			get { return _rank; }
			set { Set(() => Rank, ref _rank, value); }
		}

		/// <summary>
		/// The date is a string, so it is shown exactly as assigned and is not validated here.
		/// </summary>
		private string _date;
		public string Date
		{
			get { return _date; }
			set { Set(() => Date, ref _date, value); }
		}
	}
}
