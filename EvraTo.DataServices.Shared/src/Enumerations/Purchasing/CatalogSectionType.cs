/*
 * Defines catalog section levels; each member's EnumValueData key is its integer value as a
 * string, from "0" to "2".
 */
using EvraTo.DataServices.Shared.DataAttributes;


namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
	public enum CatalogSectionType
	{
        [EnumValueData(Name = "All", KeyValue = "0")]
		All,

        [EnumValueData(Name = "Section", KeyValue = "1")]
		Section,

        [EnumValueData(Name = "SubSection", KeyValue = "2")]
        SubSection,
	}
}
