using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    public partial class DocumentManagerRoleMappingDetailViewModel : BaseEntityWrapper<DocumentManagerRoleMappingDetail>
    {
        /// <summary>
        /// Optional callback; OnIsCheckedChanged does nothing when it is null.
        /// </summary>
        public Action IsCheckedChanged;

        void OnIsCheckedChanged()
        {
            if (IsCheckedChanged != null)
            {
                IsCheckedChanged();
            }
        }

        public void SetIsChecked(bool isChecked)
        {
            // Updates the wrapped entity and raises IsChecked directly, without invoking
            // IsCheckedChanged, so a caller can set the state without triggering listeners.
            Entity.IsChecked = isChecked;
            RaisePropertyChanged(() => IsChecked);
        }
    }
}
