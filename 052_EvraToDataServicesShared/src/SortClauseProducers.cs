using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared
{
    [DataContract]
    public class SortClauseProducers
    {
        public static void Ascending(object arg0)
        {
            throw new NotImplementedException();
        }

        public static void Descending(object arg0)
        {
            throw new NotImplementedException();
        }
    }
}
