/*
 * One step of a job's task breakdown, linked to the job by JobId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JSALibrary
{
    [DataContract]
    public class JSALibraryTaskBreakdownDetail
    {
        [DataMember]
        public string TaskId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        /// <summary>
        /// Step is free text, while SequenceNo is the int order value, which defaults to 0 when
        /// absent.
        /// </summary>
        [DataMember]
        public string Step { get; set; }
        [DataMember]
        public string TaskDescription { get; set; }
        /// <summary>
        /// IsDeleted is a plain flag that defaults to false.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public int SequenceNo { get; set; }
    }
}
