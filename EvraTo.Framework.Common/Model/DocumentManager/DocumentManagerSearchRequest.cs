/*
 * Carries search filters as a data contract: a folder id, an optional end date, a rights flag and
 * two id lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocumentManagerSearchRequest
    {
        [DataMember]
        public string FolderId { get; set; }
        /// <summary>
        /// Nullable, so it can be left out entirely; the two lists likewise stay null unless set.
        /// </summary>
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public bool HasViewAllFolderRights { get; set; }
        [DataMember]
        public List<string> DocumentTypeList { get; set; }
        [DataMember]
        public List<string> FileVersionStatusId { get; set; }
    }
}
