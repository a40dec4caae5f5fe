using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
   /// <summary>
   /// KeyValue holds the numeric code as text, from "0" to "2". The member is Close, but its
   /// display name is "Closed".
   /// </summary>
   public enum TransactionState
   {
      [EnumValueData(Name = "Closed", KeyValue = "0")]
      Close,
      [EnumValueData(Name = "Opened", KeyValue = "1")]
      Open,
      [EnumValueData(Name = "All", KeyValue = "2")]
      All,
      AllTransactions = 3,
      AtoZ = 4,
      Both = 5,
      Closed = 6,
      PostedRevised = 7,
      Reversed = 8,
      System = 9,
      TransactionsClosed = 10,
      TransactionsOpen = 11,
      Valid = 12,
   }
}
