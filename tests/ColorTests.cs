/*
 * Tests three color scripts by sending trigger messages by hand, stepping frames with Frames.Step,
 * and then reading the Renderer's material color. xUnit builds a fresh class instance for each
 * fact, so every test gets its own object and no state is shared. ColorTile is checked for timing
 * and for ignoring other tiles, DiscoTile for its gradient and gizmo, and ProxiColor for its
 * distance tint and fade.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ColorTileTests {
    readonly GameObject go = Frames.Make();
    readonly Collider player = new GameObject().AddComponent<Collider>();

    public ColorTileTests() {
        var tile = go.AddComponent<ColorTile>();
        tile.color = new Color(0, 0, 1);
        tile.waitTime = 0.2f;
        tile.changeTime = 0.4f;
        tile.waitReset = 0.2f;
        tile.resetTime = 0.4f;
        Frames.Start(go);
    }

    [Fact]
    public void StepChangesColorHoldsAndGoesBack() {
        go.SendMessage("OnTriggerEnter", player);
        // The test expects a 0.2 s wait plus a 0.4 s change: the tile is still white at 0.18 s and
        // blue by 0.7 s, then white again by 1.2 s after a 0.2 s wait and a 0.4 s reset.
        Frames.Step(0.18f, go);
        Frames.SeeColor(Color.white, go);
        Frames.Step(0.52f, go);
        Frames.SeeColor(new Color(0, 0, 1), go);
        Frames.Step(0.5f, go);
        Frames.SeeColor(Color.white, go);
    }

    [Fact]
    public void SteppedAgainWhileGoingBackTurnsFromWhereItIs() {
        go.SendMessage("OnTriggerEnter", player);
        Frames.Step(1f, go);
        float r = Frames.ColorOf(go).r;
        go.SendMessage("OnTriggerStay", player);
        Frames.Step(0.1f, go);
        // At 1 s the tile is partway back to white. Stepping on it again turns it toward blue at
        // once at 1/0.4 per second, so 0.1 s lowers red by 0.25.
        Assert.Equal(r - 0.25f, Frames.ColorOf(go).r, 0.03f);
    }

    [Fact]
    public void IgnoresOtherTiles() {
        var colorTile = new GameObject();
        colorTile.AddComponent<ColorTile>();
        // TileDrop brings its own Collider. Colliders on objects that carry a ColorTile or a
        // TileDrop must leave the color white.
        var dropTile = new GameObject().AddComponent<TileDrop>().GetComponent<Collider>();
        go.SendMessage("OnTriggerEnter", colorTile.AddComponent<Collider>());
        go.SendMessage("OnTriggerStay", dropTile);
        Frames.Step(0.6f, go);
        Frames.SeeColor(Color.white, go);
    }
}

public class DiscoTileTests {
    readonly GameObject go = Frames.Make();
    readonly DiscoTile disco;

    public DiscoTileTests() {
        disco = go.AddComponent<DiscoTile>();
        disco.changeSpeed = 10;
        disco.colorGradient = new Gradient { colorKeys = new[] {
            new GradientColorKey(new Color(0, 0, 0), 0), new GradientColorKey(Color.white, 1) } };
    }

    [Fact]
    public void CyclesAlongGradientAndDrawsGizmo() {
        Frames.Start(go);
        Frames.Step(0.5f, go);
        // With changeSpeed 10 and a black-to-white gradient, 0.5 s is expected to bring red to
        // about 0.48.
        Assert.Equal(0.48f, Frames.ColorOf(go).r, 0.01f);

        var drawn = new StringWriter();
        System.Console.SetOut(drawn);
        go.SendMessage("OnDrawGizmos");
        // The gizmo line must show a red sphere of radius 1, two units above the object.
        Assert.Contains("RGBA(1.00, 0.00, 0.00, 1.00) wire sphere at (0.00, 2.00, 0.00), radius 1", drawn.ToString());
    }

    [Theory]
    [InlineData(true, 0.76f)]
    [InlineData(false, 0.24f)]
    public void LoopTurnsBackElseStartsAgain(bool loop, float expected) {
        disco.loop = loop;
        Frames.Start(go);
        // After 1.3 s the two expected values mirror each other about 0.5: with loop the gradient
        // is read back from its end, and without it from its start again.
        Frames.Step(1.3f, go);
        Assert.Equal(expected, Frames.ColorOf(go).r, 0.01f);
    }

    [Fact]
    public void ItsTileKeepsTheDiscoColorWhileAboutToDrop() {
        // changeSpeed 0 holds the gradient at its black start, so black after StartDrop shows that
        // the tile's own drop color did not replace it.
        disco.changeSpeed = 0;
        var tile = go.AddComponent<TileDrop>();
        Frames.Start(go);
        tile.StartDrop();
        Frames.Step(0.1f, go);
        Frames.SeeColor(new Color(0, 0, 0), go);
    }

    [Fact]
    public void PausesWhileItsTileIsAtTheBottom() {
        var tile = go.AddComponent<TileDrop>();
        tile.resetSelf = false;
        tile.dropSpeedFromTo = new Vector2(5, 5);
        Frames.Start(go);
        tile.StartDrop(false, 0.02f);
        // With resetSelf off the tile stays at the bottom, and the color read there must not
        // change over the next 0.2 s.
        Frames.Step(1.1f, go);
        Assert.True(tile.IsBottom());
        var paused = Frames.ColorOf(go);
        Frames.Step(0.2f, go);
        Frames.SeeColor(paused, go);
    }
}

public class ProxiColorTests {
    readonly GameObject go = Frames.Make();
    readonly GameObject player = Frames.Make(0.3f);

    public ProxiColorTests() {
        go.AddComponent<ProxiColor>().color_change = new Color(0, 0, 0);
        Frames.Start(go);
        go.SendMessage("OnTriggerEnter", player.AddComponent<Collider>());
    }

    [Fact]
    public void TintsByNearestThenFades() {
        Frames.Step(0.02f, go);
        Frames.SeeColor(new Color(0, 0, 0), go);
        player.transform.position = new Vector3(1.75f, 0, 0);
        Frames.Step(0.02f, go);
        // At 1.75 units the tint is expected to be halfway to white.
        Frames.SeeColor(new Color(0.5f, 0.5f, 0.5f), go);

        go.SendMessage("OnTriggerExit", player.GetComponent<Collider>());
        Frames.Step(0.25f, go);
        // After Exit the color fades back toward white: 0.25 s lifts it from 0.5 to 0.75.
        Frames.SeeColor(new Color(0.75f, 0.75f, 0.75f), go);
    }

    [Fact]
    public void ForgetsCollidersBeyondMaxDistance() {
        Frames.Step(0.02f, go);
        player.transform.position = new Vector3(4, 0, 0);
        // At 4 units the collider is expected to be forgotten, so coming back to 0.3 without a new
        // Enter does not tint again, and the black fades to mid grey over 0.5 s.
        Frames.Step(0.02f, go);
        player.transform.position = new Vector3(0.3f, 0, 0);
        Frames.Step(0.5f, go);
        Frames.SeeColor(new Color(0.5f, 0.5f, 0.5f), go);
    }
}
