/*
 * Describes a document attached to a budget: its id, owning budget, file path, title, file type,
 * size, comment, cloud status and creation time.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetDocument
    {
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string BudgetId { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string FileType { get; set; }
        [DataMember]
        public int? FileSize { get; set; }
        /// <summary>
        /// CloudStatus is a plain int code, so 0 is also what it reads as when not supplied;
        /// FileSize, by contrast, is nullable.
        /// </summary>
        [DataMember]
        public int CloudStatus { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
    }
}
