using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.CrewNotifications;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    /// <summary>
    /// The outcome of a crew expense call: its result, or the error that stopped it.
    /// </summary>
    [DataContract]
    public class CrewExpenseResult<T>
    {
        [DataMember]
        public bool Success { get; set; }
        [DataMember]
        public T Result { get; set; }
        [DataMember]
        public CrewExpenseError Error { get; set; }
    }
}
