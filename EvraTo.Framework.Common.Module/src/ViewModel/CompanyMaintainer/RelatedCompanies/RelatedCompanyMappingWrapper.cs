/*
 * Wraps a related company record so it can be shown and dragged as a child mapping. The company
 * name serves as the drag title, and a pre-mapped flag tells existing mappings apart from ones
 * just added.
 */
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.RelatedCompanies
{
    public partial class RelatedCompanyMappingWrapper : BaseEntityWrapper<RelatedCompanyResponse>, IDragData
    {
        private bool _isSelected;
        private bool _isPreMapped;

        public RelatedCompanyMappingWrapper(RelatedCompanyResponse entity, INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
        }

        public string DragTitle
        {
            get { return Entity.CompanyName; }
        }
        /// <summary>
        /// Derived from IsPreMapped, so a wrapper counts as new until IsPreMapped is set to true.
        /// </summary>
        public bool IsNewMapped
        {
            get { return !IsPreMapped; }
        }

        public bool IsPreMapped
        {
            get { return _isPreMapped; }
            set
            {
                _isPreMapped = value;
                RaisePropertyChanged(() => IsPreMapped);
            }
        }
    }
}
