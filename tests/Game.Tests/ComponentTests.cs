// Components that no scene of the player holds, built here as a scene would hold them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test opens an InProcess scene, builds GameObjects by hand, advances time with scene.Run,
/// and checks the objects, the log and the pools.
/// </summary>
public class ComponentTests
{
    /// <summary>
    /// The active state is set before the component is added. A component made inactive therefore
    /// does not wake until the caller has filled its fields and activated it, since Unity defers
    /// Awake and OnEnable on inactive objects.
    /// </summary>
    static T Make<T>(string name, bool active = true) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// poolName is set while the object is inactive so that the pool registers under that name in
    /// PoolManager.Pools when it wakes.
    /// </summary>
    static SpawnPool Pool(string name)
    {
        var pool = Make<SpawnPool>(name, false);
        pool.poolName = name;
        pool.gameObject.SetActive(true);
        return pool;
    }

    /// <summary>
    /// Without the includeInactive flag, GetComponentsInChildren returns only active components, so
    /// this counts live instances.
    /// </summary>
    static int Active<T>(Component root) where T : Component => root.GetComponentsInChildren<T>().Length;

    [Fact]
    public void PoolExamplesSpawnReuseDespawnAndReportTheirPools()
    {
        using (var scene = new InProcess())
        {
            // The delegate example is made before its pool, yet the log shows it ran once the
            // Shapes pool was created.
            Make<OnCreatedDelegateExample>("Created").poolName = "Shapes";
            SpawnPool shapes = Pool("Shapes");
            Assert.Contains("OnCreatedDelegateExample RunMe ran for pool Shapes", scene.Log);
            Transform prefab = Make<OnSpawnedExample>("Cube", false).transform;
            Transform first = shapes.Spawn(prefab, Vector3.zero, Quaternion.identity);
            Assert.Contains("OnSpawned running for 'Cube(Clone)' in pool 'Shapes'", scene.Log);
            // The despawn is delayed by 0.5 seconds, so running 0.6 seconds is enough to
            // deactivate the instance.
            shapes.Despawn(first, 0.5f);
            scene.Run(0.6f);
            Assert.False(first.gameObject.activeSelf);
            Assert.Contains("OnDespawned unning for 'Cube(Clone)' in pool 'Shapes'", scene.Log);

            SpawnPool particles = Pool("Particles");
            var particle = Make<ParticleSystem>("Spark", false);
            var waiter = Make<ParticleWaitTest>("Waiter", false);
            waiter.particlesPoolName = "Particles";
            // Both particle users are filled in while inactive and then activated. The waiter
            // spawns into Particles and the spawner spawns Smoke into Shapes.
            waiter.particleSystemPrefab = particle;
            waiter.gameObject.SetActive(true);
            var spawner = Make<ReallySimpleParticleSpawner>("Spawner", false);
            spawner.poolName = "Shapes";
            spawner.prefab = Make<ParticleSystem>("Smoke", false);
            spawner.gameObject.SetActive(true);
            scene.Run(0.3f);
            Assert.Equal(1, Active<ParticleSystem>(particles));
            scene.Run(3.1f);
            Assert.Equal(2, Active<ParticleSystem>(particles));
            scene.Run(2.1f);
            Assert.Equal(2, Active<ParticleSystem>(particles));
            // Three instances exist but only two are active, so one finished effect was despawned
            // and kept for reuse rather than destroyed.
            Assert.Equal(3, particles.GetComponentsInChildren<ParticleSystem>(true).Length);
            Assert.Equal(6, shapes.GetComponentsInChildren<ParticleSystem>().Length);
        }
    }

