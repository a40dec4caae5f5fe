/*
 * A node in a user's menu tree: each item has an identifier, type and display text, its children
 * are further UserMenuItem instances, and it carries extra identifiers and vessel flags.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class UserMenuItem
    {
        [DataMember]
        public string Identifier { get; set; }

        [DataMember]
        public UserMenuItemType UserMenuItemType { get; set; }

        [DataMember]
        public string DisplayText { get; set; }

        /// <summary>
        /// HasChildren is set independently of Children; nothing here keeps the two in step.
        /// </summary>
        [DataMember]
        public bool HasChildren { get; set; }

        [DataMember]
        public List<UserMenuItem> Children { get; set; }

        /// <summary>
        /// Values are typed object, so each value's runtime type must be one the serializer knows,
        /// such as a primitive.
        /// </summary>
        [DataMember]
        public Dictionary<string, object> OtherIdentifiers { get; set; }

        [DataMember]
        public bool? IsVesselWithPostFixture { get; set; }

        [DataMember]
        public bool IsOptimiserEnabled { get; set; }

        [DataMember]
        public bool IsVesForwardPlanningApplicable { get; set; }

        [DataMember]
        public int IsVesselWithNoCoyId { get; set; }

        [DataMember]
        public string VesselGenType { get; set; }
    }
}
