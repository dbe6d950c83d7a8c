/*
 * Exercises the Program host and the level scripts under xUnit. Each test clears the engine,
 * builds one level, then sets positions directly or feeds input lines through Program.Play, and
 * checks players, plates, the item and Animator flags. Engine and Program keep their state in
 * static fields, so tests must not overlap; the assembly attribute ensures this by turning off
 * parallel runs.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static PlayerController[] P => Program.players;

    static T Level<T>(string name)
    {
        // Build adds to whatever scene is left, so the engine is emptied first. The manager script
        // sits on the same object as the manager Animator.
        Engine.Clear();
        Program.Build(name);
        return Program.manager.GetComponent<T>();
    }

    static void Play(params string[] lines)
    {
        foreach (var line in lines)
            Program.Play(line);
    }

    /// <summary>
    /// Copies only the position; since colliders are centred squares, the moved object then lies
    /// wholly inside a plate's box.
    /// </summary>
    static void Put(Component what, Component where) => what.transform.position = where.transform.position;

    [Fact]
    public void MusicPlaysTheIntroThenLoopsTheLoop()
    {
        var music = Level<SoundManager>("Level01");
        Play("1");
        Assert.Same(music._intro, music._source.clip);
        Assert.False(music._source.loop);
        // 600 frames are 12000 ms on the engine's 20 ms clock, which is the time that
        // WaitForSeconds counts.
        Play("600");
        Assert.Same(music._loop, music._source.clip);
        Assert.True(music._source.loop);
    }

    [Fact]
    public void PlayersWalkOneTenthAStepWhileTheirAxisIsHeld()
    {
        Level<level02Manager>("Level02");
        // Starting x is 0.3 * id - 0.45, so the expected -0.35 and -0.25 are each 0.1 away from
        // player 0's -0.45 and player 1's -0.15.
        Play("2 H0=1 H1=-1 V2=1 V3=-1");
        Assert.Equal(-0.35f, P[0].transform.position.x, 3);
        Assert.Equal(-0.25f, P[1].transform.position.x, 3);
        Assert.Equal(0.1f, P[2].transform.position.y, 3);
        Assert.Equal(-0.1f, P[3].transform.position.y, 3);
        Assert.All(P, p => Assert.True(p._moving));
        Play("1");
        var still = P[0].transform.position.x;
        Play("2");
        Assert.Equal(still, P[0].transform.position.x);
        Assert.All(P, p => Assert.False(p._moving));
    }

    static Sprite Pick()
    {
        Level<level03Manager>("level03");
        var sprite = Program.item.GetComponent<SpriteRenderer>().sprite;
        Put(P[0], Program.item.transform);
        // The item lies at (-2, 2) and player 1 at (-0.15, 0), so only player 0 overlaps the item
        // when both press use.
        Play("2 U0=1 U1=1");
        return sprite;
    }

    [Fact]
    public void UsingAnObjectInReachPicksItUp()
    {
        var sprite = Pick();
        Assert.True(Program.item == null);
        Assert.True(P[0]._objmng._isPicked);
        Assert.Same(sprite, P[0]._spriteobj.sprite);
        Assert.True(P[0].GetComponent<Animator>().GetBool("_carry"));
        Assert.False(P[1]._objmng._isPicked);
        Assert.False(P[1].GetComponent<Animator>().GetBool("_carry"));
    }

    [Fact]
    public void ThrowingPutsACopyOfThePickedObjectAtTheCarrier()
    {
        var sprite = Pick();
        // A second coco item serves as the prefab; deactivating it keeps it out of collisions and
        // engine messages.
        var prefab = Program.Item(9, 9);
        prefab.SetActive(false);
        P[0]._objmng._object = P[1]._objmng._object = prefab.GetComponent<Rigidbody2D>();
        P[0]._objmng.ThrowObject();
        // Player 1 picked nothing, so its throw is expected to create no copy.
        P[1]._objmng.ThrowObject();
        Play("1");
        var thrown = P[0]._objmng._obj;
        Assert.Equal(P[0].transform.position.x, thrown.transform.position.x);
        Assert.Equal((1, "coco"), (thrown.getId(), thrown.getName()));
        Assert.Same(sprite, thrown.GetComponent<SpriteRenderer>().sprite);
        Assert.False(P[0]._objmng._isPicked);
        Assert.True(P[1]._objmng._obj == null);
        // Player 0 no longer carries anything, so this throw must leave _obj on the earlier copy.
        P[0]._objmng.ThrowObject();
        Play("1");
        Assert.Same(thrown, P[0]._objmng._obj);
    }

    [Fact]
    public void PlatesCountWhatStandsOnThemAndActivate()
    {
        var m = Level<level03Manager>("level03");
        m._z1._playerNeeded = 2;
        m._z2._wax = true;
        m._z2._playerNeeded = 1;
        m._z3._danse = true;
        m._z3._playerNeeded = 1;
        Put(P[0], m._z1);
        Put(P[3], m._z1);
        Put(Program.item.transform, m._z1);
        Put(P[1], m._z2);
        Put(P[2], m._z3);
        Play("1");
        // Three things stand on _z1: players 0 and 3 and the item.
        Assert.Equal((2, 1, -1), (m._z1.getNumber("Player"), m._z1.getNumber("Object"), m._z1.getNumber("Plate")));
        Assert.True(m._z1._isActive);
        Assert.True(m._z2._isActive);
        Assert.Equal(0.25f, P[1]._speed);
        Assert.False(m._z3._isActive);
        // _z3 is a dance plate: it is expected to stay off while player 2 stands still and to turn
        // on once they move.
        Play("1 H2=1");
        Assert.True(m._z3._isActive);
        Play("10 V0=1 V1=1");
        Assert.Equal(1, m._z1.getNumber(0));
        Assert.False(m._z1._isActive);
        Assert.False(m._z2._isActive);
        Assert.Equal(0.5f, P[1]._speed);
        Assert.False(m._z3._isActive);
    }

    [Fact]
    public void DoublePlateIsAllActivatedOnlyWhileBothZonesAre()
    {
        var m = Level<level01Manager>("Level01");
        // Dead objects get no engine messages, so destroying the manager's object stops the level
        // script and the sound manager while the plates are tested.
        UnityEngine.Object.Destroy(m.gameObject);
        Put(P[0], m._pLeft);
        Play("1");
        Assert.True(m._pLeft.getSelfActivation());
        Assert.False(m._pLeft.getAllActivation() || m._pRight.getAllActivation());
        // With no player needed, the right zone is expected to count as active even though nobody
        // stands on it.
        m._pRight._zone._playerNeeded = 0;
        Play("2");
        Assert.True(m._pLeft.getAllActivation() && m._pRight.getAllActivation());
        Play("10 V0=1");
        Assert.False(m._pLeft.getAllActivation() || m._pRight.getAllActivation());
    }

    [Fact]
    public void Level01LoadsLevel02WhenSolvedAndStartsOverWhenTheLeftPlateEmptiesTooSoon()
    {
        Level<level01Manager>("Level01");
        // Once the level script loads Level02, Program.Play rebuilds it and any remaining frames
        // run there.
        Play("20 H0=-1 H1=1 H2=1 H3=1", "10 V1=1 V2=1 V3=1", "45 H0=1");
        Assert.Equal("Level02", Application.loadedLevelName);
        Level<level01Manager>("Level01");
        Play("20 H0=-1 H1=1 H2=1 H3=1");
        Assert.True(Program.manager.GetBool("_goBlue"));
        // Player 0 walks off the left plate while blue is set; this is expected to clear the flag
        // while the level name stays Level01.
        Play("10 V0=1");
        Assert.False(Program.manager.GetBool("_goBlue"));
        Assert.Equal("Level01", Application.loadedLevelName);
    }

    [Fact]
    public void Level02ShowsTheObjectToOneDancerOnEachPlateAndLoadsLevel03()
    {
        Level<level02Manager>("Level02");
        Play("20 V0=1 V1=1 V2=1 V3=1", "40 V2=-1 V3=-1");
        Assert.True(Program.manager.GetBool("_goGreen"));
        Play("1 H0=1 H2=1");
        Assert.True(Program.item.activeSelf);
        Play("1 H0=1 H1=1 H2=1");
        Assert.False(Program.item.activeSelf);
        Play("14 H1=1", "3 H0=1 H2=1 U1=1");
        Assert.True(P[1]._objmng._isPicked);
        Play("12 H1=-1");
        Assert.Equal("level03", Application.loadedLevelName);
    }

    [Fact]
    public void Level03EndsInTheTotemsRepairAndEndGame()
    {
        Level<level03Manager>("level03");
        // Each string is one Play line: a frame count and the axes held for it.
        Play("20 V0=1 V1=1 V2=1 V3=1", "17 H0=-1", "2 U0=1", "21 V0=-1", "2 V1=1 V2=1 V3=1",
            "15 V1=-1 V2=-1 V3=-1", "40 H0=1", "15 V1=1 V2=1 V3=1", "15 V1=-1 V2=-1 V3=-1",
            "20 H0=-1", "21 V0=-1", "5 V1=-1 V2=-1 V3=-1", "21 H1=-1 H2=-1 H3=-1", "25 V1=-1");
        Assert.True(Program.totem.GetBool("_repair"));
        Assert.False(Program.totem.GetBool("_endGame"));
        Play("21 H0=1");
        Assert.True(Program.totem.GetBool("_endGame"));
    }
}
