using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
   /// <summary>
   /// KeyValue holds the member's number as text: "0" to "2" for Close, Open and All. The member is
   /// Close, but its display name is "Closed". The later members that name one of these three
   /// states carry its key (Closed and TransactionsClosed "0", TransactionsOpen "1", Both and
   /// AllTransactions "2"); the others carry their own number.
   /// </summary>
   public enum TransactionState
   {
      [EnumValueData(Name = "Closed", KeyValue = "0")]
      Close,
      [EnumValueData(Name = "Opened", KeyValue = "1")]
      Open,
      [EnumValueData(Name = "All", KeyValue = "2")]
      All,
      [EnumValueData(KeyValue = "2")]
      AllTransactions = 3,
      [EnumValueData(KeyValue = "4")]
      AtoZ = 4,
      [EnumValueData(KeyValue = "2")]
      Both = 5,
      [EnumValueData(KeyValue = "0")]
      Closed = 6,
      [EnumValueData(KeyValue = "7")]
      PostedRevised = 7,
      [EnumValueData(KeyValue = "8")]
      Reversed = 8,
      [EnumValueData(KeyValue = "9")]
      System = 9,
      [EnumValueData(KeyValue = "0")]
      TransactionsClosed = 10,
      [EnumValueData(KeyValue = "1")]
      TransactionsOpen = 11,
      [EnumValueData(KeyValue = "12")]
      Valid = 12,
   }
}
