/*
 * Checks the battle's background scrolling, random props, background camera, sorting orders,
 * camera following, timed buffs, prefab pool and config tables by building each scene object by
 * hand and stepping EngineLoop. Group resets the loop, makes a car the BattleFieldManager's player
 * car and creates an inactive group. Group2D and Group3D fill that group with tile rows and a
 * props spawner, then activate it and run one frame. Assertions read world x values through Find
 * paths, so the expected numbers follow from Drive's step sizes.
 */
using UnityEngine;
using Xunit;

// The BattleField scene is not written: each test builds what it would hold and runs frames.
public class BattleTests
{
    static GameObject Node(string name, GameObject parent = null, float x = 0)
    {
        var g = new GameObject(name);
        // The ternary relies on Unity's bool conversion, so a null or destroyed parent leaves the
        // node at the top.
        g.transform.parent = parent ? parent.transform : null;
        g.transform.localPosition = new Vector3(x, 0, 0);
        return g;
    }

    static Transform At(GameObject g, string path) => g.transform.Find(path);

    static float X(GameObject g, string path) => At(g, path).position.x;

    static void Drive(Transform t, float dx, int frames)
    {
        // Each step moves first and then runs one frame, so the frame sees the full dx; Drive(car,
        // 10, 3) leaves the car at x 30.
        for (int i = 0; i < frames; i++)
        {
            t.Translate(dx, 0, 0);
            EngineLoop.RunFrame();
        }
    }

    // BG1..BG3 at 0, 20 and 40.
    static GameObject Tiles(string name, GameObject group)
    {
        var g = Node(name, group);
        for (int i = 1; i < 4; i++)
        {
            Node("BG" + i, g, i * 20 - 20);
        }
        return g;
    }

    // A fresh world: the player's car at 0 and an inactive group.
    static GameObject Group(out Transform car)
    {
        EngineLoop.Reset();
        car = Node("Car").transform;
        BattleFieldManager.GetInstance().PlayerCar = car.gameObject.AddComponent<CarBase>();
        var g = Node("Group");
        // The group stays inactive while its parts are added, and Group2D and Group3D switch it on
        // only once everything is in place.
        g.SetActive(false);
        return g;
    }

    // Tiles Near (scale 1) and Far (0.5), and Props: a Tree every 30 units, on layer 8.
    static GameObject Group2D(out Transform car)
    {
        var g = Group(out car);
        Tiles("Near", g).AddComponent<BackGroundControl>().SpeedScale = 1;
        Tiles("Far", g).AddComponent<BackGroundControl>().SpeedScale = 0.5f;
        var props = Node("Props", g);
        props.layer = 8;
        var r = props.AddComponent<BackGroundRandomControl>();
        r.SpeedScale = 1;
        r.RandomDistance = new Vector2(30, 30);
        r.SpriteResPool = new() { Node("Tree") };
        g.AddComponent<BackGroundGroup>();
        g.SetActive(true);
        EngineLoop.RunFrame();
        return g;
    }

    // BgCam moves half as far as Main; Far's tiles jump 25 behind it; Props spawns a Rock every 20.
    static GameObject Group3D(out Transform main)
    {
        var g = Group(out _);
        main = Node("Main").transform;
        // Main becomes the camera the 3D group follows, and the group is expected to hand BgCam's
        // Camera to it as BackGroundCamera.
        BattleFieldManager.GetInstance().MainCamera = main.gameObject.AddComponent<CameraFollowControl>();
        Node("BgCam", g).AddComponent<Camera>();
        Tiles("Far", g).AddComponent<BackGroundControl3D>().DistanceOfDestroy = 25;
        var props = Node("Props", g);
        var r = props.AddComponent<BackGroundRandomControl3D>();
        r.RandomDistance = new Vector2(20, 20);
        r.LayerOrder = 3;
        r.SpriteResPool = new() { Node("Rock").AddComponent<SpriteRenderer>().gameObject };
        g.AddComponent<BackGroundGroup3D>().CameraSpeedScale = 0.5f;
        g.SetActive(true);
        EngineLoop.RunFrame();
        return g;
    }

    // Invincible, and speed-up level 2, for 1 s.
    static CarBase Buffed(out BuffControl shield, out BuffControl nitro)
    {
        Group(out var t);
        var car = t.GetComponent<CarBase>();
        shield = Node("Shield").AddComponent<BuffControl>();
        shield.Init(car, DefineEnum.AdditionTypeOfCar.Invincible, 0, 1);
        nitro = Node("Nitro").AddComponent<BuffControl>();
        nitro.Init(car, DefineEnum.AdditionTypeOfCar.SpeedUpLevel, 2, 1);
        return car;
    }

