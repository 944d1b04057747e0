using UnityEngine;
using Xunit;

public class TileDropTests {

    /// A tile as a level designer sets it up: quick to drop, 1 unit deep, equal speed ranges.
    static TileDrop MakeTile(GameObject go) {
        go.AddComponent<Renderer>();
        var tile = go.AddComponent<TileDrop>();
        tile.holdTime = 0.2f;
        tile.dropDepth = 1;
        tile.dropSpeedFromTo = new Vector2(5, 5);
        tile.resetSpeedFromTo = new Vector2(5, 5);
        tile.waitBeforeAutoReset = 0.2f;
        go.SendMessage("Awake");
        go.SendMessage("Start");
        return tile;
    }

    [Fact]
    public void TouchedTileDropsAndComesBack() {
        var go = new GameObject();
        var tile = MakeTile(go);
        var player = new GameObject().AddComponent<Collider>();

        go.SendMessage("OnTriggerEnter", player);
        Frames.Step(0.1f, go);
        Frames.SeeColor(new Color(1, 0.5f, 0.5f), go);
        Frames.Step(0.12f, go);
        Frames.SeeColor(Color.red, go);
        Assert.False(go.GetComponent<Collider>().enabled);
        Frames.Step(0.2f, go);
        Assert.Equal(-1, go.transform.position.y);
        Assert.True(tile.IsBottom());
        Frames.Step(0.2f, go);
        Frames.SeeColor(Color.white, go);
        Frames.Step(0.22f, go);
        Assert.Equal(0, go.transform.position.y);
        Assert.True(tile.IsTop());
        Assert.True(go.GetComponent<Collider>().enabled);
    }
}
