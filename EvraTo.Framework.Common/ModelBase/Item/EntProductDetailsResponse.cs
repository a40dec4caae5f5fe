using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.ModelBase.Item
{
    [DataContract]
    public class EntProductDetailsResponse
    {
        [DataMember]
        public string EpiDangerousGoods { get; set; }
        [DataMember]
        public string EpiDrawingPos { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string EpiMakersRef { get; set; }
        [DataMember]
        public string EpiOperationalMinStock { get; set; }
        [DataMember]
        public int? EpiPlateSheetNumber { get; set; }
        [DataMember]
        public string EppEpiMinStock { get; set; }
        [DataMember]
        public string EppName { get; set; }
        [DataMember]
        public string EppRob { get; set; }
        [DataMember]
        public string Mun_Id { get; set; }
    }
}
