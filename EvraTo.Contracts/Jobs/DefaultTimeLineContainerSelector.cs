using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Jobs
{
    [DataContract]
    public class DefaultTimeLineContainerSelector
    {
        public void GetContainerType(object arg0)
        {
            throw new NotImplementedException();
        }
    }
}
