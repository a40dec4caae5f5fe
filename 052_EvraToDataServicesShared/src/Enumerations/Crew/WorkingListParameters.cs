using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    [DataContract]
    public class WorkingListParameters
    {
        [DataMember]
        public CrewWorkingListType DefaultTypeSelectionOnLoad { get; set; }

        public void OnApplyType(object arg0)
        {
            throw new NotImplementedException();
        }
    }
}
