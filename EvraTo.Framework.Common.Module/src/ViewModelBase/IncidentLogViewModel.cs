/*
 * Declares a class with no fields or members beyond an empty parameterless constructor.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class IncidentLogViewModel
    {
        public IncidentLogViewModel()
        {

        }
    }
}
