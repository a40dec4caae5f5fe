/*
 * Lists control of work kinds from 0 to 3. MediumRiskCOW is 2, after HighRiskCOW at 1.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.COW.Enumerations
{
    public enum ControlOfWorkType
    {
        LowRiskCOW = 0,
        HighRiskCOW,
        MediumRiskCOW,
        AwaitingApproval = 3
    }
}
