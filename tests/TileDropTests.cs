/*
 * Tests TileDrop through trigger messages and its public calls, stepping frames with Frames.Step
 * and checking the object's height, its color, its collider and the state queries. Equal speed
 * ranges keep every timing fixed: one unit at 5 units a second takes 0.2 s.
 */
using UnityEngine;
using Xunit;

public class TileDropTests {
    readonly GameObject go = Frames.Make();
    readonly TileDrop tile;
    readonly Collider player = new GameObject().AddComponent<Collider>();

    /// A tile as a level designer sets it up: quick to drop, 1 unit deep, equal speed ranges.
    public TileDropTests() {
        tile = go.AddComponent<TileDrop>();
        tile.holdTime = 0.2f;
        tile.dropDepth = 1;
        tile.dropSpeedFromTo = new Vector2(5, 5);
        tile.resetSpeedFromTo = new Vector2(5, 5);
        tile.waitBeforeAutoReset = 0.2f;
    }

    [Fact]
    public void TouchedTileDropsAndComesBack() {
        Frames.Start(go);
        go.SendMessage("OnTriggerEnter", player);
        Frames.Step(0.1f, go);
        // Halfway through the 0.2 s hold, the color is expected to be halfway from white to red.
        Frames.SeeColor(new Color(1, 0.5f, 0.5f), go);
        Frames.Step(0.12f, go);
        Frames.SeeColor(Color.red, go);
        // Once the hold ends the collider is expected to be off, and 0.2 s more reaches depth 1 at
        // 5 units a second.
        Assert.False(go.GetComponent<Collider>().enabled);
        Frames.Step(0.2f, go);
        Assert.Equal(-1, go.transform.position.y);
        Assert.True(tile.IsBottom());
        Frames.Step(0.2f, go);
        // After the 0.2 s wait before the auto reset the color is white again, and the rise back
        // to y 0 takes another 0.2 s.
        Frames.SeeColor(Color.white, go);
        Frames.Step(0.22f, go);
        Assert.Equal(0, go.transform.position.y);
        Assert.True(tile.IsTop());
        Assert.True(go.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void GameDropsResetsAndClearsMarks() {
        Frames.Start(go);
        tile.StartDrop(true, 0.1f);
        Assert.True(tile.IsRandomlyDropped());
        Frames.Step(0.12f, go);
        Assert.True(tile.IsDropping());
        Assert.True(go.transform.position.y < 0);

        tile.StartReset(0);
        Frames.Step(0.02f, go);
        tile.StartReset(1);
        Frames.Step(0.1f, go);
        Assert.True(tile.IsTop());
        Assert.False(tile.IsResetting());

        tile.SetIsWinningTile(true);
        // ResetProperties is expected to clear both the winning mark and the random-drop mark.
        tile.ResetProperties();
        Assert.False(tile.IsWinningTile());
        Assert.False(tile.IsRandomlyDropped());
    }

    [Fact]
    public void IgnoresTriggersMidDropMidResetAndWhenDisabled() {
        Frames.Start(go);
        go.SendMessage("OnTriggerEnter", player);
        Frames.Step(0.1f, go);
        go.SendMessage("OnTriggerStay", player);
        // The Stay during the hold must not restart it: by 0.24 s the tile is already below its
        // start.
        Frames.Step(0.14f, go);
        Assert.True(go.transform.position.y < 0);

        Frames.Step(0.46f, go);
        Assert.True(tile.IsResetting() && !tile.IsTop());
        // Enter is ignored while the tile is rising, and again once the component is disabled.
        go.SendMessage("OnTriggerEnter", player);
        Assert.False(tile.IsDropping());

        Frames.Step(0.2f, go);
        tile.enabled = false;
        go.SendMessage("OnTriggerEnter", player);
        Assert.False(tile.IsDropping());
    }

    [Fact]
    public void DropsToFixedHeight() {
        go.transform.position = new Vector3(0, 3, 0);
        tile.dropToFixedHeight = true;
        // Starting from y 3, the tile stops at the fixed height 1, not at 3 minus the depth of 1.
        tile.fixedDropHeight = 1;
        tile.resetSelf = false;
        Frames.Start(go);
        go.SendMessage("OnTriggerEnter", player);
        Frames.Step(0.7f, go);
        Assert.Equal(1, go.transform.position.y);
        Assert.True(tile.IsBottom());
    }

    [Fact]
    public void WinningTileResetOnlyRestoresColor() {
        tile.resetSelf = false;
        Frames.Start(go);
        go.SendMessage("OnTriggerEnter", player);
        Frames.Step(0.5f, go);
        Frames.SeeColor(Color.red, go);

        tile.SetIsWinningTile(true);
        // For a winning tile at the bottom, StartReset brings the color back and clears the mark
        // but leaves the tile at y -1.
        tile.StartReset();
        Frames.Step(0.2f, go);
        Frames.SeeColor(Color.white, go);
        Assert.False(tile.IsWinningTile());
        Assert.Equal(-1, go.transform.position.y);
    }
}
