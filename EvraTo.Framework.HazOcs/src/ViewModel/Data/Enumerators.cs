using System;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Controls.GridView.DataFormatting;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    /// <summary>
    /// Swell Direction Enum.
    /// </summary>
    public enum SwellDirection
    {
        /// <summary>
        /// 1.
        /// </summary>
        [EnumValueData(Name = "1", KeyValue = "0")]
        Stern,

        /// <summary>
        /// 2.
        /// </summary>
        [EnumValueData(Name = "2", KeyValue = "90")]
        PortQuarter,

        /// <summary>
        /// 3.
        /// </summary>
        [EnumValueData(Name = "3", KeyValue = "0")]
        Starquarter,

        /// <summary>
        /// 4.
        /// </summary>
        [EnumValueData(Name = "4", KeyValue = "0")]
        Port,

        /// <summary>
        /// 5.
        /// </summary>
        [EnumValueData(Name = "5", KeyValue = "180")]
        Starboard,

        /// <summary>
        /// 6.
        /// </summary>
        [EnumValueData(Name = "6", KeyValue = "180")]
        PortBow,

        /// <summary>
        /// 7.
        /// </summary>
        [EnumValueData(Name = "7", KeyValue = "270")]
        Starbow,

        /// <summary>
        /// 8.
        /// </summary>
        [EnumValueData(Name = "8", KeyValue = "180")]
        Ahead,

        /// <summary>
        /// 9.
        /// </summary>
        [EnumValueData(Name = "9", KeyValue = "0")]
        NoInfo
    }

    /// <summary>
    /// PPE Worn Enum.
    /// </summary>
    public enum PPEWorn
    {
        /// <summary>
        /// Other.
        /// </summary>
        [EnumValueData(Name = "Other", KeyValue = "INCMAN003355")]
        OtherPPE
    }

    /// <summary>
    /// Report Labels.
    /// </summary>
    public enum Reportinglabels
    {
        /// <summary>
        /// No answer.
        /// </summary>
        NoAnswer,

        /// <summary>
        /// Report.
        /// </summary>
        [EnumValueData(Name = "Report", KeyValue = "Report")]
        Report,

        /// <summary>
        /// Analysis.
        /// </summary>
        [EnumValueData(Name = "Analysis", KeyValue = "Analysis")]
        Analysis,

        /// <summary>
        /// Complete Report.
        /// </summary>
        [EnumValueData(Name = "Complete Report", KeyValue = "Close")]
        Close,

        /// <summary>
        /// Re-Open Report.
        /// </summary>
        [EnumValueData(Name = "Re-Open Report", KeyValue = "ReOpen")]
        ReOpen,

        /// <summary>
        /// M.E.Hrs Calc.
        /// </summary>
        [EnumValueData(Name = "M.E.Hrs Calc", KeyValue = "MEHrs")]
        MEHRs,

        /// <summary>
        /// Send To Office.
        /// </summary>
        [EnumValueData(Name = "Send To Office", KeyValue = "Submit for Review")]
        SendRpt,

        /// <summary>
        /// Restore Report.
        /// </summary>
        [EnumValueData(Name = "Restore Report", KeyValue = "RestoreRpt")]
        RestoreRpt,

        /// <summary>
        /// Delete Report.
        /// </summary>
        [EnumValueData(Name = "Delete Report", KeyValue = "DeleteRpt")]
        DeleteRpt
      
    }

    /// <summary>
    /// Question Type.
    /// </summary>
    public enum QuestionTypes
    {
        /// <summary>
        /// No answer.
        /// </summary>
        NoAnswer,

        /// <summary>
        /// Yes only options.
        /// </summary>
        [EnumValueData(Name = "Yes", KeyValue = "Yes")]
        Yes,

        /// <summary>
        /// Yes and No options.
        /// </summary>
        [EnumValueData(Name = "Yes/No", KeyValue = "Yes/No")]
        YesNo,

        /// <summary>
        /// Yes, No and NA options.
        /// </summary>
        [EnumValueData(Name = "Yes/No/Na", KeyValue = "Yes/No/Na")]
        YesNoNa,
        No = YesNo,

        /// <summary>
        /// A group whose questions may be left partly answered.
        /// </summary>
        Partial
    } 

    /// <summary>
    /// Report Names.
    /// </summary>
    public enum ReportNames
    {
        /// <summary>
        /// 1 - Vessel Incident Report.
        /// </summary>
        [EnumValueData(Name = "Vessel Incident Summary", KeyValue = "VessIncReport")]
        VesInc,

        /// <summary>
        /// 2 - Inv Incident Report.
        /// </summary>
        [EnumValueData(Name = "Investigation", KeyValue = "InvReport")]
        InvInc,

        /// <summary>
        /// 3 - Wtn Incident Report.
        /// </summary>
        [EnumValueData(Name = "Blank Witness Form", KeyValue = "WtnReport")]
        WtnInc,

        /// <summary>
        /// 4 - Pas Incident Report.
        /// </summary>
        [EnumValueData(Name = "Passenger Accident", KeyValue = "PasReport")]
        PasInc
    }

    /// <summary>
    /// Causation Categories Enum.
    /// </summary>
    public enum CausationCategories
    {   
        /// <summary>
        /// None
        /// </summary>
        NotSpecified,       
        /// <summary>
        /// PlanningAndPractice
        /// </summary>
        PlanningAndPractice,
        /// <summary>
        /// Environment
        /// </summary>
        Environment,
        /// <summary>
        /// JobFactors
        /// </summary>
        JobFactors,
        /// <summary>
        /// JobFactorsTask
        /// </summary>
        JobFactorsTask,
        /// <summary>
        /// JobFactorsfactors
        /// </summary>
        JobFactorsfactors,
        /// <summary>
        /// Training
        /// </summary>
        Training,
        /// <summary>
        /// Equipment
        /// </summary>
        Equipment,
        /// <summary>
        /// SubstandardActs
        /// </summary>
        SubstandardActs,
        /// <summary>
        /// SubstandardConditions
        /// </summary>
        SubstandardConditions,
        /// <summary>
        /// HumanFactors
        /// </summary>
        HumanFactors,
        /// <summary>
        /// Jobfactors
        /// </summary>
        Jobfactors,
        /// <summary>
        /// Management Failure
        /// </summary>
        MangFailure
    }
}
