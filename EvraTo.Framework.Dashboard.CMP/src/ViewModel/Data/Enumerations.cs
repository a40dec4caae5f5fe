/*
 * Defines dashboard filter choices as enums whose members carry EnumValueData attributes, each
 * pairing a display name with a key string equal to the member name.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Dashboard.CMP.ViewModel.Data
{
  public static class Enumerations
  {
    /// <summary>
    ///   Over Due Contract Filter
    /// </summary>
    public enum OverDueContract
    {
      /// <summary>
      /// Members take the implicit values 0, 1 and 2, unlike ServiceStatusFilter, which starts at
      /// 1.
      /// </summary>
      [EnumValueData( Name = "OverDue between 1 and 15", KeyValue = "OverDueBetween1And15" )]
      OverDueBetween1And15,

      [EnumValueData( Name = "OverDue between 16 and 30", KeyValue = "OverDueBetween16And30" )]
      OverDueBetween16And30,

      [EnumValueData( Name = "OverDue greater than 30", KeyValue = "OverDueGreaterThan30" )]
      OverDueGreaterThan30,
    }
    /// <summary>
    /// Numbering starts at 1, so a default-initialised value of 0 matches no member rather than
    /// All.
    /// </summary>
    public enum ServiceStatusFilter
    {
      [EnumValueData( Name = "All", KeyValue = "All" )]
      All = 1,

      [EnumValueData( Name = "Onboard", KeyValue = "Onboard" )]
      Onboard = 2,

      [EnumValueData( Name = "Onshore", KeyValue = "Onshore" )]
      Onshore = 3,

      [EnumValueData( Name = "Planned", KeyValue = "Planned" )]
      Planned = 4,

      [EnumValueData( Name = "Unplanned", KeyValue = "Unplanned" )]
      Unplanned = 5,
    }
  }
}
