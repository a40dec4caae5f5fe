using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    /// <summary>
    /// The types that a <see cref="SireImportLogLight"/> record nests.
    /// </summary>
    public static class SireImportLogLightTypes
    {
        /// <summary>
        /// The inspection a SIRE import log entry was imported into.
        /// </summary>
        [DataContract]
        public class Inspection
        {
        }
    }
}
