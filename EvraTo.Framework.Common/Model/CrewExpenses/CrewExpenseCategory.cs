/*
 * Describes an expense category by id, type, name and short code, and also inherits the members of
 * BaseViewModel.
 */
using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    [DataContract]
    public class CrewExpenseCategory : BaseViewModel
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string CategoryType { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
    }
}
