using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    /// <summary>
    /// The company whose invoice e-mail addresses the company maintainer shows; cleaned up with the view that holds it.
    /// </summary>
    [DataContract]
    public class CompanyDetails : BaseViewModel
    {
    }
}
