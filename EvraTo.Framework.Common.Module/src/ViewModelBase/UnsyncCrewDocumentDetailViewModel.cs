/*
 * Wraps an UnsyncCrewDocumentDetail entity so a crew document's fields can be bound and edited.
 * Each property reads through to the entity and writes back only while an entity is present. A
 * setter marks the wrapper dirty only when the value really differs, but it raises the change
 * notification on every write that reaches an entity. A real change to OblIdDocumentType also
 * invokes the OnDocumentTypeIdChanged callback, and DocumentTypeChange lets a caller wipe the
 * dependent fields after a type switch. CheckDocumentDetailExists decides whether the document
 * counts as filled in.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using GalaSoft.MvvmLight;
using System.Dynamic;

using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using Telerik.Windows.Controls.Navigation;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class UnsyncCrewDocumentDetailViewModel : BaseEntityWrapper<UnsyncCrewDocumentDetail>
    {
        /// <summary>
        /// Callback run from the OblIdDocumentType setter only when the value actually changes,
        /// after the dirty mark and before the property notification; null means nothing is
        /// attached.
        /// </summary>
        public Action OnDocumentTypeIdChanged;
        #region Properties

        #region ModifiableProperties
        /// <summary>
        /// Pattern for every property below: with no Entity the getter yields the type default and
        /// the setter does nothing. Otherwise object.Equals compares old and new, so writing the
        /// same DocumentId again skips AddConditionalIsDirty but still raises PropertyChanged.
        /// </summary>
        public string DocumentId { get { return Entity == null ? default(string) : Entity.DocumentId; } set { if (Entity != null) { if (!object.Equals(Entity.DocumentId, value)) { Entity.DocumentId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DocumentId); } } }
        public string VesId { get { return Entity == null ? default(string) : Entity.VesId; } set { if (Entity != null) { if (!object.Equals(Entity.VesId, value)) { Entity.VesId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesId); } } }
        public string CrwId { get { return Entity == null ? default(string) : Entity.CrwId; } set { if (Entity != null) { if (!object.Equals(Entity.CrwId, value)) { Entity.CrwId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CrwId); } } }
        public string CrwIdTp { get { return Entity == null ? default(string) : Entity.CrwIdTp; } set { if (Entity != null) { if (!object.Equals(Entity.CrwIdTp, value)) { Entity.CrwIdTp = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CrwIdTp); } } }
        /// <summary>
        /// Unlike its siblings, a real change here also calls OnOblIdDocumentTypeChanged, and by
        /// then the listener finds the new value already stored on the entity.
        /// </summary>
        public string OblIdDocumentType { get { return Entity == null ? default(string) : Entity.OblIdDocumentType; } set { if (Entity != null) { if (!object.Equals(Entity.OblIdDocumentType, value)) { Entity.OblIdDocumentType = value; AddConditionalIsDirty(); OnOblIdDocumentTypeChanged(); } RaisePropertyChanged(() => OblIdDocumentType); } } }
        public string DocumentType { get { return Entity == null ? default(string) : Entity.DocumentType; } set { if (Entity != null) { if (!object.Equals(Entity.DocumentType, value)) { Entity.DocumentType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DocumentType); } } }
        public string CntId { get { return Entity == null ? default(string) : Entity.CntId; } set { if (Entity != null) { if (!object.Equals(Entity.CntId, value)) { Entity.CntId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CntId); } } }
        public string CountryName { get { return Entity == null ? default(string) : Entity.CountryName; } set { if (Entity != null) { if (!object.Equals(Entity.CountryName, value)) { Entity.CountryName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CountryName); } } }
        public string DocumentNumber { get { return Entity == null ? default(string) : Entity.DocumentNumber; } set { if (Entity != null) { if (!object.Equals(Entity.DocumentNumber, value)) { Entity.DocumentNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DocumentNumber); } } }
        public bool IsPrimaryDocument { get { return Entity == null ? default(bool) : Entity.IsPrimaryDocument; } set { if (Entity != null) { if (!object.Equals(Entity.IsPrimaryDocument, value)) { Entity.IsPrimaryDocument = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsPrimaryDocument); } } }
        public DateTime? IssuedDate { get { return Entity == null ? default(DateTime?) : Entity.IssuedDate; } set { if (Entity != null) { if (!object.Equals(Entity.IssuedDate, value)) { Entity.IssuedDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IssuedDate); } } }
        public DateTime? ExpiryDate { get { return Entity == null ? default(DateTime?) : Entity.ExpiryDate; } set { if (Entity != null) { if (!object.Equals(Entity.ExpiryDate, value)) { Entity.ExpiryDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ExpiryDate); } } }
        public bool IsDeleted { get { return Entity == null ? default(bool) : Entity.IsDeleted; } set { if (Entity != null) { if (!object.Equals(Entity.IsDeleted, value)) { Entity.IsDeleted = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsDeleted); } } }
        public Guid UniqueIdentifier { get { return Entity == null ? default(Guid) : Entity.UniqueIdentifier; } set { if (Entity != null) { if (!object.Equals(Entity.UniqueIdentifier, value)) { Entity.UniqueIdentifier = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UniqueIdentifier); } } }
        public bool IsSycnCrewDocument { get { return Entity == null ? default(bool) : Entity.IsSycnCrewDocument; } set { if (Entity != null) { if (!object.Equals(Entity.IsSycnCrewDocument, value)) { Entity.IsSycnCrewDocument = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsSycnCrewDocument); } } }
        #endregion

        #region non-ModifiableProperties
        #endregion

        #endregion
        private bool _isFromAdd = false;
        private bool _isUnsyncCrew = false;
        private bool _isNewDoc = false;
        /// <summary>
        /// Clears the type-dependent fields through their own setters, so each one that was not
        /// already null marks the wrapper dirty and raises its notification; OblIdDocumentType
        /// itself is left as it is.
        /// </summary>
        public void DocumentTypeChange()
        {
            DocumentType = null;
            DocumentNumber = null;
            IssuedDate = null;
            ExpiryDate = null;
            CntId = null;
        }

        private bool _isReadOnly;
        private void CreateValidations()
        {
            AddPropertyValidation(() => DocumentNumber, () => CheckDocumentDetailExists() && string.IsNullOrWhiteSpace(DocumentNumber) ? "Number cannot be blank." : string.Empty);
            AddPropertyValidation(() => OblIdDocumentType, () => CheckDocumentDetailExists() && string.IsNullOrWhiteSpace(OblIdDocumentType) ? "SRIB/SIB type cannot be blank." : string.Empty);
            AddPropertyValidation(() => CntId, () => CheckDocumentDetailExists() && string.IsNullOrWhiteSpace(CntId) ? "Country cannot be blank." : string.Empty);
            AddPropertyValidation(() => IssuedDate, () => CheckDocumentDetailExists() && !IssuedDate.HasValue ? "Issued date cannot be blank." : string.Empty);
            AddPropertyValidation(() => ExpiryDate, () => CheckDocumentDetailExists() && !ExpiryDate.HasValue ? "Expiry date cannot be blank."
                : (CheckDocumentDetailExists() && ExpiryDate.HasValue && IssuedDate.HasValue && IssuedDate.Value > ExpiryDate.Value) ? "Expiry date cannot be less than issued date." : string.Empty);
        }
        /// <summary>
        /// Returns false for any synced document (IsSycnCrewDocument true). For an unsynced one it
        /// is true when OblIdDocumentType equals the SeamansBook or SeamanRegistrationId key, or
        /// when any of number, issued date, expiry date or country is filled. Example: a blank type
        /// with only DocumentNumber set gives true, while a blank type with every field empty gives
        /// false, as does some other type with all fields empty.
        /// </summary>
        public bool CheckDocumentDetailExists()
        {
            bool detailFlag = false;

            // The negated group is true only when the type is blank or matches neither seaman key
            // and all four value fields are empty; whitespace-only strings count as empty.
            if(IsSycnCrewDocument == false)
                detailFlag = !((string.IsNullOrWhiteSpace(OblIdDocumentType) || (OblIdDocumentType != EnumsHelper.GetKeyValue<COBDocumentTypeEnum>(COBDocumentTypeEnum.SeamansBook)
                && OblIdDocumentType != EnumsHelper.GetKeyValue<COBDocumentTypeEnum>(COBDocumentTypeEnum.SeamanRegistrationId)))
                && string.IsNullOrWhiteSpace(DocumentNumber) && !IssuedDate.HasValue 
                && !ExpiryDate.HasValue && string.IsNullOrWhiteSpace(CntId));


            return detailFlag;
        }
        private void OnOblIdDocumentTypeChanged()
        {
            // The null check keeps a type change from throwing when no callback is attached.
            if (OnDocumentTypeIdChanged != null)
            {
                OnDocumentTypeIdChanged();
            }
        }
    }
}
