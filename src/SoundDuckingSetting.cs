/// <summary>
/// Whether an effect played through SoundManager.PlaySFX lowers other sound while it plays.
/// </summary>
public enum SoundDuckingSetting
{
	NO_DUCKING,
}
