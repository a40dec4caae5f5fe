/*
 * Holds one status line of a crew allowance summary: a status description, its identifier kept as
 * a string, and an integer count, each set through the base class Set helper.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll
{
	public class CrewAllowanceSummaryViewModel : BaseViewModel
	{
		private string _statusDescription;
        public string StatusDescription
		{
            get { return _statusDescription; }
            set { Set(() => StatusDescription, ref _statusDescription, value); }
		}

		private int _count;
		public int Count
		{
			get { return _count; }
			set { Set(() => Count, ref _count, value); }
		}

		private string _statusId;
		public string StatusId
		{
			get { return _statusId; }
			set { Set(() => StatusId, ref _statusId, value); }
		}
	}
}
