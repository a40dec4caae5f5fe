using System.Runtime.Serialization;

namespace EvraTo.Contracts.WPFModels
{
    [DataContract]
    public class PdfForms
    {
    }
}
