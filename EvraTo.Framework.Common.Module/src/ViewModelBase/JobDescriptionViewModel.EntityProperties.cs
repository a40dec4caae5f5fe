/*
 * Wraps a JobDescription for editing through four string properties. Each setter writes to the
 * entity and calls AddIsDirty on a real change. Around each assignment it runs a Changing hook,
 * which may alter the value, and a Changed hook. The context-only constructor creates an empty
 * JobDescription and runs OnCreated and then OnInitialised. The entity constructor runs only
 * OnInitialised, and the parameterless one runs neither.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Txt;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Unlike the other wrappers here, its setters call AddIsDirty rather than
    /// AddConditionalIsDirty. It also registers validation rules for the guideline and the
    /// description.
    /// </summary>
    public partial class JobDescriptionViewModel : BaseEntityWrapper<JobDescription>
    {
        //Constructor parameters (entity, context)
        public JobDescriptionViewModel(JobDescription entity, INavigationContext context) : base(entity, context, false, true)
        {
            // Validation is registered in OnInitialised, so an instance made with the
            // parameterless constructor has no rules for PgtId or Description.
            OnInitialised();
        }

        //Constructor parameter (context):
        public JobDescriptionViewModel(INavigationContext context) : base(new JobDescription(), context, true, true)
        {
            // OnCreated runs only for a newly created entity, and it runs before the validation
            // setup; its body is empty.
            OnCreated();
            OnInitialised();
        }

        #region Constructors
        /// <summary>
        /// Leaves Entity to whatever the base default gives. If Entity is null, every getter
        /// returns null and every setter ignores its value.
        /// </summary>
        public JobDescriptionViewModel()
        {
        }
        #endregion //Constructors

        #region Functions

        public void OnCreated()
        {
        }

        public void OnInitialised()
        {
            // Calling OnInitialised again calls CreateValidation again.
            CreateValidation();
        }
        #endregion //Functions

        #region Properties

        /// <summary>
		/// Sets and gets the PjdId. 
        /// </summary>
        public string PjdId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PjdId;
            }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook receives the value by ref and runs before the comparison.
                    // Whatever it leaves in value is what gets compared, stored and reported.
                    OnPjdIdChanging(ref value);
                    if (!object.Equals(Entity.PjdId, value))
                    {
                        Entity.PjdId = value;
                        AddIsDirty();
                        // Runs only after a real change, once the dirty mark is set and before the
                        // notification.
                        OnPjdIdChanged();
                    }
                    // Raised on every assignment, including one that stores nothing, so bindings
                    // refresh even for an equal value.
                    RaisePropertyChanged(() => PjdId);
                }
            }
        }

        /// <summary>
		/// Sets and gets the Description. 
        /// </summary>
        public string Description
        {
            get
            {
                return Entity == null ? default(string) : Entity.Description;
            }
            set
            {
                if (Entity != null)
                {
                    // Same order as PjdId: the Changing hook, then the compare, store, dirty mark,
                    // the Changed hook and the notification.
                    OnDescriptionChanging(ref value);
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddIsDirty();
                        OnDescriptionChanged();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
		/// Sets and gets the PgtId. 
        /// </summary>
        public string PgtId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PgtId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPgtIdChanging(ref value);
                    if (!object.Equals(Entity.PgtId, value))
                    {
                        Entity.PgtId = value;
                        AddIsDirty();
                        OnPgtIdChanged();
                    }
                    RaisePropertyChanged(() => PgtId);
                }
            }
        }

        /// <summary>
		/// Sets and gets the GuidelineText. 
        /// </summary>
        public string GuidelineText
        {
            get
            {
                return Entity == null ? default(string) : Entity.GuidelineText;
            }
            set
            {
                if (Entity != null)
                {
                    OnGuidelineTextChanging(ref value);
                    if (!object.Equals(Entity.GuidelineText, value))
                    {
                        Entity.GuidelineText = value;
                        AddIsDirty();
                        OnGuidelineTextChanged();
                    }
                    RaisePropertyChanged(() => GuidelineText);
                }
            }
        }
        #endregion //Properties

        #region Property Events
        /// <summary>
        /// Every hook below has an empty body. Each setter therefore behaves as a plain compare,
        /// store, dirty mark and notify, with the value passing through unchanged.
        /// </summary>
        public void OnPjdIdChanging(ref string value)
        {
        }

        public void OnPjdIdChanged()
        {
        }

        public void OnDescriptionChanging(ref string value)
        {
        }

        public void OnDescriptionChanged()
        {
        }

        public void OnPgtIdChanging(ref string value)
        {
        }

        public void OnPgtIdChanged()
        {
        }

        public void OnGuidelineTextChanging(ref string value)
        {
        }

        public void OnGuidelineTextChanged()
        {
        }
        #endregion Property Events

        #region Relay Properties
        #endregion Relay Properties
    }
}
