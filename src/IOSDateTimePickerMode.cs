/// <summary>
/// Picker modes are numbered from 1 (Time 1, Date 2, DateAndTime 3, CountdownTimer 4), so 0 matches
/// no member.
/// </summary>
public enum IOSDateTimePickerMode
{
	Time = 1,

	Date,

	DateAndTime,

	CountdownTimer
}
