/*
 * Cache lifetimes from Zero to Forever; Unspecified is 0, the default value.
 */
namespace TORRILOR.Game.Assets
{
	public enum CacheTimeToLive
	{
		Unspecified,
		Session,
		Zero,
		OneMinute,
		FiveMinutes,
		TenMinutes,
		ThirtyMinutes,
		OneHour,
		SixHours,
		OneDay,
		OneWeek,
		OneMonth,
		Forever
	}
}
