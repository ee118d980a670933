// Stand-in for the Unity engine (not Unity's code): animation, sound and particle playback as state
// only (playing from Play until the clip's length, or the particles' duration, has passed in game
// time, or until Stop), and renderers, colliders and cameras as plain data, with no drawing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// Playback state that ends at a point of game time.
	internal struct Playback
	{
		private double _dEnd;
		internal void Start(float length) { _dEnd = Time.exactTime + length; }
		internal void Stop() { _dEnd = -1; }
		internal bool isPlaying { get { return Time.exactTime < _dEnd; } }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		private readonly Dictionary<string, AnimationClip> _clips = new Dictionary<string, AnimationClip>();
		private Playback _playback = new Playback();

		public void AddClip(AnimationClip clip, string newName) { _clips[newName] = clip; }

		public bool Play() { return Play(clip); }

		// Plays the clip added under that name; a missing one logs and returns false.
		public bool Play(string animation)
		{
			AnimationClip found;
			if (!_clips.TryGetValue(animation, out found)) {
				Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			return Play(found);
		}

		private bool Play(AnimationClip c)
		{
			if (c == null) return false;
			_playback.Start(c.length);
			return true;
		}

		public void Stop() { _playback.Stop(); }
		public bool isPlaying { get { return enabled && _playback.isPlaying; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool playOnAwake = true;
		private Playback _playback = new Playback();

		public void Play() { if (clip != null) _playback.Start(clip.length); }
		public void Stop() { _playback.Stop(); }
		public bool isPlaying { get { return _playback.isPlaying; } }
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public Color startColor = Color.white;
		private Playback _playback = new Playback();

		public void Play() { _playback.Start(duration); }
		public void Stop() { _playback.Stop(); }
		public bool isPlaying { get { return _playback.isPlaying; } }
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public Rendering.ShadowCastingMode shadowCastingMode;
		public bool receiveShadows = true;
		public bool useLightProbes = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		public float startWidth, endWidth;
		public Vector3[] positions = new Vector3[0];

		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
		public void SetPositions(Vector3[] points) { positions = (Vector3[])points.Clone(); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class Camera : Behaviour
	{
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
