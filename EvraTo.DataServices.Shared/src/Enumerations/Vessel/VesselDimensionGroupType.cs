/*
 * Two dimension groups, Tonnage (0) and TEU (1), each with a name and key equal to its member
 * name.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel;
public enum VesselDimensionGroupType
{
	[EnumValueData(Name = "Tonnage", KeyValue = "Tonnage")]
	Tonnage,
	[EnumValueData(Name = "TEU", KeyValue = "TEU")]
	TEU
}