    [Fact]
    public void PoolsDestroyedAndCreatedInTheSameFrameKeepTheNewOne()
    {
        using (var scene = new InProcess())
        {
            // The registered factory lets Resources.Load return a prefab carrying a SpawnPool
            // named Shapes.
            Engine.RegisterPrefab("Tests/PoolPrefab", () =>
            {
                var go = new GameObject("PoolPrefab");
                go.AddComponent<SpawnPool>().poolName = "Shapes";
                return go;
            });
            var example = Make<DeleteAndCreateInSameFrame>("Example", false);
            example.poolPrefab = Resources.Load<GameObject>("Tests/PoolPrefab").GetComponent<SpawnPool>();
            example.gameObject.SetActive(true);
            scene.Run(0.1f);
            SpawnPool first = PoolManager.Pools["Shapes"];
            scene.Run(2);
            SpawnPool second = PoolManager.Pools["Shapes"];
            Assert.NotSame(first, second);
            // The replaced pool compares equal to null through Unity's equality for destroyed
            // objects, though the reference remains, and only one pool object is left in the
            // scene.
            Assert.True(first == null);
            Assert.Single(Engine.SceneObjects, g => g.GetComponent<SpawnPool>() != null);
            // Two more seconds repeat the swap, so the second pool is destroyed in turn.
            scene.Run(2);
            Assert.True(second == null);
            Assert.NotSame(second, PoolManager.Pools["Shapes"]);
            Assert.Single(Engine.SceneObjects, g => g.GetComponent<SpawnPool>() != null);
        }
    }

    [Fact]
    public void PooledSoundsPlayReturnWhenDoneAndFollowTheEffectVolume()
    {
        using (var scene = new InProcess())
        {
            // The AudioManager sits on the pool's own object with its effect prefab as a child,
            // and all of it is wired before activation.
            var audio = Make<SpawnPool>("Audio", false);
            var manager = audio.gameObject.AddComponent<AudioManager>();
            manager.prefab = Make<AudioSource>("Effect", false);
            manager.prefab.transform.SetParent(audio.transform);
            manager.BGM = Make<AudioSource>("BGM");
            // The showUI clip lasts 0.5 seconds, so running 0.6 seconds lets the effect finish and
            // go back to the pool.
            manager.showUI = new AudioClip { length = 0.5f };
            audio.gameObject.SetActive(true);
            manager.PlayAudio(AudioType.OpenUI);
            AudioSource played = audio.GetComponentsInChildren<AudioSource>().Single();
            Assert.Equal("Effect", played.name);
            Assert.True(played.isPlaying);
            // Closing effects and music sets both volumes to 0. Opening effects later sets the
            // kept instance back to 1 even while it is inactive.
            manager.CloseMusicEffect();
            manager.CloseBGM();
            scene.Run(0.6f);
            Assert.False(played.gameObject.activeSelf);
            Assert.Equal(0, played.volume);
            Assert.Equal(0, manager.BGM.volume);
            manager.PlayAudio(AudioType.HideUI);
            Assert.Single(audio.GetComponentsInChildren<AudioSource>());
            manager.OpenMusicEffect();
            Assert.Equal(1, played.volume);

            var spawner = audio.gameObject.AddComponent<ReallySimpleAudioSpawner>();
            spawner.prefab = manager.prefab;
            // The prefab's pitch of 2 lies outside 0.7 to 1.4, so the final range check shows each
            // spawned effect got its own pitch.
            spawner.prefab.pitch = 2;
            spawner.musicPrefab = Make<AudioSource>("Music", false);
            // The clip is 60 seconds long, so the music going inactive after 2 seconds and
            // returning silent 3 seconds later comes from the spawner's timing, not from the clip
            // ending.
            spawner.musicPrefab.clip = new AudioClip { length = 60 };
            scene.Run(0.1f);
            AudioSource music = audio.GetComponentsInChildren<AudioSource>().Single(a => a.name == "Music(Clone)");
            Assert.True(music.isPlaying);
            scene.Run(2);
            Assert.False(music.gameObject.activeSelf);
            scene.Run(3);
            Assert.True(music.gameObject.activeSelf);
            Assert.False(music.isPlaying);
            var effects = audio.GetComponentsInChildren<AudioSource>(true).Where(a => a.name == "Effect(Clone)").ToList();
            Assert.NotEmpty(effects);
            Assert.All(effects, a => Assert.InRange(a.pitch, 0.7f, 1.4f));
        }
    }