    [Fact]
    public void GroupScrollsEachControl()
    {
        var g = Group2D(out var car);
        Drive(car, 4, 1);
        // Near at scale 1 moves BG1 from 0 to −4 for the car's 4; Far at 0.5 moves BG2 from 20 by
        // 2, to 18.
        Assert.Equal((-4f, 18f), (X(g, "Near/BG1"), X(g, "Far/BG2")));
    }

    [Fact]
    public void RandomControlPlacesPieces()
    {
        var props = At(Group2D(out var car), "Props");
        Drive(car, 10, 2);
        Assert.Equal(0, props.childCount);
        // The third step brings the car to 30, the RandomDistance, and one Tree clone appears with
        // the (Clone) suffix, on Props' layer 8, at world x 15.
        Drive(car, 10, 1);
        var piece = props.GetChild(0).gameObject;
        Assert.Equal(("Tree(Clone)", 8, 15f), (piece.name, piece.layer, piece.transform.position.x));
    }

    [Fact]
    public void Group3DFollowsTheMainCamera()
    {
        var g = Group3D(out var main);
        Assert.Same(At(g, "BgCam").GetComponent<Camera>(), BattleFieldManager.GetInstance().MainCamera.BackGroundCamera);
        Drive(main, 20, 2);
        var rock = At(g, "Props").GetChild(0);
        // Main has moved 40 and BgCam 20, from the 0.5 CameraSpeedScale; the first rock takes
        // LayerOrder 3 as its sortingOrder.
        Assert.Equal((20f, 70f, 3), (X(g, "BgCam"), rock.position.x, rock.GetComponent<SpriteRenderer>().sortingOrder));
        Drive(main, 20, 1);
        // Main at 60 puts BgCam at 30: BG1 at 0 lies 30 behind, past DistanceOfDestroy 25, and is
        // expected at 60, one 60-unit span of three tiles ahead; BG2 lies 10 behind and stays.
        Assert.Equal((60f, 20f), (X(g, "Far/BG1"), X(g, "Far/BG2")));
    }

    [Fact]
    public void OrderControlRaisesSprites()
    {
        var g = Group(out _);
        var a = Node("A", g).AddComponent<SpriteRenderer>();
        var b = Node("B", g).AddComponent<SpriteRenderer>();
        b.sortingOrder = 2;
        g.AddComponent<BackGroundOrderControl>().LayerOrder = 10;
        g.SetActive(true);
        // No frame runs, so switching the group on alone adds LayerOrder 10 to each renderer's
        // order: 0 becomes 10 and 2 becomes 12.
        Assert.Equal((10, 12), (a.sortingOrder, b.sortingOrder));
    }

    [Fact]
    public void CameraFollowsItsPoint()
    {
        EngineLoop.Reset();
        var cam = Node("Cam").AddComponent<CameraFollowControl>();
        cam.CameraPoint = Node("Point").transform;
        cam.CameraPoint.position = new Vector3(5, 2, -10);
        EngineLoop.RunFrame();
        Assert.Equal(new Vector3(5, 2, -10), cam.transform.position);
        cam.LockPositionZ = true;
        cam.CameraPoint.position = new Vector3(7, 3, -5);
        EngineLoop.RunFrame();
        // With LockPositionZ the camera follows x and y to 7 and 3 but keeps z at −10.
        Assert.Equal(new Vector3(7, 3, -10), cam.transform.position);
    }

    [Fact]
    public void BuffEndsAfterItsDuration()
    {
        var car = Buffed(out var shield, out var nitro);
        EngineLoop.Wait(0.9f);
        Assert.Equal((true, 2), (car.IsInvincible, car.GetMoveControl().SpeedUpLevel));
        EngineLoop.Wait(0.1f);
        // At the full second both effects are undone and both buff objects are destroyed, so they
        // convert to false.
        Assert.Equal((false, 0), (car.IsInvincible, car.GetMoveControl().SpeedUpLevel));
        Assert.False(shield || nitro);
    }

