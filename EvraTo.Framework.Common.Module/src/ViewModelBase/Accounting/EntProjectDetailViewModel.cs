/*
 * Wraps an entity project detail for editing. Its start and end dates write through to the entity,
 * and CreateValidationRule registers per-property rules in ValidationRules, keyed by property
 * name. The project name, status and start date rules each return an error message, or null when
 * the value is acceptable. The start-date rule also reads EndDate, so the two dates are checked
 * together.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Accounts;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class EntProjectDetailViewModel : BaseEntityWrapper<EntProjectDetail>
    {
        #region Field List
        EntityProjectStatus? _selectedProjectStatus;
        #endregion
        #region Public Properties
        public DateTime? StartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.StartDate; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        public DateTime? EndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.EndDate; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
        #endregion

        #region Validation
        /// <summary>
        /// The rules are closures over the properties, so they read current values each time they
        /// are evaluated and are not a snapshot taken at registration.
        /// </summary>
        private void CreateValidationRule()
        {
            // Whitespace-only names are rejected along with null and empty ones.
            ValidationRules.Add(GetPropertyName(() => ProjectDesc), () =>
            {                
                if (string.IsNullOrWhiteSpace(ProjectDesc))
                {
                    return "Project Name cannot be empty";
                }
                return null;
            });

            ValidationRules.Add(GetPropertyName(() => ProjectStatus), () =>
            {
                if (string.IsNullOrWhiteSpace(ProjectStatus))
                {
                    return "Status cannot be blank.";
                }
                return null;
            });

            // A missing start date is reported first. When both dates are present, a start later
            // than the end fails, equal dates pass, and a missing end date passes.
            ValidationRules.Add(GetPropertyName(() => StartDate), () =>
            {
                if (!StartDate.HasValue)
                {
                    return "Start date is mandatory.";
                }
                else if(StartDate.HasValue && EndDate.HasValue && StartDate.Value>EndDate.Value)
                {
                    return "Start date cannot be greater than end date.";
                }
                return null;
            });
        }
        #endregion
    }

}
