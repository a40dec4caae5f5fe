using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class CellValueFormatResult
    {
        [DataMember]
        public string InfosText { get; set; }
    }
}
