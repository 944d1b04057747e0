using UnityEngine;

/// Used to push objects in a specific direction
public class ForceField : ModTool.Interface.ModBehaviour {

    /// Direction to apply force to
    public enum DIR { UP, FORWARD, RIGHT }

    /// Force amount
    public float force = 10;
    public ForceMode forceMode = ForceMode.Impulse;
    public bool applyContinuously = false;
    public DIR direction = DIR.RIGHT;
    public bool invertDir = false;



    Collider last;

    void OnTriggerEnter(Collider other) {
        // on different entry, apply different force
        if (other == last) { return; }
        last = other;
        ApplyForce(other);

    }

    void OnTriggerStay(Collider other) {
        if (!applyContinuously) { return; }
        ApplyForce(other);
    }





    void ApplyForce(Collider col) {
        // choose direction
        Vector3 dir = Vector3.zero;
        // The direction follows the object's current rotation at each call.
        switch (direction) {
            case DIR.UP: dir = transform.up; break;
            case DIR.FORWARD: dir = transform.forward; break;
            case DIR.RIGHT: dir = transform.right; break;
        }

        if (invertDir) { dir *= -1; }

        // Colliders without an attached Rigidbody are skipped.
        if (!col.attachedRigidbody) { return; }
        col.attachedRigidbody.AddForce(dir * force, forceMode);
    }

}
