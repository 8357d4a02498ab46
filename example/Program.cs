// The start: builds the cursed planet level ("cursed2") from the game's classes, wired as its scene
// holds them, runs the engine stand-in's frame loop for 20 seconds of game time with the log on
// standard output, and prints where the player and the angels are.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

Application.LoadLevel("cursed2");

GameObject player = new GameObject("Player", typeof(NinjaPlayer), typeof(NinjaFPSController));
// The name must stay "NinjaCam": PortalScript opens its mission-completed panel only for a
// collider of that name.
GameObject ninjaCam = new GameObject("NinjaCam", typeof(Camera), typeof(CardboardHead), typeof(Collider));
ninjaCam.transform.SetParent(player.transform);
// NinjaPlayer.UserHit shows this panel by activating it; it is built inactive, so its scripts
// first wake at that moment.
player.GetComponent<NinjaPlayer>().FailurePanel = Panel("Failure panel", true);

AngelGroup angels = new GameObject("Angels").AddComponent<AngelGroup>();
angels.Ninjacontroller = player.GetComponent<NinjaFPSController>();
foreach (Vector3 place in new[] { new Vector3(-50, 0, 80), new Vector3(60, 0, 70) })
{
    // Angel and AngelNavigator must share one object, since Angel reaches its navigator with
    // GetComponent on its own object.
    GameObject angel = new GameObject("Angel", typeof(NavMeshAgent), typeof(Angel), typeof(AngelNavigator));
    // The angel is parented before its position is set, so the position given is its world place;
    // as children of Angels, the angels are what Places lists.
    angel.transform.SetParent(angels.transform);
    angel.transform.position = place;
    // Not keeping the world position leaves the Touch object's local position at zero, so it sits
    // at its angel's place, for example (-50, 0, 80).
    new GameObject("Touch", typeof(AngelTrigger), typeof(Collider)).transform.SetParent(angel.transform, false);
}

TimeCracksContainer cracks = new GameObject("Time cracks").AddComponent<TimeCracksContainer>();
for (int i = 0; i < 3; i++)
    new GameObject("Crack", typeof(TimeSpaceCrack)).transform.SetParent(cracks.transform);
GameObject portal = new GameObject("Portal", typeof(Collider));
// An inactive object wakes none of the components added to it, so PortalScript gets no Awake or
// Start until PortalScript.Enable activates the portal.
portal.SetActive(false);
cracks.Portal = portal.AddComponent<PortalScript>();
cracks.Portal.MissionCompletedPanel = Panel("Mission completed panel", false);
cracks.Portal.MissionCompletedPanel.Nextlevel = "darkroom2";

GameObject canvas = new GameObject("Title canvas");
canvas.transform.SetParent(ninjaCam.transform, false);
LevelName title = new GameObject("Title", typeof(CanvasGroup), typeof(LevelName)).GetComponent<LevelName>();
title.transform.SetParent(canvas.transform, false);

// MissionGenerator.Start looks up LevelSpecificInit with GetComponent on its own object, so the
// level's init must sit on this same object.
new GameObject("Mission generator", typeof(MissionGenerator), typeof(CursedPlanetSpecificInit));
AudioTheme music = new GameObject("Music", typeof(AudioSource), typeof(AudioTheme)).GetComponent<AudioTheme>();
music.MainTheme = new AudioClip { name = "Main theme" };
music.RunAwayTheme = new AudioClip { name = "Run away theme" };
GameObject explosion = new GameObject("Explosion");
// The template stays inactive so it never runs itself; Instantiate names its copies
// "Explosion(Clone)", which is what the count at the end looks for.
explosion.SetActive(false);
new GameObject("Explosions").AddComponent<randomexplosions>().ExplosionsPrefabs = new[] { explosion };
new GameObject("Stereoscopic settings", typeof(StereoscopicSettings));

// No frame has run yet, so no Start has been called and the positions are the ones set above.
Places("at the start");
bool titleShown = true, walking = false;
// This counts frames, not seconds: 20 / Time.fixedDeltaTime frames, for example 1000 at a 0.02 s
// step. A frame advances game time by the step times Time.timeScale, so the logged times match
// game time only while the time scale is 1.
for (int frame = 1; frame <= 20 / Time.fixedDeltaTime; frame++)
{
    Engine.Step();
    // Only the first frame at which the title's object is inactive is logged.
    if (titleShown && !title.gameObject.activeSelf)
    {
        titleShown = false;
        Debug.Log($"{frame * Time.fixedDeltaTime:F2} s: the title is gone");
    }
    // NinjaSpeed is static and NinjaFPSController.Start sets it to 0 on the first frame, so it
    // turns positive only when another script sets it.
    if (!walking && NinjaFPSController.NinjaSpeed > 0)
    {
        walking = true;
        Debug.Log($"{frame * Time.fixedDeltaTime:F2} s: the player walks");
    }
}
Debug.Log($"explosions: {Engine.objects.Count(o => o.name == "Explosion(Clone)")}; music: {music.GetComponent<AudioSource>().clip.name}; ScrewDriver: {NinjaPlayer.UserParams.ScrewDriver}");
Places("after 20 s");

void Places(string when)
{
    Debug.Log($"{when}: player at {player.transform.position}");
    // GetComponentsInChildren skips inactive objects, so an angel whose object is switched off is
    // not listed.
    foreach (Angel angel in angels.GetComponentsInChildren<Angel>())
        Debug.Log($"{when}: angel at {angel.transform.position}, {angel.GetDistanceFromCamera():F2} from the camera");
}

// A mission-completed panel with its texts, inactive until it is shown.
MissionCompleted Panel(string name, bool restart)
{
    GameObject go = new GameObject(name);
    go.SetActive(false);
    MissionCompleted panel = go.AddComponent<MissionCompleted>();
    panel.Restart = restart;
    // Each public field of type Text on MissionCompleted gets a child object named after the
    // field, holding a Text that is assigned to that field.
    foreach (var field in typeof(MissionCompleted).GetFields().Where(f => f.FieldType == typeof(Text)))
    {
        GameObject text = new GameObject(field.Name, typeof(Text));
        text.transform.SetParent(go.transform);
        field.SetValue(panel, text.GetComponent<Text>());
    }
    return panel;
}
