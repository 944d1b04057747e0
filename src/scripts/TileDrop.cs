using UnityEngine;

/// Tile movement implementation. Handles everything.
[RequireComponent(typeof(Collider))]
public class TileDrop : ModTool.Interface.ModBehaviour {

    [Space]
    public bool resetSelf = true;
    public float waitBeforeAutoReset = 4;

    public bool disableCollidersWhenDown = true;

    [Tooltip("How long to wait before tile drops after being touched")]
    public float holdTime = 5f;
    [Tooltip("Min and max dropspeed range")]
    public Vector2 dropSpeedFromTo = new Vector2(2f, 3f);
    [Tooltip("Range for how long it takes to reset the tile (move up)")]
    public Vector2 resetSpeedFromTo = new Vector2(1f, 2f);

    [Tooltip("How deep to move? (automatically assigned if dropToFixedHeight is true)")]
    public float dropDepth = 5f;

    [Tooltip("Color to change to after triggered for falling")]
    public Color dropColorTo = Color.red;

    private float startPos;
    private float posOffset;
    private float waitTime_start, waitTime;
    private float dropSpeed, resetSpeed;

    /// <summary>
    /// drop waits for the hold time while colouring, then sinks. reset waits, then rises. Only
    /// CropPos sets top and bottom and ends either phase.
    /// </summary>
    private bool drop = false, reset = false, top = false, bottom = false;

    private Color defColor, startColor, dropColor; // default color, the color at which the tile dropping started, color to change to after dropping

    private bool isWinningTile = false;
    private bool randomlyDropped = false;

    [Space]
    [Tooltip("If enabled, uses below drop height and ignores drop depth")]
    public bool dropToFixedHeight = false;
    public float fixedDropHeight = 0;

    // Use this for initialization
    void Start () {
        startPos = transform.position.y;
        defColor = GetComponent<Renderer>().material.color;
        startColor = defColor;
        dropColor = dropColorTo;

        // assign dropdepth if desired
        if (dropToFixedHeight) {
            // The depth becomes the distance between the start height and fixedDropHeight. Because
            // of Abs, a target above the start still makes the tile sink by that distance.
            dropDepth = Mathf.Abs(fixedDropHeight - transform.position.y);
        }
        CropPos();
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        if (drop) {
            // wait
            if (waitTime > 0) {
                // if time remains after wait time completion, skip wait
                if (waitTime - Time.fixedDeltaTime > 0) {
                    // Same snap as in the reset branch: the last partial step sets the wait to
                    // exactly zero rather than below it.
                    waitTime -= Time.fixedDeltaTime;
                }
                // if time remains, but it's almost 0, skip wait
                else if (waitTime != 0 ) {
                    waitTime = 0;
                }

                // Colliders switch off the moment the hold ends. Only CropPos turns them back on,
                // once the tile is at the top.
                if (waitTime == 0 && disableCollidersWhenDown) {
                    // deactivate all colliders
                    var cols = GetComponents<Collider>();

                    foreach (var c in cols) { c.enabled = false; }
                }

                // change color to drop color
                float perc_change = 1 - waitTime / waitTime_start;
                // discoCheck leaves the colour to a DiscoTile when one is present.
                SetColor(Color.Lerp(startColor, dropColor, perc_change), true);
            }

            // move down [if not yet on target depth and not waiting]
            if (bottom == false && waitTime <= 0) {
                // dropSpeed is in units per second and is picked once per drop.
                posOffset -= Time.fixedDeltaTime * dropSpeed;
                SetPos(posOffset);
            }
        }
        // reset
        else if (reset) {

            // wait
            if (waitTime > 0) {
                // if time remains after wait time completion, skip wait
                if (waitTime - Time.fixedDeltaTime > 0) {
                    waitTime -= Time.fixedDeltaTime;
                }
                // if time remains, but it's almost 0, skip wait
                else if (waitTime != 0) {
                    waitTime = 0;
                }

                // change color to default color
                float perc_change = 1 - waitTime / waitTime_start;
                SetColor(Color.Lerp(startColor, defColor, perc_change));
            }

            // move up [if not yet on target height and not waiting]
            if (top == false && waitTime <= 0) {
                posOffset += Time.fixedDeltaTime * resetSpeed;
                SetPos(posOffset);
            }
        }

        // Clamps the height to the range from startPos - dropDepth to startPos and fires the top
        // and bottom transitions.
        CropPos();
    }



