using UnityEngine;
using Xunit;

/// Plays frames of Time.fixedDeltaTime, as the host does: FixedUpdate then Update on each object.
static class Frames {
    public static void Step(float seconds, params GameObject[] objects) {
        for (int i = 0; i < System.Math.Round(seconds / Time.fixedDeltaTime); i++) {
            foreach (var o in objects) { o.SendMessage("FixedUpdate"); o.SendMessage("Update"); }
        }
    }

    /// The color a player sees on go, to two decimals.
    public static void SeeColor(Color expected, GameObject go) {
        Assert.Equal(expected.ToString(), go.GetComponent<Renderer>().material.color.ToString());
    }
}
