using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Document
{
    [DataContract]
    public class RadBarcode128
    {
        public void UpdateLayout()
        {
            throw new NotImplementedException();
        }
    }
}
