using Contracts = EvraTo.Contracts;
using Enumerations = EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using System;
using Enums = EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase;

#region ApprovedJobDetailsButtonsViewModel

public partial class ApprovedJobDetailsButtonsViewModel : BaseViewModel
{
    #region Fields

    public Action OnRadioButtonChanged;
    private bool _isApproved;
    private bool _isRejected;
    private bool _isNotApplicable;

    #endregion Fields

    #region Methods

    /// <summary>
    /// Ticking approve clears the other two choices so at most one of the three flags is ever set.
    /// Unticking leaves all three false.
    /// </summary>
    private void OnIsApprovedChanged()
    {
        if (_isApproved)
        {
            _isRejected = false;
            _isNotApplicable = false;
        }
        // The callback runs before the property notifications, so a listener reading IsApproved,
        // IsRejected or IsNotApplicable here already sees the cleared flags in the fields.
        RaiseOnRadioButtonChanged();
        RaisePropertyChanges();
    }

    private void OnIsRejectedChanged()
    {
        if (_isRejected)
        {
            _isApproved = false;
            _isNotApplicable = false;
        }
        RaiseOnRadioButtonChanged();
        RaisePropertyChanges();
    }

    private void OnIsNotApplicableChanged()
    {
        if (_isNotApplicable)
        {
            _isRejected = false;
            _isApproved = false;
        }
        RaiseOnRadioButtonChanged();
        RaisePropertyChanges();
    }

    /// <summary>
    /// All three are raised together because any one change can clear the other two.
    /// </summary>
    private void RaisePropertyChanges()
    {
        RaisePropertyChanged(() => IsApproved);
        RaisePropertyChanged(() => IsRejected);
        RaisePropertyChanged(() => IsNotApplicable);
    }

    /// <summary>
    /// Not applicable and no choice both give null, so a caller cannot tell them apart from the
    /// status alone.
    /// </summary>
    private string GetStatus()
    {
        if (_isApproved)
        {
            return Enumerations.EnumsHelper.GetKeyValue(Enums.PMSRequestStatus.Approved);
        }
        else if (_isRejected)
        {
            return Enumerations.EnumsHelper.GetKeyValue(Enums.PMSRequestStatus.Rejected);
        }

        return null;
    }

    /// <summary>
    /// The action is a public field, so it may be replaced or cleared at any time and is checked
    /// before each call.
    /// </summary>
    private void RaiseOnRadioButtonChanged()
    {
        if (OnRadioButtonChanged is not null)
        {
            OnRadioButtonChanged.Invoke();
        }
    }

    #endregion Methods
}

#endregion ApprovedJobDetailsButtonsViewModel

#region AssociatedJobViewModel

public partial class AssociatedJobViewModel : BaseEntityWrapper<Contracts.Custom.PlannedMaintenance.AssociatedJob>
{
    #region Fields

    private string _interval;

    #endregion Fields

    #region Properties

    public DateTime? DueDate
    {
        get => Entity?.DueDate;
        set
        {
            if (Entity is null) return;

            // The changing hook gets the value by reference and may alter it before the
            // comparison, so the stored value can differ from what was set.
            OnDueDateChanging(ref value);
            if (!object.Equals(Entity.DueDate, value))
            {
                Entity.DueDate = value;
                AddConditionalIsDirty();
                // The changed hook runs only on a real change, after the entity is updated and the
                // wrapper is marked dirty.
                OnDueDateChanged();
            }
            RaisePropertyChanged(() => DueDate);
        }
    }

    public int? IntervalValue
    {
        get => Entity?.IntervalValue;
        set
        {
            if (Entity is null) return;

            OnIntervalValueChanging(ref value);
            if (!object.Equals(Entity.IntervalValue, value))
            {
                Entity.IntervalValue = value;
                AddConditionalIsDirty();
                OnIntervalValueChanged();
            }
            RaisePropertyChanged(() => IntervalValue);
        }
    }

    public DateTime? LastCompletedDate
    {
        get => Entity?.LastCompletedDate;
        set
        {
            if (Entity is null) return;

            OnLastCompletedDateChanging(ref value);
            if (!object.Equals(Entity.LastCompletedDate, value))
            {
                Entity.LastCompletedDate = value;
                AddConditionalIsDirty();
                OnLastCompletedDateChanged();
            }
            RaisePropertyChanged(() => LastCompletedDate);
        }
    }


    /// <summary>
    /// Rebuilt on every read, for example 6 and "Months" give "6 Months". A null value gives a
    /// leading space, as in " Months".
    /// </summary>
    public string Interval => _interval = IntervalValue + " " + IntervalType;
    #endregion Properties
}

#endregion AssociatedJobViewModel
