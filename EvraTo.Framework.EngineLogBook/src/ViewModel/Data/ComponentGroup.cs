/*
 * ComponentGroup groups component parameters under an id and a name, with a HasParameter flag and
 * a completion status. All of these are change-notifying properties. Cleanup looks at the runtime
 * type of the held collection to decide whether it can clean the children before it calls the base
 * cleanup.
 */
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    public class ComponentGroup : BaseViewModel
    {
        private string _componentGroupId;
        private string _name;
        private bool _hasParameter;
        /// <summary>
        /// Declared as a sequence of the base type, so it can hold different concrete collections.
        /// Cleanup only recognises two of them.
        /// </summary>
        private IEnumerable<ComponentParameter> _componentParameters;
        private CompletionStatus _status;

        public string ComponentGroupId
        {
            get
            {
                return _componentGroupId;
            }
            set
            {
                Set(() => ComponentGroupId, ref _componentGroupId, value);
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                Set(() => Name, ref _name, value);
            }
        }

        public bool HasParameter
        {
            get
            {
                return _hasParameter;
            }
            set
            {
                Set(() => HasParameter, ref _hasParameter, value);
            }
        }

        public IEnumerable<ComponentParameter> ComponentParameters
        {
            get
            {
                return _componentParameters;
            }
            set
            {
                Set(() => ComponentParameters, ref _componentParameters, value);
            }
        }

        public CompletionStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                Set(() => Status, ref _status, value);
            }
        }

        public override void Cleanup()
        {
            // Only a List<Parameter> or a List<Component> is cleaned, cleared and set to null. A
            // collection of any other runtime type, such as an array, is left as it is and stays
            // referenced.
            if (_componentParameters is List<Parameter>)
            {
                ((List<Parameter>)_componentParameters).ForEach(x => x.Cleanup());
                ((List<Parameter>)_componentParameters).Clear();
                // The field is written directly, so no change notification is raised for
                // ComponentParameters.
                _componentParameters = null;
            }
            else if (_componentParameters is List<Component>)
            {
                ((List<Component>)_componentParameters).ForEach(x => x.Cleanup());
                ((List<Component>)_componentParameters).Clear();
                _componentParameters = null;
            }

            base.Cleanup();
        }
    }
}
