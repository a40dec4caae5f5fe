/*
 * Wraps one vessel's defect dashboard response so a dashboard row or card can bind to it. The
 * entity-backed properties read and write straight through to the wrapped entity, while the other
 * properties hold selection flags, crew names and child view models. Every constructor ends in
 * OnInitialised, which copies the entity's counts into landing-page tiles and builds the category,
 * planned-for, system-area, VOI and count child view models, all sharing one parameter dictionary.
 * Clicks on tiles and children come back through ActionMethod to the ActionCommandMethod delegate
 * set by the owner. Commands fetch senior officers or navigate away, and Cleanup tears the
 * children down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.ModuleNavigation.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    /// <summary>
    /// Defect Dashboard Response view model.
    /// </summary>
    public partial class DefectDashboardResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.DefectManager.DefectDashboardResponse>
    {
        #region Event Handling

        #region Property Change Method

        #region Vessel ID (Source: Automatic)

        /// <summary>
        /// Wrapped view model vessel ID field. 
        /// Property is automatically generated
        /// </summary>
        public string VesselId
        {
            // VesselId is copied once into the shared parameter dictionary by OnInitialised.
            // IsChecked, GetVesselMaster, ViewVOIDetails, NavigateVoyageReport and
            // GetVesselHeaderCraftDetails read it fresh on each use, so a later change reaches
            // them but not the dictionary.
            get
            {
                // Reads go straight to the wrapped entity. With no entity the getter returns null
                // rather than throwing, and every other entity-backed getter in this class falls
                // back to its type's default in the same way.
                return (Entity != null) ? Entity.VesselId : default(string);
            }
            set
            {
                // With no entity the assignment is dropped entirely. No hook runs, nothing is
                // marked dirty and no change notification is raised.
                if (Entity != null)
                {
                    // The Changing hook receives the value by reference, so it can replace the
                    // incoming value before the equality check sees it. Under C# partial-method
                    // rules, a hook with no implementing declaration is removed together with its
                    // call.
                    this.OnVesselIdChanging(ref value);
                    // object.Equals compares strings and boxed nullables by value. Assigning the
                    // same text again therefore skips the write, the dirty marking and the Changed
                    // hook. For example, setting "A" over "A" changes nothing, while setting "B"
                    // over "A" runs all three steps.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        this.OnVesselIdChanged();
                    }
                    // This notification sits outside the equality check, so bound views are told
                    // of a change on every assignment, even one that leaves the value as it was.
                    // Every entity-backed property below follows the same order: Changing hook,
                    // comparison, write, dirty mark, Changed hook, notification.
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        #endregion

        #region Vessel Name (Source: Automatic)

        /// <summary>
        /// Wrapped view model vessel name field. 
        /// Property is automatically generated
        /// </summary>
        public string VesselName
        {
            // VesselName is copied into the shared parameter dictionary and handed to each
            // category, planned-for and VOI child view model while OnInitialised builds them, so a
            // later rename reaches none of those. IsChecked and NavigateVoyageReport read it fresh
            // each time they run.
            get
            {
                return (Entity != null) ? Entity.VesselName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnVesselNameChanging(ref value);
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        this.OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        #endregion

        #region Vessel Description (Source: Automatic)

        /// <summary>
        /// Wrapped view model vessel description field. 
        /// Property is automatically generated
        /// </summary>
        public string VesselDescription
        {
            get
            {
                return (Entity != null) ? Entity.VesselDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnVesselDescriptionChanging(ref value);
                    if (!object.Equals(Entity.VesselDescription, value))
                    {
                        Entity.VesselDescription = value;
                        AddConditionalIsDirty();
                        this.OnVesselDescriptionChanged();
                    }
                    RaisePropertyChanged(() => this.VesselDescription);
                }
            }
        }

        #endregion

        #region Vessel Built Date (Source: Automatic)

        /// <summary>
        /// Wrapped view model vessel built date field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<DateTime> VesselBuiltDate
        {
            // OnInitialised computes VesselAge from this date once. NavigateVoyageReport passes
            // the current value on in the vessel preview it builds.
            get
            {
                return (Entity != null) ? Entity.VesselBuiltDate : default(Nullable<DateTime>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnVesselBuiltDateChanging(ref value);
                    if (!object.Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                        this.OnVesselBuiltDateChanged();
                    }
                    RaisePropertyChanged(() => this.VesselBuiltDate);
                }
            }
        }

        #endregion

        #region Is Next Position Available (Source: Automatic)

        /// <summary>
        /// Wrapped view model is next position available field. 
        /// Property is automatically generated
        /// </summary>
        public bool IsNextPositionAvailable
        {
            // VesselPosition maps this flag to a KPI on each read. True gives KPI.Right, and false
            // gives KPI.Wrong, which includes the no-entity default.
            get
            {
                return (Entity != null) ? Entity.IsNextPositionAvailable : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnIsNextPositionAvailableChanging(ref value);
                    if (!object.Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                        this.OnIsNextPositionAvailableChanged();
                    }
                    RaisePropertyChanged(() => this.IsNextPositionAvailable);
                }
            }
        }

        #endregion

        #region Due Count (Source: Automatic)

        /// <summary>
        /// Wrapped view model due count field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<int> DueCount
        {
            get
            {
                return (Entity != null) ? Entity.DueCount : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnDueCountChanging(ref value);
                    if (!object.Equals(Entity.DueCount, value))
                    {
                        Entity.DueCount = value;
                        AddConditionalIsDirty();
                        this.OnDueCountChanged();
                    }
                    RaisePropertyChanged(() => this.DueCount);
                }
            }
        }

        #endregion

        #region Overdue Count (Source: Automatic)

        /// <summary>
        /// Wrapped view model overdue count field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<int> OverdueCount
        {
            get
            {
                return (Entity != null) ? Entity.OverdueCount : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnOverdueCountChanging(ref value);
                    if (!object.Equals(Entity.OverdueCount, value))
                    {
                        Entity.OverdueCount = value;
                        AddConditionalIsDirty();
                        this.OnOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => this.OverdueCount);
                }
            }
        }

        #endregion

        #region Defect Rescheduled Count (Source: Automatic)

        /// <summary>
        /// Wrapped view model defect rescheduled count field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<int> DefectRescheduledCount
        {
            // Feeds the DefectRescheduled tile in OnInitialised, where a null count becomes 0.
            get
            {
                return (Entity != null) ? Entity.DefectRescheduledCount : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnDefectRescheduledCountChanging(ref value);
                    if (!object.Equals(Entity.DefectRescheduledCount, value))
                    {
                        Entity.DefectRescheduledCount = value;
                        AddConditionalIsDirty();
                        this.OnDefectRescheduledCountChanged();
                    }
                    RaisePropertyChanged(() => this.DefectRescheduledCount);
                }
            }
        }

        #endregion

        #region Open Defect Count (Source: Automatic)

        /// <summary>
        /// Wrapped view model open defect count field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<int> OpenDefectCount
        {
            // Becomes the number on the OpenDefect tile. It is separate from the Open child view
            // model, which is built from the entity's OpenCounts object instead.
            get
            {
                return (Entity != null) ? Entity.OpenDefectCount : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnOpenDefectCountChanging(ref value);
                    if (!object.Equals(Entity.OpenDefectCount, value))
                    {
                        Entity.OpenDefectCount = value;
                        AddConditionalIsDirty();
                        this.OnOpenDefectCountChanged();
                    }
                    RaisePropertyChanged(() => this.OpenDefectCount);
                }
            }
        }

        #endregion

        #region Closed Defect Count (Source: Automatic)

        /// <summary>
        /// Wrapped view model closed defect count field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<int> ClosedDefectCount
        {
            get
            {
                return (Entity != null) ? Entity.ClosedDefectCount : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnClosedDefectCountChanging(ref value);
                    if (!object.Equals(Entity.ClosedDefectCount, value))
                    {
                        Entity.ClosedDefectCount = value;
                        AddConditionalIsDirty();
                        this.OnClosedDefectCountChanged();
                    }
                    RaisePropertyChanged(() => this.ClosedDefectCount);
                }
            }
        }

        #endregion

        #region Off Hire Required Count (Source: Automatic)

        /// <summary>
        /// Wrapped view model off hire required count field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<int> OffHireRequiredCount
        {
            // Copied into the OffHireRequired tile during initialisation, with null read as 0.
            get
            {
                return (Entity != null) ? Entity.OffHireRequiredCount : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnOffHireRequiredCountChanging(ref value);
                    if (!object.Equals(Entity.OffHireRequiredCount, value))
                    {
                        Entity.OffHireRequiredCount = value;
                        AddConditionalIsDirty();
                        this.OnOffHireRequiredCountChanged();
                    }
                    RaisePropertyChanged(() => this.OffHireRequiredCount);
                }
            }
        }

        #endregion

        #region Order Count (Source: Automatic)

        /// <summary>
        /// Wrapped view model order count field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<int> OrderCount
        {
            // OnInitialised copies this count into Order.ValueData through Convert.ToInt32. Null
            // becomes 0 and 5 stays 5. The tile keeps that copy, so setting OrderCount afterwards
            // leaves the tile's number unchanged.
            get
            {
                return (Entity != null) ? Entity.OrderCount : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnOrderCountChanging(ref value);
                    if (!object.Equals(Entity.OrderCount, value))
                    {
                        Entity.OrderCount = value;
                        AddConditionalIsDirty();
                        this.OnOrderCountChanged();
                    }
                    RaisePropertyChanged(() => this.OrderCount);
                }
            }
        }

        #endregion

        #region Pending Coc Count (Source: Automatic)

        /// <summary>
        /// Wrapped view model pending coc count field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<int> PendingCocCount
        {
            // Copied into the PendingCoc tile at initialisation. Later changes here are not
            // reflected on that tile.
            get
            {
                return (Entity != null) ? Entity.PendingCocCount : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnPendingCocCountChanging(ref value);
                    if (!object.Equals(Entity.PendingCocCount, value))
                    {
                        Entity.PendingCocCount = value;
                        AddConditionalIsDirty();
                        this.OnPendingCocCountChanged();
                    }
                    RaisePropertyChanged(() => this.PendingCocCount);
                }
            }
        }

        #endregion

        #region Approved Coc Count (Source: Automatic)

        /// <summary>
        /// Wrapped view model approved coc count field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<int> ApprovedCocCount
        {
            // Copied into the ApprovedCoc tile at initialisation, with null read as 0.
            get
            {
                return (Entity != null) ? Entity.ApprovedCocCount : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnApprovedCocCountChanging(ref value);
                    if (!object.Equals(Entity.ApprovedCocCount, value))
                    {
                        Entity.ApprovedCocCount = value;
                        AddConditionalIsDirty();
                        this.OnApprovedCocCountChanged();
                    }
                    RaisePropertyChanged(() => this.ApprovedCocCount);
                }
            }
        }

        #endregion

        #region VOI Rating Value (Source: Automatic)

        /// <summary>
        /// Wrapped view model vOI rating value field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<int> VoiRatingValue
        {
            get
            {
                return (Entity != null) ? Entity.VoiRatingValue : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnVoiRatingValueChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingValue, value))
                    {
                        Entity.VoiRatingValue = value;
                        AddConditionalIsDirty();
                        this.OnVoiRatingValueChanged();
                    }
                    RaisePropertyChanged(() => this.VoiRatingValue);
                }
            }
        }

        #endregion

        #region VOI Rating Color (Source: Automatic)

        /// <summary>
        /// Wrapped view model vOI rating color field. 
        /// Property is automatically generated
        /// </summary>
        public string VoiRatingColor
        {
            get
            {
                return (Entity != null) ? Entity.VoiRatingColor : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnVoiRatingColorChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingColor, value))
                    {
                        Entity.VoiRatingColor = value;
                        AddConditionalIsDirty();
                        this.OnVoiRatingColorChanged();
                    }
                    RaisePropertyChanged(() => this.VoiRatingColor);
                }
            }
        }

        #endregion

        #region VOI Rating ID (Source: Automatic)

        /// <summary>
        /// Wrapped view model vOI rating ID field. 
        /// Property is automatically generated
        /// </summary>
        public string VoiRatingId
        {
            get
            {
                return (Entity != null) ? Entity.VoiRatingId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnVoiRatingIdChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingId, value))
                    {
                        Entity.VoiRatingId = value;
                        AddConditionalIsDirty();
                        this.OnVoiRatingIdChanged();
                    }
                    RaisePropertyChanged(() => this.VoiRatingId);
                }
            }
        }

        #endregion

        #region VOI Rating Impact (Source: Automatic)

        /// <summary>
        /// Wrapped view model vOI rating impact field. 
        /// Property is automatically generated
        /// </summary>
        public string VoiRatingImpact
        {
            get
            {
                return (Entity != null) ? Entity.VoiRatingImpact : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnVoiRatingImpactChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingImpact, value))
                    {
                        Entity.VoiRatingImpact = value;
                        AddConditionalIsDirty();
                        this.OnVoiRatingImpactChanged();
                    }
                    RaisePropertyChanged(() => this.VoiRatingImpact);
                }
            }
        }

        #endregion

        #region Approved Coc Defect Due In 7 Days Count (Source: Automatic)

        /// <summary>
        /// Wrapped view model approved coc defect due in 7 days count field. 
        /// Property is automatically generated
        /// </summary>
        public int ApprovedCocDefectDueIn7DaysCount
        {
            // Unlike the other counts this is a plain int, so its no-entity default is 0 rather
            // than null. It feeds the ApprovedCocInDueDays tile.
            get
            {
                return (Entity != null) ? Entity.ApprovedCocDefectDueIn7DaysCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnApprovedCocDefectDueIn7DaysCountChanging(ref value);
                    if (!object.Equals(Entity.ApprovedCocDefectDueIn7DaysCount, value))
                    {
                        Entity.ApprovedCocDefectDueIn7DaysCount = value;
                        AddConditionalIsDirty();
                        this.OnApprovedCocDefectDueIn7DaysCountChanged();
                    }
                    RaisePropertyChanged(() => this.ApprovedCocDefectDueIn7DaysCount);
                }
            }
        }

        #endregion

        #region Right Ship Value (Source: Automatic)

        /// <summary>
        /// Wrapped view model right ship value field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<decimal> RightShipValue
        {
            get
            {
                return (Entity != null) ? Entity.RightShipValue : default(Nullable<decimal>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnRightShipValueChanging(ref value);
                    if (!object.Equals(Entity.RightShipValue, value))
                    {
                        Entity.RightShipValue = value;
                        AddConditionalIsDirty();
                        this.OnRightShipValueChanged();
                    }
                    RaisePropertyChanged(() => this.RightShipValue);
                }
            }
        }

        #endregion

        #region GHG Rating (Source: Automatic)

        /// <summary>
        /// Wrapped view model gHG rating field. 
        /// Property is automatically generated
        /// </summary>
        public string GHGRating
        {
            // HasOtherRatings counts a GHG rating only when it has at least one non-whitespace
            // character. Null, empty and blank strings all count as absent.
            get
            {
                return (Entity != null) ? Entity.GHGRating : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnGHGRatingChanging(ref value);
                    if (!object.Equals(Entity.GHGRating, value))
                    {
                        Entity.GHGRating = value;
                        AddConditionalIsDirty();
                        this.OnGHGRatingChanged();
                    }
                    RaisePropertyChanged(() => this.GHGRating);
                }
            }
        }

        #endregion

        #region GHG Rating Background Color (Source: Automatic)

        /// <summary>
        /// Wrapped view model gHG rating background color field. 
        /// Property is automatically generated
        /// </summary>
        public string GHGRatingBackgroundColor
        {
            get
            {
                return (Entity != null) ? Entity.GHGRatingBackgroundColor : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnGHGRatingBackgroundColorChanging(ref value);
                    if (!object.Equals(Entity.GHGRatingBackgroundColor, value))
                    {
                        Entity.GHGRatingBackgroundColor = value;
                        AddConditionalIsDirty();
                        this.OnGHGRatingBackgroundColorChanged();
                    }
                    RaisePropertyChanged(() => this.GHGRatingBackgroundColor);
                }
            }
        }

        #endregion

        #region GHG Rating Font Color (Source: Automatic)

        /// <summary>
        /// Wrapped view model gHG rating font color field. 
        /// Property is automatically generated
        /// </summary>
        public string GHGRatingFontColor
        {
            get
            {
                return (Entity != null) ? Entity.GHGRatingFontColor : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnGHGRatingFontColorChanging(ref value);
                    if (!object.Equals(Entity.GHGRatingFontColor, value))
                    {
                        Entity.GHGRatingFontColor = value;
                        AddConditionalIsDirty();
                        this.OnGHGRatingFontColorChanged();
                    }
                    RaisePropertyChanged(() => this.GHGRatingFontColor);
                }
            }
        }

        #endregion

        #region CIIRating Value (Source: Automatic)

        /// <summary>
        /// Wrapped view model cII rating value field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<decimal> CIIRatingValue
        {
            // For HasOtherRatings only presence matters: a value of 0 still counts as a rating,
            // while null does not.
            get
            {
                return (Entity != null) ? Entity.CIIRatingValue : default(Nullable<decimal>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnCIIRatingValueChanging(ref value);
                    if (!object.Equals(Entity.CIIRatingValue, value))
                    {
                        Entity.CIIRatingValue = value;
                        AddConditionalIsDirty();
                        this.OnCIIRatingValueChanged();
                    }
                    RaisePropertyChanged(() => this.CIIRatingValue);
                }
            }
        }

        #endregion

        #region CIIRating Grade (Source: Automatic)

        /// <summary>
        /// Wrapped view model cII rating grade field. 
        /// Property is automatically generated
        /// </summary>
        public string CIIRatingGrade
        {
            get
            {
                return (Entity != null) ? Entity.CIIRatingGrade : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnCIIRatingGradeChanging(ref value);
                    if (!object.Equals(Entity.CIIRatingGrade, value))
                    {
                        Entity.CIIRatingGrade = value;
                        AddConditionalIsDirty();
                        this.OnCIIRatingGradeChanged();
                    }
                    RaisePropertyChanged(() => this.CIIRatingGrade);
                }
            }
        }

        #endregion

        #region CIIRating Color (Source: Automatic)

        /// <summary>
        /// Wrapped view model cII rating color field. 
        /// Property is automatically generated
        /// </summary>
        public string CIIRatingColor
        {
            get
            {
                return (Entity != null) ? Entity.CIIRatingColor : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnCIIRatingColorChanging(ref value);
                    if (!object.Equals(Entity.CIIRatingColor, value))
                    {
                        Entity.CIIRatingColor = value;
                        AddConditionalIsDirty();
                        this.OnCIIRatingColorChanged();
                    }
                    RaisePropertyChanged(() => this.CIIRatingColor);
                }
            }
        }

        #endregion

        #region CIIAttained Value (Source: Automatic)

        /// <summary>
        /// Wrapped view model cII attained value field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<decimal> CIIAttainedValue
        {
            get
            {
                return (Entity != null) ? Entity.CIIAttainedValue : default(Nullable<decimal>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnCIIAttainedValueChanging(ref value);
                    if (!object.Equals(Entity.CIIAttainedValue, value))
                    {
                        Entity.CIIAttainedValue = value;
                        AddConditionalIsDirty();
                        this.OnCIIAttainedValueChanged();
                    }
                    RaisePropertyChanged(() => this.CIIAttainedValue);
                }
            }
        }

        #endregion

        #region PLKIDRecord Type (Source: Automatic)

        /// <summary>
        /// Wrapped view model pLKIDRecord type field. 
        /// Property is automatically generated
        /// </summary>
        public string PLKIDRecordType
        {
            get
            {
                return (Entity != null) ? Entity.PLKIDRecordType : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnPLKIDRecordTypeChanging(ref value);
                    if (!object.Equals(Entity.PLKIDRecordType, value))
                    {
                        Entity.PLKIDRecordType = value;
                        AddConditionalIsDirty();
                        this.OnPLKIDRecordTypeChanged();
                    }
                    RaisePropertyChanged(() => this.PLKIDRecordType);
                }
            }
        }

        #endregion

        #region Daughter Overdue Count (Source: Automatic)

        /// <summary>
        /// Wrapped view model daughter overdue count field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<int> DaughterOverdueCount
        {
            // Copied into the DaughterOverdueDefect tile during initialisation.
            get
            {
                return (Entity != null) ? Entity.DaughterOverdueCount : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnDaughterOverdueCountChanging(ref value);
                    if (!object.Equals(Entity.DaughterOverdueCount, value))
                    {
                        Entity.DaughterOverdueCount = value;
                        AddConditionalIsDirty();
                        this.OnDaughterOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => this.DaughterOverdueCount);
                }
            }
        }

        #endregion

        #region Daughter Open Count (Source: Automatic)

        /// <summary>
        /// Wrapped view model daughter open count field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<int> DaughterOpenCount
        {
            // Copied into the DaughterOpenDefect tile during initialisation.
            get
            {
                return (Entity != null) ? Entity.DaughterOpenCount : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnDaughterOpenCountChanging(ref value);
                    if (!object.Equals(Entity.DaughterOpenCount, value))
                    {
                        Entity.DaughterOpenCount = value;
                        AddConditionalIsDirty();
                        this.OnDaughterOpenCountChanged();
                    }
                    RaisePropertyChanged(() => this.DaughterOpenCount);
                }
            }
        }

        #endregion

        #region Daughter Due In Thirty Days Count (Source: Automatic)

        /// <summary>
        /// Wrapped view model daughter due in thirty days count field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<int> DaughterDueIn30DaysCount
        {
            // Copied into the DaughterDueIn30DaysDefect tile, whose type is
            // DefectManagerType.DaughterDueIn30Days.
            get
            {
                return (Entity != null) ? Entity.DaughterDueIn30DaysCount : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnDaughterDueIn30DaysCountChanging(ref value);
                    if (!object.Equals(Entity.DaughterDueIn30DaysCount, value))
                    {
                        Entity.DaughterDueIn30DaysCount = value;
                        AddConditionalIsDirty();
                        this.OnDaughterDueIn30DaysCountChanged();
                    }
                    RaisePropertyChanged(() => this.DaughterDueIn30DaysCount);
                }
            }
        }

        #endregion

        #region Daughter Critical Count (Source: Automatic)

        /// <summary>
        /// Wrapped view model daughter critical count field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<int> DaughterCriticalCount
        {
            // Copied into the DaughterCriticalDefect tile during initialisation.
            get
            {
                return (Entity != null) ? Entity.DaughterCriticalCount : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnDaughterCriticalCountChanging(ref value);
                    if (!object.Equals(Entity.DaughterCriticalCount, value))
                    {
                        Entity.DaughterCriticalCount = value;
                        AddConditionalIsDirty();
                        this.OnDaughterCriticalCountChanged();
                    }
                    RaisePropertyChanged(() => this.DaughterCriticalCount);
                }
            }
        }

        #endregion

        #region Assigned To Name (Source: Automatic)

        /// <summary>
        /// Wrapped view model assigned to name field. 
        /// Property is automatically generated
        /// </summary>
        public string AssignedToName
        {
            // When this vessel is treated as a daughter craft, OnInitialised shows this name,
            // together with AssignedToId, as the mother vessel in CraftDetails.
            get
            {
                return (Entity != null) ? Entity.AssignedToName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnAssignedToNameChanging(ref value);
                    if (!object.Equals(Entity.AssignedToName, value))
                    {
                        Entity.AssignedToName = value;
                        AddConditionalIsDirty();
                        this.OnAssignedToNameChanged();
                    }
                    RaisePropertyChanged(() => this.AssignedToName);
                }
            }
        }

        #endregion

        #region Assigned To ID (Source: Automatic)

        /// <summary>
        /// Wrapped view model assigned to ID field. 
        /// Property is automatically generated
        /// </summary>
        public string AssignedToId
        {
            // Becomes the VesselId of the mother vessel in the daughter branch of OnInitialised.
            // That id is what NavigateSelectedCraft later receives if the mother entry is chosen.
            get
            {
                return (Entity != null) ? Entity.AssignedToId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnAssignedToIdChanging(ref value);
                    if (!object.Equals(Entity.AssignedToId, value))
                    {
                        Entity.AssignedToId = value;
                        AddConditionalIsDirty();
                        this.OnAssignedToIdChanged();
                    }
                    RaisePropertyChanged(() => this.AssignedToId);
                }
            }
        }

        #endregion

        #region Daughter Count (Source: Automatic)

        /// <summary>
        /// Wrapped view model daughter count field. 
        /// Property is automatically generated
        /// </summary>
        public Nullable<int> DaughterCount
        {
            get
            {
                return (Entity != null) ? Entity.DaughterCount : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnDaughterCountChanging(ref value);
                    if (!object.Equals(Entity.DaughterCount, value))
                    {
                        Entity.DaughterCount = value;
                        AddConditionalIsDirty();
                        this.OnDaughterCountChanged();
                    }
                    RaisePropertyChanged(() => this.DaughterCount);
                }
            }
        }

        #endregion

        #region Is Daugher (Source: Automatic)

        /// <summary>
        /// Wrapped view model is daugher field. 
        /// Property is automatically generated
        /// </summary>
        public bool IsDaugher
        {
            // OnInitialised only takes the daughter branch when IsMother is false. If both flags
            // are true, only the mother request runs.
            get
            {
                return (Entity != null) ? Entity.IsDaugher : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnIsDaugherChanging(ref value);
                    if (!object.Equals(Entity.IsDaugher, value))
                    {
                        Entity.IsDaugher = value;
                        AddConditionalIsDirty();
                        this.OnIsDaugherChanged();
                    }
                    RaisePropertyChanged(() => this.IsDaugher);
                }
            }
        }

        #endregion

        #region Is Mother (Source: Automatic)

        /// <summary>
        /// Wrapped view model is mother field. 
        /// Property is automatically generated
        /// </summary>
        public bool IsMother
        {
            // A mother vessel gets its craft details from a server request started in
            // OnInitialised, rather than from fields on this entity.
            get
            {
                return (Entity != null) ? Entity.IsMother : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    this.OnIsMotherChanging(ref value);
                    if (!object.Equals(Entity.IsMother, value))
                    {
                        Entity.IsMother = value;
                        AddConditionalIsDirty();
                        this.OnIsMotherChanged();
                    }
                    RaisePropertyChanged(() => this.IsMother);
                }
            }
        }

        #endregion

        #endregion

        #endregion

        #region Fields

        /// <summary>
        /// The action invoked when a landing page item is selected.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// Backs IsChecked. The selection message is tied to this field changing from false to
        /// true.
        /// </summary>
        private bool _isChecked = default(bool);

        private int _vesselAge = default(int);

        private bool _isActionsOpen = default(bool);

        /// <summary>
        /// Filled by GetVesselMaster and null until that command has run. It is reset to null when
        /// a lookup returns nothing.
        /// </summary>
        private string _vesselMasterName = default(string);

        /// <summary>
        /// Filled by GetVesselMaster alongside the master's name, using the chief engineer rank
        /// instead.
        /// </summary>
        private string _chiefEnggName = default(string);

        /// <summary>
        /// One dictionary instance is shared by reference with every tile and count child view
        /// model built in OnInitialised. Cleanup clears it, which empties it for all of them at
        /// once.
        /// </summary>
        private Dictionary<String, Object> _paramters;

        /// <summary>
        /// Built once in OnInitialised from the entity's category rows, and only while still null.
        /// It is released in Cleanup.
        /// </summary>
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<DefectCategoryViewModel> _categoriesList;

        /// <summary>
        /// Built once in OnInitialised from the entity's planned-for rows, and only while still
        /// null.
        /// </summary>
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<DefectSiteTypeResponseViewModel> _plannedForList;

        /// <summary>
        /// Holds one entry per system-area group, not one per row. Each entry carries the rows of
        /// its group.
        /// </summary>
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<DefectSystemAreaViewModel> _systemAreaList;

        /// <summary>
        /// Replaced by OnInitialised with a new one-item list every time it runs.
        /// </summary>
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<DefectSystemAreaViewModel> _selectedSystemAreaList;

        private bool _isSystemAreaVisible = default(bool);

        private bool _isSelected = default(bool);

        private bool _isSystemAreaSelected = default(bool);

        private bool _isCategoryTypeSelected = default(bool);

        private bool _isPlannedForTypeSelected = default(bool);

        /// <summary>
        /// Count child view model for open defects. It shares the parameter dictionary and routes
        /// clicks through ActionMethod.
        /// </summary>
        private DefectDetailsCountViewModel _open;

        /// <summary>
        /// Count child view model for overdue defects, built the same way as the one for open
        /// defects.
        /// </summary>
        private DefectDetailsCountViewModel _overdue;

        /// <summary>
        /// Count child view model for defects due within thirty days.
        /// </summary>
        private DefectDetailsCountViewModel _dueInThirtyDays;

        /// <summary>
        /// OnInitialised does not assign this. It is filled through VesselSentinelValue and cleaned
        /// up in Cleanup.
        /// </summary>
        private VesselSentinelScoreResponseViewModel _vesselSentinelValue;

        /// <summary>
        /// Written only in OnInitialised and exposed read-only through HasOtherRatings.
        /// </summary>
        private bool _hasOtherRatings = default(bool);

        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<VOIRatingDetailResponseViewModel> _vOIRatingDetailsList;

        private bool _isVOIRatingDetailsSelected = default(bool);

        private bool _isDaughterVesselDetailsSelected = default(bool);

        /// <summary>
        /// Assigned directly for a daughter, or after GetVesselHeaderCraftDetails completes for a
        /// mother.
        /// </summary>
        private VesselHeaderCraftDetailsResponseViewModel _craftDetails;

        /// <summary>
        /// Each command field is created lazily by its property getter and set to null in Cleanup.
        /// </summary>
        private RelayCommand _vesselMasterCommand;

        private RelayCommand _viewVOIDetailsCommand;

        private RelayCommand _navigateVoyageReportingCommand;
        #endregion

        #region Properties

        /// <summary>
        /// View model IsChecked field. 
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return this._isChecked;
            }
            set
            {
                // Set returns true only when the stored value actually changes, so re-checking a
                // row that is already checked sends nothing.
                if (this.Set(() => this.IsChecked, ref this._isChecked, value))
                {
                    // Only a change to true broadcasts. Unchecking is silent, so receivers learn
                    // of new selections but not of deselections.
                    if (value)
                    {
                        // The dictionary is built fresh for each message from the current VesselId
                        // and VesselName, not from the shared parameter dictionary.
                        var vesselDetail = new Dictionary<string, object>
                        {
                            {"VesselId", VesselId},
                            {"VesselName", VesselName}
                        };

                        // Sent on the default MVVM Light messenger under SelectedVesselToken. Only
                        // recipients registered with that token for a Dictionary<string, object>
                        // message receive it.
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(vesselDetail, CommonModuleConstants.SelectedVesselToken);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the vessel age.
        /// </summary>
        public int VesselAge
        {
            get
            {
                return this._vesselAge;
            }
            set
            {
                this.Set(() => this.VesselAge, ref this._vesselAge, value);
            }
        }

        /// <summary>
        /// Gets the vessel position.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI VesselPosition
        {
            get
            {
                // There is no setter or backing field. Bindings see a new value only when a change
                // notification is raised for VesselPosition itself.
                return (this.IsNextPositionAvailable) ? KPI.Right : KPI.Wrong;
            }
        }

        /// <summary>
        /// Gets/Sets the action opened or not
        /// </summary>
        public bool IsActionsOpen
        {
            get
            {
                return this._isActionsOpen;
            }
            set
            {
                this.Set(() => this.IsActionsOpen, ref this._isActionsOpen, value);
            }
        }

        /// <summary>
        /// Gets/Sets the vessel master
        /// </summary>
        public string VesselMasterName
        {
            get
            {
                return this._vesselMasterName;
            }
            set
            {
                this.Set(() => this.VesselMasterName, ref this._vesselMasterName, value);
            }
        }

        /// <summary>
        /// Gets/Sets the chief engineer
        /// </summary>
        public string ChiefEnggName
        {
            get
            {
                return this._chiefEnggName;
            }
            set
            {
                this.Set(() => this.ChiefEnggName, ref this._chiefEnggName, value);
            }
        }

        /// <summary>
        /// Gets/Sets the Parameters
        /// </summary>
        public Dictionary<String, Object> Paramters
        {
            get
            {
                return this._paramters;
            }
            set
            {
                // Replacing the dictionary here does not reach the tiles or count view models,
                // which keep the instance they were given.
                this.Set(() => this.Paramters, ref this._paramters, value);
            }
        }

        /// <summary>
        /// Gets/Sets the Categories.
        /// </summary>
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<DefectCategoryViewModel> CategoriesList
        {
            get
            {
                return this._categoriesList;
            }
            set
            {
                // OnInitialised builds categories only while this is null, so a list assigned
                // before it runs is kept as it is.
                this.Set(() => this.CategoriesList, ref this._categoriesList, value);
            }
        }

        /// <summary>
        /// Gets/Sets the Planned For.
        /// </summary>
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<DefectSiteTypeResponseViewModel> PlannedForList
        {
            get
            {
                return this._plannedForList;
            }
            set
            {
                this.Set(() => this.PlannedForList, ref this._plannedForList, value);
            }
        }

        /// <summary>
        /// Gets/Sets the SystemAreaGroups (Departments).
        /// </summary>
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<DefectSystemAreaViewModel> SystemAreaList
        {
            get
            {
                return this._systemAreaList;
            }
            set
            {
                this.Set(() => this.SystemAreaList, ref this._systemAreaList, value);
            }
        }

        /// <summary>
        ///  Gets/Sets the Selected System Area List
        /// </summary>
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<DefectSystemAreaViewModel> SelectedSystemAreaList
        {
            get
            {
                return this._selectedSystemAreaList;
            }
            set
            {
                this.Set(() => this.SelectedSystemAreaList, ref this._selectedSystemAreaList, value);
            }
        }

        /// <summary>
        /// Gets/Sets the System area visibile or not
        /// </summary>
        public bool IsSystemAreaVisible
        {
            get
            {
                return this._isSystemAreaVisible;
            }
            set
            {
                // OnInitialised sets this from the system-area list; see the rule described there.
                this.Set(() => this.IsSystemAreaVisible, ref this._isSystemAreaVisible, value);
            }
        }

        /// <summary>
        /// Gets/Sets whether the vessel is selected or not
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }
            set
            {
                this.Set(() => this.IsSelected, ref this._isSelected, value);
            }
        }

        /// <summary>
        /// Gets/Sets whether the system ara is selected or not
        /// </summary>
        public bool IsSystemAreaSelected
        {
            get
            {
                return this._isSystemAreaSelected;
            }
            set
            {
                this.Set(() => this.IsSystemAreaSelected, ref this._isSystemAreaSelected, value);
            }
        }

        /// <summary>
        /// Gets/Sets whether the category is selected or not
        /// </summary>
        public bool IsCategoryTypeSelected
        {
            get
            {
                return _isCategoryTypeSelected;
            }
            set
            {
                this.Set(() => this.IsCategoryTypeSelected, ref this._isCategoryTypeSelected, value);
            }
        }

        /// <summary>
        /// Gets/Sets whether the site type is selected or not
        /// </summary>
        public bool IsPlannedForTypeSelected
        {
            get
            {
                return this._isPlannedForTypeSelected;
            }
            set
            {
                this.Set(() => this.IsPlannedForTypeSelected, ref this._isPlannedForTypeSelected, value);
            }
        }


        /// <summary>
        /// Gets/Sets the Open Defects
        /// </summary>
        public DefectDetailsCountViewModel Open
        {
            get
            {
                return this._open;
            }
            set
            {
                this.Set(() => this.Open, ref this._open, value);
            }
        }

        /// <summary>
        /// Gets/Sets the Overdue Defects
        /// </summary>
        public DefectDetailsCountViewModel Overdue
        {
            get
            {
                return this._overdue;
            }
            set
            {
                this.Set(() => this.Overdue, ref this._overdue, value);
            }
        }


        /// <summary>
        /// Gets/Sets the Due In 30 Days Defects
        /// </summary>
        public DefectDetailsCountViewModel DueInThirtyDays
        {
            get
            {
                return this._dueInThirtyDays;
            }
            set
            {
                this.Set(() => this.DueInThirtyDays, ref this._dueInThirtyDays, value);
            }
        }

        /// <summary>
        /// Gets/Sets the vessel sentinel score
        /// </summary>
        public VesselSentinelScoreResponseViewModel VesselSentinelValue
        {
            get
            {
                return this._vesselSentinelValue;
            }
            set
            {
                this.Set(() => this.VesselSentinelValue, ref this._vesselSentinelValue, value);
            }
        }

        /// <summary>
        /// Gets whether the vessel has other ratings or not
        /// </summary>
        public bool HasOtherRatings
        {
            get
            {
                // There is no setter, so OnInitialised writes the field and then raises this
                // property's change notification by hand.
                return this._hasOtherRatings;
            }
        }

        /// <summary>
        /// Gets/Sets the data for voi ratings
        /// </summary>
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<VOIRatingDetailResponseViewModel> VOIRatingDetailsList
        {
            get
            {
                return this._vOIRatingDetailsList;
            }
            set
            {
                this.Set(() => this.VOIRatingDetailsList, ref this._vOIRatingDetailsList, value);
            }
        }

        /// <summary>
        /// Gets/Sets the voi selected.
        /// </summary>
        public bool IsVOIRatingDetailsSelected
        {
            get
            {
                return this._isVOIRatingDetailsSelected;
            }
            set
            {
                this.Set(() => this.IsVOIRatingDetailsSelected, ref this._isVOIRatingDetailsSelected, value);
            }
        }

        /// <summary>
        /// Gets/Sets whether daughter vessel details are selected or not
        /// </summary>
        public bool IsDaughterVesselDetailsSelected
        {
            get
            {
                return this._isDaughterVesselDetailsSelected;
            }
            set
            {
                this.Set(() => this.IsDaughterVesselDetailsSelected, ref this._isDaughterVesselDetailsSelected, value);
            }
        }

        /// <summary>
        /// Gets/Sets the craft details
        /// </summary>
        public VesselHeaderCraftDetailsResponseViewModel CraftDetails
        {
            get
            {
                return this._craftDetails;
            }
            set
            {
                // Assigned from two places: the daughter branch of OnInitialised, and
                // GetVesselHeaderCraftDetails for a mother once its request returns.
                this.Set(() => this.CraftDetails, ref this._craftDetails, value);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the vessel master command.
        /// </summary>
        public RelayCommand VesselMasterCommand
        {
            // Builds the command on first read and returns the cached instance after that. Once
            // Cleanup nulls the field, the next read builds a fresh command.
            get { return _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster)); }
        }

        /// <summary>
        /// Gets the command used to navigate the user to the VOI dialog window.
        /// </summary>
        public RelayCommand ViewVOIDetailsCommand
        {
            // Uses the same lazy pattern. ViewVOIDetails takes no command parameter, so whatever
            // the view binds as a parameter is not used.
            get { return _viewVOIDetailsCommand ?? (_viewVOIDetailsCommand = new RelayCommand(ViewVOIDetails)); }
        }

        /// <summary>
        /// Gets the command to navigate to the voyage reporting form passing the vessel ID.
        /// </summary>
        public RelayCommand NavigateVoyageReportingCommand
        {
            // Uses the same lazy pattern as the other commands, and is also dropped in Cleanup.
            get { return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReport)); }
        }

        /// <summary>
        /// Initializes a new instance of the DefectDashboardResponseViewModel class
        /// </summary>
        public DefectDashboardResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, Boolean isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Marine.DefectManager.DefectDashboardResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so anything it sets up is already in place when
            // the tiles and child view models are built. The entity at this point is a freshly
            // created, empty response, not one loaded from data.
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Initializing Method
        /// </summary>
        private void OnInitialised()
        {
            // Computed once, from whatever built date the entity holds at construction time.
            this.VesselAge = EvraTo.Framework.Common.Module.Model.SharedFunctions.CalculateVesselAge(VesselBuiltDate);



            // Normally null at this point, so a new dictionary is created. If one already exists,
            // its entries are kept and the three keys below are added to it.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }

            // Dictionary.Add throws ArgumentException on a key that is already present, so this
            // must run only once per dictionary. The values are copies taken now and do not follow
            // later property changes, and IsVesselClickedKey is stored as true.
            Paramters.Add("VesselId", VesselId);
            Paramters.Add("VesselName", VesselName);
            Paramters.Add("IsVesselClickedKey", true);

            // Each tile gets its count as an int, ActionMethod as its click handler, a description
            // looked up from its DefectManagerType member, the member itself and the shared
            // parameter dictionary. The tiles below repeat this shape with their own count and
            // type.
            Order = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(OrderCount),
                CommandData = this.ActionMethod,
                Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType>(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.Order),
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.Order,
                ParametersData = Paramters
            };

            OffHireRequired = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(OffHireRequiredCount),
                CommandData = this.ActionMethod,
                Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType>(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.OffHireRequired),
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.OffHireRequired,
                ParametersData = Paramters
            };

            OpenDefect = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(OpenDefectCount),
                CommandData = this.ActionMethod,
                Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType>(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.OpenDefect),
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.OpenDefect,
                ParametersData = Paramters
            };

            DefectRescheduled = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(DefectRescheduledCount),
                CommandData = this.ActionMethod,
                Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType>(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.DefectRescheduled),
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.DefectRescheduled,
                ParametersData = Paramters
            };

            PendingCoc = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(PendingCocCount),
                CommandData = this.ActionMethod,
                Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType>(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.PendingCoc),
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.PendingCoc,
                ParametersData = Paramters
            };

            ApprovedCoc = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(ApprovedCocCount),
                CommandData = this.ActionMethod,
                Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType>(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.ApprovedCoc),
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.ApprovedCoc,
                ParametersData = Paramters
            };

            // ApprovedCocDefectDueIn7DaysCount is already an int, so this conversion never meets
            // null.
            ApprovedCocInDueDays = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(ApprovedCocDefectDueIn7DaysCount),
                CommandData = this.ActionMethod,
                Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType>(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.ApprovedCocInDueDays),
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.ApprovedCocInDueDays,
                ParametersData = Paramters
            };

            // The four daughter tiles are built on every initialisation, whatever IsMother and
            // IsDaugher say.
            DaughterOpenDefect = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(DaughterOpenCount),
                CommandData = this.ActionMethod,
                Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType>(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.DaughterOpenDefect),
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.DaughterOpenDefect,
                ParametersData = Paramters
            };

            DaughterOverdueDefect = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(DaughterOverdueCount),
                CommandData = this.ActionMethod,
                Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType>(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.DaughterOverdueDefect),
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.DaughterOverdueDefect,
                ParametersData = Paramters
            };

            DaughterDueIn30DaysDefect = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(DaughterDueIn30DaysCount),
                CommandData = this.ActionMethod,
                Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType>(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.DaughterDueIn30Days),
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.DaughterDueIn30Days,
                ParametersData = Paramters
            };

            DaughterCriticalDefect = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(DaughterCriticalCount),
                CommandData = this.ActionMethod,
                Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType>(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.DaughterCriticalDefect),
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.DaughterCriticalDefect,
                ParametersData = Paramters
            };


            // A child list is built only when the entity has detail rows and the list does not
            // exist yet. A null or empty detail collection leaves the list null.
            if (Entity.CategoryDetail != null && Entity.CategoryDetail.Any())
            {
                if (CategoriesList == null)
                {
                    // Each child is given this vessel's name and routes its clicks to
                    // ActionMethod, so tile clicks and child clicks reach the same
                    // ActionCommandMethod.
                    CategoriesList = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<DefectCategoryViewModel>(
                       NavigationContext,
                       Entity.CategoryDetail.Select(x => new DefectCategoryViewModel(x, NavigationContext, this.VesselName)
                       {
                           ActionCommandMethod = this.ActionMethod
                       }).ToList()
                       );
                }
            }

            // Planned-for rows follow the same build-once rule as categories.
            if (Entity.PlannedForDetail != null && Entity.PlannedForDetail.Any())
            {
                if (PlannedForList == null)
                {
                    PlannedForList = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<DefectSiteTypeResponseViewModel>(
                        NavigationContext,
                        Entity.PlannedForDetail.Select(x => new DefectSiteTypeResponseViewModel(x, NavigationContext, this.VesselName)
                        {
                            ActionCommandMethod = this.ActionMethod
                        }).ToList()
                        );
                }
            }

            // System-area rows are turned into one view model per group instead of one per row,
            // each holding that group's rows.
            if (Entity.SystemAreaDetail != null && Entity.SystemAreaDetail.Any())
            {
                // groupedData is a deferred query. It runs again against SystemAreaDetail each
                // time it is enumerated, including once for every group lookup below.
                IEnumerable<IGrouping<string, EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea>> groupedData = null;

                // Rows are grouped by SystemAreaGroupId. Rows with group ids A, A and B give group
                // A with two rows and group B with one.
                groupedData = from ent in Entity.SystemAreaDetail
                              group ent by ent.SystemAreaGroupId into results
                              select results;


                // One summary DefectSystemArea is made per group, carrying only the group id,
                // short code and group name. The short code and name come from the group's first
                // row. A group always has at least one row, so FirstOrDefault returns a row here.
                IEnumerable<EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea> newmodel = (from ent in groupedData
                                                                                                             select new EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea()
                                                                                                             {
                                                                                                                 SystemAreaGroupId = ent.Key,
                                                                                                                 SystemAreaGroupShortCode = ent.FirstOrDefault().SystemAreaGroupShortCode,
                                                                                                                 SystemAreaGroup = ent.FirstOrDefault().SystemAreaGroup,
                                                                                                             });

                if (SystemAreaList == null)
                {
                    // Each summary is paired with its group's full row list, found by matching the
                    // key. In the A, A, B example the A view model receives two rows and the B
                    // view model one. The Cast keeps the element type as it is.
                    SystemAreaList = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<DefectSystemAreaViewModel>(
                        NavigationContext,
                        newmodel.Select(x => new DefectSystemAreaViewModel(x, NavigationContext, groupedData.Where(y => y.Key == x.SystemAreaGroupId).FirstOrDefault().ToList().Cast<EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea>().ToList())
                        {
                            ActionCommandMethod = this.ActionMethod
                        }).ToList()
                        );
                }
            }

            // True when no system-area list was built or every item reports a Count of 0. For
            // example, items with Counts 0 and 0 give true, while 0 and 3 give false.
            this.IsSystemAreaVisible = SystemAreaList == null || SystemAreaList.All(x => x.Count == 0) ? true : false;

            // Replaced on every initialisation with a new one-item list whose item has Value 1, so
            // any earlier selection list is discarded.
            SelectedSystemAreaList = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<DefectSystemAreaViewModel>
            {
                new DefectSystemAreaViewModel
                {
                    Value = 1
                }
            };

            // The three count view models are built unconditionally from the entity's count
            // objects. Each is tagged with its DefectManagerType and given the shared parameter
            // dictionary.
            Open = new DefectDetailsCountViewModel(Entity.OpenCounts, NavigationContext, EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.OpenDefect, Paramters)
            {
                ActionCommandMethod = this.ActionMethod
            };

            Overdue = new DefectDetailsCountViewModel(Entity.OverdueCounts, NavigationContext, EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.Overdue, Paramters)
            {
                ActionCommandMethod = this.ActionMethod
            };
            DueInThirtyDays = new DefectDetailsCountViewModel(Entity.DueInThirtyDaysCounts, NavigationContext, EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType.DueIn30Days, Paramters)
            {
                ActionCommandMethod = this.ActionMethod
            };
            // A GHGRating of null with a CIIRatingValue of 4.2 gives true. A blank GHGRating with
            // no CII value gives false.
            _hasOtherRatings = !string.IsNullOrWhiteSpace(GHGRating) || CIIRatingValue.HasValue;
            RaisePropertyChanged(() => HasOtherRatings);

            // VOI rating rows follow the same build-once rule as the other child lists.
            if (Entity.VOIRatingDetail != null && Entity.VOIRatingDetail.Any())
            {
                if (VOIRatingDetailsList == null)
                {
                    VOIRatingDetailsList = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<VOIRatingDetailResponseViewModel>(
                        NavigationContext,
                        Entity.VOIRatingDetail.Select(x => new VOIRatingDetailResponseViewModel(x, NavigationContext, this.VesselName)
                        {
                            ActionCommandMethod = this.ActionMethod
                        }).ToList()
                        );
                }
            }


            // Craft details are only considered when IsDaughterCraftApplicable is true. Otherwise
            // CraftDetails keeps whatever value it already had.
            if (IsDaughterCraftApplicable)
            {
                if (IsMother || IsDaugher)
                {
                    // The mother check comes first, so a vessel flagged as both mother and
                    // daughter is treated as a mother.
                    if (IsMother)
                    {
                        // The returned task is kept in a local and not awaited, so the constructor
                        // can return before the request finishes, and CraftDetails is set once it
                        // does. With a blank VesselId no request is made and CraftDetails becomes
                        // null.
                        var method = this.GetVesselHeaderCraftDetails();
                    }
                    else if (IsDaugher)
                    {
                        // A daughter needs no request. Its mother is taken from AssignedToId and
                        // AssignedToName, and only the MotherVessel part of the response is filled
                        // in.
                        var vesselCraftResponse = new VesselHeaderCraftDetailsResponse
                        {
                            MotherVessel = new EvraTo.Framework.Common.Model.Marine.DaughterCraft.CraftHeaderDetailsResponse()
                            {
                                VesselId = AssignedToId,
                                VesselName = AssignedToName,
                            }
                        };

                        // NavigateSelectedCraft is passed as the callback here too, as in
                        // GetVesselHeaderCraftDetails.
                        CraftDetails = new VesselHeaderCraftDetailsResponseViewModel(vesselCraftResponse, NavigationContext, this.NavigateSelectedCraft, true);
                    }
                }
            }

        }

        /// <summary>
        /// Gets the vessel masters
        /// </summary>
        private async void GetVesselMaster()
        {
            // Busy is added before the request and removed in the finally block, so the busy count
            // stays balanced whether the call completes, is cancelled or throws.
            this.AddIsBusy();
            //clear any currently running instances
            this.ReleaseCurrentCancelationToken();
            //create new cancelation token
            var cancelToken = this.CreateCurrentCancelationToken();


            // Stays null when VesselId is blank or the request is cancelled, and that leads to
            // both names being cleared below.
            List<OnboardSeniorOfficer> seniorOfficer = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(this.VesselId))
                {
                    // Awaited under the token created above. GetVesselHeaderCraftDetails goes
                    // through the same release-and-create pair before its own request.
                    seniorOfficer = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(this.VesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //ignore
            }
            finally
            {
                this.RemoveIsBusy();
            }



            // A non-empty list is searched once for each rank. A list with no Master row leaves
            // VesselMasterName null even when a chief engineer is found.
            if (seniorOfficer != null && seniorOfficer.Any())
            {
                // Rank is compared with the key value EnumsHelper returns for the enum member. If
                // several rows match, the first in list order wins.
                VesselMasterName = seniorOfficer
                 .Where(x => x.Rank == EnumsHelper.GetKeyValue<OnBoardCrewRank>(OnBoardCrewRank.Master))
                 .Select(x => x.FullName)
                 .FirstOrDefault();

                ChiefEnggName = seniorOfficer
                 .Where(x => x.Rank == EnumsHelper.GetKeyValue<OnBoardCrewRank>(OnBoardCrewRank.ChiefEng))
                 .Select(x => x.FullName)
                 .FirstOrDefault();
            }
            else
            {
                // Both names are cleared so that names from an earlier call are not left in place
                // after a lookup that returned nothing.
                VesselMasterName = null;
                ChiefEnggName = null;

            }




        }

        /// <summary>
        /// Forwards a tile or child click to ActionCommandMethod, and does nothing while that
        /// delegate is null. Tiles and children hold this method, not the delegate's value at build
        /// time, so an owner that assigns ActionCommandMethod after construction still receives
        /// their clicks.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (this.ActionCommandMethod != null)
            {
                this.ActionCommandMethod(details);
            }
        }

        /// <summary>
        /// Navigates to the VOI window.
        /// </summary>
        private void ViewVOIDetails()
        {
            // Only the vessel id is passed to the dialog. No other state of this view model goes
            // with it.
            var VOIDialogNavigationParameters = new CommonViewNavigationParameter() { VesselId = this.VesselId };
            this.VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(NavigationContext, VOIDialogNavigationParameters);
        }

        /// <summary>
        /// Navigates to the voyage reporting form passing the vessel ID.
        /// </summary>
        private void NavigateVoyageReport()
        {
            // The voyage list filter runs from one month before to one month after the moment of
            // the call, in local time. AddMonths clamps to the last day of the target month when
            // the current day does not exist there.
            EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter context = new EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter();
            context.VesselId = this.VesselId;
            context.FilterStartDate = DateTime.Now.AddMonths(-1);
            context.FilterEndDate = DateTime.Now.AddMonths(1);
            // The vessel preview carries only the id, name and built date of this vessel.
            context.VesselDetail = new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview()
            {
                Id = this.VesselId,
                Name = this.VesselName,
                VesselBuiltDate = this.VesselBuiltDate
            };
            this.VMService.ModuleNavigationService.VoyageReporting.NavigateStart(context);
        }

        /// <summary>
        /// Gets the vessel header craft details from the server.
        /// </summary>
        private async Task GetVesselHeaderCraftDetails()
        {
            //clear any currently running instances
            this.ReleaseCurrentCancelationToken();
            //create new cancelation token
            var cancellationToken = this.CreateCurrentCancelationToken();


            // Unlike GetVesselMaster, this method raises no busy indicator while its request runs.
            VesselHeaderCraftDetailsResponse vesselCraftResponse = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(this.VesselId))
                {
                    vesselCraftResponse = await this.VMService.DataService.SSMarineDaughterCraftAPI.GetVesselHeaderCraftDetails(this.VesselId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                //ignore 
            }

            // CraftDetails is kept only when the response names a mother vessel or at least one
            // daughter. A null response, a cancelled call or a response with neither sets it to
            // null.
            if (vesselCraftResponse != null && (vesselCraftResponse.MotherVessel != null || ((vesselCraftResponse.DaughterVessels != null && vesselCraftResponse.DaughterVessels.Any()))))
            {
                // Uses the same callback and flag as the daughter branch of OnInitialised, so both
                // paths build CraftDetails alike.
                this.CraftDetails = new VesselHeaderCraftDetailsResponseViewModel(vesselCraftResponse, NavigationContext, this.NavigateSelectedCraft, true);
            }
            else
            {
                this.CraftDetails = null;
            }
        }

        /// <summary>
        /// Navigates to defect manager screen for the selected craft
        /// </summary>
        /// <param name="selectedCraft"></param>
        private void NavigateSelectedCraft(CraftHeaderDetailsResponseViewModel selectedCraft)
        {
            // A null selection is ignored and nothing navigates.
            if (selectedCraft != null)
            {
                //get the current date
                var currentDate = DateTime.Now;
                //format to current month and current year
                var currentMonthStartDate = new DateTime(currentDate.Year, currentDate.Month, 1);
                //get the current month end date
                var currentMonthEndDate = currentMonthStartDate.AddMonths(1).AddDays(-1);

                // The menu item identifies the chosen craft, not this dashboard's own vessel.
                EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem selectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
                {
                    Identifier = selectedCraft.VesselId,
                    DisplayText = selectedCraft.VesselName
                };

                // The request covers the whole current month. In a 30-day month FromDate is day 1
                // and ToDate is day 30, both at midnight, and in a 31-day month ToDate is day 31.
                var navigationParameters = new EvraTo.Contracts.Custom.DefectManager.DefectWorkBasketResquest
                {
                    FromDate = currentMonthStartDate,
                    ToDate = currentMonthEndDate,
                    VesselId = selectedCraft.VesselId
                };

                this.VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(selectedVessel, navigationParameters, null, true, false, false);
            }
        }

        /// <summary>
        /// Each child that has its own Cleanup is cleaned before its property is set to null, and
        /// setting it to null raises a change notification. base.Cleanup runs last, after all the
        /// children have been released.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the cached command lets VesselMasterCommand build a new one if it is read
            // again.
            if (_vesselMasterCommand != null)
            {
                _vesselMasterCommand = null;
            }

            if (Order != null)
            {
                Order.Cleanup();
                Order = null;
            }

            // Clearing the shared dictionary empties it for every tile and count view model that
            // still holds it.
            if (Paramters != null)
            {
                Paramters.Clear();
                Paramters = null;
            }

            if (OpenDefect != null)
            {
                OpenDefect.Cleanup();
                OpenDefect = null;
            }

            if (OffHireRequired != null)
            {
                OffHireRequired.Cleanup();
                OffHireRequired = null;
            }

            if (DefectRescheduled != null)
            {
                DefectRescheduled.Cleanup();
                DefectRescheduled = null;
            }

            if (SystemAreaList != null)
            {
                SystemAreaList.Cleanup();
                SystemAreaList = null;
            }

            if (SelectedSystemAreaList != null)
            {
                SelectedSystemAreaList.Cleanup();
                SelectedSystemAreaList = null;
            }

            if (CategoriesList != null)
            {
                CategoriesList.Cleanup();
                CategoriesList = null;
            }

            if (PlannedForList != null)
            {
                PlannedForList.Cleanup();
                PlannedForList = null;
            }

            if (PendingCoc != null)
            {
                PendingCoc.Cleanup();
                PendingCoc = null;
            }

            if (ApprovedCoc != null)
            {
                ApprovedCoc.Cleanup();
                ApprovedCoc = null;
            }

            if (ApprovedCocInDueDays != null)
            {
                ApprovedCocInDueDays.Cleanup();
                ApprovedCocInDueDays = null;
            }

            // The count view models are cleaned the same way as the tiles: Cleanup first, then the
            // property is set to null.
            if (Open != null)
            {
                Open.Cleanup();
                Open = null;
            }

            if (Overdue != null)
            {
                Overdue.Cleanup();
                Overdue = null;
            }

            if (DueInThirtyDays != null)
            {
                DueInThirtyDays.Cleanup();
                DueInThirtyDays = null;
            }

            // With the delegate cleared, any later ActionMethod call from a surviving tile or
            // child does nothing.
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            _viewVOIDetailsCommand = null;

            // The field is cleared directly rather than through VesselSentinelValue, so no change
            // notification is raised for it.
            if (_vesselSentinelValue != null)
            {
                _vesselSentinelValue.Cleanup();
                _vesselSentinelValue = null;
            }

            if (VOIRatingDetailsList != null)
            {
                VOIRatingDetailsList.Cleanup();
                VOIRatingDetailsList = null;
            }
            _viewVOIDetailsCommand = null;
            _navigateVoyageReportingCommand = null;
            // The base class is cleaned up only after all children of this view model have been
            // released.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Each entity-backed property has a hook pair. The Changing hook may rewrite the incoming
        /// value by reference, and the Changed hook runs only after a real change has been written
        /// and marked dirty. Hooks with no implementing declaration are dropped together with their
        /// calls under C# partial-method rules.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnVesselDescriptionChanging(ref string value);
        partial void OnVesselDescriptionChanged();
        partial void OnVesselBuiltDateChanging(ref Nullable<DateTime> value);
        partial void OnVesselBuiltDateChanged();
        partial void OnIsNextPositionAvailableChanging(ref bool value);
        partial void OnIsNextPositionAvailableChanged();
        partial void OnDueCountChanging(ref Nullable<int> value);
        partial void OnDueCountChanged();
        partial void OnOverdueCountChanging(ref Nullable<int> value);
        partial void OnOverdueCountChanged();
        partial void OnDefectRescheduledCountChanging(ref Nullable<int> value);
        partial void OnDefectRescheduledCountChanged();
        partial void OnOpenDefectCountChanging(ref Nullable<int> value);
        partial void OnOpenDefectCountChanged();
        partial void OnClosedDefectCountChanging(ref Nullable<int> value);
        partial void OnClosedDefectCountChanged();
        partial void OnOffHireRequiredCountChanging(ref Nullable<int> value);
        partial void OnOffHireRequiredCountChanged();
        partial void OnOrderCountChanging(ref Nullable<int> value);
        partial void OnOrderCountChanged();
        partial void OnPendingCocCountChanging(ref Nullable<int> value);
        partial void OnPendingCocCountChanged();
        partial void OnApprovedCocCountChanging(ref Nullable<int> value);
        partial void OnApprovedCocCountChanged();
        partial void OnVoiRatingValueChanging(ref Nullable<int> value);
        partial void OnVoiRatingValueChanged();
        partial void OnVoiRatingColorChanging(ref string value);
        partial void OnVoiRatingColorChanged();
        partial void OnVoiRatingIdChanging(ref string value);
        partial void OnVoiRatingIdChanged();
        partial void OnVoiRatingImpactChanging(ref string value);
        partial void OnVoiRatingImpactChanged();
        partial void OnApprovedCocDefectDueIn7DaysCountChanging(ref int value);
        partial void OnApprovedCocDefectDueIn7DaysCountChanged();
        partial void OnRightShipValueChanging(ref Nullable<decimal> value);
        partial void OnRightShipValueChanged();
        partial void OnGHGRatingChanging(ref string value);
        partial void OnGHGRatingChanged();
        partial void OnGHGRatingBackgroundColorChanging(ref string value);
        partial void OnGHGRatingBackgroundColorChanged();
        partial void OnGHGRatingFontColorChanging(ref string value);
        partial void OnGHGRatingFontColorChanged();
        partial void OnCIIRatingValueChanging(ref Nullable<decimal> value);
        partial void OnCIIRatingValueChanged();
        partial void OnCIIRatingGradeChanging(ref string value);
        partial void OnCIIRatingGradeChanged();
        partial void OnCIIRatingColorChanging(ref string value);
        partial void OnCIIRatingColorChanged();
        partial void OnCIIAttainedValueChanging(ref Nullable<decimal> value);
        partial void OnCIIAttainedValueChanged();
        partial void OnPLKIDRecordTypeChanging(ref string value);
        partial void OnPLKIDRecordTypeChanged();
        partial void OnDaughterOverdueCountChanging(ref Nullable<int> value);
        partial void OnDaughterOverdueCountChanged();
        partial void OnDaughterOpenCountChanging(ref Nullable<int> value);
        partial void OnDaughterOpenCountChanged();
        partial void OnDaughterDueIn30DaysCountChanging(ref Nullable<int> value);
        partial void OnDaughterDueIn30DaysCountChanged();
        partial void OnDaughterCriticalCountChanging(ref Nullable<int> value);
        partial void OnDaughterCriticalCountChanged();
        partial void OnAssignedToNameChanging(ref string value);
        partial void OnAssignedToNameChanged();
        partial void OnAssignedToIdChanging(ref string value);
        partial void OnAssignedToIdChanged();
        partial void OnDaughterCountChanging(ref Nullable<int> value);
        partial void OnDaughterCountChanged();
        partial void OnIsDaugherChanging(ref bool value);
        partial void OnIsDaugherChanged();
        partial void OnIsMotherChanging(ref bool value);
        partial void OnIsMotherChanged();

        /// <summary>
        /// Backing fields for the landing-page tiles that OnInitialised creates on every run.
        /// </summary>
        private LandingPageDetails _order;
        private LandingPageDetails _offHireRequired;
        private LandingPageDetails _openDefect;
        private LandingPageDetails _defectRescheduled;
        private LandingPageDetails _pendingCoc;
        private LandingPageDetails _approvedCoc;
        private LandingPageDetails _approvedCocInDueDays;
        private LandingPageDetails _daughterOpenDefect;
        private LandingPageDetails _daughterOverdueDefect;
        private LandingPageDetails _daughterDueIn30DaysDefect;
        private LandingPageDetails _daughterCriticalDefect;

        /// <summary>
        /// The tile properties use Set, so assigning a new tile, or null in Cleanup, raises a
        /// change notification only when the new value differs from the stored one.
        /// </summary>
        public LandingPageDetails Order
        {
            get { return _order; }
            set { Set(() => Order, ref _order, value); }
        }

        public LandingPageDetails OffHireRequired
        {
            get { return _offHireRequired; }
            set { Set(() => OffHireRequired, ref _offHireRequired, value); }
        }

        public LandingPageDetails OpenDefect
        {
            get { return _openDefect; }
            set { Set(() => OpenDefect, ref _openDefect, value); }
        }

        public LandingPageDetails DefectRescheduled
        {
            get { return _defectRescheduled; }
            set { Set(() => DefectRescheduled, ref _defectRescheduled, value); }
        }

        public LandingPageDetails PendingCoc
        {
            get { return _pendingCoc; }
            set { Set(() => PendingCoc, ref _pendingCoc, value); }
        }

        public LandingPageDetails ApprovedCoc
        {
            get { return _approvedCoc; }
            set { Set(() => ApprovedCoc, ref _approvedCoc, value); }
        }

        public LandingPageDetails ApprovedCocInDueDays
        {
            get { return _approvedCocInDueDays; }
            set { Set(() => ApprovedCocInDueDays, ref _approvedCocInDueDays, value); }
        }

        public LandingPageDetails DaughterOpenDefect
        {
            get { return _daughterOpenDefect; }
            set { Set(() => DaughterOpenDefect, ref _daughterOpenDefect, value); }
        }

        public LandingPageDetails DaughterOverdueDefect
        {
            get { return _daughterOverdueDefect; }
            set { Set(() => DaughterOverdueDefect, ref _daughterOverdueDefect, value); }
        }

        public LandingPageDetails DaughterDueIn30DaysDefect
        {
            get { return _daughterDueIn30DaysDefect; }
            set { Set(() => DaughterDueIn30DaysDefect, ref _daughterDueIn30DaysDefect, value); }
        }

        public LandingPageDetails DaughterCriticalDefect
        {
            get { return _daughterCriticalDefect; }
            set { Set(() => DaughterCriticalDefect, ref _daughterCriticalDefect, value); }
        }

        /// <summary>
        /// Chains to the main constructor with isStartMarkingDirty set to true. It therefore also
        /// starts from a new empty entity and runs OnCreated before OnInitialised.
        /// </summary>
        public DefectDashboardResponseViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity instead of creating one, and passes false, true and true to the
        /// base. Unlike the context-only constructors it skips OnCreated and goes straight to
        /// OnInitialised.
        /// </summary>
        public DefectDashboardResponseViewModel(EvraTo.Framework.Common.Model.Marine.DefectManager.DefectDashboardResponse entity, Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
            // Every tile and child view model built here reflects the entity as it is at this
            // moment.
            OnInitialised();
        }
    }
}
