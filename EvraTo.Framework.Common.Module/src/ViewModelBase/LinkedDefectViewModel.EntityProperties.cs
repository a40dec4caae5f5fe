/*
 * Holds the entity side of LinkedDefectViewModel: it wraps a LinkedDefect entity, exposes its text
 * fields as bindable properties, and adds a few values held only on the view model. Each entity
 * property reads through to the entity and gives null when none is attached. Its setter writes a
 * value that differs into the entity, calls AddConditionalIsDirty on a change, and raises
 * PropertyChanged after any assignment made while an entity exists. Constructors taking an entity
 * pass false as the base's third argument, and those taking only a context create a new
 * LinkedDefect and pass true; the shorter overloads chain in with isStartMarkingDirty set to true.
 * VesselId, IsDeleted and IsCorrectiveActionLinked sit beside the entity rather than in it, so
 * changing them never reaches AddConditionalIsDirty.
 */
using System;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.ComponentModel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LinkedDefectViewModel : BaseEntityWrapper<LinkedDefect>
    {

        /// <summary>
        /// A plain auto-property held on the view model: setting it raises no PropertyChanged and
        /// makes no dirty call, so a bound control won't see later changes on its own.
        /// </summary>
        public string VesselId { get; set; }


        /// <summary>
        ///generated summary for LinkedDefect.DefectNumber <see cref="LinkedDefect.DefectNumber"/>
        /// </summary>
        public string DefectNumber
        {
            // Returns null instead of throwing when no entity is attached, so bindings on an empty
            // wrapper show nothing.
            get { return Entity != null ? Entity.DefectNumber : null; }
            set
            {
                // Assignments made while no entity is attached are discarded without notification,
                // so both the view and the entity stay as they were.
                if (Entity != null)
                {
                    // Static object.Equals compares by content and treats two nulls as equal; for
                    // example, null over null is no change, while null over an empty string is
                    // one.
                    if (!Equals(Entity.DefectNumber, value))
                    {
                        Entity.DefectNumber = value;
                        // Reached only on an actual change, so entering the current number again
                        // leaves the dirty handling untouched.
                        AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so bound controls refresh even when the
                    // value was the same.
                    RaisePropertyChanged(() => DefectNumber);
                }
            }
        }
        /// <summary>
        ///generated summary for LinkedDefect.DamageNumber <see cref="LinkedDefect.DamageNumber"/>
        /// </summary>
        public string DamageNumber
        {
            get { return Entity != null ? Entity.DamageNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DamageNumber, value))
                    {
                        Entity.DamageNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DamageNumber);
                }
            }
        }
        /// <summary>
        ///generated summary for LinkedDefect.Category <see cref="LinkedDefect.Category"/>
        /// </summary>
        public string Category
        {
            get { return Entity != null ? Entity.Category : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                    }
                    // Category is stored exactly as given; the setter trims nothing and checks the
                    // value against no list of allowed values.
                    RaisePropertyChanged(() => Category);
                }
            }
        }
        /// <summary>
        ///generated summary for LinkedDefect.DefectName <see cref="LinkedDefect.DefectName"/>
        /// </summary>
        public string DefectName
        {
            get { return Entity != null ? Entity.DefectName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectName, value))
                    {
                        Entity.DefectName = value;
                        AddConditionalIsDirty();
                    }
                    // DefectName and DefectNumber are independent fields, and changing one neither
                    // updates nor checks the other.
                    RaisePropertyChanged(() => DefectName);
                }
            }
        }
        /// <summary>
        ///generated summary for LinkedDefect.SiteType <see cref="LinkedDefect.SiteType"/>
        /// </summary>
        public string SiteType
        {
            get { return Entity != null ? Entity.SiteType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SiteType, value))
                    {
                        Entity.SiteType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteType);
                }
            }
        }
        /// <summary>
        ///generated summary for LinkedDefect.Priority <see cref="LinkedDefect.Priority"/>
        /// </summary>
        public string Priority
        {
            get { return Entity != null ? Entity.Priority : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Priority);
                }
            }
        }
        /// <summary>
        ///generated summary for LinkedDefect.DwoId <see cref="LinkedDefect.DwoId"/>
        /// </summary>
        public string DwoId
        {
            get { return Entity != null ? Entity.DwoId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DwoId);
                }
            }
        }
        /// <summary>
        ///generated summary for LinkedDefect.StatusShortCode <see cref="LinkedDefect.StatusShortCode"/>
        /// </summary>
        public string StatusShortCode
        {
            get { return Entity != null ? Entity.StatusShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    // The status short code and description are separate entity fields, and
                    // setting one leaves the other as it was.
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        /// <summary>
        ///generated summary for LinkedDefect.StatusDescription <see cref="LinkedDefect.StatusDescription"/>
        /// </summary>
        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        /// <summary>
        ///generated summary for LinkedDefect.DalIdCocStatus <see cref="LinkedDefect.DalIdCocStatus"/>
        /// </summary>
        public string DalIdCocStatus
        {
            get { return Entity != null ? Entity.DalIdCocStatus : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DalIdCocStatus, value))
                    {
                        Entity.DalIdCocStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DalIdCocStatus);
                }
            }
        }
        /// <summary>
        ///generated summary for LinkedDefect.PlannedFor <see cref="LinkedDefect.PlannedFor"/>
        /// </summary>
        public string PlannedFor
        {
            get { return Entity != null ? Entity.PlannedFor : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedFor, value))
                    {
                        Entity.PlannedFor = value;
                        AddConditionalIsDirty();
                    }
                    // PlannedFor is held as a string, so whatever text the view supplies goes into
                    // the entity unparsed.
                    RaisePropertyChanged(() => PlannedFor);
                }
            }
        }
        /// <summary>
        ///generated summary for LinkedDefect.ComponentName <see cref="LinkedDefect.ComponentName"/>
        /// </summary>
        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        /// <summary>
        ///generated summary for LinkedDefect.Responsibility <see cref="LinkedDefect.Responsibility"/>
        /// </summary>
        public string Responsibility
        {
            get { return Entity != null ? Entity.Responsibility : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Responsibility, value))
                    {
                        Entity.Responsibility = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Responsibility);
                }
            }
        }
        /// <summary>
        ///generated summary for LinkedDefect.DrqId <see cref="LinkedDefect.DrqId"/>
        /// </summary>
        public string DrqId
        {
            get { return Entity != null ? Entity.DrqId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrqId, value))
                    {
                        Entity.DrqId = value;
                        AddConditionalIsDirty();
                    }
                    // As with every entity property here, an equal value skips the entity write
                    // but still sends this notification, so PropertyChanged alone doesn't signal
                    // an edit.
                    RaisePropertyChanged(() => DrqId);
                }
            }
        }

        /// <summary>
        /// generated constructor for LinkedDefectViewModel
        /// </summary>
        /// <param name="entity">LinkedDefect object</param>
        /// <param name="context">navigationContext</param>
        public LinkedDefectViewModel(LinkedDefect entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// generated constructor for LinkedDefectViewModel
        /// </summary>
        /// <param name="entity">LinkedDefect object</param>
        /// <param name="context">navigationContext</param>
        ///<param name="isStartMarkingDirty">Start marking as dirty.</param>
        public LinkedDefectViewModel(LinkedDefect entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// generated constructor for LinkedDefectViewModel
        /// </summary>
        /// <param name="context">navigationContext</param>
        public LinkedDefectViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// generated constructor for LinkedDefectViewModel
        /// </summary>
        /// <param name="context">navigationContext</param>
        /// <param name="isStartMarkingDirty">Start marking as dirty.</param>
        public LinkedDefectViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LinkedDefect(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// generated constructor for LinkedDefectViewModel
        /// </summary>
        public LinkedDefectViewModel() { }

        /// <summary>
        /// Indicates linked defect is deleted or not.
        /// </summary>
        public bool IsDeleted
        {
            // Backed by a view-model field rather than the entity, so a deletion flag set here is
            // not written into the LinkedDefect and does not reach AddConditionalIsDirty.
            get { return _isDeleted; }
            // Set takes the field by reference and the property name from the lambda, keeping the
            // stored value and the notification together.
            set { Set(() => IsDeleted, ref _isDeleted, value); }
        }

        /// <summary>
        /// Indicates linked defect has correction action or not.
        /// </summary>
        public bool IsCorrectiveActionLinked
        {
            // Also view-model state only; nothing in this file sets it from the entity, so its
            // value is whatever was last assigned.
            get { return _isCorrectiveActionLinked; }
            // Follows the same pattern as IsDeleted, so bound controls can react when the flag is
            // switched.
            set { Set(() => IsCorrectiveActionLinked, ref _isCorrectiveActionLinked, value); }
        }

        /// <summary>
        /// Returns true unconditionally, so any check that consults it allows unmapping.
        /// </summary>
        private bool CanUnmap() { return true; }

            #region Free event handlers
            #endregion
    }
}
