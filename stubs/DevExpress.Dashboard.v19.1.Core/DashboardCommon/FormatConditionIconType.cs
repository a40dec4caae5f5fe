// Stand-in for the DevExpress dashboard model's FormatConditionIconType values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum FormatConditionIconType
    {
        IndicatorCircledGreenCheck,
        IndicatorCircledRedCross,
        IndicatorCircledYellowExclamation,
        IndicatorGreenCheck,
        IndicatorGreenFlag,
        IndicatorRedFlag
    }
}
