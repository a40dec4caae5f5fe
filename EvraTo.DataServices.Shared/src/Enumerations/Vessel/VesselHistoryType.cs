/*
 * Lists kinds of vessel history record, each tagged by EnumValueData with a display name and key.
 * Values follow declaration order, from Flag at 0 to ReportingName at 4.
 */
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Interfaces;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel;

public enum VesselHistoryType
{
	[EnumValueData(Name = "Flag", KeyValue = "SYST00000001")]
	Flag,

	[EnumValueData(Name = "Name", KeyValue = "SYST00000002")]
	Name,

	[EnumValueData(Name = "Class", KeyValue = "SYST00000003")]
	Class,
	[EnumValueData(Name = "Owner", KeyValue = "SYST00000004")]
	Owner,
	[EnumValueData(Name = "Reporting Name", KeyValue = "SYST00000004")]
	ReportingName
}
