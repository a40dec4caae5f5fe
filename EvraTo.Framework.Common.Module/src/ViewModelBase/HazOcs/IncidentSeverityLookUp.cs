/*
 * Plain data holder for an incident severity choice: identifier, description and category
 * description, all set after the empty constructor.
 */
#nullable disable

namespace EvraTo.Framework.Common.Module.ViewModelBase.HazOcs
{
    public class IncidentSeverityLookUp
    {
        public IncidentSeverityLookUp()
        {

        }

        public string CategoryDescription { get; set; }

        public string Description { get; set; }

        public string Identifier { get; set; }
    }

}