    [Fact]
    public void SpineHelpersSwapAttachmentsTintSlotsAndPlayTheVirtualBody()
    {
        using (var scene = new InProcess())
        {
            string[] joints = { "youdabi", "zuoxiaobi", "youxiaobi", "tou" };
            var role = Make<SkeletonGraphic>("Role");
            role.Skeleton = new Skeleton(joints, joints);
            var change = Make<ChangeBodyPart>("Change");
            change.mSkeletonRenderer = role;
            change.mBodyFace = new SpineAtlasAsset("big_tou");
            // ChangeFace puts the named attachment from mBodyFace into the slot, and a name the
            // atlas lacks leaves the slot with no attachment.
            change.ChangeFace("tou", "big_tou");
            Assert.Equal("big_tou", role.Skeleton.FindSlot("tou").Attachment.Name);
            change.ChangeFace("tou", "missing");
            Assert.Null(role.Skeleton.FindSlot("tou").Attachment);
            // ChangeBodyBySprite left tou empty but gave youdabi an attachment named after the
            // sprite.
            change.ChangeBodyBySprite("tou", new Sprite { name = "head" }, new Material());
            Assert.Null(role.Skeleton.FindSlot("tou").Attachment);
            change.ChangeBodyBySprite("youdabi", new Sprite { name = "arm" }, new Material());
            Assert.Equal("arm", role.Skeleton.FindSlot("youdabi").Attachment.Name);

            var tinted = Make<SkeletonGraphic>("Tinted", false);
            tinted.Skeleton = new Skeleton(joints, joints);
            var colors = tinted.gameObject.AddComponent<PartColorChange>();
            colors.skeletonColor = Color.gray;
            colors.slotSettings.Add(new PartColorChange.SlotSettings { slot = "tou", color = Color.black });
            // A setting for a slot the skeleton lacks, here none, is passed over while the others
            // still apply.
            colors.slotSettings.Add(new PartColorChange.SlotSettings { slot = "none", color = Color.black });
            tinted.gameObject.SetActive(true);
            scene.Run(0.02f);
            Assert.Equal(Color.gray, tinted.Skeleton.Color);
            Assert.Equal(Color.black, tinted.Skeleton.FindSlot("tou").Color);

            PlayerPrefs.SetInt("youdabi_CurrentSizeIndex", 8);
            var config = Make<PlayerSpineConfig>("Config", false);
            config.mSkeletonAnimation = role;
            config.gameObject.SetActive(true);
            var ghost = Make<SkeletonGraphic>("Ghost");
            ghost.Skeleton = new Skeleton(joints, joints.Concat(new[] { "zuo", "you" }));
            // There is one SkeletonUtilityBone child per joint. Only youdabi, youxiaobi and
            // zuoxiaobi end up in virtualJointInfo, and the ghost's slots start fully transparent.
            foreach (string joint in joints) new GameObject(joint).AddComponent<SkeletonUtilityBone>().transform.SetParent(ghost.transform);
            var virtualConfig = Make<VirtualSpineConfig>("Virtual", false);
            virtualConfig.mSkeletonAnimation = ghost;
            virtualConfig.gameObject.SetActive(true);
            scene.Run(0.02f);
            Assert.Equal(new[] { "youdabi", "youxiaobi", "zuoxiaobi" }, virtualConfig.virtualJointInfo.Keys.OrderBy(k => k));
            Assert.Equal(Color.clear, ghost.Skeleton.FindSlot("youdabi").Color);
            Bone arm = ghost.Skeleton.FindBone("youdabi");
            arm.ScaleX = 5;
            // FadeAllTween sets the arm's scale to 1.3 at once and the ghost's scale to 0.6, which
            // shrinks to zero within 0.8 seconds.
            virtualConfig.FadeAllTween();
            Assert.Equal(1.3f, arm.ScaleX);
            Assert.Equal(Vector3.one * 0.6f, ghost.transform.localScale);
            scene.Run(0.8f);
            Assert.Equal(Vector3.zero, ghost.transform.localScale);
            arm.ScaleX = 1;
            // FadePartTween fades one slot: its alpha is 0.8 after 0.1 seconds, and by 0.4 seconds
            // the arm is back at 1.3 and the slot is fully transparent.
            virtualConfig.FadePartTween("youdabi");
            scene.Run(0.1f);
            Assert.Equal(0.8f, ghost.Skeleton.FindSlot("youdabi").Color.a, 3);
            scene.Run(0.3f);
            Assert.Equal(1.3f, arm.ScaleX, 3);
            Assert.Equal(0, ghost.Skeleton.FindSlot("youdabi").Color.a, 3);
            virtualConfig.ChangeToSkin("big");
            Assert.Equal("big", ghost.Skeleton.Skin);
        }
    }

