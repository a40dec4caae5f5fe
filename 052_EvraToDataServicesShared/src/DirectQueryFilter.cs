using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared
{
    [DataContract]
    public class DirectQueryFilter
    {
        public void AddPredicate(object arg0, object arg1, bool arg2)
        {
            throw new NotImplementedException();
        }
    }
}
