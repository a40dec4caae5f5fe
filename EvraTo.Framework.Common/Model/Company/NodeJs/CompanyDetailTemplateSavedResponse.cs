/*
 * Holds only the acknowledged flag returned after a template save.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Company.NodeJs
{
    [DataContract]
    public class CompanyDetailTemplateSavedResponse
    {
        [DataMember]
        public bool acknowledged { get; set; }
    }
}
