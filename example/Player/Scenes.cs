// The scenes and prefabs of the game, built in code the way the scene files would hold them: object
// names that UIBase and UIBaseChild bind, the components each needs, the serialized fields the
// scripts read and the texts they read as templates. There is no art: sprites and clips are blank
// placeholders, and the skeletons are placeholder Spine skeletons with the bones the scripts name.
using System.Linq;
using PathologicalGames;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder below makes its objects as new roots or under a fresh "Canvas", using Node to name
/// and equip them from path strings, then sets by hand the fields and listeners the names alone
/// don't supply.
/// </summary>
static class Scenes
{
    public static string downloadUrl;

    /// <summary>
    /// Both skeletons made by Skeleton receive these bone names. VirtualRole also gets one child
    /// object per name, each carrying a SkeletonUtilityBone.
    /// </summary>
    static readonly string[] joints =
    {
        "shenti_1", "shenti_2", "shenti_3", "youjian", "zuojian", "youdabi", "zuodabi", "youxiaobi", "zuoxiaobi", "youshou", "zuoshou",
        "tou", "youdatui", "zuodatui", "youxiaotui", "zuoxiaotui", "youjiao", "zuojiao", "youshouParent", "zuoshouParent", "youtuiParent", "zuotuiParent"
    };

    /// <summary>
    /// Role makes an inactive "&lt;name&gt;_Dress" object under PlayerRole for each entry.
    /// DressPointManager receives all nine, and ClothesManager only "tou_yifu", "shenti_yifu" and
    /// "kua_yifu", looked up again by the same suffixed names.
    /// </summary>
    static readonly string[] dressPoints =
        { "tou_yifu", "shenti_yifu", "kua_yifu", "youjian", "zuojian", "youbi_yifu", "zuobi_yifu", "youtui_yifu", "zuotui_yifu" };

