/*
 * Data contract with no data members, so it serializes to an empty element.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JSALibrary
{
    [DataContract]
    public class JSALibraryAttributeDetail
    {
    }
}
