using System;
using System.ComponentModel;
using EvraTo.DataServices.Shared.Contracts.ProcurementTOM;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.ProcurementTOM.Data
{
    /// <summary>
    /// Node of the system area tree in the inventory maintainer: a system area row whose type and
    /// category can be changed in place. Each change of type or category is reported through
    /// OnPropertyChanged so the owner can collect the edited rows; children load on expansion into
    /// WrapperChildItem.
    /// </summary>
    public class PTOMPpmVesComponentVMWrapper : PTOMPPMVesselComponentMappingDetailViewModel
    {
        private SpecialisedObservableCollection<PTOMPpmVesComponentVMWrapper> _wrapperChildItem;

        public PTOMPpmVesComponentVMWrapper(PTOMPPMVesselComponentMappingDetail entity, INavigationContext context)
            : base(entity, context)
        {
            PropertyChanged += PTOMPpmVesComponentVMWrapper_PropertyChanged;
        }

        /// <summary>
        /// Called with this node whenever its type or category changes.
        /// </summary>
        public Action<PTOMPpmVesComponentVMWrapper> OnPropertyChanged;

        public SpecialisedObservableCollection<PTOMPpmVesComponentVMWrapper> WrapperChildItem
        {
            get { return _wrapperChildItem; }
            set
            {
                _wrapperChildItem = value;
                RaisePropertyChanged(() => WrapperChildItem);
            }
        }

        private void PTOMPpmVesComponentVMWrapper_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((e.PropertyName == nameof(TypeId) || e.PropertyName == nameof(CategoryId)) && OnPropertyChanged != null)
            {
                OnPropertyChanged(this);
            }
        }

        public override void Cleanup()
        {
            PropertyChanged -= PTOMPpmVesComponentVMWrapper_PropertyChanged;
            OnPropertyChanged = null;
            if (WrapperChildItem != null)
            {
                WrapperChildItem.CleanupItems();
                WrapperChildItem.Clear();
                WrapperChildItem = null;
            }
            base.Cleanup();
        }
    }
}
