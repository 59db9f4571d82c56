/*
 * Plays effects one at a time through the AudioSource on this object, chosen by index into sound.
 * It can also play a clip at a point on a temporary object that is destroyed when the clip ends.
 */
using UnityEngine;

public class game_sound : MonoBehaviour
{
	public static game_sound instance;
	
	public AudioClip[] sound;

    //------------------------------------------
    void Awake()
    {
        instance = this;
    }
	
	void Start()
	{
	}

    void Update()
    {
    }

    public void OnApplicationPause( bool paused )
    {
        if ( paused == true ) {
			
        }
        else {
			
        }
    }
    
    public bool Is_Playing()
    {
		return audio.isPlaying;
    }
    
    public void Play_Sound( int index )
    {
		// An empty slot skips playback; otherwise any clip already playing is stopped and
		// replaced.
		if ( sound[index] ) {  
			if ( audio.isPlaying ) {
				audio.Stop();
			}             
			
			audio.clip = sound[index];			
			audio.Play();
		}
	}
	
	public AudioSource Play( AudioClip clip, Vector3 point, float volume, float pitch )
    {     
		GameObject go = new GameObject( "Audio: " + clip.name );
		go.transform.position = point;
		
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.Play();
		Destroy( go, clip.length );
		return source;
    }
		
	public void Stop_Sound( int index )
    {
		// Stops whatever is playing, not only clip index, as long as that slot holds a clip.
		if ( sound[index] ) {  
			audio.Stop();
		}
    }
    
	public void Stop_Sound()
    {
		audio.Stop();
    }
}
