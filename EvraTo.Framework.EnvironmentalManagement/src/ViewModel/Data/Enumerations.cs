/*
 * Declares enumerations for the view models: two nested in the static Enumerations class, reached
 * as Enumerations.QuestionTypes, and five at namespace level. Only QuestionTypes members carry
 * EnumValueData attributes, each giving a display Name and a KeyValue.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Data
{
    public static class Enumerations
    {
        public enum QuestionTypes
        {
            /// <summary>
            /// NoAnswer shows No Answer but its KeyValue is Yes, the same key as the Yes member, so
            /// matching on KeyValue finds two members.
            /// </summary>
            [EnumValueData(Name = "No Answer", KeyValue = "Yes")]
            NoAnswer,
            [EnumValueData(Name = "Yes", KeyValue = "Yes")]
            Yes,
            [EnumValueData(Name = "Yes/No", KeyValue = "Yes/No")]
            YesNo,
            [EnumValueData(Name = "Yes/No/Na", KeyValue = "Yes/No/Na")]
            YesNoNa
        }

        public enum QuestionnaireCategories
        {
            NotSpecified,
            PlanningAndPractice,
            Environment,
            JobFactors,
            Training
        }
    }

        /// <summary>
        /// Members take values 0 to 3 in declaration order, and Boiler and Boilers are distinct;
        /// inserting or reordering members changes any stored numbers.
        /// </summary>
        public enum EquipmentType
        {
            Engine,
            Boiler,
            Generator,
            Boilers
        }

        public enum TankType
        {
            DirtyBallast,
            Dry,
            Cargo,
            CargoTanks,
            SLOPTanks,
            Ballast,
            FreshGasOilTank,
            CleanTank,
            DedicatedCleanBallastWing,
            SlopTank,
            CargoTank,
            DedicatedCleanBallastTank
        }

        public enum LogbookDistanceRule
        {
            ApprovedSewageTreatment,
            NonApprovedSewageTreatment,
            InSpeacialArea
        }

        public enum InsideSpecialArea
        {
            InSpeacialArea
        }

        public enum InternalDischargeTankIdentity
        {
            Count,
            Quantity
        }

}
