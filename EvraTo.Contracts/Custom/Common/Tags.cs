using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    /// <summary>
    /// A tag value that marks where a page or document comes from.
    /// </summary>
    [DataContract]
    public class Tags<T>
    {
        public Tags()
        {
        }

        public Tags(T value)
        {
            Value = value;
        }

        [DataMember]
        public T Value { get; set; }
    }
}
