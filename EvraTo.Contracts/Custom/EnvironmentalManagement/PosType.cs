/*
 * Holds four static strings that are shared across the whole process. They are null until
 * assigned, and as statics they are left out of the serialised contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class PosType
    {
        public static string B { get; set; }
        public static string Ballast { get; set; }
        public static string L { get; set; }
        public static string Loading { get; set; }
    }
}
