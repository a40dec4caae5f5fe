/*
 * Yes and No carry KeyValue 1 and 0, the reverse of their enum values 0 and 1.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	public enum ValidCBA
	{
		[EnumValueDataAttribute(Name = "Yes", KeyValue = "1")]
		Yes,
		[EnumValueDataAttribute(Name = "No", KeyValue = "0")]
		No
	};
}
