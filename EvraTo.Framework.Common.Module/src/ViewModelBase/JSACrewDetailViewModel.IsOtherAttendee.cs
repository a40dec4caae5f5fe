namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Whether the row is an attendee from outside the crew list (whose company is then required).
    /// </summary>
    public partial class JSACrewDetailViewModel
    {
        public bool IsOtherAttendee
        {
            get { return _isOtherAttendee; }
            set
            {
                _isOtherAttendee = value;
                RaisePropertyChanged(() => IsOtherAttendee);
            }
        }
    }
}
