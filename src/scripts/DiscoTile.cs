using UnityEngine;

/// <summary>
/// Moves the material colour through colorGradient every physics step. It pauses while a TileDrop
/// on the same object is at the bottom or resetting.
/// </summary>
public class DiscoTile : ModTool.Interface.ModBehaviour {

    /// Gradient to traverse to change the color
    public Gradient colorGradient;

    private TileDrop tile;

    /// How often to pass from A to B or from B to A
    public float changeSpeed = 2;

    /// Whether to loop it infinitely or pingpong
    public bool loop = true;



    private float pos = 0;   
    private bool move_right = true;
    private bool prev_end = false;




    void Awake () {
        tile = GetComponent<TileDrop>();
    }

    void FixedUpdate () {

        // if the tile is moving down or currently resetting to default position, skip color changes
        if (tile && (tile.IsBottom() || tile.IsResetting())) { return; }


        bool ended = false; // touched end?

        // end adjustments
        if (pos > 1) { ended = true; pos = 1; }
        else if (pos < 0) { ended = true; pos = 0; }


        // apply color
        GetComponent<Renderer>().material.color = colorGradient.Evaluate(pos);

        // change position by the speed and how much time has passed since last frame
        pos += Time.fixedDeltaTime * changeSpeed * 0.1f * (move_right ? 1 : -1);


        // correct pingpong loop end error
        if (ended && prev_end) {
            // After a flip, pos is still past the end on the next step. A second end in a row is
            // ignored so the direction is not flipped straight back.
            ended = false;
        }

        // did we touch an end?
        if (ended) {
            // ping pong or loop?
            if (loop) {
                // When loop is true the direction flips, so the colour goes back and forth. When
                // it is false, pos jumps back to 0.
                move_right = !move_right;
            }
            // loop from end
            else { pos = 0; }
        }
        prev_end = ended;
        
    }

    void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(this.transform.position + (Vector3.up * 2), 1);
    }


}
