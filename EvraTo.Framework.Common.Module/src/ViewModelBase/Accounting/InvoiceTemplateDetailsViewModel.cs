/*
 * Exposes the fields of a wrapped InvoiceTemplateDetails entity as bindable properties of a view
 * model built on BaseEntityWrapper. Each getter reads straight from Entity and returns null or
 * false when no entity is attached. Each setter writes through to Entity, calls
 * AddConditionalIsDirty only when the stored value actually differs, and then raises a change
 * notification for that property. The class declares no fields of its own, so Entity is the only
 * state, and edits made here land on the same entity object anyone else holds. Constructors either
 * wrap an existing entity or create a blank one.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resources.Tooling;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Document;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    /// <summary>
    /// All twenty-one properties below follow one read-through/write-through pattern, so a change
    /// to that pattern has to be repeated in each of them.
    /// </summary>
    public class InvoiceTemplateDetailsViewModel : BaseEntityWrapper<InvoiceTemplateDetails>
    {
        #region Primitive Properties

    /// <summary>
    /// CmpId shows the pattern that every property here repeats: read from Entity, write to Entity,
    /// mark dirty on a real change, then notify.
    /// </summary>
    public string CmpId
    {
        // A null Entity yields null instead of throwing, so bindings can evaluate before an entity
        // is attached.
        get { return Entity != null ? Entity.CmpId : null; }
        set
        {
                // With no Entity the assignment is dropped silently and no notification is raised,
                // so the UI keeps showing the old value.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and accepts a null on either side,
                    // so clearing an already-null value counts as no change.
                    if (!object.Equals(Entity.CmpId, value))
                    {
                     
                        Entity.CmpId = value;
                                                // The dirty mark is reached only on a real change:
                                                // setting CmpId from "A" to "A" skips it, while "A"
                                                // to "B" stores the value and marks it.
                                                this.AddConditionalIsDirty();

                    }

                // The notification sits outside the equality check, so it fires on every set while
                // an entity is attached, even when the same value is repeated. The lambda names
                // the property without a string literal, so a rename keeps them in step.
                RaisePropertyChanged(() => this.CmpId);
                }
        }
    }

    public string Company
    {
        get { return Entity != null ? Entity.Company : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Company, value))
                    {
                     
                        Entity.Company = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.Company);
                }
        }
    }

    /// <summary>
    /// VTT_ID and VttId are separate properties backed by separate entity members, and writing one
    /// leaves the other untouched.
    /// </summary>
    public string VTT_ID
    {
        get { return Entity != null ? Entity.VTT_ID : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VTT_ID, value))
                    {
                     
                        Entity.VTT_ID = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VTT_ID);
                }
        }
    }

    public string VftId1
    {
        get { return Entity != null ? Entity.VftId1 : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VftId1, value))
                    {
                     
                        Entity.VftId1 = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VftId1);
                }
        }
    }

    public string VftId2
    {
        get { return Entity != null ? Entity.VftId2 : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VftId2, value))
                    {
                     
                        Entity.VftId2 = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VftId2);
                }
        }
    }

    public string VftId3
    {
        get { return Entity != null ? Entity.VftId3 : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VftId3, value))
                    {
                     
                        Entity.VftId3 = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VftId3);
                }
        }
    }

    public string VftId4
    {
        get { return Entity != null ? Entity.VftId4 : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VftId4, value))
                    {
                     
                        Entity.VftId4 = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VftId4);
                }
        }
    }

    public string VtdAdditionalDetail
    {
        get { return Entity != null ? Entity.VtdAdditionalDetail : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VtdAdditionalDetail, value))
                    {
                     
                        Entity.VtdAdditionalDetail = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VtdAdditionalDetail);
                }
        }
    }

    public string VtdFooterText1
    {
        get { return Entity != null ? Entity.VtdFooterText1 : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VtdFooterText1, value))
                    {
                     
                        Entity.VtdFooterText1 = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VtdFooterText1);
                }
        }
    }

    public string VtdFooterText2
    {
        get { return Entity != null ? Entity.VtdFooterText2 : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VtdFooterText2, value))
                    {
                     
                        Entity.VtdFooterText2 = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VtdFooterText2);
                }
        }
    }

    public string VtdFooterText3
    {
        get { return Entity != null ? Entity.VtdFooterText3 : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VtdFooterText3, value))
                    {
                     
                        Entity.VtdFooterText3 = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VtdFooterText3);
                }
        }
    }

    public string VtdFooterText4
    {
        get { return Entity != null ? Entity.VtdFooterText4 : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VtdFooterText4, value))
                    {
                     
                        Entity.VtdFooterText4 = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VtdFooterText4);
                }
        }
    }

    public bool VtdHeaderDescription
    {
        // For bool properties a null Entity reads as false, which cannot be told apart from a
        // stored false.
        get { return Entity != null ? Entity.VtdHeaderDescription : default(bool); }
        set
        {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value, so assigning true over true
                    // counts as no change and does not mark the model dirty.
                    if (!object.Equals(Entity.VtdHeaderDescription, value))
                    {
                     
                        Entity.VtdHeaderDescription = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VtdHeaderDescription);
                }
        }
    }

    public string VtdHeaderText
    {
        get { return Entity != null ? Entity.VtdHeaderText : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VtdHeaderText, value))
                    {
                     
                        Entity.VtdHeaderText = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VtdHeaderText);
                }
        }
    }

    public string VtdId
    {
        get { return Entity != null ? Entity.VtdId : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VtdId, value))
                    {
                     
                        Entity.VtdId = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VtdId);
                }
        }
    }

    public bool VtdInitial
    {
        get { return Entity != null ? Entity.VtdInitial : default(bool); }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VtdInitial, value))
                    {
                     
                        Entity.VtdInitial = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VtdInitial);
                }
        }
    }

    public string VtdText
    {
        get { return Entity != null ? Entity.VtdText : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VtdText, value))
                    {
                     
                        Entity.VtdText = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VtdText);
                }
        }
    }

    public string VttId
    {
        get { return Entity != null ? Entity.VttId : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VttId, value))
                    {
                     
                        Entity.VttId = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VttId);
                }
        }
    }

    public byte[] VttLogo
    {
        // The getter hands out the entity's own array, so edits to its elements bypass the setter
        // and never reach AddConditionalIsDirty or the notification.
        get { return Entity != null ? Entity.VttLogo : null; }
        set
        {
                if (Entity != null)
                {
                    // Arrays do not override Equals, so this compares references. Assigning a new
                    // array with identical bytes counts as a change, while assigning back the same
                    // array after editing it does not.
                    if (!object.Equals(Entity.VttLogo, value))
                    {
                     
                        Entity.VttLogo = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VttLogo);
                }
        }
    }

    public string VtdTemplateName
    {
        get { return Entity != null ? Entity.VtdTemplateName : null; }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VtdTemplateName, value))
                    {
                     
                        Entity.VtdTemplateName = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.VtdTemplateName);
                }
        }
    }

    /// <summary>
    /// IsDeleted only flips the flag on the entity; nothing in this class reacts to it beyond the
    /// dirty mark and the notification.
    /// </summary>
    public bool IsDeleted
    {
        get { return Entity != null ? Entity.IsDeleted : default(bool); }
        set
        {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                     
                        Entity.IsDeleted = value;
                                                this.AddConditionalIsDirty();

                    }

                RaisePropertyChanged(() => this.IsDeleted);
                }
        }
    }


        #endregion


        #region Custom Properties

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing entity and defaults isStartMarkingDirty to true by chaining to the
        /// three-argument overload.
        /// </summary>
        public InvoiceTemplateDetailsViewModel(InvoiceTemplateDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
 
        /// <summary>
        /// Passes false as the third base argument, where the blank-entity constructors pass true.
        /// The final true is the same in both.
        /// </summary>
        public InvoiceTemplateDetailsViewModel(InvoiceTemplateDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            
        }

        /// <summary>
        /// Creates a new entity through the two-argument overload, again defaulting
        /// isStartMarkingDirty to true.
        /// </summary>
        public InvoiceTemplateDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }
 
        /// <summary>
        /// A fresh InvoiceTemplateDetails is built for each instance, so two view models created
        /// this way never share an entity.
        /// </summary>
        public InvoiceTemplateDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InvoiceTemplateDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Runs only the base parameterless constructor and attaches no entity here. While Entity
        /// stays null, every getter returns null or false and every setter does nothing.
        /// </summary>
        public InvoiceTemplateDetailsViewModel()
        {
        }
 
        #endregion
    }
}
