using UnityEngine;

/// Init this script as prefab [and optionally with values set]. If you want to use one sound effect and repeat it multiple times - use this and parenting with position offsets.
[RequireComponent(typeof(AudioSource))]
public class SoundPlay : ModTool.Interface.ModBehaviour {

    void OnTriggerEnter(Collider other) {
        // A sound that is already playing is not restarted.
        if (source.isPlaying) { return; }
        source.Play();
    }


    [Tooltip("Auto assigned from this object if not set")]
    public AudioSource source;
    void Awake () {
        // Falls back to the AudioSource this object is required to have.
        if (!source) { source = GetComponent<AudioSource>(); }
    }
}