    // returns within set range a random value
    float GetRandomInRange(Vector2 range) {
        return Random.Range(range.x, range.y);
    }
    void OnTriggerEnter(Collider other) {
        if (!isActiveAndEnabled) { return; }

        // If it's already dropping and not yet at the bottom, don't trigger dropping process
        // If tile is resetting and not yet at top, don't trigger dropping process
        if ( (drop && !bottom) || (reset && !top) ) { return; }

        StartDrop();
    }

    void OnTriggerStay(Collider other) {
        if (!isActiveAndEnabled) { return; }

        // If it's already dropping and not yet at the bottom, don't trigger dropping process
        // If tile is resetting and not yet at top, don't trigger dropping process
        if ((drop && !bottom) || (reset && !top)) { return; }

        StartDrop();
    }



    // clamp height offset between top and bottom pos
    public void CropPos() {
        // Reaching the top ends the reset and turns colliders back on. The flags make this happen
        // only once per arrival.
        if (transform.position.y >= startPos) {
            // keep on start pos
            posOffset = 0;
            SetPos(posOffset);

            if (!top) {
                top = true;
                bottom = false;
                reset = false;

                if (disableCollidersWhenDown) {
                    // activate all colliders
                    var cols = GetComponents<Collider>();
                    foreach (var c in cols) { c.enabled = true; }
                }
            }
        }
        else if (transform.position.y <= startPos - dropDepth) {
            posOffset = -dropDepth;
            SetPos(posOffset);

            if (!bottom) {
                bottom = true;
                top = false;
                
                // Iff reset is enabled and drop initially triggered.. reset after set wait time
                if (drop) {
                    drop = false;
                    if (resetSelf) {
                        // Auto reset happens only when the bottom was reached through a drop.
                        StartReset(waitBeforeAutoReset);
                    }
                }
            }
        }
        else {
            // Between the two ends both flags clear, so the next arrival fires again.
            if (top || bottom) { 
                top = bottom = false;
            }
        }
    }

    public void StartDrop(bool randomDrop = false, float timeWait = -1) {
        // A negative timeWait, the default, means holdTime is used.
        waitTime = timeWait < 0 ? holdTime : timeWait;
        waitTime_start = waitTime;
        // The colour blend starts from the colour shown now, so a drop started mid-reset does not
        // jump.
        startColor = GetComponent<Renderer>().material.color;
        drop = true;
        reset = false;
        randomlyDropped = randomDrop;
        dropSpeed = GetRandomInRange(dropSpeedFromTo);
    }
    public void StartReset(float waitBefore = 0) {

        // if already on reset path, return
        if (reset) { return; }

        // if winning tile was resetted, set false
        if (isWinningTile) {
            // A winning tile is not moved here. It only loses the flag and gets its default colour
            // back, so a later call is needed to raise it.
            isWinningTile = false;
            SetColor(defColor, false);
            return;
        }

        waitTime = waitBefore;
        waitTime_start = waitTime;
        startColor = GetComponent<Renderer>().material.color;
        reset = true;
        drop = false;
        resetSpeed = GetRandomInRange(resetSpeedFromTo);
    }
        
    public void SetPos(float start, float offset) {
        Vector3 p = transform.position;
        p.y = start + offset;

        transform.position = p;
    }
    /// <summary>
    /// Offsets are measured from the height recorded in Start.
    /// </summary>
    public void SetPos(float offset) {
        SetPos(startPos, offset);
    }
    public void SetColor(Color col, bool discoCheck = false) {
        if (discoCheck && GetComponent<DiscoTile>()) { return; }
        if (!GetComponent<Renderer>()) { return; }
        GetComponent<Renderer>().material.color = col;
    }

    // this function is required because in case of events like e.g. tutorial where equal tiles and resetting are chosen for tutorial, we need to reset properties
    public void ResetProperties() {
        isWinningTile = false; 
        randomlyDropped = false;
        dropColor = dropColorTo;
    }

    // Getters and setters - for visuals or for checks etc
    public bool IsTop() {return top;}
    public bool IsBottom() {return bottom;}
    public bool IsDropping() {return drop;}
    public bool IsResetting() {return reset;}
    public void SetIsWinningTile(bool state) {isWinningTile = state;}
    public bool IsWinningTile() {return isWinningTile;}
    public bool IsRandomlyDropped() { return randomlyDropped; }

}
