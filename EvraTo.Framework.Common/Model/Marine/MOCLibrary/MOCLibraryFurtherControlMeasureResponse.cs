/*
 * Member-less data contract whose instances serialize as empty elements and hold no values.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.MOCLibrary
{
    [DataContract]
    public class MOCLibraryFurtherControlMeasureResponse
    {
    }
}
