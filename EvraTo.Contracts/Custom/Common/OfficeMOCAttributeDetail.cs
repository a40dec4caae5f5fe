using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class OfficeMOCAttributeDetail
    {
    }
}
