using UnityEngine;
using Xunit;

/// The host's part for the tests: objects of a level and frames of Time.fixedDeltaTime.
static class Frames {
    /// An object with a Renderer at x, after Awake and Start once its components are added.
    public static GameObject Make(float x = 0) {
        var go = new GameObject();
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<Renderer>();
        return go;
    }

    public static void Start(GameObject go) {
        go.SendMessage("Awake");
        go.SendMessage("Start");
    }

    /// FixedUpdate then Update on each object, frame by frame.
    public static void Step(float seconds, params GameObject[] objects) {
        // Rounding keeps float division from losing a frame, as when 0.18 / 0.02 gives just under
        // 9.
        for (int i = 0; i < System.Math.Round(seconds / Time.fixedDeltaTime); i++) {
            // The tests send trigger messages themselves; a step sends only these two.
            foreach (var o in objects) { o.SendMessage("FixedUpdate"); o.SendMessage("Update"); }
        }
    }

    public static Color ColorOf(GameObject go) { return go.GetComponent<Renderer>().material.color; }

    public static void SeeColor(Color expected, GameObject go) {
        var c = ColorOf(go);
        // Only r, g and b are compared, within 0.02; alpha is ignored.
        Assert.True(Vector3.Distance(new Vector3(c.r, c.g, c.b), new Vector3(expected.r, expected.g, expected.b)) < 0.02f, $"{c} is not {expected}");
    }

    public static void Near(Vector3 expected, Vector3 actual) {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{actual} is not {expected}");
    }
}
