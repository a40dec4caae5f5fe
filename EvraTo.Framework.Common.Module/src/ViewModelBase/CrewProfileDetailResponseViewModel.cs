/*
 * Wraps a CrewProfileDetailResponse as a bindable view model whose eight string properties read
 * from and write to the entity held by the base class. Each setter copies a differing value onto
 * that entity, calls AddConditionalIsDirty, and then raises a property-changed notification that
 * names the property through a lambda. The class keeps no state of its own; the constructor hands
 * the entity and navigation context to the base.
 */
using System.Linq.Expressions;

using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase {
    /// <summary>
    /// Every property here follows the same getter and setter pattern, so a change to that pattern
    /// should be made to all eight alike.
    /// </summary>
    public class CrewProfileDetailResponseViewModel
        : BaseEntityWrapper<CrewProfileDetailResponse> {

        #region Properties

        public string Identifier {
            get {
                // While no entity is wrapped, the getter yields null rather than throwing.
                return this.Entity != null ? this.Entity.Identifier : null;
            }
            set {
                // With no entity, the assignment is dropped, the dirty check is skipped and no
                // notification is raised, so bound controls keep showing null.
                if (this.Entity != null) {
                    // Object.Equals treats two nulls as equal and otherwise uses string value
                    // equality, which is ordinal and case-sensitive. Setting "abc" over "abc"
                    // changes nothing, while "ABC" over "abc" counts as a change and reaches
                    // AddConditionalIsDirty.
                    if (!System.Object.Equals(this.Entity.Identifier, value)) {
                        this.Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value was equal and nothing was
                    // written, so listeners can see it without any real change.
                    this.RaisePropertyChanged(() => this.Identifier);
                }
            }
        }

        public string FirstName {
            get {
                return this.Entity != null ? this.Entity.FirstName : null;
            }
            set {
                if (this.Entity != null) {
                    if (!System.Object.Equals(this.Entity.FirstName, value)) {
                        this.Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FirstName);
                }
            }
        }

        public string MiddleName {
            get {
                return this.Entity != null ? this.Entity.MiddleName : null;
            }
            set {
                if (this.Entity != null) {
                    if (!System.Object.Equals(this.Entity.MiddleName, value)) {
                        this.Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MiddleName);
                }
            }
        }

        public string LastName {
            get {
                return this.Entity != null ? this.Entity.LastName : null;
            }
            set {
                if (this.Entity != null) {
                    if (!System.Object.Equals(this.Entity.LastName, value)) {
                        this.Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LastName);
                }
            }
        }

        /// <summary>
        /// The rank and department properties use the same pattern, so a code and its description
        /// are compared, stored and notified independently of each other.
        /// </summary>
        public string RankShortCode {
            get {
                return this.Entity != null ? this.Entity.RankShortCode : null;
            }
            set {
                if (this.Entity != null) {
                    if (!System.Object.Equals(this.Entity.RankShortCode, value)) {
                        this.Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RankShortCode);
                }
            }
        }

        public string RankDescription {
            get {
                return this.Entity != null ? this.Entity.RankDescription : null;
            }
            set {
                if (this.Entity != null) {
                    if (!System.Object.Equals(this.Entity.RankDescription, value)) {
                        this.Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }

        public string DepartmentShortCode {
            get {
                return this.Entity != null ? this.Entity.DepartmentShortCode : null;
            }
            set {
                if (this.Entity != null) {
                    if (!System.Object.Equals(this.Entity.DepartmentShortCode, value)) {
                        this.Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepartmentShortCode);
                }
            }
        }

        public string DepartmentName {
            get {
                return this.Entity != null ? this.Entity.DepartmentName : null;
            }
            set {
                if (this.Entity != null) {
                    if (!System.Object.Equals(this.Entity.DepartmentName, value)) {
                        this.Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    // As in the other setters, the notification comes after the entity is updated,
                    // so a handler that reads DepartmentName gets the new value.
                    this.RaisePropertyChanged(() => this.DepartmentName);
                }
            }
        }

        #endregion


        /// <summary>
        /// The constructor adds nothing beyond the base constructor, which receives the entity that
        /// every property above reads and writes.
        /// </summary>
        public CrewProfileDetailResponseViewModel(CrewProfileDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
