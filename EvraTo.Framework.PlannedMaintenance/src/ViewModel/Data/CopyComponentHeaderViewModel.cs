/*
 * Holds the header details of a component to be copied (code, name, position, maker, model,
 * warranty end, alternate name and number) together with its component hierarchy, for binding in
 * the UI. Every property setter goes through the inherited Set helper, keyed by a lambda naming
 * that same property. Cleanup tears down the hierarchy entries before handing off to the base
 * cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class CopyComponentHeaderViewModel : BaseViewModel
    {
        /// <summary>
        /// Cleanup calls Cleanup on every entry here and then drops the list, so any list assigned
        /// to ComponentHierarchy is treated as owned by this view model.
        /// </summary>
        private System.Collections.Generic.List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private string _componentCode;
        private string _componentName;
        private string _position;
        private string _makerName;
        private string _modelType;
        /// <summary>
        /// Nullable, so a component without a warranty end date is represented by null rather than
        /// a placeholder date.
        /// </summary>
        private DateTime? _warrantyEndDate;
        private string _alternateName;
        private string _alternativeNumber;

        public System.Collections.Generic.List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get => _componentHierarchy;
            set => Set(() => ComponentHierarchy, ref _componentHierarchy, value);
        }

        public string ComponentCode
        {
            get => _componentCode;
            set => Set(() => ComponentCode, ref _componentCode, value);
        }

        public string ComponentName
        {
            get => _componentName;
            set => Set(() => ComponentName, ref _componentName, value);
        }

        public string Position
        {
            get => _position;
            set => Set(() => Position, ref _position, value);
        }

        public string MakerName
        {
            get => _makerName;
            set => Set(() => MakerName, ref _makerName, value);
        }

        public string ModelType
        {
            get => _modelType;
            set => Set(() => ModelType, ref _modelType, value);
        }

        public DateTime? WarrantyEndDate
        {
            get => _warrantyEndDate;
            set => Set(() => WarrantyEndDate, ref _warrantyEndDate, value);
        }

        public string AlternateName
        {
            get => _alternateName;
            set => Set(() => AlternateName, ref _alternateName, value);
        }

        public string AlternativeNumber
        {
            get => _alternativeNumber;
            set => Set(() => AlternativeNumber, ref _alternativeNumber, value);
        }

        public CopyComponentHeaderViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Order matters: each hierarchy entry is cleaned up first, then the list is emptied and
        /// released, and only then does the base class run its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_componentHierarchy != null)
            {
                if (_componentHierarchy.Any())
                {
                    _componentHierarchy.ForEach(hierarchy => hierarchy.Cleanup());
                }
                _componentHierarchy.Clear();
                // Nulling the field makes a repeated Cleanup call skip this block instead of
                // walking an already emptied list.
                _componentHierarchy = null;
            }
            base.Cleanup();
        }
    }
}
