/*
 * The game's scene, built in code: the objects that the scripts look up, by the names they use,
 * with their inspector fields set and blank placeholder sprites.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Each call makes new root objects, since the GameObject constructor registers parentless
    /// objects in Host.roots. Callers clear Host.roots first, as Game.Load and
    /// SceneManager.LoadSceneAsync do.
    /// </summary>
    public static void Build()
    {
        // The index into this array is each shop button's idBox: Box1 is index 0, the regular
        // crate, and Box2 is index 1, the gold crate.
        Box[] boxes =
        {
            Crate(false, "AK-47", "M4A1", "Desert Eagle"),
            Crate(true, "Dragon Knife", "Golden AWP", "M249", "Glock-18"),
        };

        GameObject prefabs = new GameObject("Prefabs");
        Add<Image>(prefabs, "Crate").sprite = new Sprite("Crate");
        GameObject tape = new GameObject("Tape", prefabs);
        GameObject tapePanel = new GameObject("Panel", tape);
        foreach (string items in new[] { "Items1", "Items2" })
        {
            Add<Text>(Add<Image>(tapePanel, items).gameObject, "Name");
        }
        // The three mini-game templates, each with an Animator, a Collider2D and a reward Text.
        // This array becomes SpavnBox.prefabsBox.
        GameObject[] miniGamePrefabs = new[] { "WarBox", "WarBoxGold", "Bomb" }.Select(name =>
        {
            BoxBttn box = Add<BoxBttn>(prefabs, name);
            box.gameObject.AddComponent<Animator>();
            box.gameObject.AddComponent<Collider2D>();
            box.reward = Add<Text>(box.gameObject, "Reward");
            return box.gameObject;
        }).ToArray();
        // Deactivating the Prefabs root keeps its templates out of Start and Update. Their own
        // activeSelf stays true, so clones placed under an active parent do run.
        prefabs.SetActive(false);

        // Canvas is a root and Main its child, which gives every "Canvas/Main/..." path used by
        // Game and the tests.
        GameObject main = new GameObject("Main", new GameObject("Canvas"));
        GameObject shop = new GameObject("Shop", main);
        for (int i = 0; i < boxes.Length; i++)
        {
            BttnBox button = Add<BttnBox>(shop, "Box" + (i + 1));
            button.gameObject.AddComponent<Button>();
            button.idBox = i;
            // Gold crates cost 120 and regular ones 60; the tests see a regular crate's price fall
            // 60, 57, 54, and so on.
            button.pricentBox = boxes[i].gold ? 120 : 60;
        }

        WarBox warBox = Add<WarBox>(main, "Games");
        GameObject games = warBox.gameObject;
        GameObject content = new GameObject("Content", games);
        // Eight content slots named "1" to "8"; only slot 1 gets a Name text child.
        warBox.contentBox = Enumerable.Range(1, 8).Select(i => Add<Image>(content, i.ToString())).ToArray();
        Add<Text>(warBox.contentBox[0].gameObject, "Name");
        // Game.Frame reads this Animator's state to emit the drop that ends the crate animation.
        Add<Animator>(new GameObject("WarBox", games), "BoxAnimation");
        // Price0 to Price5 each hold a Text and an Animator; only Price1's Animator starts
        // enabled.
        warBox.pricentText = Enumerable.Range(0, 6).Select(i =>
        {
            Animator animator = Add<Animator>(games, "Price" + i);
            animator.gameObject.AddComponent<Text>();
            animator.enabled = i == 1;
            return animator.gameObject;
        }).ToArray();
        warBox.bttnBuy = Add<Button>(games, "Buy").gameObject;
        Button open = Add<Button>(games, "Open");
        // Open starts disabled; Game.Frame enables it once the bought crates have dropped.
        open.enabled = false;
        warBox.bttnOpen = open.gameObject;
        Add<Button>(games, "Close");
        warBox.spawnPoint = new GameObject("SpawnPoint", games);
        warBox.box = boxes;
        warBox.boxPrefabs = prefabs.transform.Find("Crate").gameObject;
        warBox.prefabsTape = tape;
        GameObject panel = new GameObject("Panel", games);
        new GameObject("Open", panel);
        Add<Button>(panel, "Ok");
        games.SetActive(false);

        GameObject inventory = new GameObject("Inventory", main);
        // One inventory entry for each weapon of every crate, named by the weapon. SkipLast(1)
        // leaves out the appended "XP bonus" name, so for these crates that is 3 + 4 = 7 entries.
        foreach (string weapon in boxes.SelectMany(box => box.itemsNameGroups1.SkipLast(1)))
        {
            DropCheck check = Add<DropCheck>(inventory, weapon);
            check.nameWeapon = weapon;
            check.textInterest = Add<Text>(check.gameObject, "Percent");
            check.panelNo = Add<Text>(check.gameObject, "NoDrop").gameObject;
            check.panelNo.GetComponent<Text>().text = "No drop yet";
        }
        inventory.SetActive(false);

        LanguageSettings settings = Add<LanguageSettings>(main, "Settings");
        settings.language = Add<Button>(settings.gameObject, "Language");
        settings.language.gameObject.AddComponent<Image>();
        settings.iconLanguage = new[] { new Sprite("FlagRU"), new Sprite("FlagEN") };
        Language title = Add<Language>(main, "Title");
        title.gameObject.AddComponent<Text>();
        title.textRU = "Магазин ящиков";
        title.textEN = "Crate shop";
        VK vk = Add<VK>(main, "VK");
        vk.gameObject.AddComponent<Animator>();
        vk.gameObject.AddComponent<Button>();

        // Coins, Inventori and Advertising share the "System" root, so GetComponent on
        // Find("System") reaches each of them.
        Coins coins = Add<Coins>(null, "System");
        coins.coinsText = Add<Text>(coins.gameObject, "Coins");
        coins.gameObject.AddComponent<Inventori>();
        coins.gameObject.AddComponent<Advertising>();

        Profil profil = Add<Profil>(null, "Profil");
        profil.rangImg = Enumerable.Range(1, 4).Select(i => new Sprite("Rank" + i)).ToArray();
        // XP thresholds parallel to the four rank sprites, index for index.
        profil.rangXp = new[] { 0, 120, 1000, 5000 };
        profil.nameUser = Add<Text>(profil.gameObject, "Name");
        profil.xpText = Add<Text>(profil.gameObject, "Xp");
        profil.rang = Add<Image>(profil.gameObject, "Rank");
        profil.vip = new GameObject("Vip", profil.gameObject);
        profil.firstRun = new GameObject("FirstRun", profil.gameObject);
        Add<Text>(profil.firstRun, "Input");
        Add<Button>(profil.firstRun, "Ok");
        profil.firstRun.SetActive(false);

        SystemMiniGames miniGames = Add<SystemMiniGames>(null, "MiniGames1");
        miniGames.scoreText = Add<Text>(miniGames.gameObject, "Score");
        miniGames.gameOver = new GameObject("GameOver", miniGames.gameObject);
        GameObject prize = new GameObject("PanelPrize", miniGames.gameOver);
        foreach (string name in new[] { "Profil", "Mone", "Xp" })
        {
            Add<Text>(prize, name);
        }
        Add<Button>(miniGames.gameOver, "Again");
        miniGames.gameOver.SetActive(false);
        Add<Button>(miniGames.gameObject, "Menu");
        SpavnBox spawn = Add<SpavnBox>(new GameObject("Games", miniGames.gameObject), "PanelSpavnPoint");
        // Twenty-nine spawn points, Point1 to Point29, at x = 1 to 29 with y and z left at 0. None
        // holds a BoxBttn, which lets Game tell spawned crates from points.
        for (int i = 1; i <= 29; i++)
        {
            new GameObject("Point" + i, spawn.gameObject).transform.position = new Vector3 { x = i };
        }
        spawn.games = true;
        spawn.prefabsBox = miniGamePrefabs;
        // The Bottom trigger gets the mini-game root through its systemMiniGames field.
        Add<PrefabDel>(miniGames.gameObject, "Bottom").systemMiniGames = miniGames.gameObject;
        miniGames.gameObject.SetActive(false);

        GameObject tabs = new GameObject("Tabs", main);
        // Every tab receives all four panels in obj. Games has no tab of its own: the shop buttons
        // open it.
        GameObject[] panels = { shop, games, inventory, miniGames.gameObject };
        foreach (GameObject target in new[] { shop, inventory, miniGames.gameObject })
        {
            // The tab names come out as ShopTab, InventoryTab and MiniGames1Tab, the names "tab
            // Shop", "tab Inventory" and "tab MiniGames1" look up.
            ObjActive tab = Add<ObjActive>(tabs, target.name + "Tab");
            tab.gameObject.AddComponent<Button>();
            tab.obj = panels;
            tab.activeObj = target;
        }
    }

    // A crate of the named weapons, whose last picture of groups1 is the XP one.
    private static Box Crate(bool gold, params string[] weapons)
    {
        // The appended name makes groups1 one longer than items: 4 against 3 for the regular
        // crate, 5 against 4 for the gold one.
        string[] names = weapons.Append("XP bonus").ToArray();
        string[] extras = { "Sticker", "Keychain", "Graffiti" };
        return new Box
        {
            gold = gold,
            items = weapons.Select(name => new Sprite(name)).ToArray(),
            groups1 = names.Select(name => new Sprite(name)).ToArray(),
            itemsNameGroups1 = names,
            groups2 = extras.Select(name => new Sprite(name)).ToArray(),
            itemsNameGroups2 = extras,
        };
    }

    // A new object named name under parent (a root object when parent is null) holding a T.
    private static T Add<T>(GameObject parent, string name) where T : Component, new()
    {
        return new GameObject(name, parent).AddComponent<T>();
    }
}
