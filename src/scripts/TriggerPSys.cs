/*
 * Whenever any collider enters this object's trigger, each listed particle system that isn't
 * already playing is started.
 */
using UnityEngine;

public class TriggerPSys : ModTool.Interface.ModBehaviour {
    
    [Tooltip("Particle systems to trigger when trigger is entered.")]
    public ParticleSystem[] psys;

    private void OnTriggerEnter(Collider other) {
        foreach (var p in psys) {
            if (p.isPlaying) { continue; }
            p.Play();
        }
    }


}
