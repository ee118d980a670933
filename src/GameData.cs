/*
 * Plain serializable holders that group Unity asset references for jewels: animation clips per
 * jewel action, audio clips for destruction and bombs, and sprite-layer game objects; none of them
 * contain logic.
 */
using UnityEngine;

[System.Serializable]
public class AnimInfo 
{
	public AnimationClip _Create;
	public AnimationClip _Select;
	public AnimationClip _Swipe;
	public AnimationClip _SwapHor;
	public AnimationClip _SwapVer;
	public AnimationClip _Fall;
	public AnimationClip _Hint;
	public AnimationClip _Touchdown;
	public AnimationClip _Reset;
	public AnimationClip _Hide;
	public AnimationClip _EscapeStep1;
	public AnimationClip _EscapeStep2;
}
[System.Serializable]
public class JewelSounds
{
	/// <summary>
	/// Arrays, unlike the single explosion clip below, hold several clips for each of these two
	/// events.
	/// </summary>
	public AudioClip[] _destroyJewel;
	public AudioClip[] _createBomb;
	public AudioClip _bombExplosion;
}
[System.Serializable]
public class JewelComponents
{
	public GameObject _goSprJewel;
	public GameObject _goSprGlow;
	public GameObject _goSprIce;
	public GameObject _goSprRopeBackground;
	public GameObject _goSprRopeForground;
}
