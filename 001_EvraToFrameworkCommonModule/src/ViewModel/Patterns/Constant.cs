namespace EvraTo.Framework.Common.Module.ViewModel.Patterns
{
    /// <summary>
    /// Event names of the view model patterns; the copy-job wizard names it (as EventConstant) but reads none yet.
    /// </summary>
    public static class Constant
    {
    }
}
