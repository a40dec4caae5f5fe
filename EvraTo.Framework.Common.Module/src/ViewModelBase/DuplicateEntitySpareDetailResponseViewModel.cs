/*
 * Wraps a DuplicateEntitySpareDetailResponse for data binding, with each property reading straight
 * through to the wrapped Entity. When Entity is null, string properties read as null, RowNumber as
 * 0 and IsCritical as false. A setter writes to Entity only when the new value differs, and only a
 * real change calls AddConditionalIsDirty. RaisePropertyChanged is called on every set while
 * Entity exists, so rebinding the same value still notifies.
 */
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DuplicateEntitySpareDetailResponseViewModel : BaseEntityWrapper<DuplicateEntitySpareDetailResponse>
    {
        public string EpiId { get => Entity?.EpiId; set { if (Entity != null) { if (Entity.EpiId != value) { Entity.EpiId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EpiId); } } }

        public string PartName { get => Entity?.PartName; set { if (Entity != null) { if (Entity.PartName != value) { Entity.PartName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PartName); } } }

        public string MakerReferenceNumber { get => Entity?.MakerReferenceNumber; set { if (Entity != null) { if (Entity.MakerReferenceNumber != value) { Entity.MakerReferenceNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => MakerReferenceNumber); } } }

        public string DrawingPosition { get => Entity?.DrawingPosition; set { if (Entity != null) { if (Entity.DrawingPosition != value) { Entity.DrawingPosition = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DrawingPosition); } } }

        public string MappedComponentName { get => Entity?.MappedComponentName; set { if (Entity != null) { if (Entity.MappedComponentName != value) { Entity.MappedComponentName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => MappedComponentName); } } }

        /// <summary>
        /// With no Entity, a set is silently dropped and raises nothing, so a bound view keeps
        /// showing 0.
        /// </summary>
        public int RowNumber { get => Entity != null ? Entity.RowNumber : default(int); set { if (Entity != null) { if (Entity.RowNumber != value) { Entity.RowNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RowNumber); } } }

        public bool IsCritical { get => Entity != null ? Entity.IsCritical : default(bool); set { if (Entity != null) { if (Entity.IsCritical != value) { Entity.IsCritical = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsCritical); } } }


    }
}
