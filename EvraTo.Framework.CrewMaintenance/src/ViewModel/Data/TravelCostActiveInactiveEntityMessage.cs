/*
 * Carries just an IsActive flag that the sender sets and receivers read.
 */
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
   public class TravelCostActiveInactiveEntityMessage
    {
        public bool IsActive { get; set; }
    }
}
