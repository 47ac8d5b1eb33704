// The host's part of the game: what Unity's editor holds in the scenes "menu" and "game" and in the
// prefabs, built in code. Art is a blank placeholder. Windows start closed, as popups do.
using UnityEngine;
using UnityEngine.UI;
using uCPf;

public static class Scenes
{
    static readonly string[] sounds =
    {
        "soundWin", "soundLvl", "soundEat", "soundWater", "soundPlayerAttack", "soundPunch", "soundAngry",
        "soundRespawn", "soundPlayerDamage", "soundSnakeAttack", "soundBird2", "soundBirdRavenOk", "soundFoxAttack",
        "soundBoarAttack", "soundWolfAttack", "soundBearAttack", "soundFoxDie", "soundBoarDie", "soundSnakeDie",
        "soundWolfDie", "soundBearDie",
    };

    public static void Register()
    {
        Engine.Scenes["menu"] = Menu;
        Engine.Scenes["game"] = Game;
    }

    static GameObject Go(string name, GameObject parent = null, Vector3 at = default, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = at;
        return go;
    }

    static GameObject Closed(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        var label = Go(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, GameObject parent) => Go(name, parent).AddComponent<Image>();
    static Button Press(string name, GameObject parent) => Go(name, parent).AddComponent<Button>();
    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    static T Collide<T>(GameObject go, bool trigger) where T : Collider, new()
    {
        var c = go.AddComponent<T>();
        c.isTrigger = trigger;
        return c;
    }

    static void Menu()
    {
        var canvas = Go("Menu");
        var menu = canvas.AddComponent<MenuManager>();
        canvas.AddComponent<ButtonUrl>();
        menu.modes = Label("modes", canvas, "Modes: LoadSurvival, or open the levels").gameObject;
        menu.lvls = Closed(Label("lvls", canvas, "Levels: LoadLevel 1 to 9").gameObject);
        menu.locked = new GameObject[10];
        for (int i = 0; i < menu.locked.Length; i++)
            menu.locked[i] = Picture("lock" + i, menu.lvls).gameObject;
        menu.textLoading = Closed(Label("textLoading", canvas, "Loading...").gameObject);
        menu.not = Closed(Label("not", canvas, "Not available").gameObject);
    }

    static void Game()
    {
        var blank = new Texture();
        var skin = new Material();
        var gmObject = Go("GameManager");
        var gm = gmObject.AddComponent<GameManager>();
        var pc = gmObject.AddComponent<PlayerController>();
        var um = gmObject.AddComponent<UpgradeManager>();
        gmObject.AddComponent<MissionManager>();
        gmObject.AddComponent<IfYouBuyItIGiveYouMoney>().money = 1000;
        gm.gameURL = "https://example.com/fox";

        // The world: ground (layer 12), terrain, sounds, the start point and the player.
        var ground = Go("Ground", null, V(0, -0.5f, 0));
        ground.layer = 12;
        Collide<BoxCollider>(ground, false).size = V(2000, 1, 2000);
        Go("Terrain").AddComponent<Terrain>().terrainData = new TerrainData();
        var soundRoot = Go("Sounds");
        foreach (var s in sounds)
            Go(s, soundRoot).AddComponent<AudioSource>();
        var dayNight = Go("DayAndNight").AddComponent<DayAndNight>();
        pc.stPos = Go("StartPoint").transform;

        var player = Go("Player", null, default, "Player");
        gm.PL = pc.player = player;
        player.AddComponent<Rigidbody>();
        Collide<SphereCollider>(player, true).radius = 2;
        var herd = player.AddComponent<neutralToAlly>();
        herd.plGm = gmObject;
        var optimizer = player.AddComponent<Optimizer>();
        optimizer.on = true;
        optimizer.sqrDist = 10000;
        optimizer.steps = 2;
        optimizer.gtag = "lod";
        var fox = Go("Fox", player);
        fox.AddComponent<Animation>();
        fox.AddComponent<SkinnedMeshRenderer>().material = skin;
        var front = Go("TriggerFront", player, V(0, 0.5f, 1.5f));
        Collide<BoxCollider>(front, true).size = V(1.5f, 1.5f, 1.5f);
        pc.PTC = front.AddComponent<PlayerTriggerCollider>();
        pc.trForward = pc.trCenter = pc.trJump = front.transform;
        var back = Go("TriggerBack", player, V(0, 0.5f, -1.5f));
        Collide<BoxCollider>(back, true).size = V(1.5f, 1.5f, 1.5f);
        pc.PTCBack = back.AddComponent<PlayerTriggerCollider>();
        var feet = Go("Feet", player);
        Collide<SphereCollider>(feet, true).radius = 0.3f;
        feet.AddComponent<airChecker>();
        Go("PlayerMarker", player, V(0, 50, 0)).AddComponent<iAmYourMarck>();
        var cam = Go("Camera", player, V(0, 5, -8), "MainCamera");
        cam.AddComponent<Camera>();
        pc.runSpeed = 5;
        pc.speedFocus = 1;
        pc.turnSpeed = 1.5f;
        pc.attackSpeed = 3;
        pc.Damage = 10;
        pc.scoresToNewLife = 500;
        pc.stayAnims = new[] { "idle1", "idle2" };

        // The screens: the HUD (screenGame with GameMenu), and the closed windows.
        var hud = Go("screenGame");
        gm.screenGame = hud;
        gm.currentCoins = Label("currentCoins", hud, "0");
        gm.CurrencyText = Label("CurrencyText", hud, "0");
        gm.xpBar = Picture("xpBar", hud);
        pc.counterLEVEL = Label("counterLEVEL", hud, "1");
        pc.barHealth = Picture("barHealth", hud);
        pc.barEnergy = Picture("barEnergy", hud);
        pc.barFood = Picture("barFood", hud);
        pc.barWater = Picture("barWater", hud);
        pc.barFat = Picture("barFat", hud);
        pc.barYear = Picture("barYear", hud);
        fadeStats Icon(string name)
        {
            var icon = Picture(name, hud);
            icon.color = new Color(1, 1, 1, 0);
            return icon.gameObject.AddComponent<fadeStats>();
        }
        pc.inHp = Icon("iconHealth");
        pc.ibEn = Icon("iconEnergy");
        pc.inFd = Icon("iconFood");
        pc.inWt = Icon("iconWater");
        pc.TEXTMISS = Label("TEXTMISS", hud, "");
        pc.TEXTINFO = Label("TEXTINFO", hud, "");
        pc.TEXTINFO.gameObject.AddComponent<TextTimer>();
        herd.textLvl = Label("textLvl", hud, "").gameObject;
        var radar = Go("Radar", hud).AddComponent<Radar>();
        radar.gr = new GameObject[10];
        for (int i = 0; i < radar.gr.Length; i++)
            radar.gr[i] = Picture("dot" + i, radar.gameObject).gameObject;
        Picture("MapArrow", hud).gameObject.AddComponent<Map_ArrowRotator>();
        // A GUITexture is not a child of the UI screens: found whichever screen is up.
        Go("SingleJoyBack").AddComponent<GUITexture>();

        var buttons = Go("GameMenu", hud);
        pc.btnFood = Closed(Press("btnFood", buttons).gameObject);
        Button Skill(string name, int energy, int water, bool open = true)
        {
            var b = Press(name, buttons);
            var cd = Picture("cd" + name.Substring(3), b.gameObject).gameObject.AddComponent<btnCd>();
            cd.energy = energy;
            cd.water = water;
            cd.startTimer = 1;
            if (!open)
                Closed(b.gameObject);
            return b;
        }
        Skill("btnAttack", 5, 0).gameObject.AddComponent<attackCd>();
        Skill("btnFullAttack", 5, 0);
        Skill("btnAngry", 0, 0);
        pc.btnBeckAttack = Skill("btnBeckAttack", 25, 15, false);
        pc.btnSwipe = Skill("btnSwipe", 45, 40, false);
        pc.btnHeal = Skill("btnHeal", 80, 30, false);
        um.btnHeal = pc.btnHeal.gameObject;
        um.btnSwipe = pc.btnSwipe.gameObject;
        um.btnSearch = pc.btnBeckAttack.gameObject;
        herd.btnGetAlly = Closed(Press("btnGetAlly", buttons).gameObject);
        herd.btnGetChild = Closed(Press("btnGetChild", buttons).gameObject);
        gm.btnSleep = Closed(Press("btnSleep", buttons).gameObject);
        Press("btnPause", buttons);

        var red = Picture("FadeRed", null);
        red.color = new Color(1, 0, 0, 0);
        var fadeRed = red.gameObject.AddComponent<FadeRed>();
        fadeRed.intensity = 0.5f;
        fadeRed.speed = 1;
        pc.FaderImage = Picture("FadeDeath", null);
        pc.FadeDeath = pc.FaderImage.gameObject;
        pc.FaderImage.color = new Color(0, 0, 0, 0);
        var fadeDeath = pc.FadeDeath.AddComponent<FadeRed>();
        fadeDeath.intensity = 1;
        fadeDeath.speed = 0.5f;
        var love = Picture("FadeLove", null);
        love.enabled = false;
        herd.fadeToSex = love.gameObject.AddComponent<FadeRed>();
        herd.fadeToSex.intensity = 1;
        herd.fadeToSex.speed = 0.5f;

        gm.screenPause = Closed(Label("screenPause", null, "Paused").gameObject);
        gm.screenWin = Closed(Label("screenWin", null, "You win!").gameObject);
        gm.screenLose = Closed(Label("screenLose", null, "You died").gameObject);
        Press("btnNewLife", gm.screenLose).gameObject.AddComponent<iDontNeed>().gm = gm;
        gm.screenSleep = Closed(Label("screenSleep", null, "Sleeping...").gameObject);
        pc.textDeath = Closed(Label("textDeath", null, "Dead").gameObject);
        pc.textLoading = Closed(Label("textLoading", null, "Loading...").gameObject);
        gm.totObj = Closed(Label("Tutorial", null, "Tutorial: walk, eat, drink and fight; then SaveTutor").gameObject);
        Label("TutorHint", gm.totObj, "Use the joystick to move").gameObject.AddComponent<TutorSc>();
        dayNight.btnSleep = gm.btnSleep;
        dayNight.screenSleep = gm.screenSleep;

        // The upgrade shop (UpgradeManager) and the skill window (SP_upgradeMenu).
        var shop = Closed(Label("UpgradeShop", null, "Upgrades").gameObject);
        Label("ShopCoins", shop, "0").gameObject.AddComponent<imurroryou>().gm = gm;
        um.barHealthUpgrade = Picture("barHealthUpgrade", shop);
        um.barWaterUpgrade = Picture("barWaterUpgrade", shop);
        um.barAgilityUpgrade = Picture("barAgilityUpgrade", shop);
        um.barFoodUpgrade = Picture("barFoodUpgrade", shop);
        um.healthCountText = Label("healthCountText", shop, "");
        um.waterCountText = Label("waterCountText", shop, "");
        um.agilityCountText = Label("agilityCountText", shop, "");
        um.foodCountText = Label("foodCountText", shop, "");
        um.SkillsCostTexts = new[]
        {
            Label("healCost", shop, "1000").gameObject, Label("swipeCost", shop, "7000").gameObject,
            Label("searchCost", shop, "3000").gameObject,
        };
        Label("hornCost", shop, "10000");

        var skills = Closed(Go("SkillWindow"));
        var sp = skills.AddComponent<SP_upgradeMenu>();
        sp.Text_AvailableSkillPoints = Label("Text_AvailableSkillPoints", skills, "");
        sp.Text_SpNeedDamage = Label("Text_SpNeedDamage", skills, "");
        sp.Text_SpNeedSpeed = Label("Text_SpNeedSpeed", skills, "");
        sp.Text_SpNeedDash = Label("Text_SpNeedDash", skills, "");
        sp.Text_SpNeedHerd = Label("Text_SpNeedHerd", skills, "");
        sp.HerdMaxAmount = Label("HerdMaxAmount", skills, "");
        sp.Button_UpgradeDamage = Press("Button_UpgradeDamage", skills);
        sp.Button_UpgradeSpeed = Press("Button_UpgradeSpeed", skills);
        sp.Button_UpgradeDash = Press("Button_UpgradeDash", skills);
        sp.Button_UpgradeHerd = Press("Button_UpgradeHerd", skills);
        sp.Bar_Damage = Picture("Bar_Damage", skills);
        sp.Bar_Speed = Picture("Bar_Speed", skills);
        sp.Bar_Dash = Picture("Bar_Dash", skills);
        sp.Bar_Herd = Picture("Bar_Herd", skills);

        // The skin shop: one tile, and the colour picker.
        var skins = Closed(Label("SkinShop", null, "Skins").gameObject);
        var tile = Picture("Skin0", skins).gameObject.AddComponent<viewBuy>();
        tile.spArray = new[] { new Sprite() };
        tile.textureArray = new[] { new Texture() };
        tile.horseView = skin;
        tile.textureCount = new[] { 300 };
        tile.bought = new bool[1];
        tile.colorPicker = Picture("ColorPreview", skins);
        tile.colorCount = 100;
        tile.gm = gm;
        tile.cP = Go("ColorPicker", skins).AddComponent<ColorPicker>();
        tile.MyCoin = Picture("Skin0Coin", tile.gameObject).gameObject;

        // Prefabs: the plug-ins that Init makes, the animals and food that spawn, the child fox
        // and the herd message.
        var init = Go("Init").AddComponent<Init>();
        init.prefs = new[]
        {
            Engine.Prefab(Go("Analytics")), Engine.Prefab(Go("Banner")),
        };
        init.prefs[0].AddComponent<LANRIDORFlurry>();
        init.prefs[1].AddComponent<GBNHZshow>();
        Engine.Prefab(Animal("BotWolf", 15, 2.5f, 0.8f, 50, true));
        Engine.Prefab(Animal("BotStag", 10, 2.5f, 0.5f, 40, false));
        Engine.Prefab(Animal("BotBoar", 12, 2.5f, 0.6f, 45, true));
        Engine.Prefab(Food("FoodGrain"));
        Engine.Prefab(Food("FoodLos"));
        herd.hChild = Engine.Prefab(NeutralFox("Child", default, blank, skin));
        var herdMessage = Go("allyConvas");
        Label("allyText", herdMessage, "Raise your herd to recruit").gameObject.AddComponent<TutorSc>().iMustKillMyParent = true;
        herd.allyConvas = Engine.Prefab(herdMessage);

        // Near the start: food ahead, food1 to the left, water to the right, a neutral fox behind,
        // a stag pacing between two borders further ahead, a trap beside them, and trees.
        Collide<SphereCollider>(Go("Grain", null, V(0, 0, 5), "food"), false);
        Collide<SphereCollider>(Go("Berries", null, V(-5, 0, 0), "food1"), false);
        Collide<SphereCollider>(Go("Pond", null, V(5, 0, 0), "water"), false).radius = 1;
        NeutralFox("NeutralFox", V(0, 0, -15), blank, skin);
        var bots = Go("_Bots");
        var stag = Animal("BotStag", 10, 2.5f, 0.3f, 40, false);
        stag.transform.SetParent(bots.transform);
        stag.transform.position = V(0, 0, 16);
        stag.transform.rotation = Quaternion.Euler(0, 90, 0);
        Go("Nest", null, V(-8, 0, 8), "Animal");
        Collide<SphereCollider>(Go("BotBorder", null, V(7, 0, 16), "BotBorder"), true);
        Collide<SphereCollider>(Go("BotBorder2", null, V(-7, 0, 16), "BotBorder"), true);
        Collide<SphereCollider>(Go("DeadForAnimal", null, V(-14, 0, 16), "DeadForAnimal"), true).radius = 2;
        Go("TreeNear", null, V(10, 0, -5), "lod");
        Go("TreeFar", null, V(150, 0, 0), "lod");

        // Spawning: forest points all round, and a village to the east.
        var spawner = Go("SpawnBots").AddComponent<SpawnBotInit>();
        spawner.step = 1;
        spawner.VillageCenter = Go("VillageCenter", null, V(80, 0, 0)).transform;
        Collide<SphereCollider>(spawner.VillageCenter.gameObject, true).radius = 40;
        foreach (var at in new[] { V(0, 0, 60), V(-60, 0, 0), V(0, 0, -90), V(45, 0, 45), V(80, 0, 0), V(90, 0, 10) })
        {
            var point = Go("SpawnPoint", spawner.gameObject, at);
            point.AddComponent<MeshRenderer>();
            point.AddComponent<MeshFilter>();
            point.AddComponent<SpawnBot>();
        }
    }

    // An animal: a BotController with its head, its health bar and a body collider.
    static GameObject Animal(string name, float follow, float attack, float speed, float health, bool agressive)
    {
        var go = Go(name, null, default, "Animal");
        var bot = go.AddComponent<BotController>();
        go.AddComponent<Animation>();
        Collide<CapsuleCollider>(go, false).radius = 1;
        bot.distToFollow = follow;
        bot.distToAttack = attack;
        bot.speedAnimal = speed;
        bot.healthMax = health;
        bot.agressive = agressive;
        bot.head = Go("head", go, V(0, 1, 1.2f));
        var bar = Go("HealthBar", go, V(0, 2.5f, 0)).AddComponent<HealthIndicator>();
        bar.botc = bot;
        bar.ind = Go("ind", bar.gameObject).transform;
        bar.indb = Go("indb", bar.gameObject).transform;
        return go;
    }

    static GameObject Food(string name)
    {
        var go = Go(name, null, default, "food");
        go.AddComponent<BotController>().healthMax = 1;
        Collide<SphereCollider>(go, false).radius = 0.7f;
        return go;
    }

    // A neutral fox: it wanders; its sphere (off until recruited) is where an ally looks for enemies.
    static GameObject NeutralFox(string name, Vector3 at, Texture texture, Material skin)
    {
        var go = Go(name, null, at, "neutral");
        var ally = go.AddComponent<allyScript>();
        ally.anim = go.AddComponent<Animation>();
        ally.turnSpeed = 30;
        ally.damage = 5;
        ally.horseTexture = new[] { texture };
        ally.mat = go.AddComponent<SkinnedMeshRenderer>();
        ally.mat.material = skin;
        ally.stayAnims = new[] { "idle1", "idle2" };
        Collide<SphereCollider>(go, true).radius = 4;
        go.GetComponent<SphereCollider>().enabled = false;
        var body = Collide<CapsuleCollider>(go, false);
        body.radius = 0.8f;
        body.center = V(0, 0.86f, 0.27f);
        go.AddComponent<Rigidbody>();
        ally.plane = Go("plane", go, V(0, 3, 0));
        ally.plane.AddComponent<lookatCam>();
        return go;
    }
}
