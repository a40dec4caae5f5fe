/*
 * Wraps a BiReportConfiguration entity so that a view can bind to, edit and validate it. Each
 * public property reads through to the wrapped Entity. On a set, the property writes the value
 * back, calls AddConditionalIsDirty only when the value really changed, and then raises a change
 * notification. Two validators make the workspace and report ids required when BrcIsPowerBiReport
 * is true and limit them to 50 characters. Validation rules are registered by the constructor that
 * takes an existing entity, after OnInitialised.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BiReportConfigurationViewModel:BaseEntityWrapper<BiReportConfiguration>
    {
        /// <summary>
        /// Links each id property to its validator through AddPropertyValidation, which takes the
        /// property as a lambda and the validator as a method group.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => BrcWorkspaceId, ValidateBrcWorkSpaceId);
            AddPropertyValidation(() => BrcReportId, ValidateBrcReportId);
        }

        /// <summary>
        /// Returns null when BrcReportId is acceptable, otherwise an error message. The id is
        /// required only when BrcIsPowerBiReport is exactly true, so a null or false flag lets it
        /// stay empty. For example, flag true with "  " gives the empty-id message, and a
        /// 51-character id gives the length message whatever the flag is.
        /// </summary>
        private string ValidateBrcReportId()
        {
            // The flag is a bool?, so comparing it with true treats null the same as false.
            if ((BrcIsPowerBiReport == true) && string.IsNullOrWhiteSpace(BrcReportId))
            {
                return "Report Id cannot be empty";
            }
            else if (!string.IsNullOrWhiteSpace(BrcReportId) && BrcReportId.Length > 50)
            {
                return "Input exceeds 50 characters";
            }
            return null;
        }

        /// <summary>
        /// Follows the same rules as ValidateBrcReportId, applied to BrcWorkspaceId: required only
        /// when the flag is true, with at most 50 characters once it holds non-whitespace text.
        /// </summary>
        private string ValidateBrcWorkSpaceId()
        {
            if ((BrcIsPowerBiReport == true) && string.IsNullOrWhiteSpace(BrcWorkspaceId))
            {
                return "Workspace Id cannot be empty";
            }
            else if (!string.IsNullOrWhiteSpace(BrcWorkspaceId) && BrcWorkspaceId.Length > 50)
            {
                return "Input exceeds 50 characters";
            }
            return null;
        }

        /// <summary>
        /// Each property below follows one pattern. The getter returns the type's default when
        /// Entity is null. The setter ignores the call entirely when Entity is null, with no write
        /// and no notification.
        /// </summary>
        public string BrcId
        {
            get
            {
                return Entity != null ? Entity.BrcId : default(string);
            }
            set
            {
                if (Entity != null)

                {
                    // object.Equals tolerates a null on either side, so setting null over null
                    // counts as unchanged and does not mark the wrapper dirty.
                    if (!object.Equals(Entity.BrcId, value))
                    {
                        Entity.BrcId = value;
                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value was unchanged, as long as
                    // Entity exists.
                    RaisePropertyChanged(() => BrcId);
                }
            }
        }

        /// <summary>
        /// This flag drives both validators. Setting it raises a notification only for itself and
        /// not for the id properties.
        /// </summary>
        public bool? BrcIsPowerBiReport
        {
            get
            {
                // A null Entity yields null here, which the validators treat like false.
                return Entity == null ? default(bool?) : Entity.BrcIsPowerBiReport;
            }
            set
            {
                if (Entity != null)

                {
                    if (!object.Equals(Entity.BrcIsPowerBiReport, value))
                    {
                        Entity.BrcIsPowerBiReport = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BrcIsPowerBiReport);
                }
            }
        }

        public string BrcReportId
        {
            get
            {
                return Entity != null ? Entity.BrcReportId : default(string);
            }
            set
            {
                if (Entity != null)

                {
                    if (!object.Equals(Entity.BrcReportId, value))
                    {
                        Entity.BrcReportId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BrcReportId);
                }
            }
        }

        public string BrcWorkspaceId
        {
            get
            {
                return Entity != null ? Entity.BrcWorkspaceId : default(string);
            }
            set
            {
                if (Entity != null)

                {
                    if (!object.Equals(Entity.BrcWorkspaceId, value))
                    {
                        Entity.BrcWorkspaceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BrcWorkspaceId);
                }
            }
        }

        public string Category
        {
            get
            {
                return Entity != null ? Entity.Category : default(string);
            }
            set
            {
                if (Entity != null)

                {
                    if (!object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Category);
                }
            }
        }

        /// <summary>
        /// ControlId is a value type, so a null Entity reads as Guid.Empty rather than null.
        /// </summary>
        public Guid ControlId
        {
            get
            {
                return Entity == null ? default(Guid) : Entity.ControlId;
            }
            set
            {
                if (Entity != null)

                {
                    // The Guid is boxed for object.Equals but compared by value, so an identical
                    // Guid does not mark the wrapper dirty.
                    if (!object.Equals(Entity.ControlId, value))
                    {
                        Entity.ControlId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ControlId);
                }
            }
        }

        public string DashboardId
        {
            get
            {
                return Entity != null ? Entity.DashboardId : default(string);
            }
            set
            {
                if (Entity != null)

                {
                    if (!object.Equals(Entity.DashboardId, value))
                    {
                        Entity.DashboardId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DashboardId);
                }
            }
        }

        /// <summary>
        /// A null Entity reads as false here.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : default(bool);
            }
            set
            {
                if (Entity != null)

                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// A null Entity reads as 0, which cannot be told apart from a real ordering of 0.
        /// </summary>
        public int Ordering
        {
            get
            {
                return Entity != null ? Entity.Ordering : default(int);
            }
            set
            {
                if (Entity != null)

                {
                    if (!object.Equals(Entity.Ordering, value))
                    {
                        Entity.Ordering = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Ordering);
                }
            }
        }

        public string ParamName1
        {
            get
            {
                return Entity != null ? Entity.ParamName1 : default(string);
            }
            set
            {
                if (Entity != null)

                {
                    if (!object.Equals(Entity.ParamName1, value))
                    {
                        Entity.ParamName1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParamName1);
                }
            }
        }

        public string ParamName2
        {
            get
            {
                return Entity != null ? Entity.ParamName2 : default(string);
            }
            set
            {
                if (Entity != null)

                {
                    if (!object.Equals(Entity.ParamName2, value))
                    {
                        Entity.ParamName2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParamName2);
                }
            }
        }

        public string ParamName3
        {
            get
            {
                return Entity != null ? Entity.ParamName3 : default(string);
            }
            set
            {
                if (Entity != null)

                {
                    if (!object.Equals(Entity.ParamName3, value))
                    {
                        Entity.ParamName3 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParamName3);
                }
            }
        }

        public string ParamName4
        {
            get
            {
                return Entity != null ? Entity.ParamName4 : default(string);
            }
            set
            {
                if (Entity != null)

                {
                    if (!object.Equals(Entity.ParamName4, value))
                    {
                        Entity.ParamName4 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParamName4);
                }
            }
        }

        public string ReportTitle
        {
            get
            {
                return Entity != null ? Entity.ReportTitle : default(string);
            }
            set
            {
                if (Entity != null)

                {
                    if (!object.Equals(Entity.ReportTitle, value))
                    {
                        Entity.ReportTitle = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportTitle);
                }
            }
        }

        public string Template
        {
            get
            {
                return Entity != null ? Entity.Template : default(string);
            }
            set
            {
                if (Entity != null)

                {
                    if (!object.Equals(Entity.Template, value))
                    {
                        Entity.Template = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Template);
                }
            }
        }

        public string Url
        {
            get
            {
                return Entity != null ? Entity.Url : default(string);
            }
            set
            {
                if (Entity != null)

                {
                    if (!object.Equals(Entity.Url, value))
                    {
                        Entity.Url = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Url);
                }
            }
        }
        /// <summary>
        /// Written in a different layout from the properties above, but it follows the same
        /// null-guard, compare, dirty and notify order.
        /// </summary>
        public string ControlName { 
            get 
            {
                return Entity != null ? Entity.ControlName : default(string);
            }
            set 
            { 
                if(Entity!= null)
                {
                    if(!object.Equals(Entity.ControlName, value))
                    {
                        Entity.ControlName= value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ControlName);
                }
            } 
        }

        /// <summary>
        /// Creates and wraps a fresh BiReportConfiguration and passes true as the base's third
        /// argument. This constructor calls OnInitialised but does not call AddValidationRules.
        /// </summary>
        public BiReportConfigurationViewModel(INavigationContext context, bool isStartMarkingDirty) : 
                base(new BiReportConfiguration(), context, true, isStartMarkingDirty, true)
        {
           OnInitialised();
        }

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public BiReportConfigurationViewModel(BiReportConfiguration entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the supplied entity and passes false as the base's third argument. Validation
        /// rules are added after OnInitialised has run.
        /// </summary>
        public BiReportConfigurationViewModel(BiReportConfiguration entity, INavigationContext context, bool isStartMarkingDirty) :
                base(entity, context, false, isStartMarkingDirty, true)
        {
           OnInitialised();
           AddValidationRules();
        }

        /// <summary>
        /// Two wrappers count as equal when their BrcId values match, so two entities whose ids are
        /// both null also compare equal. This is an overload, not an override of object.Equals, so
        /// it applies only when the argument is statically typed as this view model.
        /// </summary>
        public bool Equals(BiReportConfigurationViewModel vm)
        {
            return object.Equals(vm.BrcId, BrcId);
        }
    }
}
