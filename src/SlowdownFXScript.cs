/// <summary>
/// The slow-time tint, faded like the screen fader: FadeOut shows it when slow-time begins, and
/// FadeIn clears it when slow-time ends.
/// </summary>
public class SlowdownFXScript : FadeScreen
{
}
