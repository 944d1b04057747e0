using UnityEngine;
using System.Collections.Generic;


/// Used for tutorial field - change color when player is hovering over it
public class ProxiColor : ModTool.Interface.ModBehaviour {

    private Color color_default = new Color();



    // unnecessary optimization
    private HashSet<Collider> cols = new HashSet<Collider>();
    private float perc = 0;

    [Tooltip("Minimum distance for full color")]
    public float dist_min = .5f;
    [Tooltip("Maximum distance to start color change")]
    public float dist_max = 3f;
    [Tooltip("Time to reset color after collider left")]
    public float reset_time = 1f;

    public Color color_change = Color.white;


    // Use this for initialization
    void Start () {
        color_default = GetComponent<Renderer>().material.color;
    }

    // Update is called once per frame
    void Update () {

        // if colliders is empty and still active change color smooth [size of colors maybe too high]
        if (cols.Count == 0 && perc > 0) {
            // A reset_time of 0 is replaced by 1 to avoid dividing by zero. The field stays
            // changed afterwards.
            if (reset_time == 0) reset_time = 1;
            // perc falls by 1/reset_time per second. With reset_time 1, full colour fades out in 1
            // s.
            perc -= Time.deltaTime / reset_time;
            if (perc < 0) perc = 0;
            
            SetColor(perc);
            return;
        }

        // should be fast enough [I think could be faster for a queue]
        List<Collider> del = new List<Collider>();
        
	    float distance = -1;
        foreach (Collider c in cols) {
            float d_dist = Vector3.Distance(transform.position, c.transform.position);
            // remove
            if (d_dist > dist_max) { del.Add(c);continue; }  

            if (distance < 0 || d_dist < distance) {
                distance = d_dist > dist_min ? d_dist : dist_min;
                // Mapping is linear: dist_min or closer gives 1, and dist_max gives 0. With 0.5
                // and 3, a distance of 1.75 gives 0.5.
                perc = 1-((distance-dist_min)/(dist_max-dist_min));
            }
        }
	    
	    // delete all
	    foreach (Collider c in del) cols.Remove(c);
	    
        // change color depending on closest object [cheap]
	    if (distance >= 0) SetColor(perc);
	}

    // this is a bit ugly and cultivates dirty code, but works.. e.g. tokens are then required for triggering object even if they aren't required
    void OnTriggerEnter(Collider col) {
        cols.Add(col);
    }
    void OnTriggerExit(Collider col) {
        cols.Remove(col);
    }

    private void SetColor(float perc) {
        if (perc > 1) { perc = 1; } else if (perc < 0) { perc = 0; }
        GetComponent<Renderer>().material.color = Color.Lerp(color_default, color_change, perc);
    }
}
