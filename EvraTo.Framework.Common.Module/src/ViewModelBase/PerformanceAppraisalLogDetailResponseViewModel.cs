/*
 * Wraps a PerformanceAppraisalLogDetailResponse entity and exposes its log fields as bindable
 * properties: local and UTC time, action, description, old and new values, user name and role.
 * Each getter reads through to the wrapped Entity and falls back to a default when no entity is
 * set. Each setter writes through only when an entity exists, calls AddConditionalIsDirty only
 * when the value actually differs, and then raises a change notification for that property. The
 * view model keeps no state of its own beyond the Entity from BaseEntityWrapper, so an entity must
 * be assigned before any setter has an effect.
 */
using System;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PerformanceAppraisalLogDetailResponseViewModel  : BaseEntityWrapper<PerformanceAppraisalLogDetailResponse>
    {
        #region Constructor
        #endregion
        
        public DateTime LogDateLocal
        {
            // With no entity this returns default(DateTime), which is DateTime.MinValue rather
            // than null, so a bound view cannot tell a missing entity from a genuine minimum date.
            get => Entity?.LogDateLocal ?? default(DateTime);
            set
            {
                // With no entity the assignment is silently dropped and no notification is raised.
                if (Entity != null)
                {
                    // The static object.Equals boxes both DateTime values and compares them by
                    // value, so reassigning the same instant does not mark the entity dirty.
                    if (!Equals(Entity.LogDateLocal, value))
                    {
                        Entity.LogDateLocal = value;
                        AddConditionalIsDirty();
                    }

                    // This sits outside the inequality check, so listeners are notified on every
                    // assignment, even one that changes nothing.
                    RaisePropertyChanged(()=> LogDateLocal);     
                }  
            }
        }

        public DateTime? LogDateUTC
        {
            // This returns null both when the entity is missing and when its UTC stamp is unset,
            // and callers cannot tell the two apart.
            get => Entity?.LogDateUTC;
            set
            {
                if (Entity != null)
                {
                    // A null Nullable boxes to a null reference, so null over null counts as equal
                    // and skips dirty marking, while null to a value counts as a change.
                    if (!Equals(Entity.LogDateUTC, value))
                    {
                        Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> LogDateUTC);     
                }  
            }
        }

        public string Action
        {
            get => Entity?.Action;
            set
            {
                if (Entity != null)
                {
                    // Strings are compared by content, so an equal copy is not a change, but "a"
                    // versus "A", or null versus an empty string, is.
                    if (!Equals(Entity.Action, value))
                    {
                        Entity.Action = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> Action);     
                }  
            }
        }

        public string Description
        {
            get => Entity?.Description;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> Description);     
                }  
            }
        }

        public string NewValue {
            get => Entity?.NewValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewValue, value))
                    {
                        Entity.NewValue = value;
                        // OldValue and NewValue are set independently, and nothing here compares
                        // them or keeps them consistent.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> NewValue);     
                }  
            }
        }

        public string OldValue
        {
            get => Entity?.OldValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OldValue, value))
                    {
                        Entity.OldValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> OldValue);     
                }  
            }
        }

        public string UserName
        {
            get => Entity?.UserName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> UserName);     
                }  
            }
        }

        public string UserRole
        {
            get => Entity?.UserRole;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(()=> UserRole);     
                }  
            }
        }

        #region Overrides

        #endregion

        #region Events
        #endregion
    }
}
