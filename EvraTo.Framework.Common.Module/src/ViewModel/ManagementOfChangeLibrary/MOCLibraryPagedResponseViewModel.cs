/*
 * Wraps a paged change-library response entity so a view can bind to it, exposing each entity
 * field as a property that reads through to the entity and writes back into it. Every
 * entity-backed setter follows the same order: the Changing hook may adjust the value, a differing
 * value is written, the row is marked dirty and the Changed hook runs, then property change is
 * raised. SerialNo is the one property kept on the wrapper itself, so it is shown in the view but
 * never written to the entity.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.MOCLibrary;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChangeLibrary
{
    public partial class MOCLibraryPagedResponseViewModel : BaseEntityWrapper<MOCLibraryPagedResponse>
    {
        /// <summary>
        /// Backing store for SerialNo; it stays 0 until something assigns it, and the constructor
        /// does not.
        /// </summary>
        private int _serialNo;

        #region Properties

        /// <summary>
        /// The expression passed to RaisePropertyChanged names the property without a string
        /// literal, so renaming the property keeps the notification in step.
        /// </summary>
        public string ModId
        {
            // Every entity-backed property returns the type default while Entity is null, and its
            // setter then does nothing at all, so no change hook or notification fires.
            get { return Entity != null ? Entity.ModId : default; }
            set
            {
                if (Entity != null)
                {
                    // The partial Changing hook receives the value by ref, so it can replace the
                    // incoming value before the equality check and the write.
                    OnModIdChanging(ref value);

                    // The entity is written, marked dirty and the Changed hook raised only when
                    // the value really differs, so setting the same value never dirties the row.
                    if (!object.Equals(Entity.ModId, value))
                    {
                        // The entity is written before AddConditionalIsDirty and the Changed hook,
                        // so the hook already reads the new value through the getter.
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                        OnModIdChanged();
                    }
                    // Property change is raised even when the value is unchanged, so bindings
                    // refresh whenever the setter runs with an entity present.
                    RaisePropertyChanged(() => ModId);
                }
            }
        }

        /// <summary>
        /// SrNo is stored as text, so the equality check is ordinal and case-sensitive: changing
        /// "a1" to "A1" counts as a change and marks the row dirty.
        /// </summary>
        public string SrNo
        {
            get { return Entity != null ? Entity.SrNo : default; }
            set
            {
                if (Entity != null)
                {
                    OnSrNoChanging(ref value);

                    // A null and an empty string are not equal here, so replacing null with ""
                    // dirties the row even though both may look blank in a view.
                    if (!object.Equals(Entity.SrNo, value))
                    {
                        Entity.SrNo = value;
                        AddConditionalIsDirty();
                        OnSrNoChanged();
                    }
                    RaisePropertyChanged(() => SrNo);
                }
            }
        }

        public string NameOfChange
        {
            get { return Entity != null ? Entity.NameOfChange : default; }
            set
            {
                if (Entity != null)
                {
                    OnNameOfChangeChanging(ref value);

                    if (!object.Equals(Entity.NameOfChange, value))
                    {
                        Entity.NameOfChange = value;
                        AddConditionalIsDirty();
                        OnNameOfChangeChanged();
                    }
                    RaisePropertyChanged(() => NameOfChange);
                }
            }
        }

        /// <summary>
        /// ApplicableForId and ApplicableFor are set independently; writing one never updates the
        /// other, so a caller changing the id must also set the matching text.
        /// </summary>
        public string ApplicableForId
        {
            get { return Entity != null ? Entity.ApplicableForId : default; }
            set
            {
                if (Entity != null)
                {
                    OnApplicableForIdChanging(ref value);

                    if (!object.Equals(Entity.ApplicableForId, value))
                    {
                        Entity.ApplicableForId = value;
                        AddConditionalIsDirty();
                        OnApplicableForIdChanged();
                    }
                    RaisePropertyChanged(() => ApplicableForId);
                }
            }
        }

        public string ApplicableFor
        {
            get { return Entity != null ? Entity.ApplicableFor : default; }
            set
            {
                if (Entity != null)
                {
                    OnApplicableForChanging(ref value);

                    if (!object.Equals(Entity.ApplicableFor, value))
                    {
                        Entity.ApplicableFor = value;
                        AddConditionalIsDirty();
                        OnApplicableForChanged();
                    }
                    RaisePropertyChanged(() => ApplicableFor);
                }
            }
        }

        /// <summary>
        /// CategoryId and Category, like the id and text pairs above and below, have no link in
        /// this class, so they can disagree if only one is assigned.
        /// </summary>
        public string CategoryId
        {
            get { return Entity != null ? Entity.CategoryId : default; }
            set
            {
                if (Entity != null)
                {
                    OnCategoryIdChanging(ref value);

                    if (!object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                        OnCategoryIdChanged();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }

        public string Category
        {
            get { return Entity != null ? Entity.Category : default; }
            set
            {
                if (Entity != null)
                {
                    OnCategoryChanging(ref value);

                    if (!object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                        OnCategoryChanged();
                    }
                    RaisePropertyChanged(() => Category);
                }
            }
        }

        /// <summary>
        /// With no entity the getter returns 0, which cannot be told apart from a real count of
        /// zero tasks.
        /// </summary>
        public int NoOfTask
        {
            get { return Entity != null ? Entity.NoOfTask : default; }
            set
            {
                if (Entity != null)
                {
                    OnNoOfTaskChanging(ref value);

                    // object.Equals on ints boxes both sides but still compares by value, so 3 and
                    // 3 count as equal here.
                    if (!object.Equals(Entity.NoOfTask, value))
                    {
                        Entity.NoOfTask = value;
                        AddConditionalIsDirty();
                        OnNoOfTaskChanged();
                    }
                    RaisePropertyChanged(() => NoOfTask);
                }
            }
        }

        /// <summary>
        /// Same pattern as NoOfTask; the count is only stored here, and nothing in this class
        /// recomputes it from other fields.
        /// </summary>
        public int MappedOfficeVesselCount
        {
            get { return Entity != null ? Entity.MappedOfficeVesselCount : default; }
            set
            {
                if (Entity != null)
                {
                    OnMappedOfficeVesselCountChanging(ref value);

                    if (!object.Equals(Entity.MappedOfficeVesselCount, value))
                    {
                        Entity.MappedOfficeVesselCount = value;
                        AddConditionalIsDirty();
                        OnMappedOfficeVesselCountChanged();
                    }
                    RaisePropertyChanged(() => MappedOfficeVesselCount);
                }
            }
        }

        /// <summary>
        /// While Entity is null this reads false, the same as a row that is not deleted.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default; }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);

                    // Booleans compare by value, so setting true on a row already true does not
                    // dirty it, though the notification below still fires.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// A null result means either that there is no entity or that the entity has no date; the
        /// getter does not distinguish the two.
        /// </summary>
        public DateTime? CreatedDate
        {
            get { return Entity != null ? Entity.CreatedDate : default; }
            set
            {
                if (Entity != null)
                {
                    OnCreatedDateChanging(ref value);

                    // For a nullable date, two nulls compare equal and a null against a value
                    // compares unequal, so clearing a set date does mark the row dirty.
                    if (!object.Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                        OnCreatedDateChanged();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        /// <summary>
        /// StatusId and Status are separate fields; setting the id leaves the status text as it
        /// was.
        /// </summary>
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : default; }
            set
            {
                if (Entity != null)
                {
                    OnStatusIdChanging(ref value);

                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string Status
        {
            get { return Entity != null ? Entity.Status : default; }
            set
            {
                if (Entity != null)
                {
                    OnStatusChanging(ref value);

                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                        OnStatusChanged();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        /// <summary>
        /// IsActive and IsDeleted are kept independently; nothing here stops a row from being both
        /// active and deleted.
        /// </summary>
        public bool IsActive
        {
            get { return Entity != null ? Entity.IsActive : default; }
            set
            {
                if (Entity != null)
                {
                    OnIsActiveChanging(ref value);

                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                        OnIsActiveChanged();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        //--> View Properties
        public int SerialNo
        {
            // Because SerialNo lives on the wrapper, it still works while Entity is null and never
            // triggers AddConditionalIsDirty, so numbering rows for display leaves them clean.
            get { return _serialNo; }
            // Set raises change notification only when the serial number actually differs.
            set { Set(() => SerialNo, ref _serialNo, value); }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// The wrapper always starts from a fresh empty entity; the remaining base arguments are
        /// passed through as given.
        /// </summary>
        public MOCLibraryPagedResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MOCLibraryPagedResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so creation hooks see the empty entity before
            // any initial values are applied.
            OnCreated();
            // OnInitialised is the last step of construction, so any initial values it applies run
            // through the setters above while the wrapper is fully set up.
            OnInitialised();
        }
        #endregion
        /// <summary>
        /// The Changing and Changed hooks are declared without bodies here; when a hook has no
        /// implementation, the language drops each call to it, along with evaluation of its
        /// arguments, so the setters cost nothing extra.
        /// </summary>
        partial void OnModIdChanging(ref string value);
        partial void OnModIdChanged();
        partial void OnSrNoChanging(ref string value);
        partial void OnSrNoChanged();
        partial void OnNameOfChangeChanging(ref string value);
        partial void OnNameOfChangeChanged();
        partial void OnApplicableForIdChanging(ref string value);
        partial void OnApplicableForIdChanged();
        partial void OnApplicableForChanging(ref string value);
        partial void OnApplicableForChanged();
        partial void OnCategoryIdChanging(ref string value);
        partial void OnCategoryIdChanged();
        partial void OnCategoryChanging(ref string value);
        partial void OnCategoryChanged();
        /// <summary>
        /// The integer hooks take the value by ref, so an implementation can change the number
        /// before the equality check; for example, a hook that turns a negative input into 0 makes
        /// setting -1 on a row already at 0 count as no change.
        /// </summary>
        partial void OnNoOfTaskChanging(ref int value);
        partial void OnNoOfTaskChanged();
        partial void OnMappedOfficeVesselCountChanging(ref int value);
        partial void OnMappedOfficeVesselCountChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        /// <summary>
        /// The date hook receives a nullable date by ref, so it can also replace a value with null
        /// before the comparison.
        /// </summary>
        partial void OnCreatedDateChanging(ref DateTime? value);
        partial void OnCreatedDateChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusChanging(ref string value);
        partial void OnStatusChanged();
        /// <summary>
        /// IsActive is the last pair; every property above has exactly one Changing and one Changed
        /// declaration, matching the calls in its setter.
        /// </summary>
        partial void OnIsActiveChanging(ref bool value);
        partial void OnIsActiveChanged();
    }
}
