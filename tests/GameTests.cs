/*
 * Drives the example game through typed commands and checks what it prints and the state of its
 * objects. The constructor sends console output to a StringWriter and starts scene 0. Play returns
 * only the text each set of commands adds. Carry drags a key from where it lies to (x, 0) and lets
 * go, and each command runs 20 frames. x 1 is the red heart and x -1 the blue one. OpenBoth opens
 * both locks and then waits 3.5 seconds, long enough for the next scene to load.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that xunit runs one test at a time.
public class GameTests
{
    readonly StringWriter output = new();

    public GameTests()
    {
        Console.SetOut(output);
        Game.Start();
    }

    string Play(params string[] lines)
    {
        // Output from the constructor and earlier commands is cut off here, so assertions see only
        // these commands.
        int start = output.ToString().Length;
        Array.ForEach(lines, Game.Run);
        return output.ToString()[start..];
    }

    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    static Vector3 At(string name) => Find(name).transform.position;

    /// <summary>
    /// Single throws unless exactly one core is shown, so every caller also checks that.
    /// </summary>
    static int Core() => Enumerable.Range(0, 4).Single(i => Find("core " + i).activeSelf);

    string Carry(int id, float x) => Play($"down {At("key " + id).x} {At("key " + id).y}", $"move {x} 0", "up");

    string OpenBoth() => Carry(Core(), 1) + Carry(4, -1) + Play("wait 3.5");

    [Fact]
    public void KeyOpensItsLock()
    {
        Carry(Core(), 1);
        Assert.Contains("sound: unlock", Carry(4, -1));
        Assert.True(Find("blue heart").GetComponent<clock>().unclocked);
    }

    [Fact]
    public void RandomLockShowsOneCoreAndFreesTheKeyUnder()
    {
        Assert.Contains("sound: unlock", Carry(Core(), 1) + Play("wait 1"));
        Assert.Equal(0.5f, At("locker").y, 3);
        Assert.Contains("click", Carry(4, 0));
    }

    [Fact]
    public void WrongKeyFailsAndTheKeyUnderAShutLockStays()
    {
        // Both ids differ from the shown core. For example, if core 2 is shown, keys 3 and 0 are
        // tried.
        Assert.Contains("sound: fail", Carry((Core() + 1) % 4, 1) + Carry((Core() + 2) % 4, -1));
        Assert.DoesNotContain(Engine.objects, o => o.GetComponent<clock>() is { unclocked: true });
        Assert.DoesNotContain("click", Carry(4, 0));
    }

    [Fact]
    public void KeyIsCarriedOnTopAndTurnsBackWhenDroppedOnNothing()
    {
        Assert.Contains("sound: click", Play("down -3 -2", "move 0 -1"));
        var sprite = Find("key 0").GetComponent<SpriteRenderer>();
        Assert.Equal((-1f, 10, -90f), (At("key 0").y, sprite.sortingOrder, MathF.Round(sprite.transform.rotation.angle)));
        Assert.Contains("sound: drop", Play("up"));
        Assert.Equal((5, 0f), (sprite.sortingOrder, MathF.Round(sprite.transform.rotation.angle)));
    }

    [Fact]
    public void DragKeepsTheGrabOffset()
    {
        // The press is 0.5 left of and 0.5 above the drag object at (-3, 3), so after moving to
        // (0, 0) the object keeps that offset and ends at (0.5, -0.5).
        Assert.Contains("sound: click", Play("down -3.5 3.5", "move 0 0", "up"));
        Assert.Equal((0.5f, -0.5f), (At("drag").x, At("drag").y));
    }

    [Fact]
    public void ZoomWhileHeld()
    {
        Play("down 3 3");
        Assert.Equal(2, Find("zoom").transform.localScale.x);
        Play("up");
        Assert.Equal(1, Find("zoom").transform.localScale.x);
    }

    [Fact]
    public void HeartsSlideApartOnlyOnceBothAreOpen()
    {
        Carry(Core(), 1);
        Play("wait 1");
        Assert.Equal(-1, At("blue heart").x);
        Carry(4, -1);
        Play("wait 1");
        Assert.Equal(-3, At("blue heart").x, 0);
        Assert.Equal(3, At("red heart").x, 0);
    }

    [Fact]
    public void FinishedLevelLoadsTheNextAfterThreeSecondsAndAfterTheLastShowsTheWinText()
    {
        Carry(Core(), 1);
        Carry(4, -1);
        Assert.True(Find("level").GetComponent<Animator>().parameters["end"]);
        Assert.DoesNotContain("scene", Play("wait 2.5"));
        // The extra half second completes the three seconds and loads scene 1. Each OpenBoth then
        // finishes one more level.
        Assert.Contains("scene 1", Play("wait 0.5") + OpenBoth() + OpenBoth());
        var last = OpenBoth();
        Assert.Contains("sound: victory", last);
        // The last finished level loads no scene and shows the win text instead.
        Assert.DoesNotContain("scene", last);
        Assert.True(Find("win text").activeSelf);
    }

    [Theory]
    [InlineData("R", 1)]
    [InlineData("Q", 0)]
    public void RestartOrGoBackToTheFirstLevel(string key, int scene)
    {
        // OpenBoth leaves scene 1 loaded, so R reloads 1 while Q returns to 0.
        OpenBoth();
        Assert.Contains("sound: reload", Play("key " + key));
        Assert.Contains("scene " + scene, Play("wait 0.2"));
    }
}
