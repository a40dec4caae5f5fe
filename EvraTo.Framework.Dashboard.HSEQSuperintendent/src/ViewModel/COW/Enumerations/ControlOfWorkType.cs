namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.COW.Enumerations
{
    /// <summary>
    /// Values are implicit: MediumRiskCOW is 2 and AwaitingApproval is 3. The numbers do not follow
    /// risk order.
    /// </summary>
    public enum ControlOfWorkType
    {
        /// <summary>
        /// The low risk
        /// </summary>
        LowRiskCOW = 0,

        /// <summary>
        /// The high risk
        /// </summary>
        HighRiskCOW = 1,

        /// <summary>
        /// The medium risk
        /// </summary>
        MediumRiskCOW,

        /// <summary>
        /// The awaiting approval
        /// </summary>
        AwaitingApproval,

    }
}
