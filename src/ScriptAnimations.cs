/// <summary>
/// An animation played by a script instead of a clip, through
/// AudioVideoComponent.PlayScriptedAnimationClip.
/// </summary>
public abstract class ScriptAnimations {
	public abstract void Play();
}