    [Fact]
    public void PoolHandsBackByName()
    {
        EngineLoop.Reset();
        var pool = PrefabRetrieveManager.GetInstance();
        var rock = Node("Rock(Clone)");
        pool.AddGameObject(rock);
        // The pooled Rock(Clone) is found under the plain name Rock and handed out only once; a
        // name never pooled gives null.
        Assert.Equal((null, rock, null), (pool.GetGameObject("Tree"), pool.GetGameObject("Rock"), pool.GetGameObject("Rock")));
    }

    [Fact]
    public void ConfigsReadTheirFiles()
    {
        Game.Boot();
        var m = BattleFieldManager.GetInstance();
        m.LoadBattlePrefabsAndConfig();
        Assert.Equal(1.5f, m.RobotData.GetRobotById(1002).Weight);
        Assert.Null(m.RobotData.GetRobotById(9));
        var map = m.RobotOfMap.MapDic[101];
        Assert.Equal((2f, new Vector2(30, 90), new Vector2(1002, 1)), (map.Interval[1], map.Range[1], map.RobotList[1][1]));
        Assert.Equal(0f, m.Skill.GetSkillById("3").InfluenceFrequency);
        var weapon = m.Weapon.GetWeaponById(703);
        Assert.Equal((0.8f, 10f), (weapon.Frequency, weapon.Attack));
        Assert.Null(m.Weapon.GetWeaponById(9));
        // No file: move it aside.
        var xml = System.AppContext.BaseDirectory + "Resources/Config/SkillEffect.xml";
        // The file is moved aside rather than deleted and moved back in finally, so later tests
        // find it even when the assertion fails.
        System.IO.File.Move(xml, xml + ".off");
        try
        {
            Assert.Null(new SkillData().GetSkillById("1"));
        }
        finally
        {
            System.IO.File.Move(xml + ".off", xml);
        }
        // Map 101 once more, with no robots: its robot list is empty.
        var npc = System.AppContext.BaseDirectory + "Resources/Data/MapNpc.json";
        var text = System.IO.File.ReadAllText(npc);
        // TrimEnd('}') strips every closing brace at the end, so this works when the file ends
        // with the last entry's brace and the outer one: both come back around a new entry "8" for
        // map 101 with no robot list.
        System.IO.File.WriteAllText(npc, text.TrimEnd().TrimEnd('}') + "},\"8\":{\"mapID\":101,\"interval\":1,\"range\":\"90:120\"}}");
        try
        {
            Assert.Empty(new RobotOfMapData().MapDic[101].RobotList[2]);
        }
        finally
        {
            System.IO.File.WriteAllText(npc, text);
        }
    }

    [Fact]
    public void TilePastTheEdgeJumpsAhead()
    {
        var g = Group2D(out var car);
        Drive(car, 52, 1);
        // Far moves 52 × 0.5 = 26 back: BG2 goes from 20 to −6 and BG3 from 40 to 14, while BG1,
        // at −26, is expected at 34, moved ahead by the 60-unit span.
        Assert.Equal((34f, -6f, 14f), (X(g, "Far/BG1"), X(g, "Far/BG2"), X(g, "Far/BG3")));
    }

    [Fact]
    public void PiecesLeftBehindArePooled()
    {
        var props = At(Group2D(out var car), "Props");
        Drive(car, 10, 7);
        var first = props.GetChild(0).gameObject;
        // By 70 units the first Tree, placed at 30, is still under Props but switched off.
        Assert.False(first.activeSelf);
        Drive(car, 10, 2);
        // By 90 units pieces are due at 30, 60 and 90, yet Props holds two, because the pooled
        // first Tree is reused, at world x 15 again.
        Assert.Equal((true, 15f, 2), (first.activeSelf, first.transform.position.x, props.childCount));

        props = At(Group3D(out var main), "Props");
        Drive(main, 20, 11);
        var rock = props.GetChild(0).gameObject;
        Assert.False(rock.activeSelf);
        Drive(main, 20, 1);
        Assert.Equal((true, 170f, 5), (rock.activeSelf, rock.transform.position.x, props.childCount));
    }

    [Fact]
    public void DeactivatedBuffUndoesNothing()
    {
        var car = Buffed(out var shield, out var nitro);
        EngineLoop.Wait(0.5f);
        // Switching the buff objects off at 0.5 s stops their timers: 1 s later both effects
        // remain and both objects are still alive.
        shield.gameObject.SetActive(false);
        nitro.gameObject.SetActive(false);
        EngineLoop.Wait(1);
        Assert.Equal((true, 2), (car.IsInvincible, car.GetMoveControl().SpeedUpLevel));
        Assert.True(shield && nitro);
    }
}
