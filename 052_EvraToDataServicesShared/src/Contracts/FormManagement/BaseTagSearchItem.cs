using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.FormManagement
{
    [DataContract]
    public class BaseTagSearchItem
    {
        [DataMember]
        public string Title { get; set; }

        public void GetToolTip()
        {
            throw new NotImplementedException();
        }
    }
}
