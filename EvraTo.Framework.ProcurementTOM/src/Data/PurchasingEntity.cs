/*
 * Plain data holders for the procurement module: a category record with its level, parent and
 * sub-parent links, a user record, a record of type, category and system area, and an empty
 * prototype class. None of these types calls another. UserDataEntity and
 * DummySystemEntityForTypePrototype derive from BaseViewModel, but their setters only store values
 * and raise no change notification themselves.
 */
namespace EvraTo.Framework.ProcurementTOM.Data
{
    using GalaSoft.MvvmLight;
    using System;
    using EvraTo.Framework.Common.ViewModel;

    public class DummyEntityForPrototype
    {
        public DummyEntityForPrototype()
        {
        }
    }

    /// <summary>
    /// Holds the category's own id and name plus the ids and names of its parent and sub-parent, so
    /// one record carries its place in the hierarchy.
    /// </summary>
    public class CategoryEntity
    {
        public string CategoryId { get; set; }
        public string CategoryName { get; set; }
        public int Level { get; set; }
        public bool IsActive { get; set; }
        public string ParentId { get; set; }
        public string ParentName { get; set; }
        public string SubParentId { get; set; }
        public string SubParentname { get; set; }

        public CategoryEntity()
        {
        }
    }

    public class UserDataEntity : BaseViewModel
    {
        public string UserName { get; set; }
        public string UserId { get; set; }
        public string UserRole { get; set; }

        public UserDataEntity()
        {
        }
    }

    public class DummySystemEntityForTypePrototype : BaseViewModel
    {
        #region ===============================================================variable===============================================================
        private string _type;
        private string _category;
        private string _systemAreas;
        #endregion ===============================================================variable===============================================================

        /// <summary>
        /// These setters write the fields directly instead of going through a notifying setter, so
        /// a bound view is not told when a value changes.
        /// </summary>
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }
        public string SystemArea
        {
            get { return _systemAreas; }
            set { _systemAreas = value; }
        }

        public DummySystemEntityForTypePrototype()
        {
        }
    }
}
