using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    public class ComponentParameter : BaseViewModel
    {
        private string _componentParameterId;
        private string _name;

        public string ComponentParameterId
        {
            get
            {
                return _componentParameterId;
            }
            set
            {
                Set(() => ComponentParameterId, ref _componentParameterId, value);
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

        /// <summary>
        /// Callers get null for any instance whose type does not override this method, so they must
        /// check for null before using the result.
        /// </summary>
        public virtual List<Parameter> GetParameters()
        {
            return null;
        }
    }
}
