/*
 * Exposes a HotelDefectJobDescriptionResponse record to bindings as change-notifying properties,
 * and derives one display-only value from it. Each entity-backed getter reads through to Entity.
 * Each setter writes the value back and, when it differs, calls AddConditionalIsDirty before
 * raising PropertyChanged. At construction, OnInitialised joins JobGuidelineTemplateText and
 * JobDescription, runs the result through Model.SharedFunctions.GetJobDescriptionInHtmlFormat and
 * caches it in _officeJobDescription. OfficeJobDescription returns that cache, which is not
 * rebuilt when either source property changes later.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Contracts.Custom.HotelDefectManager;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HotelDefectJobDescriptionResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<HotelDefectJobDescriptionResponse>
    {
        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HotelDefectJobDescriptionResponseViewModel(HotelDefectJobDescriptionResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // Runs after base(entity, context) has completed, so the cached description is built
            // once from the record's values at construction time.
            OnInitialised();
        }

        /// <summary>
        /// Backing store for OfficeJobDescription, kept outside Entity; its setter never calls
        /// AddConditionalIsDirty.
        /// </summary>
        private string _officeJobDescription;
        //Entity props

        public string JobId
        {
            get
            {
                // With no wrapped record the getter yields null instead of throwing; every
                // entity-backed property below uses the same guard.
                return (Entity != null) ? Entity.JobId : null;
            }
            set
            {
                // A null Entity makes the setter a silent no-op: the value is dropped and no
                // PropertyChanged is raised.
                if (Entity != null)
                {
                    // Strings compare by value here, so assigning "A1" over "A1" skips both the
                    // write and the dirty mark.
                    if (!Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bindings refresh on every
                    // assignment while dirty state changes only on a real edit.
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public string JobName
        {
            get
            {
                return (Entity != null) ? Entity.JobName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public string JobDescriptionId
        {
            get
            {
                return (Entity != null) ? Entity.JobDescriptionId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobDescriptionId, value))
                    {
                        Entity.JobDescriptionId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobDescriptionId);
                }
            }
        }

        public string JobDescription
        {
            get
            {
                return (Entity != null) ? Entity.JobDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        public string JobType
        {
            get
            {
                return (Entity != null) ? Entity.JobType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        public string JobGuidelineTemplateId
        {
            get
            {
                return (Entity != null) ? Entity.JobGuidelineTemplateId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobGuidelineTemplateId, value))
                    {
                        Entity.JobGuidelineTemplateId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobGuidelineTemplateId);
                }
            }
        }

        public string JobGuidelineTemplateText
        {
            get
            {
                return (Entity != null) ? Entity.JobGuidelineTemplateText : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobGuidelineTemplateText, value))
                    {
                        Entity.JobGuidelineTemplateText = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobGuidelineTemplateText);
                }
            }
        }

        public bool IsCritical
        {
            get
            {
                // default(bool) is false, so a missing record reads as not critical.
                return (Entity != null) ? Entity.IsCritical : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// Fills the cache from the current record and then notifies bindings that
        /// OfficeJobDescription has a value.
        /// </summary>
        private void OnInitialised()
        {
            _officeJobDescription = GetOfficeJobDescription();
            RaisePropertyChanged(() => OfficeJobDescription);
        }

        private string GetOfficeJobDescription()
        {
            string officeJobDescription = string.Empty;
            // A null, empty or whitespace JobDescription returns string.Empty even when guideline
            // template text exists, and no HTML conversion is done.
            if (!string.IsNullOrWhiteSpace(this.JobDescription))
            {
                // Template text comes first, then a line break, then the description: "Check
                // valve" and "Replace seal" give "Check valve", a newline, then "Replace seal". A
                // null template concatenates as empty, which leaves a leading line break.
                officeJobDescription = (JobGuidelineTemplateText + Environment.NewLine + JobDescription);

                // Conversion happens only here, so the cached value holds the formatted result
                // rather than the raw joined text.
                officeJobDescription = Model.SharedFunctions.GetJobDescriptionInHtmlFormat(officeJobDescription);
            }

            return officeJobDescription;
        }

        /// <summary>
        /// Returns the cache; later edits to JobDescription or JobGuidelineTemplateText show up
        /// only if a new value is assigned here.
        /// </summary>
        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set
            {
                // Stored only in the wrapper; the wrapped record is left untouched.
                _officeJobDescription = value;
                RaisePropertyChanged(() => OfficeJobDescription);
            }
        }
    }
}
