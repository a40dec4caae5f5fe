/*
 * Wraps an EntityCatalogueItemDetails entity as a bindable view model. Each string or flag
 * property reads through to the entity and, on a real change, writes back and marks the model
 * dirty. The attachment collection in Items drives HasAttachment and the view command, which loads
 * attachments on demand and then opens the first one. Validators for part name, maker's reference
 * and UOM share the IsItemValid flag and its duplicate message. Cleanup drops callback delegates,
 * lookup selections and the attachment collection before handing off to the base class.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityCatalogueItemDetailsViewModel : BaseEntityWrapper<EntityCatalogueItemDetails>
    {
        #region "Public Events"

        /// <summary>
        /// Invoked from RaiseCommandChanges each time command state is refreshed, just before
        /// HasAttachment is re-announced; Cleanup sets it to null.
        /// </summary>
        public Action OnAttachmentAddEdit;

        public Action<EntityCatalogueItemDetailsViewModel> OnSectionChanged;
        public Action<EntityCatalogueItemDetailsViewModel> OnSubSectionChanged;

        #endregion


        #region "Private Properties"
        /// <summary>
        /// Backs IsItemValid; when false, the PartName and MakersRef validators report the
        /// duplicate message on a dirty model.
        /// </summary>
        bool _isItemValid;
        string _validationMsgDuplicateCatalogoue;
        bool _isSelected;
        bool _isDeleted;

        /// <summary>
        /// Each of these lookups has Cleanup called on it and is set to null when the view model is
        /// cleaned up.
        /// </summary>
        LookupViewModel _selectedSection;
        LookupViewModel _selectedSubSection;
        LookupViewModel _selectedUOM;
        DocumentDetailCollectionViewModel _items;
        List<LookupViewModel> _subSectionList;

        #endregion

        #region "Public Properties"

        /// <summary>
        /// Every entity-backed property follows one pattern. With no Entity, the getter yields null
        /// and the setter does nothing. Otherwise the setter writes the value and calls
        /// AddConditionalIsDirty only when object.Equals sees a difference, but it raises
        /// PropertyChanged even when the value is unchanged.
        /// </summary>
        public string CatalogueItemId { get => Entity?.CatalogueItemId; set { if (Entity != null) { if (!object.Equals(Entity.CatalogueItemId, value)) { Entity.CatalogueItemId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CatalogueItemId); } } }

        /// <summary>
        /// OnPartNameChanging receives the value by ref, so it can rewrite it before the equality
        /// check and the write to the entity.
        /// </summary>
        public string PartName { get => Entity?.PartName; set { if (Entity != null) { OnPartNameChanging(ref value); if (!object.Equals(Entity.PartName, value)) { Entity.PartName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PartName); } } }

        /// <summary>
        /// Same pattern as PartName, with OnMakersRefChanging able to rewrite the incoming value
        /// first.
        /// </summary>
        public string MakersRef { get => Entity?.MakersRef; set { if (Entity != null) { OnMakersRefChanging(ref value); if (!object.Equals(Entity.MakersRef, value)) { Entity.MakersRef = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => MakersRef); } } }

        public string UOM { get => Entity?.UOM; set { if (Entity != null) { if (!object.Equals(Entity.UOM, value)) { Entity.UOM = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UOM); } } }

        public string DrawingPos { get => Entity?.DrawingPos; set { if (Entity != null) { if (!object.Equals(Entity.DrawingPos, value)) { Entity.DrawingPos = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DrawingPos); } } }

        public string PartDiscription { get => Entity?.PartDiscription; set { if (Entity != null) { if (!object.Equals(Entity.PartDiscription, value)) { Entity.PartDiscription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PartDiscription); } } }

        public string DatId { get => Entity?.DatId; set { if (Entity != null) { if (!object.Equals(Entity.DatId, value)) { Entity.DatId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DatId); } } }

        public string EcsId { get => Entity?.EcsId; set { if (Entity != null) { if (!object.Equals(Entity.EcsId, value)) { Entity.EcsId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EcsId); } } }

        public string ParentEcsId { get => Entity?.ParentEcsId; set { if (Entity != null) { if (!object.Equals(Entity.ParentEcsId, value)) { Entity.ParentEcsId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ParentEcsId); } } }

        public string SubSectionName { get => Entity?.SubSectionName; set { if (Entity != null) { if (!object.Equals(Entity.SubSectionName, value)) { Entity.SubSectionName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SubSectionName); } } }

        public string SectionName { get => Entity?.SectionName; set { if (Entity != null) { if (!object.Equals(Entity.SectionName, value)) { Entity.SectionName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SectionName); } } }
        public string EquipmentPartDescription { get => Entity?.EquipmentPartDescription; set { if (Entity != null) { if (!object.Equals(Entity.EquipmentPartDescription, value)) { Entity.EquipmentPartDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EquipmentPartDescription); } } }

        /// <summary>
        /// Reads as false when there is no Entity, because a null compared with true is false.
        /// </summary>
        public bool Discontinued { get => Entity?.Discontinued == true; set { if (Entity != null) { if (!object.Equals(Entity.Discontinued, value)) { Entity.Discontinued = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Discontinued); } } }

        // componets fields
        public string ComponentName { get => Entity?.ComponentName; set { if (Entity != null) { if (!object.Equals(Entity.ComponentName, value)) { Entity.ComponentName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ComponentName); } } }
        public string PackSizeUnitDescription { get => Entity?.PackSizeUnitDescription; set { if (Entity != null) { if (!object.Equals(Entity.PackSizeUnitDescription, value)) { Entity.PackSizeUnitDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PackSizeUnitDescription); } } }
        public string EpiId { get => Entity?.EpiId; set { if (Entity != null) { if (!object.Equals(Entity.EpiId, value)) { Entity.EpiId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EpiId); } } }

        /// <summary>
        /// Set raises PropertyChanged only when the reference changes; Cleanup cleans up the
        /// collection and then sets this to null.
        /// </summary>
        public DocumentDetailCollectionViewModel Items { get => _items; set => Set<DocumentDetailCollectionViewModel>(() => Items, ref _items, value); }

        /// <summary>
        /// True when any attachment is not deleted, or when Items is loaded but empty and DatId is
        /// non-blank. A null Items gives false, because a null Any() result compared with false is
        /// false. Items holding only deleted entries also gives false.
        /// </summary>
        public bool HasAttachment { get => Items?.Any(x => !x.IsDeleted) == true || Items?.Any() == false && !string.IsNullOrWhiteSpace(DatId); }

        /// <summary>
        /// Reading, as well as setting, copies the selection's Identifier into UOM, so a plain get
        /// can change UOM and mark the model dirty. Setting null leaves UOM untouched.
        /// </summary>
        public LookupViewModel SelectedUOM { get { if (_selectedUOM != null) { UOM = _selectedUOM.Identifier; } return _selectedUOM; } set { if (Set<LookupViewModel>(() => SelectedUOM, ref _selectedUOM, value)) { if (value != null) { UOM = value.Identifier; } } } }

        #endregion

        #region "Command"
        RelayCommand _viewAttachmentCommand;
        public RelayCommand ViewAttachmentCommand
        {
            get
            {
                // Created on first access and cached; Cleanup resets the field, so a later access
                // builds a new command.
                return _viewAttachmentCommand ?? (_viewAttachmentCommand = new RelayCommand(ViewAttachment));
            }
        }
        private void ViewAttachment()
        {
            // With no attachments loaded yet, the collection is refreshed with the busy indicator
            // raised, and AttachmentLoaded opens the file once the refresh reports completion.
            // Otherwise the first attachment opens at once. Items must be non-null here.
            if (!Items.Any())
            {
                AddIsBusy();
                Items.Refresh();
                Items.OnRefreshComplete = AttachmentLoaded;
            }
            else
                Items.FirstOrDefault().ViewFile();
        }

        /// <summary>
        /// Completion callback for the refresh started in ViewAttachment. It opens the first
        /// attachment if one arrived and always removes the busy marker, so each AddIsBusy there is
        /// matched even when the refresh returns nothing.
        /// </summary>
        private void AttachmentLoaded()
        {
            if (Items != null && Items.FirstOrDefault() != null)
            {
                Items.FirstOrDefault().ViewFile();
            }
            RemoveIsBusy();

        }

        /// <summary>
        /// Can-execute test: adding is allowed only while Items exists and holds no attachment, and
        /// deleting, below, only once it holds at least one.
        /// </summary>
        private bool RaiseAddAttachmentCommand(object selectedItem)
        {
            return Items != null && Items.AttachmentCount < 1;
        }
        private bool RaiseDeleteAttachmentCommand(object selectedItem)
        {
            return Items != null && Items.AttachmentCount >= 1;
        }

        #endregion



        /// <summary>
        /// Registers per-property validators that return a message or null. Each check fires only
        /// once the model is dirty, so a freshly loaded item shows no errors.
        /// </summary>
        private void CreateValidations()
        {
            // A blank name takes precedence over the duplicate message; the duplicate text comes
            // from ValidationMsgDuplicateCatalogoue whenever IsItemValid is false.
            AddPropertyValidation(() => PartName, () =>
            {
                if (string.IsNullOrWhiteSpace(PartName) && IsDirty)
                    return "Product name cannot be blank.";
                else if (!this.IsItemValid && IsDirty)
                    return this.ValidationMsgDuplicateCatalogoue;
                return null;
            });
            AddPropertyValidation(() => MakersRef, new Func<string>(() =>
                                                                        {
                                                                            // When UOM equals "serv", the whole reference check
                                                                            // is skipped, so neither a blank reference nor a
                                                                            // false IsItemValid raises an error on MakersRef.
                                                                            if (UOM != "serv")
                                                                            {
                                                                                if (string.IsNullOrWhiteSpace(MakersRef) && IsDirty)
                                                                                    return "Reference number cannot be blank.";
                                                                                else if (!this.IsItemValid && IsDirty)
                                                                                    return this.ValidationMsgDuplicateCatalogoue;
                                                                            }
                                                                            return null;
                                                                        }));
            AddPropertyValidation(() => UOM, () =>
                                                                                 {
                                                                                     if (string.IsNullOrWhiteSpace(UOM) && IsDirty)
                                                                                         return "UOM cannot be blank.";
                                                                                     return null;
                                                                                 });
        }

        /// <summary>
        /// Clears the dirty flag on each attachment, iterating over a ToList copy; a null or empty
        /// Items does nothing.
        /// </summary>
        private void ClearAllDirty()
        {
            if (Items != null)
            {
                if (Items.Any())
                {
                    Items.ToList().ForEach(x => x.ClearIsDirty());
                }
            }
        }
        /// <summary>
        /// Notifies the OnAttachmentAddEdit subscriber and re-announces HasAttachment before the
        /// base refreshes command state, so attachment-dependent bindings update with every command
        /// change.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if(OnAttachmentAddEdit!= null)
            {
                OnAttachmentAddEdit();
            }
            RaisePropertyChanged(() => HasAttachment);
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Releases callbacks, the attachment collection, lookup selections and the sub-section
        /// list, then lets the base class finish. Afterwards Items is null, so ViewAttachment must
        /// not run again.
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
                // Attachment dirty flags are cleared before the collection's own cleanup runs and
                // the reference is dropped.
                ClearAllDirty();
                Items.Cleanup();
                Items = null;
            }
            if (_selectedUOM != null)
            {
                _selectedUOM.Cleanup();
                _selectedUOM = null;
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

            // Each sub-section lookup is cleaned up before the list is emptied and released.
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
            
            // Dropping the cached command makes ViewAttachmentCommand build a fresh one if it is
            // accessed again.
            _viewAttachmentCommand = null;
            base.Cleanup();
        }
        /// <summary>
        /// Hooks called from the PartName and MakersRef setters before comparison; a partial method
        /// with no implementing declaration has no effect when called.
        /// </summary>
        partial void OnPartNameChanging(ref string value);
        partial void OnMakersRefChanging(ref string value);

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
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

        public string ValidationMsgDuplicateCatalogoue
        {
            get { return _validationMsgDuplicateCatalogoue; }
            set
            {
                _validationMsgDuplicateCatalogoue = value;
                RaisePropertyChanged(() => ValidationMsgDuplicateCatalogoue);
            }
        }
    }
}
