using UnityEngine;

public class SoundManager : MonoBehaviour
{

	/// <summary>
	/// Plays at the world origin at full volume. Nothing plays while the sound setting is off.
	/// </summary>
	public static AudioSource PlayAudioClip(AudioClip clip)
	{
		return PlayAudioClip(clip, new Vector3(0,0,0), 1);
	}
	
	public static AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
	{
		if(!PrefsManager.GetSound())
		{
			return null;
		}

		GameObject go 	= new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source 	= go.AddComponent<AudioSource>();
 
        source.clip 		= clip;
        source.volume 		= volume;
		// A large minDistance keeps the clip from fading with distance from the listener.
		source.minDistance	= 500; //When using the AL Soft provided by Unity, the volume doesnt attenuate until 160 unity units, hence this workaround
        source.Play();
 
		// The temporary object is destroyed when the clip ends; a null clip throws here.
		Object.Destroy(go, clip.length);
		return source;
		
	}

}
