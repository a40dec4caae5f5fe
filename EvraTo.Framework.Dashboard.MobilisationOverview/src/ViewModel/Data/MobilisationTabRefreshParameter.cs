/*
 * Holds the options for refreshing a mobilisation tab: the selected cell lookup, whether
 * approved-awaiting entries are included, and a checklist status string.
 */
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.EntityWrapper;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data
{
	public class MobilisationTabRefreshParameter
	{
		public Lookup MobilisationCell { get; set; }
		public bool IsIncludeApprovedAwaiting { get; set; }
		public string ChecklistStatus { get; set; }
	}
}
