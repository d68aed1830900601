/*
 * Score time ranges, from all-time to yearly; AllTime is the zero default.
 */
namespace NorsaRio
{
	public enum ScoreTime
	{
		AllTime,
		Daily,
		Weekly,
		Monthly,
		Yearly
	}
}
