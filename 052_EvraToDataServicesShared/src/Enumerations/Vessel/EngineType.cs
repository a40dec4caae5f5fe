using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    [DataContract]
    public class EngineType
    {
        public static string DieselElectric { get; set; }
        public static string MotorPropulsionSlowSpeed { get; set; }
        public static string SteamTurbine { get; set; }
        public static string GasTurbine { get; set; }
        public static string Motor { get; set; }
        public static string MotorPropulsionMediumSpeed { get; set; }
        public static string Steam { get; set; }
        public static string SlowSpeedMotor { get; set; }
        public static string SteamPropulsion { get; set; }
        public static string DieselSingleStageSpeedControl { get; set; }
        public static string DieselTwoStageSpeedControl { get; set; }
        public static string MainEngine { get; set; }
        public static string MediumMotor { get; set; }
        public static string MediumMotorPropulsion { get; set; }
        public static string MediumSpeedMotor { get; set; }
        public static string Diesel_Electric { get; set; }
        public static string DieselelectricPropulsion { get; set; }
        public static string DirectDrive { get; set; }
        public static string DualFuel { get; set; }
        public static string ElectricMotor { get; set; }
        public static string IPP { get; set; }
        public static string MainAndAux { get; set; }
        public static string MechanicalFWP { get; set; }
        public static string MotorPropulsion { get; set; }
        public static string MotorTurbinePropulsion { get; set; }
        public static string MultiEngine { get; set; }
        public static string SingleMain { get; set; }
        public static string SlowMotorPropulsion { get; set; }
        public static string Steam_Turbine { get; set; }
        public static string Turbine { get; set; }
        public static string TwoStrokeMainEngine { get; set; }
        [DataMember]
        public EngineType Value { get; set; }
        [DataMember]
        public bool HasValue { get; set; }
    }
}
