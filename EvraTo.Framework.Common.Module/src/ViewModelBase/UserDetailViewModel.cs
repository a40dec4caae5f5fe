/*
 * Wraps a UserDetail entity so each user field can be bound. Getters fall back to false, null, 0
 * or a default DateTime when there is no entity. Setters ignore writes without an entity;
 * otherwise they update the field, call AddConditionalIsDirty only if the value differs, and raise
 * the notification either way. Only the implicit parameterless constructor exists, so Entity comes
 * from the base class.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class UserDetailViewModel : BaseEntityWrapper<UserDetail>
    {
        /// <summary>
        /// Returns false without an entity, which cannot be told apart from a user not flagged as
        /// deleted.
        /// </summary>
        public bool UsrDeleted { get { return Entity == null ? false : Entity.UsrDeleted; } set { if (Entity != null) { if (!object.Equals(Entity.UsrDeleted, value)) { Entity.UsrDeleted = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UsrDeleted); } } }
        public string UsrDisplayName { get { return Entity == null ? null : Entity.UsrDisplayName; } set { if (Entity != null) { if (!object.Equals(Entity.UsrDisplayName, value)) { Entity.UsrDisplayName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UsrDisplayName); } } }
        public string UsrId { get { return Entity == null ? null : Entity.UsrId; } set { if (Entity != null) { if (!object.Equals(Entity.UsrId, value)) { Entity.UsrId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UsrId); } } }
        /// <summary>
        /// Also falls back to false without an entity; setting false on a missing entity is
        /// silently ignored rather than stored.
        /// </summary>
        public bool UsrNewId { get { return Entity == null ? false : Entity.UsrNewId; } set { if (Entity != null) { if (!object.Equals(Entity.UsrNewId, value)) { Entity.UsrNewId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UsrNewId); } } }
        public string UsrProfType { get { return Entity == null ? null : Entity.UsrProfType; } set { if (Entity != null) { if (!object.Equals(Entity.UsrProfType, value)) { Entity.UsrProfType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UsrProfType); } } }
        /// <summary>
        /// An int rather than a bool. It returns 0 without an entity, and any integer can be
        /// stored, not just 0 or 1.
        /// </summary>
        public int UsrSecAdmin { get { return Entity == null ? 0 : Entity.UsrSecAdmin; } set { if (Entity != null) { if (!object.Equals(Entity.UsrSecAdmin, value)) { Entity.UsrSecAdmin = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UsrSecAdmin); } } }
        public string UsrUpdatedBy { get { return Entity == null ? null : Entity.UsrUpdatedBy; } set { if (Entity != null) { if (!object.Equals(Entity.UsrUpdatedBy, value)) { Entity.UsrUpdatedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UsrUpdatedBy); } } }
        /// <summary>
        /// Without an entity this returns new DateTime(), which equals DateTime.MinValue. Callers
        /// that test for "no date" must compare against that value, since the property is not
        /// nullable.
        /// </summary>
        public DateTime UsrUpdatedOn { get { return Entity == null ? new DateTime() : Entity.UsrUpdatedOn; } set { if (Entity != null) { if (!object.Equals(Entity.UsrUpdatedOn, value)) { Entity.UsrUpdatedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UsrUpdatedOn); } } }
        public string UsrOffice { get { return Entity == null ? null : Entity.UsrOffice; } set { if (Entity != null) { if (!object.Equals(Entity.UsrOffice, value)) { Entity.UsrOffice = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UsrOffice); } } }
        public string UsrMobileNo1 { get { return Entity == null ? null : Entity.UsrMobileNo1; } set { if (Entity != null) { if (!object.Equals(Entity.UsrMobileNo1, value)) { Entity.UsrMobileNo1 = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UsrMobileNo1); } } }
        /// <summary>
        /// Stored exactly as given. Comparison is ordinal, so a change of case alone marks the
        /// wrapper dirty.
        /// </summary>
        public string UsrEmail { get { return Entity == null ? null : Entity.UsrEmail; } set { if (Entity != null) { if (!object.Equals(Entity.UsrEmail, value)) { Entity.UsrEmail = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UsrEmail); } } }
        public string UserOfficeDetail { get { return Entity == null ? null : Entity.UserOfficeDetail; } set { if (Entity != null) { if (!object.Equals(Entity.UserOfficeDetail, value)) { Entity.UserOfficeDetail = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UserOfficeDetail); } } }
        public string DepId { get { return Entity == null ? null : Entity.DepId; } set { if (Entity != null) { if (!object.Equals(Entity.DepId, value)) { Entity.DepId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DepId); } } }
        public string FltId { get { return Entity == null ? null : Entity.FltId; } set { if (Entity != null) { if (!object.Equals(Entity.FltId, value)) { Entity.FltId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => FltId); } } }
        /// <summary>
        /// The getter and setter follow the same pattern as the other fields, with a null fallback
        /// when there is no entity.
        /// </summary>
        public string CmpId { get { return Entity == null ? null : Entity.CmpId; } set { if (Entity != null) { if (!object.Equals(Entity.CmpId, value)) { Entity.CmpId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CmpId); } } }
    }
}
