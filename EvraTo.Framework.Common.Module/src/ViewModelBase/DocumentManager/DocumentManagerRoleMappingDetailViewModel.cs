/*
 * Wraps a role-mapping detail. Its checked-change hook is forwarded to the IsCheckedChanged
 * action. SetIsChecked writes the entity directly, so it raises only a property notification and
 * never invokes that action.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.ViewModel;
using DocumentManagerRoleMappingDetail = EvraTo.Framework.Common.Model.Marine.VoyageReporting.DocumentManagerRoleMappingDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DocumentManager {
    public partial class DocumentManagerRoleMappingDetailViewModel : BaseEntityWrapper<DocumentManagerRoleMappingDetail> {
        public Action IsCheckedChanged;

        private void OnIsCheckedChanged() {
            IsCheckedChanged?.Invoke();
        }

        public void SetIsChecked(bool isChecked) {
            Entity.IsChecked = isChecked;
            RaisePropertyChanged(() => IsChecked);
        }
    }
}
