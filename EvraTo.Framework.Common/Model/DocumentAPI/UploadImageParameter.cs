using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Media.Imaging;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class UploadImageParameter
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string DctId { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string FileFilters { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public List<object> ImageCollection { get; set; }
        [DataMember]
        public double? MaxSizeAllowed { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public BitmapImage Image { get; set; }
        [DataMember]
        public Action<string> RefreshImageDetail { get; set; }
        [DataMember]
        public string RefreshItemsDetail { get; set; }
    }
}
