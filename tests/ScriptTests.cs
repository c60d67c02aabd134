/*
 * Covers scripts outside the Lantelin services: the typed cheat phrase, the splash sequence,
 * chained scripted actions, interaction triggers, the error countdown that quits, the web page
 * opened on quit, and the screenshot utility. Most tests assemble their objects inside Build, then
 * advance simulated time with Engine.Run and check just before and just after each expected
 * moment.
 */
using System.IO;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Receives SendMessage callbacks by name and counts how often Done is called.
/// </summary>
public class DoneReceiver : MonoBehaviour
{
    public int calls;
    void Done() { calls++; }
}

public class ScriptTests : GameTest
{
    /// <summary>
    /// Presses each character of the phrase as a separate key, in order.
    /// </summary>
    static void Type(string phrase) { foreach (var c in phrase) Engine.PressKey(c.ToString()); }

    [Fact]
    public void TypingTheKeyPhraseTurnsTheCheatsOnAndOff()
    {
        Load("MainMenu");
        var info = Engine.Find("CheatInfo");
        var title = Find<Text>("Title");
        Assert.False(info.activeSelf);

        // A wrong character breaks the phrase, so the info stays hidden.
        Type("chxeat");
        Assert.False(info.activeSelf);

        // Typing cheat turns cheats on, and F1 then reloads the texts, restoring the changed
        // title; typing it again turns them off, so F1 leaves the title alone.
        Type("cheat");
        Assert.True(info.activeSelf);
        Assert.Equal("Cheats on: F1 reloads the texts", info.GetComponent<Text>().text);
        title.text = "changed";
        Engine.PressKey("f1");
        Assert.Equal("Dungeon", title.text);

        Type("cheat");
        Assert.False(info.activeSelf);
        title.text = "changed";
        Engine.PressKey("f1");
        Assert.Equal("changed", title.text);
    }

    [Fact]
    public void SplashesAreShownInTurnThenTheTargetIsTold()
    {
        var done = new GameObject("Target").AddComponent<DoneReceiver>();
        var loader = Build(() =>
        {
            var go = new GameObject("Splash", typeof(MeshRenderer), typeof(SplashLoader));
            var displayer = go.GetComponent<SplashDisplayer>();
            displayer.meshRenderer = go.GetComponent<MeshRenderer>();
            displayer.doneTarget = done.gameObject;
            displayer.doneTargetMethod = "Done";
            // The fade curve falls from 1 at time 0 to 0 at time 1.
            go.GetComponent<ScreenFader>().fadeCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
            return go;
        });
        var material = loader.GetComponent<MeshRenderer>().material;
        var fade = loader.GetComponent<GUITexture>();

        // The first splash appears at once with the fade on; the texture changes within 2.1
        // seconds, and Done is sent once between 4.0 and 4.2 seconds, after which the fade is off.
        Engine.Run(0.1f);
        var first = material.mainTexture;
        Assert.NotNull(first);
        Assert.True(fade.enabled);

        Engine.Run(2f);
        Assert.NotSame(first, material.mainTexture);
        Engine.Run(1.9f);
        Assert.Equal(0, done.calls);
        Engine.Run(0.2f);
        Assert.Equal(1, done.calls);
        Assert.False(fade.enabled);
    }

    [Fact]
    public void ScriptedActionsSpawnWaitAndDespawn()
    {
        var prefab = Engine.Prefab("Spark");
        Build(() =>
        {
            new GameObject("ServicesInitializer", typeof(ServicesInitializer));
            new GameObject("IngameMisc").AddComponent<SpawnPool>().poolName = "IngameMisc";
            // The chain runs on start: spawn the prefab at (1, 0, 0) from the IngameMisc pool,
            // wait 1 second, then despawn it.
            var go = new GameObject("Actor", typeof(SAS_SpawnObject), typeof(SAS_Wait), typeof(SAS_DespawnObject), typeof(SAS_Trigger_OnStart));
            var spawn = go.GetComponent<SAS_SpawnObject>();
            var wait = go.GetComponent<SAS_Wait>();
            spawn.transformPrefab = prefab.transform;
            spawn.position = new Vector3(1, 0, 0);
            spawn.despawner = go.GetComponent<SAS_DespawnObject>();
            spawn.nextAction = wait;
            wait.time = 1f;
            wait.nextAction = spawn.despawner;
            go.GetComponent<SAS_Trigger_OnStart>().action = spawn;
            return go;
        });
        Engine.Frame();
        var inst = Engine.Find("Spark(Clone)");
        Assert.True(inst.activeSelf);
        Assert.Equal(new Vector3(1, 0, 0), inst.transform.localPosition);
        // The instance is still active at 0.9 seconds and gone by 1.1; the pool then returns the
        // same transform, so it went back into the pool.
        Engine.Run(0.9f);
        Assert.True(inst.activeSelf);
        Engine.Run(0.2f);
        Assert.False(inst.activeSelf);
        Assert.Same(inst.transform, PoolManager.Pools["IngameMisc"].Spawn(prefab.transform));
    }

