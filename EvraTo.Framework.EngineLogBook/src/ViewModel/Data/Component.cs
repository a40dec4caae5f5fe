/*
 * Component is a component that owns a list of Parameter objects and returns that list from
 * GetParameters. When it is cleaned up, it cleans each parameter, empties the list and drops the
 * list before running the base cleanup.
 */
using System.Collections.Generic;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    public class Component : ComponentParameter
    {
        private List<Parameter> _parameters;
        public List<Parameter> Parameters
        {
            get
            {
                return _parameters;
            }
            set
            {
                Set(() => Parameters, ref _parameters, value);
            }
        }

        public override List<Parameter> GetParameters()
        {
            return Parameters;
        }

        public override void Cleanup()
        {
            if (_parameters != null)
            {
                // Each parameter is cleaned before the list is cleared, so every child releases
                // its own resources. Because the field is then set to null, a later GetParameters
                // call returns null.
                _parameters.ForEach(x => x.Cleanup());
                _parameters.Clear();
                _parameters = null;
            }

            base.Cleanup();
        }
    }
}
