/*
 * Tests the trigger scripts by sending OnTriggerEnter and OnTriggerStay directly, without stepping
 * frames, and then reading a Rigidbody's velocity, an AudioSource or the particle systems.
 * TurnScript is the exception: it runs frames and is checked through the forward vectors.
 */
using UnityEngine;
using Xunit;

public class ForceFieldTests {
    readonly GameObject go = Frames.Make();
    readonly ForceField field;
    readonly Rigidbody ball = Frames.Make().AddComponent<Rigidbody>();
    readonly Collider ballCollider;

    public ForceFieldTests() {
        field = go.AddComponent<ForceField>();
        ballCollider = ball.gameObject.AddComponent<Collider>();
    }

    [Fact]
    public void PushesRigidbodyThatEnters() {
        go.SendMessage("OnTriggerEnter", ballCollider);
        // With the field's defaults, one entry is expected to give the ball a velocity of 10 along
        // x.
        Frames.Near(new Vector3(10, 0, 0), ball.velocity);
    }

    [Fact]
    public void PushesAlongTheTurnedObjectInverted() {
        // Turning 90 degrees about world up swings forward from z to x, so an inverted FORWARD
        // pushes toward -x.
        go.transform.Rotate(new Vector3(0, 90, 0), Space.World);
        field.direction = ForceField.DIR.FORWARD;
        field.invertDir = true;
        go.SendMessage("OnTriggerEnter", ballCollider);
        Frames.Near(new Vector3(-10, 0, 0), ball.velocity);
    }

    [Fact]
    public void PushesOnStayOnlyContinuouslyAndOnceForTheSameEntry() {
        var player = Frames.Make().AddComponent<Collider>();
        go.SendMessage("OnTriggerEnter", player);
        go.SendMessage("OnTriggerEnter", ballCollider);
        go.SendMessage("OnTriggerEnter", ballCollider);
        go.SendMessage("OnTriggerStay", ballCollider);
        // The player has no Rigidbody and is skipped, and the second Enter and the Stay add
        // nothing, which leaves one push of 10.
        Frames.Near(new Vector3(10, 0, 0), ball.velocity);

        field.applyContinuously = true;
        go.SendMessage("OnTriggerStay", ballCollider);
        // With applyContinuously on, each Stay pushes again.
        Frames.Near(new Vector3(20, 0, 0), ball.velocity);
    }
}

public class EntryTests {
    readonly GameObject go = Frames.Make();
    readonly Collider player = Frames.Make().AddComponent<Collider>();

    [Fact]
    public void SoundPlaysOnEntry() {
        go.AddComponent<SoundPlay>();
        Frames.Start(go);
        go.SendMessage("OnTriggerEnter", player);
        Assert.True(go.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ParticlesStartOnEntry() {
        var trigger = go.AddComponent<TriggerPSys>();
        trigger.psys = new[] { Frames.Make().AddComponent<ParticleSystem>(), Frames.Make().AddComponent<ParticleSystem>() };
        trigger.psys[0].Play();
        go.SendMessage("OnTriggerEnter", player);
        // A system that is already playing is expected to keep playing alongside the newly started
        // one.
        Assert.True(trigger.psys[0].isPlaying && trigger.psys[1].isPlaying);
    }
}

public class TurnScriptTests {
    readonly GameObject go = Frames.Make();
    readonly TurnScript turn;

    public TurnScriptTests() {
        turn = go.AddComponent<TurnScript>();
        turn.rotAxis = Vector3.up;
        turn.rotSpeed = 90;
        turn.randomStartRot = false;
    }

    [Fact]
    public void TurnsAboutItsAxis() {
        Frames.Start(go);
        // At 90 degrees a second, 1 s turns forward from z to x.
        Frames.Step(1, go);
        Frames.Near(Vector3.right, go.transform.forward);
    }

    [Fact]
    public void TurnsTheElementByTheStartAngle() {
        var element = Frames.Make();
        turn.elementToRotate = element.transform;
        turn.startRotAngle = 180;
        Frames.Start(go);
        // The start angle turns only the element, whose forward is reversed, while the
        // TurnScript's own object still faces z.
        Frames.Near(new Vector3(0, 0, -1), element.transform.forward);
        Frames.Near(Vector3.forward, go.transform.forward);
    }
}
