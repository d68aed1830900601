using Flixel;

/// <summary>
/// Floating text for goal conditions, pooled in game.conditionTexts. It behaves as a FadeText.
/// </summary>
public class ConditionText : FadeText
{
}
