/*
 * Serializable reply row of product details for one EpiId: a dangerous goods flag, drawing
 * position, maker's reference, plate sheet number, minimum stock figures, EppName, EppRob and
 * Mun_Id. The flag and the counts are nullable, so missing values stay null instead of becoming
 * false or 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.ModelBase.Item
{
    [DataContract]
    public class EntProductDetailsResponse
    {
        [DataMember]
        public bool? EpiDangerousGoods { get; set; }
        [DataMember]
        public string EpiDrawingPos { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string EpiMakersRef { get; set; }
        [DataMember]
        public int? EpiOperationalMinStock { get; set; }
        [DataMember]
        public string EpiPlateSheetNumber { get; set; }
        [DataMember]
        public int? EppEpiMinStock { get; set; }
        [DataMember]
        public string EppName { get; set; }
        [DataMember]
        public int? EppRob { get; set; }
        [DataMember]
        public string Mun_Id { get; set; }
    }
}
