/*
 * Wraps a logbook setup detail entity for a view, exposing its fields as change-notifying
 * properties that write through to the entity and call AddConditionalIsDirty only when the new
 * value differs from the stored one. The constructor runs OnInitialised, which, for a logbook that
 * is not activated, enables the selection checkbox, moves the stored start date into
 * MinLogbookDate and clears the start date, then registers the start date validation. That
 * validation reads IsLogbookSelected, IsActivated and MinLogbookDate together. Changing
 * IsLogbookSelected also raises LogbookStartDate, so a view bound to the start date picks up the
 * rule switching on or off.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EnvironmentLogbookSetupDetailResponseViewModel : BaseEntityWrapper<EnvironmentLogbookSetupDetailResponse>
    {
        private bool _isLogbookSeleted;
        /// <summary>
        /// Backing field for IsLogbookCheckEnable. Inside this class it is set to true only in
        /// OnInitialised for a logbook not yet activated; otherwise it keeps its default of false.
        /// </summary>
        private bool _isLogbookCheckEnable;
        /// <summary>
        /// Backing field for MinLogbookDate. It holds the start date that was stored before
        /// OnInitialised cleared it, and stays null for an activated logbook or one with no stored
        /// date.
        /// </summary>
        private DateTime? _minLogbookDate;

        /// <summary>
        /// Read-only and joined with a space, so a missing first or last name leaves a leading or
        /// trailing space.
        /// </summary>
        public string UserFullName
        {
            // The setters of UserFirstName and UserLastName raise notifications only for
            // themselves, not for UserFullName. With a first name but a null last name the result
            // is the first name followed by a space, because concatenating null adds nothing.
            get { return UserFirstName + " " + UserLastName; }
        }

        /// <summary>
        /// Returns an empty string when valid. Both rules apply only while the logbook is selected.
        /// </summary>
        private void CreateValidations()
        {
            // The blank check comes first, so a null start date never reaches the range
            // comparison. The lifted less-than compares the full date and time, while the message
            // shows only the long date. Example: with MinLogbookDate at 10 March 08:00, a start of
            // 10 March 07:00 fails, yet the message names 10 March as the limit.
            AddPropertyValidation(() => LogbookStartDate, () =>
            {
               // First rule: a selected logbook needs a start date. Second rule: for a logbook not
               // yet activated, the start date may not be earlier than MinLogbookDate. Example:
               // with MinLogbookDate of 10 March, a start date of 9 March fails and 10 March
               // passes. If MinLogbookDate is null, only the blank check applies.
               return IsLogbookSelected && !LogbookStartDate.HasValue ? "Start date time cannot be blank."
                    : MinLogbookDate.HasValue && !IsActivated && IsLogbookSelected && LogbookStartDate < MinLogbookDate ? $"Start date time cannot be less than {MinLogbookDate.Value.ToLongDateString()}." : string.Empty;
            });
        }

        #region Public Properties
        /// <summary>
        /// Each entity-backed property below follows the same pattern. A read with no entity gives
        /// the type's default, and a write with no entity is dropped with no notification at all.
        /// </summary>
        public string LogbookTypeId
        {
            get
            {
                return Entity != null ? Entity.LogbookTypeId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogbookTypeId, value))
                    {
                        Entity.LogbookTypeId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookTypeId);
                }
            }
        }

        public string LogbookTypeName
        {
            get
            {
                return Entity != null ? Entity.LogbookTypeName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogbookTypeName, value))
                    {
                        Entity.LogbookTypeName = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookTypeName);
                }
            }
        }

        public string AnnexureId
        {
            get
            {
                return Entity != null ? Entity.AnnexureId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AnnexureId, value))
                    {
                        Entity.AnnexureId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AnnexureId);
                }
            }
        }

        /// <summary>
        /// Equals boxes both decimals and compares their numeric value, so writing 1.00 over a
        /// stored 1.0 is not a change. The entity keeps 1.0 and nothing is marked dirty, but the
        /// notification is still raised.
        /// </summary>
        public decimal? SortOrder
        {
            get
            {
                return Entity != null ? Entity.SortOrder : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortOrder);
                }
            }
        }

        /// <summary>
        /// With no entity this reads 0, the default for int. A write of 0 is then dropped like any
        /// other write.
        /// </summary>
        public int DisplayOrder
        {
            get
            {
                return Entity != null ? Entity.DisplayOrder : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DisplayOrder, value))
                    {
                        Entity.DisplayOrder = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DisplayOrder);
                }
            }
        }

        /// <summary>
        /// The same boxed Equals check applies to this int, so writing the current count again only
        /// raises the notification and leaves the dirty state unchanged.
        /// </summary>
        public int PendingCount
        {
            get
            {
                return Entity != null ? Entity.PendingCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PendingCount, value))
                    {
                        Entity.PendingCount = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingCount);
                }
            }
        }

        public int ApprovalPendingCount
        {
            get
            {
                return Entity != null ? Entity.ApprovalPendingCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovalPendingCount, value))
                    {
                        Entity.ApprovalPendingCount = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovalPendingCount);
                }
            }
        }

        public DateTime? LogbookStartDate
        {
            get
            {
                return Entity != null ? Entity.LogbookStartDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // Dirty is set only on a real change, while the change notification is raised
                    // on every set.
                    if (!Equals(Entity.LogbookStartDate, value))
                    {
                        Entity.LogbookStartDate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookStartDate);
                }
            }
        }

        public string UserFirstName
        {
            get
            {
                return Entity != null ? Entity.UserFirstName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserFirstName, value))
                    {
                        Entity.UserFirstName = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserFirstName);
                }
            }
        }

        public string UserLastName
        {
            get
            {
                return Entity != null ? Entity.UserLastName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserLastName, value))
                    {
                        Entity.UserLastName = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserLastName);
                }
            }
        }

        public string RoleIdentifier
        {
            get
            {
                return Entity != null ? Entity.RoleIdentifier : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RoleIdentifier, value))
                    {
                        Entity.RoleIdentifier = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RoleIdentifier);
                }
            }
        }

        public string PrimaryRole
        {
            get
            {
                return Entity != null ? Entity.PrimaryRole : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PrimaryRole, value))
                    {
                        Entity.PrimaryRole = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrimaryRole);
                }
            }
        }

        public string RankId
        {
            get
            {
                return Entity != null ? Entity.RankId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string RankShortCode
        {
            get
            {
                return Entity != null ? Entity.RankShortCode : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                return Entity != null ? Entity.RankDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string PathToStorePDF
        {
            get
            {
                return Entity != null ? Entity.PathToStorePDF : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PathToStorePDF, value))
                    {
                        Entity.PathToStorePDF = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PathToStorePDF);
                }
            }
        }

        /// <summary>
        /// Starts false, so the start date rules stay inactive until the logbook is selected.
        /// Unlike the entity-backed properties, this value lives only in the view model and is not
        /// written to the entity.
        /// </summary>
        private bool _isLogbookSelected;

        /// <summary>
        /// Whether the logbook is ticked for setup; a ticked logbook needs a start date, so the
        /// start date is re-validated on each change.
        /// </summary>
        public bool IsLogbookSelected
        {
            get { return _isLogbookSelected; }
            set
            {
                // Set raises the IsLogbookSelected notification itself and returns false when the
                // value is unchanged. Re-selecting an already selected logbook therefore does not
                // raise LogbookStartDate again.
                if (Set(() => IsLogbookSelected, ref _isLogbookSelected, value))
                {
                    RaisePropertyChanged(() => LogbookStartDate);
                }
            }
        }

        /// <summary>
        /// Controls setup in OnInitialised: an activated logbook keeps its stored start date and is
        /// not held to the minimum date rule.
        /// </summary>
        public bool IsActivated
        {
            get
            {
                // With no entity this reads false, so OnInitialised takes the not-activated path.
                // MinLogbookDate then receives null, and the clearing write to LogbookStartDate is
                // dropped.
                return Entity != null ? Entity.IsActivated : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActivated, value))
                    {
                        Entity.IsActivated = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActivated);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }



        #endregion

        #region

        /// <summary>
        /// For a logbook not yet activated, the stored start date becomes the lowest date allowed,
        /// and the field is cleared so the user has to pick a date again. Validations are added
        /// after this, so clearing the date does not trigger them before they exist.
        /// </summary>
        private void OnInitialised()
        {
            if (!IsActivated)
            {
                // An activated logbook never reaches this line, so its checkbox flag keeps its
                // default of false.
                IsLogbookCheckEnable = true;
                // MinLogbookDate has to be copied before LogbookStartDate is set to null; in the
                // other order the minimum would be lost.
                MinLogbookDate = LogbookStartDate;
                // Because this goes through the property setter, the entity becomes dirty right
                // after it is initialised whenever a start date was stored.
                LogbookStartDate = null;
            }
            // This runs for every logbook, but the rules only take effect once IsLogbookSelected
            // is true.
            CreateValidations();
        }

        #endregion

        public bool IsLogbookCheckEnable
        {
            get { return _isLogbookCheckEnable; }
            // No equality check is made here: every assignment raises the notification, even when
            // the value is the same. This differs from IsLogbookSelected, which uses Set.
            set
            {
                _isLogbookCheckEnable = value;
                RaisePropertyChanged(() => IsLogbookCheckEnable);
            }
        }

        public DateTime? MinLogbookDate
        {
            get { return _minLogbookDate; }
            // Setting a new minimum raises only this notification, not one for LogbookStartDate. A
            // start date already entered is therefore not re-notified when the minimum changes.
            set
            {
                _minLogbookDate = value;
                RaisePropertyChanged(() => MinLogbookDate);
            }
        }

        /// <summary>
        /// isNew is passed on to the base unchanged.
        /// </summary>
        public EnvironmentLogbookSetupDetailResponseViewModel(EnvironmentLogbookSetupDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            // OnInitialised runs after the base constructor has received the entity, because it
            // reads IsActivated and LogbookStartDate through properties that read the entity.
            OnInitialised();
        }
    }
}
