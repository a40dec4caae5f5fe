using System.Runtime.Serialization;

namespace Sdcontracts.Enums.Common
{
    [DataContract]
    public class NavigationParameters
    {
    }
}