    [Fact]
    public void UiHelpersAnimateImagesHitTestPolygonsAndShowOrHideWithAScale()
    {
        using (var scene = new InProcess())
        {
            var animation = Make<UIAnimation>("Animation", false);
            animation.imgs = new[] { new Sprite { name = "a" }, new Sprite { name = "b" } };
            animation.gameObject.SetActive(true);
            // An Image is present after activation though none was added here, and after 0.25
            // seconds it shows one of the given sprites.
            Assert.NotNull(animation.GetComponent<Image>());
            scene.Run(0.25f);
            Assert.Contains(animation.GetComponent<Image>().sprite, animation.imgs);

            var polygon = Make<UIPolygon>("Polygon");
            // A 10 by 10 square collider at position (100, 100) covers 100 to 110 on each axis, so
            // (105, 105) hits and (95, 105) misses. A null camera gives the same hit.
            polygon.GetComponent<PolygonCollider2D>().points = new[] { new Vector2(0, 0), new Vector2(10, 0), new Vector2(10, 10), new Vector2(0, 10) };
            polygon.transform.position = new Vector3(100, 100);
            var camera = Make<Camera>("Camera");
            Assert.True(polygon.IsRaycastLocationValid(new Vector2(105, 105), camera));
            Assert.False(polygon.IsRaycastLocationValid(new Vector2(95, 105), camera));
            Assert.True(polygon.IsRaycastLocationValid(new Vector2(105, 105), null));

            var panel = new GameObject("Panel");
            panel.SetActive(false);
            // SetVisiable activates at once, starts the scale at 0.3 and grows it to 1 within 0.4
            // seconds. Hiding deactivates at once, and the scale is back at 0.3 afterwards.
            UITool.SetVisiable(panel, true);
            Assert.True(panel.activeSelf);
            Assert.Equal(Vector3.one * 0.3f, panel.transform.localScale);
            scene.Run(0.4f);
            Assert.Equal(Vector3.one, panel.transform.localScale);
            UITool.SetVisiable(panel, false);
            Assert.False(panel.activeSelf);
            scene.Run(0.4f);
            Assert.Equal(Vector3.one * 0.3f, panel.transform.localScale);
        }
    }

    /// <summary>
    /// Serializable with public fields, the shape the JSON helpers read and write.
    /// </summary>
    [System.Serializable]
    public class Item
    {
        public string name;
        public int count;
    }

    [Fact]
    public void JsonHelpersReadAndWriteArraysListsAndTables()
    {
        Item[] items = { new Item { name = "a", count = 1 }, new Item { name = "b", count = 2 } };
        // JsonHelper wraps the array in an object under Items and FromJson unwraps it. Passing
        // true adds line breaks.
        string json = JsonHelper.ToJson(items);
        Assert.Equal("{\"Items\":[{\"name\":\"a\",\"count\":1},{\"name\":\"b\",\"count\":2}]}", json);
        Assert.Equal(new[] { "a", "b" }, JsonHelper.FromJson<Item>(json).Select(i => i.name));
        Assert.Contains("\n", JsonHelper.ToJson(items, true));

        Assert.Equal("{\"name\":\"a\",\"count\":1}", JsonTools.WriteObject(items[0]));
        // GetJsonList turns a bare array into text that reads as a JsonList, whose list field
        // holds the items.
        JsonList<Item> list = JsonTools.ReadObject<JsonList<Item>>(JsonAssistTool.GetJsonList("[{\"name\":\"c\",\"count\":3}]"));
        Assert.Equal(3, list.list.Single().count);

        // Whole numbers come back as long and fractions as double, as Newtonsoft.Json gives them.
        // Given an array, hashtableFromJson returns null.
        Hashtable table = "{\"a\":1,\"b\":[\"x\",2.5]}".hashtableFromJson();
        Assert.Equal(1L, table["a"]);
        Assert.Equal(new ArrayList { "x", 2.5 }, (ArrayList)table["b"]);
        Assert.Equal(new ArrayList { 1L, 2L }, "[1,2]".arrayListFromJson());
        Assert.Null("[1,2]".hashtableFromJson());
        // toJson writes both a Dictionary and a Hashtable as a JSON object.
        Assert.Equal("{\"k\":\"v\"}", new Dictionary<string, string> { { "k", "v" } }.toJson());
        Assert.Equal("{\"n\":5}", new Hashtable { { "n", 5 } }.toJson());
    }
}
