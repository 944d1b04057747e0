using UnityEngine;

/// Used to rotate objects.
public class TurnScript : ModTool.Interface.ModBehaviour {

    [Tooltip("Element to rotate or this if not assigned.")]
    public Transform elementToRotate;
    public float rotSpeed = 10;
    public Vector3 rotAxis = Vector3.zero;

    /// whether to randomize the start rotation
    public bool randomStartRot = true;
    /// angles of rot axis components you want to start with regardless of random state
    public float startRotAngle = 0;

    public Space space = Space.Self;

    // Use this for initialization
    void Start () {
        // assign element to rotate
        if (!elementToRotate) {
            elementToRotate = GetComponent<Transform>();
        }
        // throw error if still not assigned
        if (!elementToRotate) {
            Debug.LogError("Could not find element to rotate!");
            gameObject.SetActive(false);
            enabled = false;
            return;
        }


        // randomize start rotation if set
        if (randomStartRot) {
            // The int overload excludes the maximum, so this gives 0 to 359.
            float randRot = Random.Range(0, 360);
            // The start offset is startRotAngle times the random number. An angle of 0 gives no
            // start rotation, and 1 gives 0 to 359 degrees.
            elementToRotate.Rotate(rotAxis.normalized * startRotAngle * randRot, space);
        } else if (startRotAngle != 0) {
            elementToRotate.Rotate(rotAxis.normalized * startRotAngle, space);
        }
    }

    /// <summary>
    /// rotSpeed is in degrees per second around rotAxis. A zero rotAxis normalises to zero, so with
    /// the defaults nothing turns.
    /// </summary>
    void Update () {
        if (!elementToRotate) { return; }
        // rotate element
        elementToRotate.Rotate(rotAxis.normalized * rotSpeed * Time.deltaTime, space);

    }
}
