using System;
using System.Runtime.Serialization;

namespace Sdcontracts.Enums.Common
{
    [DataContract]
    public class NavigationParameters
    {
        public void Add(string arg0, string arg1)
        {
            throw new NotImplementedException();
        }
    }
}
