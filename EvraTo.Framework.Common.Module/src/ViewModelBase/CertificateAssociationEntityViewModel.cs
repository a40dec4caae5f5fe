/*
 * Wraps a CertificateAssociationEntity. It tracks whether the association type is Sire and keeps
 * an integer association number alongside the dotted CraNumber text. OnInitialised derives IsSire
 * from CatId and the integer from the last segment of CraNumber. OnCatIdChanged recomputes IsSire
 * and rebuilds the displayed AssociationNumber, with a prefix chosen by type.
 * IsValidAssociationNumber checks the dotted text and, when it passes, writes it back to
 * CraNumber. The deleted, updated-on and row guid setters wrap the usual write-through in changing
 * and changed hooks.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq;

    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Certificate association entity view model
    /// </summary>
    public partial class CertificateAssociationEntityViewModel : BaseEntityWrapper<CertificateAssociationEntity>
    {
        private bool _isDuplicate;

        /// <summary>
        /// Has three states: true for the Sire type, false for any other non-blank type, and null
        /// when CatId is blank.
        /// </summary>
        private bool? _isSire;

        private string _associationNumber;

        /// <summary>
        /// The last dotted segment of CraNumber as an integer; it is used as the suffix when
        /// AssociationNumber is rebuilt.
        /// </summary>
        private int? _assocNumber;
        #region Public Properties

        /// <summary>
        /// Gets or sets the cra deleted.
        /// </summary>
        /// <value>
        /// The cra deleted.
        /// </value>
        public bool? CraDeleted
        {
            get { return Entity == null ? default(bool?) : Entity.CraDeleted; }
            set
            {
                if (Entity != null)
                {
                    // The changing hook receives the value by reference and may alter it before
                    // the comparison.
                    OnCraDeletedChanging(ref value);

                    if (!object.Equals(Entity.CraDeleted, value))
                    {
                        Entity.CraDeleted = value;
                        AddIsDirty();
                        OnCraDeletedChanged();
                    }

                    RaisePropertyChanged(() => this.CraDeleted);
                }
            }
        }
        /// <summary>
        /// Gets or sets the cra updated on.
        /// </summary>
        /// <value>
        /// The cra updated on.
        /// </value>
        public DateTime CraUpdatedOn
        {
            get { return Entity == null ? default(DateTime) : Entity.CraUpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    OnCraUpdatedOnChanging(ref value);
                    if (!object.Equals(Entity.CraUpdatedOn, value))
                    {
                        Entity.CraUpdatedOn = value;
                        AddIsDirty();
                        OnCraUpdatedOnChanged();
                    }

                    RaisePropertyChanged(() => this.CraUpdatedOn);
                }
            }
        }
        /// <summary>
        /// Gets or sets the rowguid.
        /// </summary>
        /// <value>
        /// The rowguid.
        /// </value>
        public Guid Rowguid
        {
            get { return Entity == null ? default(Guid) : Entity.Rowguid; }
            set
            {
                if (Entity != null)
                {
                    OnRowguidChanging(ref value);
                    if (!object.Equals(Entity.Rowguid, value))
                    {
                        Entity.Rowguid = value;
                        AddIsDirty();
                        OnRowguidChanged();
                    }

                    RaisePropertyChanged(() => this.Rowguid);
                }
            }
        }
        #endregion

        #region Private Methods
        private void OnInitialised()
        {
            // The field is written directly, so no property change is raised for it here.
            this._associationNumber = this.CraNumber;

            if (!string.IsNullOrWhiteSpace(this.CatId))
            {
                this.IsSire = this.CatId == EnumsHelper.GetKeyValue(CertificateAssociationTypes.Sire);
            }
            else
            {
                this.IsSire = null;
            }

            // Parsing is skipped when the type is unknown or CraNumber is blank, and _assocNumber
            // then keeps its current value.
            if (this.IsSire != null && !string.IsNullOrWhiteSpace(this.CraNumber))
            {
                // Takes everything after the last dot as the integer, for example
                // "2.1.7" gives 7. Convert.ToInt32 throws when that remainder is not a whole
                // number.
                this._assocNumber = Convert.ToInt32(this.CraNumber.Substring(this.CraNumber.LastIndexOf('.') + 1));
            }

            // Raised unconditionally because the field may have been written directly above.
            this.RaisePropertyChanged(() => this.AssocNumber);

            this.CreateValidations();
        }

        private void OnCatIdChanged()
        {
            if (!string.IsNullOrWhiteSpace(this.CatId))
            {
                this.IsSire = this.CatId == EnumsHelper.GetKeyValue(CertificateAssociationTypes.Sire);
            }
            else
            {
                this.IsSire = null;
            }

            // Rebuilds the displayed number so that its prefix follows the new type.
            this.SetAssociationNumber();
        }

        /// <summary>
        /// Sets the formatted association number.
        /// </summary>
        private void SetAssociationNumber()
        {
            if (this.IsSire != null)
            {
                // For example, AssocNumber 7 gives 2.1.7 for Sire and 1.1.7 otherwise. A null
                // AssocNumber yields just the prefix, 2.1. or 1.1., because a null int? converts
                // to an empty string.
                this.AssociationNumber = this.IsSire.GetValueOrDefault() ? "2.1." + this.AssocNumber.ToString() : "1.1." + this.AssocNumber.ToString();
            }
            else
            {
                this.AssociationNumber = null;
            }
        }

        private void CreateValidations()
        {
            this.AddPropertyValidation(() => this.CatId, () => string.IsNullOrWhiteSpace(this.CatId)
                                                    ? "Association type cannot be blank."
                                                    : this.IsDuplicate
                                                    ? "Association type already exist."
                                                    : string.Empty);

            // Only the integer part is required here; IsValidAssociationNumber checks the dotted
            // text.
            this.AddPropertyValidation(() => this.AssocNumber, () => this.AssocNumber == null
                                                    ? "Association number cannot be blank."
                                                    : string.Empty);

        }

        /// <summary>
        /// Returns true without changing anything when AssociationNumber is blank. Otherwise the
        /// trimmed text must split on dots into at least three non-blank, non-negative integer
        /// parts. On success the parts are rejoined with dots and written to CraNumber. For
        /// example, " 2.1.7 " stores 2.1.7, while 2..7 and 2.1.-3 return false and leave CraNumber
        /// as it was.
        /// </summary>
        private bool IsValidAssociationNumber()
        {
            if (!string.IsNullOrWhiteSpace(this.AssociationNumber))
            {
                string associationNo = this.AssociationNumber;
                string formattedAssociationNumber = null;

                associationNo = associationNo.Trim();
                if (associationNo.IndexOf('.') == -1)
                {
                    // Text without dots becomes two parts; for example 5 becomes 5.0, which still
                    // fails the three-part check below.
                    associationNo = associationNo + "." + "0";
                }

                string[] numberParts = associationNo.Split('.');
                if (numberParts.Count() >= 3)
                {
                    foreach (string part in numberParts)
                    {
                        if (!string.IsNullOrWhiteSpace(part))
                        {
                            int partNumber;
                            if (!int.TryParse(part, out partNumber))
                            {
                                return false;
                            }

                            if (int.TryParse(part, out partNumber) && int.Parse(part) < 0)
                            {
                                return false;
                            }

                            // A dot separator goes before every part except the first.
                            if (!string.IsNullOrWhiteSpace(formattedAssociationNumber))
                            {
                                formattedAssociationNumber = formattedAssociationNumber + ".";
                            }

                            formattedAssociationNumber = formattedAssociationNumber + part;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }

                // Reached only when every part passed, since any failure returns early.
                this.CraNumber = formattedAssociationNumber;
            }

            return true;
        }
        #endregion
    }
}
