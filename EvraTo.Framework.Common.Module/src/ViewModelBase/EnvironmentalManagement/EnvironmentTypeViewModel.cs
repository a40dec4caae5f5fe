/*
 * Declares a parameterless, void-returning delegate type and a public field that holds one.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement
{
    public class EnvironmentTypeViewModel
    {
        public delegate void ParentRaisePropertyChange();
        public ParentRaisePropertyChange ParentRaisePropertyChangeCommand;
    }
}