    [Fact]
    public void TriggersLaunchTheirActionOnlyForTheirEvent()
    {
        var target = new GameObject("Target").AddComponent<DoneReceiver>();
        var go = Build(() =>
        {
            var g = new GameObject("Button", typeof(SAS_SendMessage), typeof(SAS_Trigger_NGUI_Interaction));
            g.GetComponent<SAS_SendMessage>().target = target.gameObject;
            g.GetComponent<SAS_SendMessage>().methodName = "Done";
            g.GetComponent<SAS_Trigger_NGUI_Interaction>().action = g.GetComponent<SAS_SendMessage>();
            g.GetComponent<SAS_Trigger_NGUI_Interaction>().trigger = SAS_Trigger_NGUI_Interaction.Trigger.OnRelease;
            return g;
        });

        // With the OnRelease trigger, a press and a click do nothing; only OnPress with false
        // sends Done.
        go.SendMessage("OnPress", true);
        go.SendMessage("OnClick");
        Assert.Equal(0, target.calls);
        go.SendMessage("OnPress", false);
        Assert.Equal(1, target.calls);
    }

    [Fact]
    public void AnUnexpectedErrorCountsDownThenQuits()
    {
        var killer = Build(() =>
        {
            var k = new GameObject("Killer").AddComponent<ApplicationKiller>();
            // Errors containing an expected fragment are ignored; any other shows its message
            // under a 2-second countdown with an error camera at depth 100, and quit is requested
            // between 1.5 and 2.5 seconds.
            k.expectedErrors = new[] { "known" };
            k.killAppDelay = 2;
            return k;
        });
        var text = killer.GetComponent<GUIText>();
        Debug.LogError("a known glitch");
        Assert.False(text.enabled);
        Assert.Null(Engine.Find("ErrorCam"));

        Debug.LogError("boom");
        Assert.True(text.enabled);
        Assert.StartsWith("Game became unstable. Restarting game in: 2\n\nboom", text.text);
        Assert.Equal(100, Engine.Find("ErrorCam").GetComponent<Camera>().depth);
        Engine.Run(1.5f);
        Assert.False(Engine.QuitRequested);
        Engine.Run(1f);
        Assert.True(Engine.QuitRequested);
        Assert.StartsWith("Game became unstable. Restarting game in: 0", text.text);
    }

    [Fact]
    public void TheWebPageFromMiscOpensOnQuit()
    {
        var launcher = Build(() => new GameObject("Launcher").AddComponent<WebPageLauncher>());
        // With loadURLFromMisc set, the URL is picked up on the first frame and opened when the
        // application quits; LaunchWebPage opens whatever URL is set.
        launcher.loadURLFromMisc = true;
        Engine.Frame();

        Application.Quit();
        Assert.Equal("http://example.com", Engine.OpenedURL);
        launcher.URL = "https://example.org";
        launcher.LaunchWebPage();
        Assert.Equal("https://example.org", Engine.OpenedURL);
    }

    [Fact]
    public void TheScreenshotUtilityWritesWhereItSays()
    {
        // The utility writes its screenshot on the first frame, and the file at GetScreenshotPath
        // holds the bytes of Texture2D.BlankPng.
        new GameObject("Shot", typeof(VoxelBusters.NativePlugins.Demo.Utility));
        Engine.Frame();
        Assert.Equal(Texture2D.BlankPng, File.ReadAllBytes(VoxelBusters.NativePlugins.Demo.Utility.GetScreenshotPath()));
    }
}
