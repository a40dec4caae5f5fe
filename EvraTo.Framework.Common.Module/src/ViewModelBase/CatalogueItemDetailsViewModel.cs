/*
 * Wraps a catalogue item entity for editing: each scalar property reads and writes the wrapped
 * entity, marks the wrapper dirty on a real change and raises change notification. Lookup
 * selections for units, sections and dangerous goods copy their identifiers back into those entity
 * fields. Flag changes clear the dependent text fields and refresh the related computed
 * properties. A set of property validation rules, mostly gated on IsDirty, checks required pairs
 * such as unit and amount, while the attachment commands open the first attachment or the item
 * image. Cleanup detaches the callbacks and releases every selection, list and command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Common;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CatalogueItemDetailsViewModel : BaseEntityWrapper<CatalogueItemDetails>
    {
        #region Callbacks

        /// <summary>
        /// Invoked by RaiseCommandChanges before HasAttachment is re-raised, so a listener sees the
        /// attachment state at the moment commands are refreshed; Cleanup sets it to null.
        /// </summary>
        public System.Action OnAttachmentAddEdit;
        /// <summary>
        /// Cleared in Cleanup alongside OnSubSectionChanged; the shown code only assigns null to
        /// both.
        /// </summary>
        public Action<CatalogueItemDetailsViewModel> OnSectionChanged;
        public Action<CatalogueItemDetailsViewModel> OnSubSectionChanged;
        #endregion
        #region Declaration

        /// <summary>
        /// Backing field for DurationDetails, of the same entity type as the wrapped Entity;
        /// Cleanup sets it to null.
        /// </summary>
        CatalogueItemDetails _durationDetails;
        /// <summary>
        /// Every entity-backed property below follows this pattern: reads return null or the type
        /// default while Entity is null, and writes are dropped entirely. The dirty flag is raised
        /// only when object.Equals finds a real difference. The change notification is raised on
        /// every write while Entity exists, even when the value is unchanged.
        /// </summary>
        public string CatalogueItemId { get { return Entity == null ? null : Entity.CatalogueItemId; } set { if (Entity != null) { if (!object.Equals(Entity.CatalogueItemId, value)) { Entity.CatalogueItemId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CatalogueItemId); } } }
        /// <summary>
        /// OnPartNameChanging receives the value by ref before the comparison, so an implementation
        /// can rewrite the incoming text and the dirty check then compares the rewritten value.
        /// </summary>
        public string PartName { get { return Entity == null ? null : Entity.PartName; } set { if (Entity != null) { OnPartNameChanging(ref value);if (!object.Equals(Entity.PartName, value)) { Entity.PartName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PartName); } } }
        /// <summary>
        /// Same ref hook as PartName: any rewrite done by OnMakersRefChanging is what gets compared
        /// and stored.
        /// </summary>
        public string MakersRef { get { return Entity == null ? null : Entity.MakersRef; } set { if (Entity != null) { OnMakersRefChanging(ref value);if (!object.Equals(Entity.MakersRef, value)) { Entity.MakersRef = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => MakersRef); } } }
        public string UOM { get { return Entity == null ? null : Entity.UOM; } set { if (Entity != null) { if (!object.Equals(Entity.UOM, value)) { Entity.UOM = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UOM); } } }
        public string InternalRefNumber { get { return Entity == null ? null : Entity.InternalRefNumber; } set { if (Entity != null) { if (!object.Equals(Entity.InternalRefNumber, value)) { Entity.InternalRefNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InternalRefNumber); } } }
        public string DrawingPos { get { return Entity == null ? null : Entity.DrawingPos; } set { if (Entity != null) { if (!object.Equals(Entity.DrawingPos, value)) { Entity.DrawingPos = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DrawingPos); } } }
        public string PlateSheetNumber { get { return Entity == null ? null : Entity.PlateSheetNumber; } set { if (Entity != null) { if (!object.Equals(Entity.PlateSheetNumber, value)) { Entity.PlateSheetNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PlateSheetNumber); } } }
        public string PartDiscription { get { return Entity == null ? null : Entity.PartDiscription; } set { if (Entity != null) { if (!object.Equals(Entity.PartDiscription, value)) { Entity.PartDiscription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PartDiscription); } } }
        public string CertificateName { get { return Entity == null ? null : Entity.CertificateName; } set { if (Entity != null) { if (!object.Equals(Entity.CertificateName, value)) { Entity.CertificateName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CertificateName); } } }
        /// <summary>
        /// OnIsCertificateRequiredChanged runs only on a real change, after the entity is updated,
        /// so it reads the new value.
        /// </summary>
        public bool? IsCertificateRequired { get { return Entity == null ? default(bool?) : Entity.IsCertificateRequired; } set { if (Entity != null) { if (!object.Equals(Entity.IsCertificateRequired, value)) { Entity.IsCertificateRequired = value; AddConditionalIsDirty(); OnIsCertificateRequiredChanged(); } RaisePropertyChanged(() => IsCertificateRequired); } } }
        /// <summary>
        /// OnIsDangerousGoodsChanged runs only when the stored value actually changes, after the
        /// new value is written.
        /// </summary>
        public bool? IsDangerousGoods { get { return Entity == null ? default(bool?) : Entity.IsDangerousGoods; } set { if (Entity != null) { if (!object.Equals(Entity.IsDangerousGoods, value)) { Entity.IsDangerousGoods = value; AddConditionalIsDirty(); OnIsDangerousGoodsChanged(); } RaisePropertyChanged(() => IsDangerousGoods); } } }
        public string DangerousGoodId { get { return Entity == null ? null : Entity.DangerousGoodId; } set { if (Entity != null) { if (!object.Equals(Entity.DangerousGoodId, value)) { Entity.DangerousGoodId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DangerousGoodId); } } }
        public string DangerousGoodDiscription { get { return Entity == null ? null : Entity.DangerousGoodDiscription; } set { if (Entity != null) { if (!object.Equals(Entity.DangerousGoodDiscription, value)) { Entity.DangerousGoodDiscription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DangerousGoodDiscription); } } }
        public string ComponentName { get { return Entity == null ? null : Entity.ComponentName; } set { if (Entity != null) { if (!object.Equals(Entity.ComponentName, value)) { Entity.ComponentName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ComponentName); } } }
        public string HarmonizedNumber { get { return Entity == null ? null : Entity.HarmonizedNumber; } set { if (Entity != null) { if (!object.Equals(Entity.HarmonizedNumber, value)) { Entity.HarmonizedNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => HarmonizedNumber); } } }
        public decimal? HarmonizedWeight { get { return Entity == null ? default(decimal?) : Entity.HarmonizedWeight; } set { if (Entity != null) { if (!object.Equals(Entity.HarmonizedWeight, value)) { Entity.HarmonizedWeight = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => HarmonizedWeight); } } }
        public string DatId { get { return Entity == null ? null : Entity.DatId; } set { if (Entity != null) { if (!object.Equals(Entity.DatId, value)) { Entity.DatId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DatId); } } }
        public string CgsId { get { return Entity == null ? null : Entity.CgsId; } set { if (Entity != null) { if (!object.Equals(Entity.CgsId, value)) { Entity.CgsId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CgsId); } } }
        public string ParentCgsId { get { return Entity == null ? null : Entity.ParentCgsId; } set { if (Entity != null) { if (!object.Equals(Entity.ParentCgsId, value)) { Entity.ParentCgsId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ParentCgsId); } } }
        public string SubSectionName { get { return Entity == null ? null : Entity.SubSectionName; } set { if (Entity != null) { if (!object.Equals(Entity.SubSectionName, value)) { Entity.SubSectionName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SubSectionName); } } }
        public string SectionName { get { return Entity == null ? null : Entity.SectionName; } set { if (Entity != null) { if (!object.Equals(Entity.SectionName, value)) { Entity.SectionName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SectionName); } } }
        public string EquipmentPartDescription { get { return Entity == null ? null : Entity.EquipmentPartDescription; } set { if (Entity != null) { if (!object.Equals(Entity.EquipmentPartDescription, value)) { Entity.EquipmentPartDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EquipmentPartDescription); } } }
        public string EquivalentNumber { get { return Entity == null ? null : Entity.EquivalentNumber; } set { if (Entity != null) { if (!object.Equals(Entity.EquivalentNumber, value)) { Entity.EquivalentNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EquivalentNumber); } } }
        public decimal? Weight { get { return Entity == null ? default(decimal?) : Entity.Weight; } set { if (Entity != null) { if (!object.Equals(Entity.Weight, value)) { Entity.Weight = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Weight); } } }
        public string WeightUnitId { get { return Entity == null ? null : Entity.WeightUnitId; } set { if (Entity != null) { if (!object.Equals(Entity.WeightUnitId, value)) { Entity.WeightUnitId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => WeightUnitId); } } }
        public string WeightUnitDesc { get { return Entity == null ? null : Entity.WeightUnitDesc; } set { if (Entity != null) { if (!object.Equals(Entity.WeightUnitDesc, value)) { Entity.WeightUnitDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => WeightUnitDesc); } } }
        public decimal? Volume { get { return Entity == null ? default(decimal?) : Entity.Volume; } set { if (Entity != null) { if (!object.Equals(Entity.Volume, value)) { Entity.Volume = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Volume); } } }
        public string VolumeUnitId { get { return Entity == null ? null : Entity.VolumeUnitId; } set { if (Entity != null) { if (!object.Equals(Entity.VolumeUnitId, value)) { Entity.VolumeUnitId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VolumeUnitId); } } }
        public string VolumeUnitDesc { get { return Entity == null ? null : Entity.VolumeUnitDesc; } set { if (Entity != null) { if (!object.Equals(Entity.VolumeUnitDesc, value)) { Entity.VolumeUnitDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VolumeUnitDesc); } } }
        public decimal? Length { get { return Entity == null ? default(decimal?) : Entity.Length; } set { if (Entity != null) { if (!object.Equals(Entity.Length, value)) { Entity.Length = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Length); } } }
        public decimal? Height { get { return Entity == null ? default(decimal?) : Entity.Height; } set { if (Entity != null) { if (!object.Equals(Entity.Height, value)) { Entity.Height = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Height); } } }
        public decimal? Width { get { return Entity == null ? default(decimal?) : Entity.Width; } set { if (Entity != null) { if (!object.Equals(Entity.Width, value)) { Entity.Width = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Width); } } }
        public string LengthWidthHeightUnitId { get { return Entity == null ? null : Entity.LengthWidthHeightUnitId; } set { if (Entity != null) { if (!object.Equals(Entity.LengthWidthHeightUnitId, value)) { Entity.LengthWidthHeightUnitId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LengthWidthHeightUnitId); } } }
        public string LengthWidthHeightUnitDesc { get { return Entity == null ? null : Entity.LengthWidthHeightUnitDesc; } set { if (Entity != null) { if (!object.Equals(Entity.LengthWidthHeightUnitDesc, value)) { Entity.LengthWidthHeightUnitDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LengthWidthHeightUnitDesc); } } }
        /// <summary>
        /// A null or zero duration counts as blank in the shelf life validation rules.
        /// </summary>
        public int? ShelfLifeDuration { get { return Entity == null ? default(int?) : Entity.ShelfLifeDuration; } set { if (Entity != null) { if (!object.Equals(Entity.ShelfLifeDuration, value)) { Entity.ShelfLifeDuration = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ShelfLifeDuration); } } }
        public string ShelfLifeUnitId { get { return Entity == null ? null : Entity.ShelfLifeUnitId; } set { if (Entity != null) { if (!object.Equals(Entity.ShelfLifeUnitId, value)) { Entity.ShelfLifeUnitId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ShelfLifeUnitId); } } }
        public string ShelfLifeUnitDescription { get { return Entity == null ? null : Entity.ShelfLifeUnitDescription; } set { if (Entity != null) { if (!object.Equals(Entity.ShelfLifeUnitDescription, value)) { Entity.ShelfLifeUnitDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ShelfLifeUnitDescription); } } }
        /// <summary>
        /// Non-nullable, so with no Entity it reads false; the partial OnDiscontinuedChanged hook
        /// runs only when the value actually changes.
        /// </summary>
        public bool Discontinued { get { return Entity == null ? default(bool) : Entity.Discontinued; } set { if (Entity != null) { if (!object.Equals(Entity.Discontinued, value)) { Entity.Discontinued = value; AddConditionalIsDirty(); OnDiscontinuedChanged(); } RaisePropertyChanged(() => Discontinued); } } }
        public decimal? PackSize { get { return Entity == null ? default(decimal?) : Entity.PackSize; } set { if (Entity != null) { if (!object.Equals(Entity.PackSize, value)) { Entity.PackSize = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PackSize); } } }
        public string PackSizeUnitId { get { return Entity == null ? null : Entity.PackSizeUnitId; } set { if (Entity != null) { if (!object.Equals(Entity.PackSizeUnitId, value)) { Entity.PackSizeUnitId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PackSizeUnitId); } } }
        public string PackSizeUnitDescription { get { return Entity == null ? null : Entity.PackSizeUnitDescription; } set { if (Entity != null) { if (!object.Equals(Entity.PackSizeUnitDescription, value)) { Entity.PackSizeUnitDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PackSizeUnitDescription); } } }
        /// <summary>
        /// A changed EAN number re-raises IsEANNumberLink, which depends on this value.
        /// </summary>
        public string EANNumber { get { return Entity == null ? null : Entity.EANNumber; } set { if (Entity != null) { if (!object.Equals(Entity.EANNumber, value)) { Entity.EANNumber = value; AddConditionalIsDirty(); OnEANNumberChanged(); } RaisePropertyChanged(() => EANNumber); } } }
        public string EttId { get { return Entity == null ? null : Entity.EttId; } set { if (Entity != null) { if (!object.Equals(Entity.EttId, value)) { Entity.EttId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EttId); } } }
        public string ImageUrl { get { return Entity == null ? null : Entity.ImageUrl; } set { if (Entity != null) { if (!object.Equals(Entity.ImageUrl, value)) { Entity.ImageUrl = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ImageUrl); } } }
        #endregion
        #region  Methods
        /// <summary>
        /// Clears the certificate name when the flag becomes false or null, because
        /// GetValueOrDefault turns null into false. The clear goes through the CertificateName
        /// setter, so it also marks the wrapper dirty when a name was present.
        /// </summary>
        void OnIsCertificateRequiredChanged()
        {
            if (!this.IsCertificateRequired.GetValueOrDefault())
            {
                this.CertificateName = string.Empty;
            }

            // IsCertificateEnabled is computed, so the view has to be told explicitly that it may
            // have changed.
            this.RaisePropertyChanged(() => this.IsCertificateEnabled);
            this.RaisePropertyChanged(() => this.CertificateName);
        }
        /// <summary>
        /// Both dangerous-goods text fields are emptied whenever the flag is false or null; a true
        /// flag keeps them.
        /// </summary>
        void OnIsDangerousGoodsChanged()
        {
            if (!this.IsDangerousGoods.GetValueOrDefault())
            {
                this.DangerousGoodDiscription = string.Empty;
                this.DangerousGoodId = string.Empty;
            }

            // DangerousGoodId raises its own notification through its setter, so only the computed
            // flag and the description are raised here.
            this.RaisePropertyChanged(() => this.IsDangerousGoodsEnabled);
            this.RaisePropertyChanged(() => this.DangerousGoodDiscription);
        }
        /// <summary>
        /// An item with an EAN number shows it as a link.
        /// </summary>
        public bool IsEANNumberLink => !string.IsNullOrWhiteSpace(EANNumber);

        /// <summary>
        /// Keeps the link state in step with EANNumber; blank or whitespace text makes
        /// IsEANNumberLink false.
        /// </summary>
        void OnEANNumberChanged()
        {
            this.RaisePropertyChanged(() => this.IsEANNumberLink);
        }
        /// <summary>
        /// Selected dangerous-goods lookup; IsDangerousGoodsEnabled and the
        /// DangerousGoodDiscription rule reset it to null.
        /// </summary>
        LookupViewModel _selecteddGlItem;
        LookupViewModel _selectedUOM;
        /// <summary>
        /// Defaults to false, so until a caller sets IsItemValid to true, a dirty item with a
        /// non-blank part name fails PartName validation with the duplicate message.
        /// </summary>
        private bool _isItemValid;
        private string _validationMsgDuplicateCatalogoue;
        /// <summary>
        /// Two-way link between the unit lookup and the entity's UOM text.
        /// </summary>
        public LookupViewModel SelectedUOM
        {
            get
            {
                // Reading the property also writes the selection's Identifier back into UOM, so a
                // binding that only reads it still updates the entity and can mark it dirty.
                if (_selectedUOM != null)
                {
                    UOM = _selectedUOM.Identifier;
                }
                return _selectedUOM;
            }
            set
            {
                // Set returns false when the value is unchanged, so reselecting the same lookup
                // skips the copy.
                if (Set(() => SelectedUOM, ref _selectedUOM, value))
                {
                    // Clearing the selection to null leaves UOM holding its last value.
                    if (value != null)
                    {
                        UOM = value.Identifier;
                    }
                }
            }
        }
        /// <summary>
        /// Returns false only when IsCertificateRequired is true. For false or null it returns
        /// true, and reading it empties CertificateName as a side effect.
        /// </summary>
        public bool IsCertificateEnabled
        {
            get
            {
                // A null flag and a false flag take the same path: name cleared, result true.
                if (this.IsCertificateRequired.HasValue)
                {
                    if (this.IsCertificateRequired.GetValueOrDefault())
                    {
                        return false;
                    }
                    else
                    {
                        CertificateName = string.Empty;
                        return true;
                    }
                }
                else
                {
                    CertificateName = string.Empty;
                    return true;
                }
            }
        }
        /// <summary>
        /// Mirrors IsCertificateEnabled: false only when IsDangerousGoods is true. Otherwise
        /// reading it clears SelecteddGlItem and returns true.
        /// </summary>
        public bool IsDangerousGoodsEnabled
        {
            get
            {
                if (this.IsDangerousGoods.HasValue)
                {
                    if (this.IsDangerousGoods.GetValueOrDefault())
                    {
                        return false;
                    }
                    else
                    {
                        SelecteddGlItem = null;
                        return true;
                    }
                }
                else
                {
                    SelecteddGlItem = null;
                    return true;
                }
            }
        }
        /// <summary>
        /// Backing field for the weight unit selection; Cleanup calls its Cleanup and sets it to
        /// null.
        /// </summary>
        LookupViewModel _selectedWeightUnit;
        public LookupViewModel SelectedWeightUnit
        {
            get
            {
                // As with SelectedUOM, each read copies the identifier into WeightUnitId.
                if (_selectedWeightUnit != null)
                {
                    WeightUnitId = _selectedWeightUnit.Identifier;
                }
                return _selectedWeightUnit;
            }
            set
            {
                // Only a changed, non-null selection updates WeightUnitId; null leaves the old
                // unit in place.
                if (Set(() => SelectedWeightUnit, ref _selectedWeightUnit, value))
                {
                    if (value != null)
                    {
                        WeightUnitId = value.Identifier;
                    }
                }
            }
        }

        LookupViewModel _selectedPackSizeUnitId;
        public LookupViewModel SelectedPackSizeUnitId
        {
            get
            {
                // Each read copies the selection's Identifier into PackSizeUnitId, and that value
                // drives the PackSize validation rule.
                if (_selectedPackSizeUnitId != null)
                {
                    PackSizeUnitId = _selectedPackSizeUnitId.Identifier;
                }
                return _selectedPackSizeUnitId;
            }
            set
            {
                // A changed, non-null selection writes PackSizeUnitId; a null selection leaves it
                // unchanged.
                if (Set(() => SelectedPackSizeUnitId, ref _selectedPackSizeUnitId, value))
                {
                    if (value != null)
                    {
                        PackSizeUnitId = value.Identifier;
                    }
                }
            }
        }

        LookupViewModel _selectedVolumeUnit;
        public LookupViewModel SelectedVolumeUnit
        {
            get
            {
                // Each read copies the identifier into VolumeUnitId.
                if (_selectedVolumeUnit != null)
                {
                    VolumeUnitId = _selectedVolumeUnit.Identifier;
                }
                return _selectedVolumeUnit;
            }
            set
            {
                // Only a changed, non-null selection updates VolumeUnitId.
                if (Set(() => SelectedVolumeUnit, ref _selectedVolumeUnit, value))
                {
                    if (value != null)
                    {
                        VolumeUnitId = value.Identifier;
                    }
                }
            }
        }

        /// <summary>
        /// One unit shared by length, width and height, stored in LengthWidthHeightUnitId.
        /// </summary>
        LookupViewModel _SelectedMeasurementsUnit;
        public LookupViewModel SelectedMeasurementsUnit
        {
            get
            {
                if (_SelectedMeasurementsUnit != null)
                {
                    // Each read pushes the identifier into LengthWidthHeightUnitId.
                    LengthWidthHeightUnitId = _SelectedMeasurementsUnit.Identifier;
                }
                return _SelectedMeasurementsUnit;
            }
            set
            {
                if (Set(() => SelectedMeasurementsUnit, ref _SelectedMeasurementsUnit, value))
                {
                    if (value != null)
                    {
                        LengthWidthHeightUnitId = value.Identifier;
                    }
                }
            }
        }

        /// <summary>
        /// Uses a maintenance attribute lookup rather than LookupViewModel, so it carries
        /// AttributeId and AttributeName instead of Identifier.
        /// </summary>
        MaintenanceAttributeLookup _selectedShelfLifeUnit;
        public MaintenanceAttributeLookup SelectedShelfLifeUnit
        {
            get
            {
                // Each read copies both the id and the description, because the shelf life rules
                // check ShelfLifeUnitDescription on one side and ShelfLifeUnitId on the other.
                if (_selectedShelfLifeUnit != null)
                {
                    ShelfLifeUnitId = _selectedShelfLifeUnit.AttributeId;
                    ShelfLifeUnitDescription = _selectedShelfLifeUnit.AttributeName;
                }
                return _selectedShelfLifeUnit;
            }
            set
            {
                // A changed, non-null selection updates both the unit id and its description; null
                // leaves both unchanged.
                if (Set(() => SelectedShelfLifeUnit, ref _selectedShelfLifeUnit, value))
                {
                    if (value != null)
                    {
                        ShelfLifeUnitId = value.AttributeId;
                        ShelfLifeUnitDescription = value.AttributeName;
                    }
                }
            }
        }

        /// <summary>
        /// Section and sub-section selections drive the SectionName and SubSectionName rules;
        /// Cleanup calls Cleanup on both.
        /// </summary>
        LookupViewModel _selectedSection;
        LookupViewModel _selectedSubSection;
        /// <summary>
        /// Cleanup calls Cleanup on every entry of these lists, then clears them.
        /// </summary>
        private List<LookupViewModel> _subSectionList;
        private List<LookupViewModel> _dGlList;
        private bool _isDeleted;
        #endregion
        #region Attachments

        /// <summary>
        /// True when any attachment is not deleted. It is also true when the collection exists but
        /// is empty and DatId is non-blank, for example no loaded items with DatId "A1". A null
        /// collection always gives false.
        /// </summary>
        public bool HasAttachment
        {
            get
            {
                return (Items != null && Items.Any(x => !x.IsDeleted)) || (Items != null && Items.Any() == false && !string.IsNullOrWhiteSpace(DatId));
            }
        }
        GalaSoft.MvvmLight.Command.RelayCommand _viewAttachmentCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewAttachmentCommand
        {
            // Created once on first read and reused; Cleanup drops the cached instance.
            get { return _viewAttachmentCommand ?? (_viewAttachmentCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewAttachment)); }
        }
        GalaSoft.MvvmLight.Command.RelayCommand _viewCatalogItemImageCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewCatalogItemImageCommand
        {
            // Lazily created the same way as ViewAttachmentCommand and dropped in Cleanup.
            get { return _viewCatalogItemImageCommand ?? (_viewCatalogItemImageCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewCatalogItemImage)); }
        }
        /// <summary>
        /// With nothing loaded, it marks the view busy and asks the collection to refresh;
        /// AttachmentLoaded then opens the first file and clears busy. Otherwise it opens the first
        /// item straight away.
        /// </summary>
        void ViewAttachment()
        {
            if (!Items.Any())
            {
                AddIsBusy();
                Items.Refresh();
                // AttachmentLoaded is the only place that calls RemoveIsBusy for this path, so the
                // busy mark added above is cleared only if the refresh completion calls it.
                Items.OnRefreshComplete = AttachmentLoaded;
            }
            else
            {
                if (Items != null)
                {
                    // Ordering by IsDeleted puts false before true, so a non-deleted attachment is
                    // opened in preference to a deleted one.
                    var item = Items.OrderBy(x => x.IsDeleted).FirstOrDefault();
                    if (item != null)
                    {
                        item.ViewFile();
                    }
                }
            }
        }
        /// <summary>
        /// Opens the first item after the refresh without the deleted ordering used in
        /// ViewAttachment, then balances the AddIsBusy call.
        /// </summary>
        void AttachmentLoaded()
        {
            if (Items != null)
            {
                var item = Items.FirstOrDefault();
                if (item != null)
                {
                    item.ViewFile();
                }
            }
         
            RemoveIsBusy();
        }
        /// <summary>
        /// Add is allowed only while the count is below one, so an item holds at most one
        /// attachment through this check.
        /// </summary>
        bool RaiseAddAttachmentCommand(object selectedItem)
        {
            return Items != null && Items.AttachmentCount < 1;
        }
        /// <summary>
        /// Delete is allowed once at least one attachment exists; both checks ignore their
        /// argument.
        /// </summary>
        bool RaiseDeleteAttachmentCommand(object selectedItem)
        {
            return Items != null && Items.AttachmentCount >= 1;
        }
        private DocumentDetailCollectionViewModel _items;
        private SpecialisedObservableCollection<LookupViewModel> _uOMList;
        private bool _isSelected;

        #endregion
        #region ValidationRule

        /// <summary>
        /// Registers one message function per property: null means valid, and text is the error
        /// shown. Most rules also require IsDirty, so an untouched item loaded from storage shows
        /// no errors.
        /// </summary>
        void AddValidationRule()
        {

            AddPropertyValidation(() => PartName, () =>
            {
                // Blank text is reported before the duplicate check, so a blank name never shows
                // the duplicate message.
                if (string.IsNullOrWhiteSpace(PartName) && IsDirty)
                {
                    return "Part name cannot be blank.";
                }
                else if (!IsItemValid && IsDirty)
                {
                    return ValidationMsgDuplicateCatalogoue;
                }
                return null;
            });
            AddPropertyValidation(() => MakersRef, () =>
            {
                // The whole MakersRef rule is skipped when UOM is exactly "serv"; the comparison
                // is case-sensitive, so "SERV" still requires a maker reference.
                if (this.UOM != "serv")
                {
                    if (string.IsNullOrWhiteSpace(MakersRef) && IsDirty)
                    {
                        return "Maker reference number cannot be blank.";
                    }
                    else if (!IsItemValid && IsDirty)
                    {
                        return ValidationMsgDuplicateCatalogoue;
                    }
                }
                return null;
            });
            AddPropertyValidation(() => UOM, () =>
            {
                if (string.IsNullOrWhiteSpace(UOM) && IsDirty)
                {
                    return "UOM cannot be blank.";
                }
                else if (UOMList != null && IsDirty && !UOMList.Any(x => x.Description.ToUpper() == UOM.ToUpper() || x.Identifier.ToUpper() == UOM.ToUpper()))
                {
                    return "Invalid UMO.";
                }
                return null;
            });
            AddPropertyValidation(() => DangerousGoodDiscription, () =>
            {
                // Blank description with the flag set to true is the first error checked.
                if (string.IsNullOrWhiteSpace(DangerousGoodDiscription) && IsDangerousGoods == true && IsDirty)
                {
                    return "Dangerous goods description cannot be blank if marked.";
                }
                else if (DGLList != null && IsDirty && !string.IsNullOrWhiteSpace(DangerousGoodDiscription) && !DGLList.Any(x => x.Description.ToUpper() == DangerousGoodDiscription.ToUpper() || x.Identifier.ToUpper() == DangerousGoodDiscription.ToUpper()))
                {
                    return "Invalid Dangerous Goods.";
                }
                else if (!string.IsNullOrWhiteSpace(DangerousGoodDiscription) && IsDangerousGoods == false && IsDirty)
                {
                    return "Invalid Dangerous Goods.";
                }
                else if (!string.IsNullOrWhiteSpace(DangerousGoodDiscription) && !IsDangerousGoods.HasValue && IsDirty)
                {
                    DangerousGoodDiscription = string.Empty;
                    SelecteddGlItem = null;
                }
                return null;
            });
            AddPropertyValidation(() => CertificateName, () =>
            {
                // A required certificate needs a name; a name given when the flag is false is
                // reported instead of cleared.
                if (string.IsNullOrWhiteSpace(CertificateName) && IsCertificateRequired == true && IsDirty)
                {
                    return "Certificate name cannot be blank if required.";
                }
                else if (!string.IsNullOrWhiteSpace(CertificateName) && IsCertificateRequired == false && IsDirty)
                {
                    return "Certificate name not required.";
                }
                else if (!string.IsNullOrWhiteSpace(CertificateName) && !IsCertificateRequired.HasValue && IsDirty)
                {
                    CertificateName = string.Empty;
                }
                return null;
            });
            AddPropertyValidation(() => PackSize, () =>
            {
                // Zero counts as blank: a pack size unit with PackSize 0 or null fails, while a
                // size with no unit is not checked by any rule here.
                if (!string.IsNullOrWhiteSpace(PackSizeUnitId) && (PackSize == null || PackSize == 0) && IsDirty)
                {
                    return "Pack size cannot be blank.";
                }
                return null;
            });
            // Weight and its unit are checked in both directions: Weight 2.5 with no unit fails
            // here, and unit set with Weight 0 fails in the next rule.
            AddPropertyValidation(() => WeightUnitId, () =>
            {
                if (string.IsNullOrWhiteSpace(WeightUnitId) && (Weight != null && Weight != 0) && IsDirty)
                {
                    return "Weight unit cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => Weight, () =>
            {
                if (!string.IsNullOrWhiteSpace(WeightUnitId) && (Weight == null || Weight == 0) && IsDirty)
                {
                    return "Weight cannot be blank.";
                }
                return null;
            });
            // Volume uses the same two-way pairing as Weight, with zero treated as no value.
            AddPropertyValidation(() => VolumeUnitId, () =>
            {
                if (string.IsNullOrWhiteSpace(VolumeUnitId) && (Volume != null && Volume != 0) && IsDirty)
                {
                    return "Volume unit cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => Volume, () =>
            {
                if (!string.IsNullOrWhiteSpace(VolumeUnitId) && (Volume == null || Volume == 0) && IsDirty)
                {
                    return "Volume cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => LengthWidthHeightUnitId, () =>
            {
                // Any one of length, height or width being non-zero requires the shared unit;
                // there is no reverse rule requiring dimensions when only the unit is set.
                if (string.IsNullOrWhiteSpace(LengthWidthHeightUnitId) && ((Length != null && Length != 0) || (Height != null && Height != 0) || (Width != null && Width != 0)) && IsDirty)
                {
                    return "Measurements unit cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => ShelfLifeUnitDescription, () =>
            {
                // Checks the unit description, not the id, so a unit id with an empty description
                // still fails when the duration is non-zero.
                if (string.IsNullOrWhiteSpace(ShelfLifeUnitDescription) && (ShelfLifeDuration != null && ShelfLifeDuration != 0) && IsDirty)
                {
                    return "Shelf life unit cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => ShelfLifeDuration, () =>
            {
                // The reverse check uses ShelfLifeUnitId: a unit with duration 0 or null fails.
                if (!string.IsNullOrWhiteSpace(ShelfLifeUnitId) && (ShelfLifeDuration == null || ShelfLifeDuration == 0) && IsDirty)
                {
                    return "Shelf life Duration cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => SectionName, () =>
            {
                // Uses the selected lookups rather than the stored names, and does not require
                // IsDirty, so it can fail on an untouched item.
                if (SelectedSection == null && SelectedSubSection != null && !string.IsNullOrWhiteSpace(SelectedSubSection.Description))
                {
                    return "Section cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => SubSectionName, () =>
            {
                // A selected section with a non-blank description needs a sub-section selection,
                // again without the IsDirty gate.
                if (SelectedSection != null && SelectedSubSection == null && !string.IsNullOrWhiteSpace(SelectedSection.Description))
                {
                    return "Sub Section cannot be blank.";
                }
                else if (SelectedSubSection != null && !string.IsNullOrWhiteSpace(SelectedSubSection.LongDescription) && SelectedSubSection.LongDescription != SectionName && IsDirty)
                {
                    return "Invalid Sub Section.";
                }
                return null;
            });
        }

        #endregion

        #region Methods
        /// <summary>
        /// Resets the dirty state of each attachment; Cleanup calls it before Items.Cleanup.
        /// </summary>
        void ClearAllDirty()
        {
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(x => x.ClearIsDirty());
            }
        }

        /// <summary>
        /// Copies the image URL and the part identification fields into a navigation parameter and
        /// asks the common navigation service to show the spare part image view.
        /// </summary>
        void ViewCatalogItemImage()
        {
            PMSNavigationParameter _parameter = new PMSNavigationParameter();
            _parameter.ImageUrl = this.ImageUrl;
            _parameter.PartDetail = new SparePartDetail()
            {
                VesselInventoryName = this.PartName,
                MakerReferenceNumber = this.MakersRef,
                DrawingPosition = this.DrawingPos,
                PlateSheetNumber = this.PlateSheetNumber,

            };
            this.VMService.ModuleNavigationService.Common.NavigateViewSpareImageView(NavigationContext, _parameter);
        }

        /// <summary>
        /// Order matters: the attachment callback runs first, then HasAttachment is re-raised, then
        /// the base refreshes commands, so bound commands see the current attachment state.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (OnAttachmentAddEdit != null)
            {
                OnAttachmentAddEdit();
            }
            this.RaisePropertyChanged(() => HasAttachment);
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Drops callbacks first so that no listener is invoked during teardown, then releases
        /// attachments and lookups, and calls the base last.
        /// </summary>
        public override void Cleanup()
        {
            if (OnAttachmentAddEdit != null)
            {
                OnAttachmentAddEdit = null;
            }
            if (OnSubSectionChanged != null)
            {
                OnSubSectionChanged = null;
            }
            if (Items != null)
            {
                // Dirty flags are cleared before Items.Cleanup and before the reference is
                // dropped.
                ClearAllDirty();
                Items.Cleanup();
                Items = null;
            }
            if (DurationDetails != null)
            {
                DurationDetails = null;
            }
            if (_selecteddGlItem != null)
            {
                _selecteddGlItem.Cleanup();
                _selecteddGlItem = null;
            }
            if (_selectedUOM != null)
            {
                _selectedUOM.Cleanup();
                _selectedUOM = null;
            }
            if (_selectedPackSizeUnitId != null)
            {
                _selectedPackSizeUnitId.Cleanup();
                _selectedPackSizeUnitId = null;
            }
            if (_uOMList != null)
            {
                _uOMList.Cleanup();
                _uOMList = null;
            }
            if (_selectedWeightUnit != null)
            {
                _selectedWeightUnit.Cleanup();
                _selectedWeightUnit = null;
            }
            if (_selectedVolumeUnit != null)
            {
                _selectedVolumeUnit.Cleanup();
                _selectedVolumeUnit = null;
            }
            if (_SelectedMeasurementsUnit != null)
            {
                _SelectedMeasurementsUnit.Cleanup();
                _SelectedMeasurementsUnit = null;
            }
            // This lookup has no Cleanup call here; the reference is only released.
            if (_selectedShelfLifeUnit != null)
            {
                _selectedShelfLifeUnit = null;
            }
            if (_selectedSubSection != null)
            {
                _selectedSubSection.Cleanup();
                _selectedSubSection = null;
            }
            if (_selectedSection != null)
            {
                _selectedSection.Cleanup();
                _selectedSection = null;
            }
            // Each entry is cleaned before the list is emptied and released.
            if (_subSectionList != null)
            {
                if (_subSectionList.Any())
                {
                    _subSectionList.ForEach(x => x.Cleanup());
                }
                _subSectionList.Clear();
                _subSectionList = null;
            }
            if (OnSectionChanged != null)
            {
                OnSectionChanged = null;
            }
            if (_dGlList != null)
            {
                if (_dGlList.Any())
                {
                    _dGlList.ForEach(x => x.Cleanup());
                }
                _dGlList.Clear();
                _dGlList = null;
            }
            // Cached commands are dropped so that a later read would create fresh instances.
            _viewAttachmentCommand = null;
            _viewCatalogItemImageCommand = null;
            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Partial hooks: a call to one with no implementing declaration does nothing, so the
        /// property setters work either way.
        /// </summary>
        partial void OnPartNameChanging(ref string value);
        partial void OnMakersRefChanging(ref string value);
        partial void OnDiscontinuedChanged();

        /// <summary>
        /// Plain flag with no equality check; every assignment raises a notification. The PartName
        /// and MakersRef rules read it.
        /// </summary>
        public bool IsItemValid
        {
            get { return _isItemValid; }
            set
            {
                _isItemValid = value;
                RaisePropertyChanged(() => IsItemValid);
            }
        }

        /// <summary>
        /// Attachment collection used by HasAttachment, the view command and the add and delete
        /// checks; replacing it does not re-raise HasAttachment.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        /// <summary>
        /// Source list for the UOM rule; while it is null, the "invalid" check is skipped.
        /// </summary>
        public SpecialisedObservableCollection<LookupViewModel> UOMList
        {
            get { return _uOMList; }
            set
            {
                _uOMList = value;
                RaisePropertyChanged(() => UOMList);
            }
        }

        /// <summary>
        /// Plain backing property; it is reset to null by IsDangerousGoodsEnabled and by the
        /// dangerous-goods validation rule.
        /// </summary>
        public LookupViewModel SelecteddGlItem
        {
            get
            {
                return _selecteddGlItem;
            }
            set
            {
                _selecteddGlItem = value;
                RaisePropertyChanged(() => SelecteddGlItem);
            }
        }

        /// <summary>
        /// Text returned by the PartName and MakersRef rules when IsItemValid is false; a null
        /// value there means no message is shown even though the item is marked invalid.
        /// </summary>
        public string ValidationMsgDuplicateCatalogoue
        {
            get
            {
                return _validationMsgDuplicateCatalogoue;
            }
            set
            {
                _validationMsgDuplicateCatalogoue = value;
                RaisePropertyChanged(() => ValidationMsgDuplicateCatalogoue);
            }
        }

        /// <summary>
        /// Lookup list for the dangerous-goods rule; a null list skips the match check.
        /// </summary>
        public List<LookupViewModel> DGLList
        {
            get
            {
                return _dGlList;
            }
            set
            {
                _dGlList = value;
                RaisePropertyChanged(() => DGLList);
            }
        }

        /// <summary>
        /// No dirty marking or entity write happens here: the section rules compare this selection,
        /// and SectionName is stored separately.
        /// </summary>
        public LookupViewModel SelectedSection
        {
            get
            {
                return _selectedSection;
            }
            set
            {
                _selectedSection = value;
                RaisePropertyChanged(() => SelectedSection);
            }
        }

        /// <summary>
        /// Plain assignment; the OnSubSectionChanged callback is not invoked by this setter.
        /// </summary>
        public LookupViewModel SelectedSubSection
        {
            get
            {
                return _selectedSubSection;
            }
            set
            {
                _selectedSubSection = value;
                RaisePropertyChanged(() => SelectedSubSection);
            }
        }

        /// <summary>
        /// Holds a second entity instance separate from Entity; assigning it does not affect dirty
        /// state.
        /// </summary>
        public CatalogueItemDetails DurationDetails
        {
            get
            {
                return _durationDetails;
            }
            set
            {
                _durationDetails = value;
                RaisePropertyChanged(() => DurationDetails);
            }
        }
    }
}
