/*
 * Carries a page's source text together with its title, tags and navigation details as one
 * serializable contract; all four properties are data members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class PageSourceParameters
    {
        [DataMember]
        public PageSourceNavigationDetails NavigationDetails { get; set; }
        [DataMember]
        public string PageTags { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string PageSource { get; set; }
    }
}