    /// <summary>
    /// Pairs each name with its builder method. The scene names are what SceneManager.LoadScene
    /// receives, and the "UI/..." keys are what Resources.Load asks for, as State does for
    /// "UI/MusclePanel". Program calls this before it loads OpenScene.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("OpenScene", OpenScene);
        Engine.RegisterScene("GameScene", GameScene);
        Engine.RegisterScene("ADExample", ADExample);
        Engine.RegisterPrefab("UI/MusclePanel", MusclePanel);
        Engine.RegisterPrefab("UI/InstrumentPanel", InstrumentPanel);
        Engine.RegisterPrefab("UI/WorkSkillPanel", WorkSkillPanel);
        Engine.RegisterPrefab("UI/PlacePanel", PlacePanel);
        Engine.RegisterPrefab("UI/ClothesPanel", ClothesPanel);
    }

    // ---- building helpers ----

    /// <summary>
    /// Finds or makes each object of a path under parent and returns the last. A new object gets what
    /// its name implies (mBtn: Image and Button, mToggle: Image and Toggle, mText: Text, mImg: Image,
    /// mSlider: Slider, Btn: Button; an _ in front as in rows); "!name" starts inactive and
    /// "name=text" sets the object's Text.
    /// </summary>
    static GameObject Node(Transform parent, string path)
    {
        // Split returns at least one segment even for an empty path, so go is always assigned
        // before it is returned.
        GameObject go = null;
        foreach (string segment in path.Split('/'))
        {
            // Only a leading '!' marks an object as starting inactive; it is trimmed from the name
            // but tested later on the untrimmed segment. A '!' after '=' survives as text:
            // "!mGORedPoint_Muscle=!" makes an inactive mGORedPoint_Muscle whose Text reads "!".
            string name = segment.TrimStart('!');
            // The first '=' separates name from text, so text may contain '=' but never '/',
            // because the path is already split on '/'. Anything else stays in the object's name,
            // such as ":OnClickConfirm" or ".OnClickGetReward", so later Go and Get lookups must
            // spell it in full.
            int eq = name.IndexOf('=');
            string text = eq < 0 ? null : name.Substring(eq + 1);
            if (eq >= 0) name = name.Substring(0, eq);
            // An existing child of that name is reused, which lets paths share a prefix.
            // "mBtnJianZhi:OnClickOpenJianZhi" and then
            // "mBtnJianZhi:OnClickOpenJianZhi/!JianZhiHand=☞" put the hand under that same button.
            // With no parent nothing is searched, so a root segment always makes a new object.
            Transform found = parent != null ? parent.Find(name) : null;
            if (found != null) go = found.gameObject;
            else
            {
                go = new GameObject(name);
                if (parent != null) go.transform.SetParent(parent, false);
                // Leading underscores, used by row template children, are ignored when picking
                // components, so "_mBtnClick.OnClickGetReward" is equipped like "mBtnClick". The
                // prefix tests are independent: "mBtn" passes both the Image and the Button test,
                // "Btn" gets a Button with no Image, and names such as "mGOContent" stay bare.
                string kind = name.TrimStart('_');
                if (kind.StartsWith("mBtn") || kind.StartsWith("mToggle") || kind.StartsWith("mImg")) go.AddComponent<Image>();
                if (kind.StartsWith("mBtn") || kind.StartsWith("Btn")) go.AddComponent<Button>();
                if (kind.StartsWith("mToggle")) go.AddComponent<Toggle>();
                if (kind.StartsWith("mText")) go.AddComponent<Text>();
                if (kind.StartsWith("mSlider")) go.AddComponent<Slider>();
                // Inactivity is applied only when the object is created; a reused object keeps its
                // state. So the '!' must appear on the path that first creates the object, as
                // Popup ensures by listing "!mGOContent" before any content path.
                if (segment.StartsWith("!")) go.SetActive(false);
            }
            // Text is applied to reused objects too. An object whose name implies no Text, such as
            // a button, "Title" or a red point, gets one added to carry it.
            if (text != null) (go.GetComponent<Text>() ?? go.AddComponent<Text>()).text = text;
            parent = go.transform;
        }
        return go;
    }

    /// <summary>An object under parent with the given child paths, then the component T on it.</summary>
    static T Add<T>(Transform parent, string name, params string[] paths) where T : Component
    {
        // The children exist before T is added, so the component lands on an object that already
        // holds its named children.
        GameObject go = Node(parent, name);
        foreach (string path in paths) Node(go.transform, path);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Find takes a slash-separated path below root and needs each name in full, suffix included. A
    /// name that isn't there gives null from Find and an exception on .gameObject.
    /// </summary>
    static GameObject Go(Component root, string path) => root.transform.Find(path).gameObject;

    static T Get<T>(Component root, string path) where T : Component => Go(root, path).GetComponent<T>();

    /// <summary>
    /// Adds a bare Animation component with no clips to each named object.
    /// </summary>
    static void Anim(Component root, params string[] paths)
    {
        foreach (string path in paths) Go(root, path).AddComponent<Animation>();
    }

    /// <summary>
    /// Loads from the "Image/UI/" Resources folder; callers store the result without a null check.
    /// </summary>
    static Sprite Art(string name) => Resources.Load<Sprite>("Image/UI/" + name);

    /// <summary>A popup: mGOMask and mGOContent start hidden, everything else lies inside mGOContent.</summary>
    static T Popup<T>(Transform parent, string name, params string[] content) where T : Component =>
        Add<T>(parent, name, new[] { "!mGOMask", "!mGOContent" }.Concat(content.Select(c => "mGOContent/" + c)).ToArray());

    /// <summary>
    /// Depends on the object having a Button, which Node supplies only for names starting with
    /// "Btn" or "mBtn".
    /// </summary>
    static void Wire(Component root, string path, UnityEngine.Events.UnityAction action) => Get<Button>(root, path).onClick.AddListener(action);

    // ---- OpenScene ----

    static void OpenScene()
    {
        // GameSetting and SDKLogManager share one root object.
        var setting = new GameObject("GameSetting");
        setting.AddComponent<GameSetting>();
        setting.AddComponent<SDKLogManager>();
        var video = new GameObject("VideoAdController").AddComponent<VideoAdController>();
        // The controller's example field points at an Example on its own child, not one found
        // elsewhere in the scene.
        video.example = Node(video.transform, "Example").AddComponent<Example>();
        Transform canvas = new GameObject("Canvas").transform;
        // Under mGOContent only the progress slider and two texts are built; the URL is copied
        // from downloadUrl at build time.
        Add<OpenScenePanel>(canvas, "OpenScenePanel", "mGOContent/mSliderProcessBar", "mGOContent/mTextProcess", "mGOContent/mTextBan")
            .downLoadUrl = downloadUrl;
    }

    // ---- ADExample ----

    static void ADExample()
    {
        Transform canvas = new GameObject("Canvas").transform;
        // Plain "Btn" names get a Button from Node, and their clicks are wired by hand: the two ad
        // buttons to Example's load and show methods, the back button to
        // LoadScene.OnClickLoadBack.
        Example example = Add<Example>(canvas, "Example", "Title=穿山甲激励视频示例", "BtnLoadAd=加载广告", "BtnShowAd=播放广告");
        Wire(example, "BtnLoadAd", example.LoadExpressRewardAd);
        Wire(example, "BtnShowAd", example.ShowExpressRewardAd);
        LoadScene back = Add<LoadScene>(canvas, "LoadScene", "BtnBack=返回游戏");
        Wire(back, "BtnBack", back.OnClickLoadBack);
    }

    // ---- GameScene ----

    static void GameScene()
    {
        // GameManager holds the data and setup components on one object, added in this order.
        var manager = new GameObject("GameManager");
        manager.AddComponent<ApplicationData>();
        manager.AddComponent<Language>();
        manager.AddComponent<GlobalData>();
        manager.AddComponent<RecordTimeManager>();
        manager.AddComponent<ExcelLoad>();

        // With a null parent the pool becomes a root object. The inactive AudioEffect's
        // AudioSource becomes the manager's prefab, while BGM's source loops a 60-second clip.
        var audio = Add<SpawnPool>(null, "AudioManager", "BGM", "!AudioEffect");
        audio.poolName = "Audio";
        AudioManager audioManager = audio.gameObject.AddComponent<AudioManager>();
        audioManager.BGM = Go(audio, "BGM").AddComponent<AudioSource>();
        audioManager.BGM.clip = new AudioClip { name = "bgm", length = 60 };
        audioManager.BGM.loop = true;
        audioManager.prefab = Go(audio, "AudioEffect").AddComponent<AudioSource>();
        audioManager.showUI = new AudioClip { name = "showUI", length = 0.3f };
        audioManager.hideUI = new AudioClip { name = "hideUI", length = 0.3f };

        Transform canvas = new GameObject("Canvas").transform;
        // Role is built first because ZhiBo, DebugObjects and the managers at the end take objects
        // from it.
        RolePanel role = Role(canvas);
        Add<TipPanel>(canvas, "TipPanel", "!mTextTip", "!mTextClickTip");
        var successful = Popup<SuccessfulPanel>(canvas, "SuccessfulPanel", "mImgRotate", "mImgInfo", "mTextName", "mTextTip", "mBtnConfirm:OnClickConfirm=确定");
        successful.speed = 90;
        successful.healthSprite = Art("health");
        successful.moneySprite = Art("money");
        successful.starSprite = Art("star");
        Popup<ConfirmPanel>(canvas, "ConfirmPanel", "mTextInfo", "mBtnConfirm:OnClickConfirm=确定", "mBtnCancel:OnClickCancel=取消");
        // "!CollectIcon" and "!LiHua=✦" start inactive; the icon gets an Image below and becomes
        // the effect panel's item, pooled under "CollectEffect".
        var collect = Add<SpawnPool>(canvas, "CollectEffectPanel", "!CollectIcon", "!LiHua=✦");
        collect.poolName = "CollectEffect";
        var effect = collect.gameObject.AddComponent<CollectEffectPanel>();
        effect.pool = collect;
        effect.item = Go(collect, "CollectIcon");
        effect.item.AddComponent<Image>();
        effect.liHuaEffect = Go(collect, "LiHua");
        effect.healthSprite = Art("health");
        effect.moneySprite = Art("money");
        effect.diamondSprite = Art("diamond");
        effect.human1 = Art("human1");
        effect.human2 = Art("human2");

        // The same list builder serves both task popups, differing only in panel type, row type
        // and title language id.
        TaskList<TargetPanel, TargetTaskUI>(canvas, "TargetPanel", "TARGET_TITLE");
        State(canvas);
        MainPanel(canvas);
        TaskList<DailyTaskPanel, DailyTaskUI>(canvas, "DailyTaskPanel", "DAILY_TASK_TITLE");
        Shop(canvas);
        SportMan(canvas);
        Email(canvas);
        ZhiBo(canvas, role);
        Popup<JianZhiPanel>(canvas, "JianZhiPanel", "mTextLabel1", "mTextLabel2", "mTextLabel3", "mTextLabel4",
            "mBtnSeeVideo:OnClickSeeVideo=看广告打工", "mBtnClose:HideUI=关闭");
        Popup<AutoClickPanel>(canvas, "AutoClickPanel", "mTextTimeTip", "mImgBar", "mBtnOpen:OnClickOpenForFree=领取20分钟自动点击", "mBtnClose:HideUI=关闭");
        Add<OffLinePanel>(canvas, "OffLinePanel", "!mGOContent/Title=离线收益", "mGOContent/mTextAddValue",
            "mGOContent/mBtnGetNow:OnClickGetNow=领取", "mGOContent/mBtnGetVideo:OnClickGetVideo=看广告双倍领取");
        Popup<MuscleNextDayPanel>(canvas, "MuscleNextDayPanel", "mTextAddValue", "mTextState",
            "mBtnGetNow:OnClickGetNow=领取", "mBtnGetVideo:OnClickGetVideo=看广告领取", "mBtnClose:HideUI=关闭");
        var setting = Popup<SettingPanel>(canvas, "SettingPanel", "mBtnBG:OnClickSettingBG=背景音乐", "mBtnMusic:OnClickSettingMusic=音效", "mBtnClose:HideUI=关闭");
        setting.show_Sprite = Art("on");
        setting.hide_Sprite = Art("off");
        Tutorial(canvas);
        DebugObjects(canvas, role);

        // Created after the canvas because ClothesManager and DressPointManager take objects under
        // PlayerRole that Role made.
        var managers = new GameObject("Managers");
        managers.AddComponent<MuscleManager>();
        managers.AddComponent<InstrumentManager>();
        managers.AddComponent<WorkSkillManager>();
        managers.AddComponent<PlaceManager>();
        managers.AddComponent<DailyTaskManager>();
        var clothes = managers.AddComponent<ClothesManager>();
        clothes.parent = role.playerRole.transform;
        // The lookups use "<point>_Dress" with no '!', since Node trimmed it from the stored name.
        clothes.dressPoints = new[] { "tou_yifu", "shenti_yifu", "kua_yifu" }.Select(p => Go(role.playerRole.transform, p + "_Dress")).ToArray();
        var dress = managers.AddComponent<DressPointManager>();
        dress.parent = role.playerRole.transform;
        dress.dressPoints = dressPoints.Select(p => Go(role.playerRole.transform, p + "_Dress")).ToList();
    }

    static SkeletonGraphic Skeleton(Transform parent, string name, params string[] slots)
    {
        SkeletonGraphic graphic = Node(parent, name).AddComponent<SkeletonGraphic>();
        // The first list is the joints, and the second is the joints followed by any extra slot
        // names; with no slots, as for "Role", both hold the same names.
        graphic.Skeleton = new Spine.Skeleton(joints, joints.Concat(slots));
        return graphic;
    }

    static RolePanel Role(Transform canvas)
    {
        RolePanel panel = Add<RolePanel>(canvas, "RolePanel", "mGOBG/mImgBG", "mGOContent/RoleOrigin", "mGOContent/PlayerRole", "mGOShowPoint", "mGOHidePoint",
            "!mGOBigEffect=爆发中", "SliderBar/mImgFill", "mImgDropItem", "DropItemUpPoint", "mBtnBody:OnClickAddHealth");
        Transform content = Go(panel, "mGOContent").transform;
        panel.objectPoints = Enumerable.Range(1, 4).Select(i => Node(content, "ObjectPoint" + i).transform).ToArray();
        // The transform is cast to RectTransform before it is stored.
        panel.dropItemUpPoint = (RectTransform)Go(panel, "DropItemUpPoint").transform;
        Go(panel, "DropItemUpPoint").transform.localPosition = new Vector3(0, 600);
        for (int i = 0; i < 4; i++) panel.objectPoints[i].localPosition = new Vector3(-300 + 200 * i, -200);
        panel.playerRole = Go(panel, "mGOContent/PlayerRole");
        Transform player = panel.playerRole.transform;
        SkeletonGraphic body = Skeleton(player, "Role");
        // PlayerSpineConfig sits on its own child and points at the "Role" skeleton.
        Node(player, "PlayerSpineConfig").AddComponent<PlayerSpineConfig>().mSkeletonAnimation = body;
        foreach (string point in dressPoints)
        {
            // Each dress point starts inactive with an Image and a DressPointInfo whose four scale
            // and position lists are index-aligned, step 0 being scale 1 and offset 0.
            GameObject go = Node(player, "!" + point + "_Dress");
            go.AddComponent<Image>();
            DressPointInfo info = go.AddComponent<DressPointInfo>();
            info.scaleListX = new[] { 1f, 1.1f, 1.2f, 1.3f };
            info.scaleListY = new[] { 1f, 1.05f, 1.1f, 1.15f };
            info.posXList = new[] { 0f, 2f, 4f, 6f };
            info.posYList = new[] { 0f, 1f, 2f, 3f };
        }
        // VirtualRole adds the slots "zuo" and "you" and gets one bone child per joint name, built
        // after the skeleton exists.
        SkeletonGraphic ghost = Skeleton(player, "VirtualRole", "zuo", "you");
        foreach (string joint in joints) Node(ghost.transform, joint).AddComponent<SkeletonUtilityBone>();
        var virtualConfig = Node(player, "VirtualSpineConfig").AddComponent<VirtualSpineConfig>();
        virtualConfig.mSkeletonAnimation = ghost;
        virtualConfig.mSpineAtlas = new SpineAtlasAsset();
        return panel;
    }

    static void State(Transform canvas)
    {
        // tabs and labels pair by index; tabs[i] forms both the toggle name and its handler
        // suffix.
        string[] tabs = { "Muscle", "Instrument", "Work", "Place", "Dress" };
        string[] labels = { "肌肉", "器械", "技能", "场景", "服装" };
        // mBtnJianZhi appears twice on purpose: the second path reuses the button to hang the
        // inactive hand beneath it.
        StatePanel panel = Add<StatePanel>(canvas, "StatePanel", "Top/mTextMuscleValue", "Top/mTextAddMuscleValue", "Top/mTextMoney", "Top/mTextDiamond",
            "Top/mTextClickAddMuscleHandValue", "Top/mTextAllUpMuscleValue", "Top/mImgFill", "Top/mTextAutoTime", "mGOShowPoint", "mGOHidePoint",
            "mBtnAutoClick:OnClickOpenAutoClick=自动点击", "mBtnZhiBo:OnClickZhiBo=直播", "mBtnJianZhi:OnClickOpenJianZhi=兼职", "mBtnJianZhi:OnClickOpenJianZhi/!JianZhiHand=☞",
            "mGOEmail/mBtnEmail:OnClickEmail=粉丝来信", "mGOEmailStart", "mGOEmailEnd", "mBtnClickHide:OnClickHideLow=收起", "mGOContent/Tabs",
            "!mGORedPoint_Muscle=!", "!mGORedPoint_Instrument=!", "!mGORedPoint_WorkSkill=!");
        Anim(panel, "Top/mTextAutoTime");
        Go(panel, "mGOHidePoint").transform.localPosition = new Vector3(0, -800);
        Go(panel, "mGOEmailEnd").transform.localPosition = new Vector3(-400, 0);
        var hand = Go(panel, "mBtnJianZhi:OnClickOpenJianZhi");
        hand.AddComponent<JianZhiButtonState>().hand = Go(panel, "mBtnJianZhi:OnClickOpenJianZhi/JianZhiHand");
        Anim(panel, "mBtnJianZhi:OnClickOpenJianZhi/JianZhiHand");
        Transform tabsRoot = Go(panel, "mGOContent/Tabs").transform;
        var group = tabsRoot.gameObject.AddComponent<ToggleGroup>();
        for (int i = 0; i < tabs.Length; i++)
        {
            // For i = 1 the object is "mToggleInstrument:OnClickInstrument", with Image, Toggle
            // and a Text reading the label.
            Toggle tab = Node(tabsRoot, "mToggle" + tabs[i] + ":OnClick" + tabs[i] + "=" + labels[i]).GetComponent<Toggle>();
            tab.group = group;
            // Only the first tab starts on, matching the MusclePanel placed as the current panel
            // below.
            tab.isOn = i == 0;
        }
        // The Resources path matches the prefab key registered in Register, and the copy goes
        // under mGOContent.
        GameObject muscle = Object.Instantiate(Resources.Load<GameObject>("UI/MusclePanel"), Go(panel, "mGOContent").transform);
        // Instantiate names copies with "(Clone)", so the name is reset to what lookups expect.
        muscle.name = "MusclePanel";
        panel.currentPanel = muscle.GetComponent<UIBase>();
        panel.currentPanel.isThisUIShow = true;
        // LevelUpDayTimes and its TimeRemain child sit directly under the canvas, not inside
        // StatePanel.
        Text remain = Node(canvas, "LevelUpDayTimes/TimeRemain").AddComponent<Text>();
        Go(canvas, "LevelUpDayTimes").AddComponent<LevelUpDayTimes>().tx_timeRemain = remain;
    }

    static void MainPanel(Transform canvas)
    {
        // Red points are nested inside their buttons by repeating the button's full name as the
        // path prefix.
        MainUI main = Add<MainUI>(canvas, "MainUI", "mBtnDailyTask:OnClickOpenDailyTask=每日任务", "mBtnDailyTask:OnClickOpenDailyTask/!mGODailyTaskRedPoint=!",
            "mBtnSport:OnClickSport=健身助理", "mBtnSport:OnClickSport/!mGORedPoint_SportMan=!", "mBtnTarget:OnClickGameTarget=身材目标",
            "mBtnTarget:OnClickGameTarget/!mGORedPoint_TargetSize=!", "mBtnShop:OnClickShop=商城", "mBtnPig:OnClickPig=健身基金", "mBtnPig:OnClickPig/mGOPao/mTextCount",
            "mBtnSetting:OnClickSetting=设置", "mBtnPlayAD:OnClickPlayAD=广告示例", "mBtnDeleteAll:OnClickDeleteAll=清除存档", "mBtnLoadExcel:OnClickLoadExcel=读表");
        // mGOPao, parent of the count text, gets a CanvasGroup and an Animation.
        Go(main, "mBtnPig:OnClickPig/mGOPao").AddComponent<CanvasGroup>();
        Anim(main, "mBtnPig:OnClickPig/mGOPao");
    }

    /// <summary>The daily-task and size-goal popups: a titled list of rows built from the template mGOItem.</summary>
    static void TaskList<TPanel, TRow>(Transform canvas, string name, string titleId) where TPanel : Component where TRow : Component
    {
        // All content lies under the hidden mGOContent; mTextAllRewardLabel sits inside the reward
        // button.
        TPanel panel = Popup<TPanel>(canvas, name, "Title", "mTextHealth", "mTextMoney", "mGOParent", "mTextSeeVideo",
            "mBtnReward:OnClickGetAllReward/mTextAllRewardLabel", "mBtnClose:OnClickClose=关闭", "mGOItem");
        Go(panel, "mGOContent/Title").AddComponent<Text>();
        Go(panel, "mGOContent/Title").AddComponent<TextLanguage>().languageID = titleId;
        // The mGOItem template uses '_' prefixes and a '.' before each handler name; its finish
        // text starts inactive.
        Row<TRow>(Go(panel, "mGOContent/mGOItem"), "_mImgLogo", "_mTextInfo1", "_mTextInfo2", "_mImgRewardLogo", "_mTextCount", "_mImgBar",
            "_mBtnClick.OnClickGetReward=领取", "_mBtnGoTo.OnClickGoTo=前往", "_mTextTaskState", "!_mTextFinish=已完成");
    }

    /// <summary>
    /// Unlike Add, the row object already exists; children are added first, then T.
    /// </summary>
    static T Row<T>(GameObject row, params string[] paths) where T : Component
    {
        foreach (string path in paths) Node(row.transform, path);
        return row.AddComponent<T>();
    }

    static void Shop(Transform canvas)
    {
        ShopPanel panel = Popup<ShopPanel>(canvas, "ShopPanel", "mTextMoney", "mTextTitle", "mTextRewardMoney", "mTextSeeAD", "mBtnSeeAD:OnClickSeeAD=看广告",
            "mGOParent", "mGOItem", "mBtnClose:HideUI=关闭");
        // _mImgBar and _mTextProcess share the _mGOBar parent; the video button starts inactive.
        Row<ShopItemUI>(Go(panel, "mGOContent/mGOItem"), "_mImgSprite", "_mTextName", "_mTextDes", "_mTextInfo", "_mGOBar/_mImgBar", "_mGOBar/_mTextProcess",
            "_mBtnItem.OnClickThisItem/_mTextLabel", "!_mBtnVideo.OnClickVideo=看广告");
    }

    static void SportMan(Transform canvas)
    {
        SportManPanel panel = Popup<SportManPanel>(canvas, "SportManPanel", "mTextTitleTip", "!mGOHand=☞", "mBtnHelp:OnClickHelp=去兼职", "mBtnClose:HideUI=关闭");
        Anim(panel, "mGOContent/mGOHand");
        string[] singles = { "私人助理", "营养师", "健身教练" };
        string[] levels = { "效率提升", "器械升级", "冠军教练" };
        string[] levelInfo = { "全体效率+{0}", "全体器械等级+{0}", "全体效率+{0}" };
        GameObject content = Go(panel, "mGOContent");
        // Each single is an object named by its label under mGOContent, holding Row children whose
        // texts keep their {0} placeholders.
        panel.sportManSingles = singles.Select(s => Row<SportManSingle>(Node(content.transform, s), "_mTextName=" + s, "_mTextInfo=获得{0}小时肌肉值",
            "_mTextCount", "_mBtnLevelUp.OnClickUp=购买")).ToArray();
        // The index i pairs each level name with its levelInfo template.
        panel.sportManLevel = levels.Select((s, i) => Row<SportManLevelUp>(Node(content.transform, s), "_mTextName=" + s, "_mTextInfo=" + levelInfo[i],
            "_mTextCount", "_mImgIcon", "!_mImgCanLevelup=可升级", "_mBtnLevelUp.OnClickUp=升级")).ToArray();
    }

    static void Email(Transform canvas)
    {
        EmailPanel panel = Popup<EmailPanel>(canvas, "EmailPanel", "mBtnOpen:OnClickOpen=打开来信", "mGOParent", "mGOItem", "Letter1", "Letter2", "Letter3", "mBtnClose:HideUI=关闭");
        // Each Letter object gets an Image, stored in the same order as the names.
        panel.items = new[] { "Letter1", "Letter2", "Letter3" }.Select(l => Go(panel, "mGOContent/" + l).AddComponent<Image>()).ToArray();
        // This yields 13 paths: "_mTextTitleTip", then four per slot, e.g. i = 2 gives
        // "_mGOContent/Slot2/_mImgLogo2", "_mGOContent/Slot2/_mTextName2" and so on.
        Row<EmailInfo>(Go(panel, "mGOContent/mGOItem"), new[] { "_mTextTitleTip" }.Concat(Enumerable.Range(1, 3).SelectMany(i => new[]
            { "_mGOContent/Slot" + i + "/_mImgLogo" + i, "_mGOContent/Slot" + i + "/_mTextName" + i, "_mGOContent/Slot" + i + "/_mTextUpValue" + i, "_mGOContent/Slot" + i + "/_mTextUpTimes" + i })).ToArray());
    }

    static void ZhiBo(Transform canvas, RolePanel role)
    {
        // The first path makes mGOContent inactive, and "!mGOZhiBoResult" is made inactive by its
        // first path; the later result paths reuse it.
        ZhiBoPanel panel = Add<ZhiBoPanel>(canvas, "ZhiBoPanel", "!mGOContent/Title=直播", "mGOContent/mTextFans", "mGOContent/mTextTotalUpValue", "mGOContent/mTextTarget",
            "mGOContent/mTextCurrentSpeed", "mGOContent/mBtnShowUp:OnClickThis=开始直播", "mGOContent/mGOPlayer", "mGOContent/!mGOZhiBoImage=直播中",
            "mGOContent/!mGOZhiBoMask", "mGOContent/mImgZhiBoBar", "mGOContent/!mGOZhiBoResult/mTextResult", "mGOContent/mGOZhiBoResult/mTextTIp",
            "mGOContent/mGOZhiBoResult/mBtnGetNow:OnClickGetNow=直接领取", "mGOContent/mGOZhiBoResult/mBtnSeeVideo:OnClickGetVideo=看广告翻倍",
            "mGOContent/mGOEffectPoint", "mGOContent/mBtnClose:HideUI=关闭");
        // The panel reuses the role's RoleOrigin, PlayerRole and SliderBar rather than having its
        // own.
        panel.orginPoint = Go(role, "mGOContent/RoleOrigin").transform;
        panel.playerRole = role.playerRole.transform;
        panel.SliderBar = Go(role, "SliderBar");
    }

    static void Tutorial(Transform canvas)
    {
        // mGOContent starts inactive through the first path's leading '!', as do the four tutorial
        // groups below it.
        TutorialPanel panel = Add<TutorialPanel>(canvas, "TutorialPanel", "!mGOContent/mGOAnimationTutorial/mBtnStart:OnClickStart=开始健身",
            "mGOContent/!mGOHandTutorial", "mGOContent/!mGOFirstPanel/Title=选择三个锻炼部位", "mGOContent/mGOFirstPanel/mBtnConfirm:OnClickConfirm=确定",
            "mGOContent/!mGOTutorialClick/mBtnAction/Hand", "mGOContent/mGOTutorialClick/TipBubble/mTextTip");
        Anim(panel, "mGOContent/mGOTutorialClick/mBtnAction/Hand");
        panel.toggles = BodyItems(Go(panel, "mGOContent/mGOFirstPanel").transform).Select(b => b.GetComponent<Toggle>()).ToArray();
        // Seven Pos objects under mGOTutorialClick, each transform cast to RectTransform.
        panel.tutorialPos = Enumerable.Range(1, 7).Select(i => (RectTransform)Node(Go(panel, "mGOContent/mGOTutorialClick").transform, "Pos" + i).transform).ToArray();
    }

    static BodyAddItem[] BodyItems(Transform parent)
    {
        string[] parts = { "右臂", "左臂", "胸肌", "腹肌", "右腿", "左腿" };
        // Targets pair with parts by index; entries 2 and 3 share "UP_BODY".
        string[] targets = { "UP_RIGHT_HAND", "UP_LEFT_HAND", "UP_BODY", "UP_BODY", "UP_RIGHT_LEG", "UP_LEFT_LEG" };
        return parts.Select((part, i) =>
        {
            GameObject go = Node(parent, part);
            // Image and Toggle are added by hand because these names match none of Node's
            // prefixes.
            go.AddComponent<Image>();
            go.AddComponent<Toggle>();
            BodyAddItem item = Row<BodyAddItem>(go, "_mGOHidePart", "_mGOShowPart=✔", "_mTextLength");
            item.m_thisTagetName = targets[i];
            return item;
        }).ToArray();
    }

    static void DebugObjects(Transform canvas, RolePanel role)
    {
        JustTest test = Add<JustTest>(canvas, "JustTest", "ClickAuto=打开自动点击", "BtnAddMoney=加钱", "BtnAddMuscle=加肌肉", "BtnAuto=自动点击",
            "BtnPose=摆造型", "BtnBig=大动作", "BtnNormal=小动作");
        test.clickAuto = Get<Text>(test, "ClickAuto");
        // Both lambdas pass fixed arguments, 1000 and "1a", on every click.
        Wire(test, "BtnAddMoney", () => test.OnClickTestAddMoney(1000));
        Wire(test, "BtnAddMuscle", () => test.OnClickTestAddHealth("1a"));
        Wire(test, "BtnAuto", test.OnClickOpenAuto);
        Wire(test, "BtnPose", test.OnClickSwitchAnimation);
        Wire(test, "BtnBig", test.OnClickSwitchBig);
        Wire(test, "BtnNormal", test.OnClickSwitchNormal);
        Add<TestMuscle>(canvas, "TestMuscle", "mTextls", "mGOInfo", "mBtnLittle:OnClickChangeToLittle=小动作", "mBtnBig:OnClickChangeToBig=大动作",
            "mBtnSmall:OnClickChangeBodySmall", "mBtnMiddle:OnClickChangeBodyMiddle", "mBtnBodyBig:OnClickChangeBodyBig");
        // TestScale animates the player's "Role" skeleton, found under PlayerRole.
        Add<TestScale>(canvas, "TestScale").anima = Get<SkeletonGraphic>(role.playerRole.transform, "Role");
        TestCopy copy = Add<TestCopy>(canvas, "TestCopy", "RawImage");
        copy.rawImage = Go(copy, "RawImage").AddComponent<RawImage>();
        copy.source = new Texture2D(128, 128);
        copy.destination = new Texture2D(128, 128);
        // ExcelLoad.Instance is read when the button is clicked, not while the scene is built.
        Node(canvas, "BtnCopyExcel=复制表格").GetComponent<Button>().onClick.AddListener(() => ExcelLoad.Instance.CopyFile());
    }

    // ---- prefabs for Resources "UI/..." ----

    static GameObject MusclePanel()
    {
        // A root with no parent; State renames the instantiated copy back to "MusclePanel".
        MusclePlane panel = Add<MusclePlane>(null, "MusclePanel", "mTextLevel", "mTextSpend", "mBtnCilck:OnClickLevelUP=升级", "!mGOLock/mTextSpend2",
            "mBtnReset:OnClickResertBodySize=重置身材", "mBtnClear:OnClickClear=清空部位", "Parts");
        Anim(panel, "mTextLevel");
        // The six body items go under Parts, the same builder the tutorial uses.
        panel.bodyAddItems = BodyItems(Go(panel, "Parts").transform);
        panel.btnSpriteOpen = Art("open");
        panel.btnSpriteClose = Art("close");
        return panel.gameObject;
    }

    static GameObject InstrumentPanel()
    {
        InstrumentPlane panel = Add<InstrumentPlane>(null, "InstrumentPanel", "mGOContent", "mGOItem");
        InstrumentInfo row = Row<InstrumentInfo>(Go(panel, "mGOItem"), "_mImgLogo", "_mTextName", "_mTextLevel", "_mTextDes", "_mTextAddValue", "_mTextBuffValue",
            "_mTextCostLessValue", "_mBtnLevelUp.OnClickLevelUp/_mTextSpend", "_mBtnLock/_mTextUp", "_mBtnLevelUpValue.OnClickLevelValue/_mTextLevelValueInfo",
            "_mBtnLevelUpValue.OnClickLevelValue/_mGOVideo=▶");
        // The Animation goes on the row template's _mTextLevel.
        Anim(row, "_mTextLevel");
        return panel.gameObject;
    }

    static GameObject WorkSkillPanel()
    {
        WorkSkillPlane panel = Add<WorkSkillPlane>(null, "WorkSkillPanel", "mGOContent", "mGOItem");
        Row<WorkSkillInfo>(Go(panel, "mGOItem"), "_mImgLogo", "_mTextName", "_mTextAddValue", "_mBtnLearnSkill.OnClickLearnThisSkill/_mTextLockSpend",
            "_mBtnLock.OnClickLearnThisSkill/_mTextLockSpend2");
        return panel.gameObject;
    }

    static GameObject PlacePanel()
    {
        PlacePlane panel = Add<PlacePlane>(null, "PlacePanel", "mGOContent", "!mGOHand=☞", "mBtnHelp:OnClickHelp=去兼职", "mGOItem");
        Anim(panel, "mGOHand");
        // The change-scene button's suffix is "onClickChangeScene", lowercase, and lookups must
        // match it.
        Row<PlaceInfo>(Go(panel, "mGOItem"), "_mImgLogo", "_mTextName", "_mTextAddValue", "_mBtnLock.OnClickLock/_mTextUp", "_mBtnChange.onClickChangeScene/_mTextChange");
        return panel.gameObject;
    }

    static GameObject ClothesPanel()
    {
        ClothesPlane panel = Add<ClothesPlane>(null, "ClothesPanel", "Tabs/mToggleClothes:OnClickClothes/mTextClothes=衣服", "Tabs/mToggleFace:OnClickFace/mTextFace=饰品",
            "Tabs/mTogglePant:OnClickPant/mTextPant=裤袜", "mGOContent", "!mGOHand=☞", "mBtnHelp:OnClickHelp=去兼职", "mGOItem");
        Anim(panel, "mGOHand");
        // One ToggleGroup gathers the three tab toggles found under Tabs.
        var group = Go(panel, "Tabs").AddComponent<ToggleGroup>();
        foreach (Toggle tab in Go(panel, "Tabs").GetComponentsInChildren<Toggle>()) tab.group = group;
        // Only the clothes tab is switched on; the equip button in the row below starts inactive.
        Get<Toggle>(panel, "Tabs/mToggleClothes:OnClickClothes").isOn = true;
        Row<ClothesInfo>(Go(panel, "mGOItem"), "_mImgLogo", "_mTextName", "_mTextAddValue", "_mBtnLock.OnClickLock/_mTextUp", "!_mBtnEquip.OnClickEquipClothes/_mTextEquipState");
        return panel.gameObject;
    }
}
