namespace EvraTo.Framework.Common.Module.Patterns.Wizard
{
    /// <summary>
    /// Data shared by a wizard's steps that switches on the validation of a step while that step
    /// is shown.
    /// </summary>
    public interface IWizardSharedData
    {
        void AddValidation(int stepIndex);

        void RemoveValidation(int stepIndex);
    }
}
