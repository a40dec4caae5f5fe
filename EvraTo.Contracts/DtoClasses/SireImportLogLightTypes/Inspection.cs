using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.SireImportLogLightTypes
{
    /// <summary>
    /// The inspection a SIRE import log entry was imported into.
    /// </summary>
    [DataContract]
    public class Inspection
    {
    }
}
