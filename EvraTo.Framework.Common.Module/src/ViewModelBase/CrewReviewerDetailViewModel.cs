/*
 * Wraps a CrewReviewerDetail entity for binding, passing reads and writes of each crew, rank and
 * user field through to the entity held by BaseEntityWrapper. AddConditionalIsDirty is called only
 * when a written value differs. Alongside these fields, a display name is kept in a private field.
 * Every constructor fills it once through OnInitialised, from the first, middle and last names
 * present at that moment. The four constructors differ in whether they wrap a given entity or
 * create a new CrewReviewerDetail, and in the value passed in the base's isStartMarkingDirty
 * position.
 */
using System;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewReviewerDetailViewModel : BaseEntityWrapper<CrewReviewerDetail>
    {

        #region Variables

        /// <summary>
        /// Lives on the view model only and is never copied into Entity.
        /// </summary>
        private string _fullName;

        #endregion

        #region Properties

        public string CrewId
        {
            // Returns null rather than throwing when no entity is wrapped; a setter on a null
            // Entity does nothing at all, not even raise a notification.
            get { return Entity != null ? Entity.CrewId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        /// <summary>
        /// Changing FirstName, MiddleName or LastName after construction does not rebuild FullName,
        /// which stays as OnInitialised left it.
        /// </summary>
        public string FirstName
        {
            get { return Entity != null ? Entity.FirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }
        public string MiddleName
        {
            get { return Entity != null ? Entity.MiddleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }
        public string LastName
        {
            get { return Entity != null ? Entity.LastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }
        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankId, value))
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
            get { return Entity != null ? Entity.RankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankShortCode, value))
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
            get { return Entity != null ? Entity.RankDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        public string UserId
        {
            get { return Entity != null ? Entity.UserId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserId);
                }
            }
        }
        public string UserDisplayName
        {
            get { return Entity != null ? Entity.UserDisplayName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UserDisplayName, value))
                    {
                        Entity.UserDisplayName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserDisplayName);
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Wraps an existing entity. The fourth base argument, which other constructors fill from
        /// isStartMarkingDirty, is fixed to true here.
        /// </summary>
        public CrewReviewerDetailViewModel(CrewReviewerDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// The only constructor that builds its own new entity, and the only one passing true as
        /// the third base argument.
        /// </summary>
        public CrewReviewerDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewReviewerDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        #region Initialization Function

        /// <summary>
        /// Builds FullName in steps, appending a space after any non-blank text before adding the
        /// next part. 'John', 'Paul', 'Smith' give 'John Paul Smith'. A blank first and middle name
        /// with 'Smith' gives 'Smith'. 'John' with a blank middle name and 'Smith' gives 'John',
        /// two spaces, then 'Smith', because both space steps see non-blank text.
        /// </summary>
        private void OnInitialised()
        {
            // Each of the six assignments goes through the FullName setter, so a property change
            // is raised for every step, not just the final value.
            FullName = "";
            FullName = !string.IsNullOrWhiteSpace(FirstName) ? FirstName : "";
            FullName = !string.IsNullOrWhiteSpace(FullName) ? FullName + " " : "";
            FullName = !string.IsNullOrWhiteSpace(MiddleName) ? FullName + MiddleName : FullName;
            FullName = !string.IsNullOrWhiteSpace(FullName) ? FullName + " " : "";
            FullName = !string.IsNullOrWhiteSpace(LastName) ? FullName + LastName : FullName;
        }

        #endregion


        /// <summary>
        /// Plain settable property: assigning it raises a change but touches neither Entity nor the
        /// dirty state.
        /// </summary>
        public string FullName
        {
            get { return _fullName; }
            set
            {
                _fullName = value;
                RaisePropertyChanged(() => FullName);
            }
        }

        /// <summary>
        /// Wraps an existing entity like the first constructor, but lets the caller choose the
        /// value passed in the isStartMarkingDirty position.
        /// </summary>
        public CrewReviewerDetailViewModel(CrewReviewerDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Delegates to the new-entity constructor with isStartMarkingDirty set to true.
        /// </summary>
        public CrewReviewerDetailViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}
