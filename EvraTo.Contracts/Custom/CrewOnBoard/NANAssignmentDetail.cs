using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class NANAssignmentDetail
    {
    }
}
