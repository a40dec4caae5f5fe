using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    /// <summary>
    /// The error a crew expense call returns.
    /// </summary>
    [DataContract]
    public class CrewExpenseError
    {
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
