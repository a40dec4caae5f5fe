using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VUtilities
{
    /// <summary>
    /// Asks the utility service for the short form of a value.
    /// </summary>
    [DataContract]
    public class GenerateShortValueRequest<T>
    {
        [DataMember]
        public T value { get; set; }
    }
}
