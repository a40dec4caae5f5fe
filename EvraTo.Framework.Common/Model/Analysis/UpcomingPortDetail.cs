/*
 * Declares no data members and serializes as an empty element.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Analysis
{
    [DataContract]
    public class UpcomingPortDetail
    {
    }
}
