/*
 * Carries one version string, serialized under the lowercase name version.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Analysis
{
    [DataContract]
    public class SireInspection
    {
        [DataMember]
        public string version { get; set; }
    }
}
