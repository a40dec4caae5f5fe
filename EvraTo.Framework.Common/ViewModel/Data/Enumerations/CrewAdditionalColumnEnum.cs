namespace EvraTo.Framework.Common.ViewModel.Data.Enumerations
{
    /// <summary>
    /// The extra columns a user can add to the plan-reliever crew search grid; a user's choice is
    /// stored in their search preference.
    /// </summary>
    public enum CrewAdditionalColumnEnum
    {
    }
}
