/*
 * Tells a vetting action whether it was started from the sign-off page.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class VettingSignOffActionParameter
    {
        public bool IsFromSignOffPage { get; set; }
    }
}
