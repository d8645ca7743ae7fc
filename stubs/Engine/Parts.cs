// Stand-in for Unity's parts that hold state for the scripts (audio, animation, renderers, rigidbody,
// camera, particles, textures, sprites, inspector attributes) and for navigation on flat ground. No renderer. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Fields and setters only record state; audio and animation calls, sprite creation and
	/// particles draw nothing, and the agent slides straight at its destination.
	/// </summary>
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		internal AudioClip oneShot;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { oneShot = clip; Debug.Log("Sound: " + clip.name); }
	}

	public class AnimationClip : Object { }

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		string playing;
		public AnimationClip clip { get; set; }
		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
		public AnimationClip GetClip(string name)
		{
			AnimationClip c;
			return clips.TryGetValue(name, out c) ? c : null;
		}
		public void CrossFade(string animation) { playing = animation; }
		/// <summary>
		/// The fade length is ignored, unlike Unity, which blends over that time; IsPlaying stays
		/// true until another CrossFade.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { playing = animation; }
		public bool IsPlaying(string animation) { return playing == animation; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		/// <summary>
		/// The rect, pivot and pixelsPerUnit are ignored here, unlike Unity, which uses them.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { name = texture.name };
		}
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials { get; set; }
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class Rigidbody : Component
	{
		public bool freezeRotation { get; set; }
	}

	public class Camera : Behaviour { }

	public class ParticleSystem : Component
	{
		public void Play(bool withChildren) { }
		public void Stop(bool withChildren) { }
	}

	public struct NavMeshHit
	{
		public Vector3 position;
	}

	public class NavMeshPath { }

	public static class NavMesh
	{
		// The ground is flat and everywhere: the point is put on it.
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0f, sourcePosition.z) };
			return true;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		Vector3 destination;
		bool hasDestination;
		public float speed = 3.5f;
		public float acceleration = 8f;
		public bool updateRotation = true;
		public NavMeshPath path = new NavMeshPath();

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasDestination = true;
			return true;
		}
		public float remainingDistance { get { return hasDestination ? Vector3.Distance(transform.position, destination) : 0f; } }

		void Update()
		{
			float left = remainingDistance, step = speed * Time.deltaTime;
			if (left <= 0f)
				return;
			transform.position = step >= left ? destination : transform.position + (destination - transform.position) * (step / left);
		}
	}
}
