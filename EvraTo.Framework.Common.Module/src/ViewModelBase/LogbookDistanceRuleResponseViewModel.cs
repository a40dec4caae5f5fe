/*
 * Exposes the fields of a LogbookDistanceRuleResponse entity as bindable properties. Each property
 * reads from and writes through to the Entity held by the BaseEntityWrapper base class. Every
 * property follows the same path. The getter falls back to a default when Entity is null. When
 * Entity is non-null, the setter stores a changed value, calls AddConditionalIsDirty, and then
 * calls RaisePropertyChanged. Eight properties are strings; MinDistanceFromLand is a nullable
 * decimal.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// No field is declared here. All values live on the base wrapper's Entity, which every getter
    /// and setter checks for null before touching it.
    /// </summary>
    public class LogbookDistanceRuleResponseViewModel : BaseEntityWrapper<LogbookDistanceRuleResponse>
    {

        public string ElrId 
        {
            // While Entity is null the getter yields null rather than throwing, so a binding can
            // read the property at any time.
            get { return this.Entity != null ? this.Entity.ElrId : null; }
            set
            {
                // When Entity is null the assignment is dropped without notice: nothing is stored,
                // nothing is marked and no change notification is raised.
                if (this.Entity != null)
                {
                    // object.Equals compares strings by value and case-sensitively. Assigning
                    // "abc" over "abc" leaves the entity untouched and skips
                    // AddConditionalIsDirty, while "ABC" over "abc" counts as a change.
                    if (!object.Equals(this.Entity.ElrId, value))
                    {
                        this.Entity.ElrId = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notification sits outside the equality check, so it fires on every
                    // assignment made while Entity is non-null, including ones that change
                    // nothing.
                    this.RaisePropertyChanged(() => this.ElrId);
                }
            }
        }

        public string EalId 
        {
            get { return this.Entity != null ? this.Entity.EalId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EalId, value))
                    {
                        this.Entity.EalId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EalId);
                }
            }
        }

        public string SewageType 
        {
            get { return this.Entity != null ? this.Entity.SewageType : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SewageType, value))
                    {
                        this.Entity.SewageType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SewageType);
                }
            }
        }

        public string RuleId 
        {
            get { return this.Entity != null ? this.Entity.RuleId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RuleId, value))
                    {
                        this.Entity.RuleId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RuleId);
                }
            }
        }

        public string Rule 
        {
            get { return this.Entity != null ? this.Entity.Rule : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Rule, value))
                    {
                        this.Entity.Rule = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Rule);
                }
            }
        }

        public string RuleDescription 
        {
            get { return this.Entity != null ? this.Entity.RuleDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RuleDescription, value))
                    {
                        this.Entity.RuleDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RuleDescription);
                }
            }
        }

        public string EntId 
        {
            get { return this.Entity != null ? this.Entity.EntId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EntId, value))
                    {
                        this.Entity.EntId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EntId);
                }
            }
        }

        public string VgtId 
        {
            get { return this.Entity != null ? this.Entity.VgtId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VgtId, value))
                    {
                        this.Entity.VgtId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VgtId);
                }
            }
        }

        /// <summary>
        /// This value is a nullable decimal, so null and any number are distinct values, and
        /// clearing it to null counts as a change.
        /// </summary>
        public decimal? MinDistanceFromLand 
        {
            // default(decimal?) is null, so the getter reports no value rather than zero when
            // Entity is null.
            get { return this.Entity != null ? this.Entity.MinDistanceFromLand : default(decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    // Both sides are boxed before comparison, and decimal equality ignores scale.
                    // Assigning 5.00 when the entity holds 5.0 is judged equal, so the entity
                    // keeps 5.0 and nothing is marked dirty.
                    if (!object.Equals(this.Entity.MinDistanceFromLand, value))
                    {
                        this.Entity.MinDistanceFromLand = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MinDistanceFromLand);
                }
            }
        }

    }
}
