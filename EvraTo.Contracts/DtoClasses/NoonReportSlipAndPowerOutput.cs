using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class NoonReportSlipAndPowerOutput
    {
        [DataMember]
        public string CargoReefer { get; set; }
        [DataMember]
        public byte? CounterRollover { get; set; }
        [DataMember]
        public string CounterRolloverAt { get; set; }
        [DataMember]
        public string MainEngineLoad { get; set; }
        [DataMember]
        public string ObsSlip { get; set; }
        [DataMember]
        public string PowerOutputDieselEng { get; set; }
        [DataMember]
        public string PowerOutputMe { get; set; }
        [DataMember]
        public string PowerOutputShaftGen { get; set; }
        [DataMember]
        public string PowerOutputTurbGen { get; set; }
        [DataMember]
        public string Rpm { get; set; }
        [DataMember]
        public string SpaAvgBhp { get; set; }
        [DataMember]
        public string SpaSfoc { get; set; }
        [DataMember]
        public string TotRev { get; set; }
        [DataMember]
        public string TotRev1 { get; set; }
        [DataMember]
        public string TotRev2 { get; set; }
        [DataMember]
        public string TrueSlip { get; set; }
        [DataMember]
        public string VesCountFit { get; set; }
    }
}
