/*
 * Wraps one SalesOrderGeneralDetail as Item for saving, plus a RefetchAfterSave flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SaveSalesOrderNotesRequest
    {
        [DataMember]
        public SalesOrderGeneralDetail Item { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
