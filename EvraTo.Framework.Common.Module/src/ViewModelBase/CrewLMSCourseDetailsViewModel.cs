/*
 * Exposes the fields of a crew course details entity as bindable properties that read from and
 * write straight through to the wrapped Entity. Each setter compares the new value with the stored
 * one, writes it and calls AddConditionalIsDirty only on a change, then raises PropertyChanged for
 * that property. While Entity is null, every getter returns null and every setter does nothing.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewLMSCourseDetailsViewModel : BaseEntityWrapper<CrewLMSCourseDetails>
    {
        public string CourseName
        {
            get 
            { 
                return Entity?.CourseName; 
            }
            set
            {
                // Without an entity the value is dropped and no change notification is raised, so
                // bindings keep showing null.
                if (Entity != null)
                {
                    // The static Equals treats two nulls as equal and tolerates a null on either
                    // side; setting "A" over "A" skips both the write and the dirty mark.
                    if (!Equals(Entity.CourseName, value))
                    {
                        Entity.CourseName = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the value was unchanged, so listeners get a
                    // notification on every assignment made while an entity is present.
                    RaisePropertyChanged(() => CourseName);
                }
            }
        }

        public string CourseReference
        {
            get 
            { 
                return Entity?.CourseReference; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CourseReference, value))
                    {
                        Entity.CourseReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CourseReference);
                }
            }
        }

        public DateTime? IssueDate
        {
            get 
            { 
                return Entity?.IssueDate; 
            }
            set
            {
                if (Entity != null)
                {
                    // Nullable dates are boxed before comparison, so null against null, or two
                    // equal DateTime values, count as unchanged.
                    if (!Equals(Entity.IssueDate, value))
                    {
                        Entity.IssueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IssueDate);
                }
            }
        }

        public string DocumentDescription
        {
            get 
            { 
                return Entity?.DocumentDescription; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentDescription, value))
                    {
                        Entity.DocumentDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentDescription);
                }
            }
        }

        public DateTime? ImportedOn
        {
            get 
            { 
                return Entity?.ImportedOn; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImportedOn, value))
                    {
                        Entity.ImportedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImportedOn);
                }
            }
        }
        public string CourseScore
        {
            get
            {
                // The score is passed through as a string, with no parsing or range check.
                return Entity?.CourseScore;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CourseScore, value))
                    {
                        Entity.CourseScore = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CourseScore);
                }
            }
        }
    }
}
