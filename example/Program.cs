// The host's part (the game): builds a small level as a level designer would in the editor, plays
// it in frames of 0.02 s sending the engine's messages, and reports what each component does.
using System;
using System.Collections.Generic;
using UnityEngine;

// Every placed object, in the order Place adds it; each round of messages goes through this list
// in that order.
var level = new List<GameObject>();
var reach = new Dictionary<GameObject, float>(); // trigger objects and how near a collider must come

// the level, from left to right
var tile1 = Place(0, 1).AddComponent<TileDrop>();
tile1.holdTime = 1; tile1.dropDepth = 2; tile1.waitBeforeAutoReset = 1;
var tile2 = Place(2, 1).AddComponent<TileDrop>();
tile2.dropDepth = 2; tile2.waitBeforeAutoReset = 1;
// The disco tile shares tile2's object, so messages reach both components and the report reads one
// color for them.
var disco = tile2.gameObject.AddComponent<DiscoTile>();
disco.changeSpeed = 5;
disco.colorGradient = new Gradient { colorKeys = new[] {
    new GradientColorKey(Color.red, 0), new GradientColorKey(new Color(0, 0, 1), 1) } };
var colorTile = Place(4, 1).AddComponent<ColorTile>();
colorTile.color = new Color(0, 0, 1); colorTile.waitTime = 0.2f; colorTile.changeTime = 1;
var proxi = Place(6, 3).AddComponent<ProxiColor>();
proxi.color_change = new Color(0, 1, 0);
var sound = Place(8, 1).AddComponent<SoundPlay>();
var trigger = Place(10, 1).AddComponent<TriggerPSys>();
// The particle systems sit on each side of the trigger at x 9 and 11. They are placed with no
// radius, so they get no collider and take no part in Triggers.
trigger.psys = new[] { Place(9).AddComponent<ParticleSystem>(), Place(11).AddComponent<ParticleSystem>() };
var blade = Place(12);
// The TurnScript has its own object and turns the blade's transform, which is why the report reads
// the blade's forward.
var turn = Place(12).AddComponent<TurnScript>();
turn.elementToRotate = blade.transform; turn.rotAxis = Vector3.up; turn.rotSpeed = 45;
turn.randomStartRot = false; turn.startRotAngle = 90;
var field = Place(14, 1).AddComponent<ForceField>();
field.direction = ForceField.DIR.UP; field.force = 5;
var ball = Place(16);
var body = ball.AddComponent<Rigidbody>();
// Moving left at 2 units a second from x 16, the ball comes within 1 unit of the force field at x
// 14 after about 0.5 s.
body.velocity = new Vector3(-2, 0, 0);
var player = Place(0);
var movers = new[] { player.AddComponent<Collider>(), ball.AddComponent<Collider>() };
// Pairs of trigger object and mover that are now in reach; Triggers uses it to choose between
// Enter, Stay and Exit.
var inside = new HashSet<(GameObject, Collider)>();

// Every object gets Awake before any gets Start, and then the gizmo pass, all before the first
// frame.
foreach (var go in level) { go.SendMessage("Awake"); }
foreach (var go in level) { go.SendMessage("Start"); }
foreach (var go in level) { go.SendMessage("OnDrawGizmos"); }
tile2.StartDrop(true, 0.5f);
Console.WriteLine($"game: StartDrop(true, 0.5) on the disco tile, randomly dropped: {tile2.IsRandomlyDropped()}");

// 350 frames of 0.02 s play 7 s.
for (int frame = 1; frame <= 350; frame++) {
    player.transform.position += new Vector3(2, 0, 0) * Time.fixedDeltaTime; // the player walks right
    ball.transform.position += body.velocity * Time.fixedDeltaTime;
    foreach (var go in level) { go.SendMessage("FixedUpdate"); }
    // Trigger messages come after FixedUpdate and before Update, so a frame's Update already sees
    // that frame's entries.
    Triggers();
    foreach (var go in level) { go.SendMessage("Update"); }
    if (frame == 65) {
        tile1.SetIsWinningTile(true);
        tile1.StartReset();
        Console.WriteLine($"game: tile1 marked winning, then StartReset: {ColorOf(tile1)}, winning {tile1.IsWinningTile()}");
    }
    // Every 25 frames, which is every 0.5 s.
    if (frame % 25 == 0) { Report(frame * Time.fixedDeltaTime); }
}

GameObject Place(float x, float radius = 0) {
    var go = new GameObject();
    go.transform.position = new Vector3(x, 0, 0);
    go.AddComponent<Renderer>();
    // Only objects given a radius get a collider and a reach entry, so only they act as triggers.
    if (radius > 0) { go.AddComponent<Collider>(); reach[go] = radius; }
    level.Add(go);
    return go;
}

// the physics' trigger messages: enter, stay and exit of each mover in each enabled trigger
void Triggers() {
    foreach (var (go, radius) in reach) {
        foreach (var col in movers) {
            // A disabled collider counts as far away, so a tile that turns its collider off sends
            // Exit to each mover inside it.
            var near = go.GetComponent<Collider>().enabled
                && Vector3.Distance(go.transform.position, col.transform.position) < radius;
            // HashSet.Add returns true only for a pair not yet inside, which makes the first near
            // frame an Enter and later ones a Stay.
            if (near) { go.SendMessage(inside.Add((go, col)) ? "OnTriggerEnter" : "OnTriggerStay", col); }
            else if (inside.Remove((go, col))) { go.SendMessage("OnTriggerExit", col); }
        }
    }
}

string ColorOf(Component c) { return c.GetComponent<Renderer>().material.color.ToString(); }

void Report(float t) {
    Console.WriteLine($"{t:F1}s tile1 y={tile1.transform.position.y:F2} {ColorOf(tile1)} | disco tile"
        + $" y={tile2.transform.position.y:F2} {ColorOf(tile2)} | color tile {ColorOf(colorTile)} | proxi {ColorOf(proxi)}");
    Console.WriteLine($"     ball velocity {body.velocity} | sound {sound.source.isPlaying} | particles"
        + $" {trigger.psys[0].isPlaying}/{trigger.psys[1].isPlaying} | blade forward {blade.transform.forward}");
}
