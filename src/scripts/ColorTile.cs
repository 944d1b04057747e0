using UnityEngine;

/// <summary>
/// Colours the tile toward color when touched, then back to its start colour. Each frame it does
/// one of three things: count down the wait, change the colour, or reset it.
/// </summary>
public class ColorTile : ModTool.Interface.ModBehaviour {

    
    public Color color;
    private Color defColor;

    /// Time to wait [sec] after being triggered before starting to change color
    [Tooltip("Time to wait [sec] after being triggered before starting to change color")]
    public float waitTime = 0.5f;

    /// Time to wait [sec] before resetting to default color
    [Tooltip("Time to wait [sec] before resetting to default color")]
    public float waitReset = 0.5f;

    /// Time it takes [sec] to completely change the color
    [Tooltip("Time it takes [sec] to completely change the color")]
    public float changeTime = 2;
    /// Time it takes [sec] to reset the color
    [Tooltip("Time it takes [sec] to reset the color")]
    public float resetTime = 1;

    private bool activated = false;
    private float wait_counter = 0;
    private float time_change = 0, time_reset = 0;


    // Use this for initialization
    void Start () {
        defColor = GetComponent<Renderer>().material.color;
        // time_reset starts equal to resetTime, so the reset branch in Update stays idle until the
        // first activation.
        time_reset = resetTime;
    }
	
	// Update is called once per frame
	void Update () {
       
        // start cooldown time
        float dt = Time.deltaTime;
        // The frame whose step would take the wait below zero snaps it to exactly zero instead,
        // and goes on to animate in that same frame.
        if (wait_counter - dt > 0) {
            wait_counter -= dt;
            return;
        }
        else if (wait_counter != 0) {
            wait_counter = 0;
        }

        // if activated, start change color
        if (activated) {
            // time passed
            if (time_change + dt < changeTime) { time_change += dt;   
            } else if (time_change != changeTime) {
                // Snapping to exactly changeTime lets the equality check below end the change
                // phase, since summed steps alone might never match it.
                time_change = changeTime; // reached final destination
            }
            SetColor(Color.Lerp(defColor, color, time_change / changeTime));

            // destination reached
            if (time_change == changeTime) {
                activated = false;

                wait_counter = waitReset; // start count cooldown
                // Dropping time_reset below resetTime starts the reset branch once the cooldown
                // runs out.
                time_reset = 0;
            }
        }
        else if (!(time_reset == resetTime)) { // else reset
            // time passed
            if (time_reset + dt < resetTime) { time_reset += dt;   
            } else if (time_reset != resetTime) {
                time_reset = resetTime; // destination reached
            }
            SetColor(Color.Lerp(color, defColor, time_reset / resetTime));
        }


	}

    private void SetColor(Color color) {
        GetComponent<Renderer>().material.color = color;
    }

    private void Activate (Collider other) {
        // Colliders that carry a ColorTile or a TileDrop never activate this tile.
        if (other.GetComponent<ColorTile>() || other.GetComponent<TileDrop>()) {
            return;
        }

        // Touching the tile again while it is changing does not restart the change.
        if (activated) { return; }
        activated = true;


        // If touched mid-reset, the change resumes from the shown colour with no wait. With
        // resetTime 1, changeTime 2 and time_reset 0.25, time_change becomes 1.5, which is 75%
        // toward color, as shown.
        if (time_reset < resetTime) {
            // a = current reset progress [0;1]
            float a = time_reset / resetTime;
            time_change = (1 - a) * changeTime;
            wait_counter = 0;
        }
        else {
            time_change = 0;
            wait_counter = waitTime;
        }
        
    }

    private void OnTriggerEnter(Collider other) {
        if (!isActiveAndEnabled) { return; }
        Activate(other);
    }

    private void OnTriggerStay(Collider other) {
        if (!isActiveAndEnabled) { return; }
        Activate(other);
    }
}
