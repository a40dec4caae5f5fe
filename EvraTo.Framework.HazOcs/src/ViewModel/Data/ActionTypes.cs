namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    /// <summary>
    /// Action Type
    /// Corrective Actions, Corrections
    /// </summary>
    public enum ActionTypes
    {
        /// <summary>
        /// Corrections.
        /// </summary>
        Corrections,

        /// <summary>
        /// Corrective Actions.
        /// </summary>
        CorrectiveActions
    }
}
