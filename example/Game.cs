/*
 * The start: does the Unity host's part for the game's scripts. It loads the scene, runs frames,
 * and turns typed commands into the clicks, animation events and triggers that Unity would send.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Reads commands one line at a time until input ends or a line reads exactly "quit"; each line
    /// goes to Command, which ends by running one frame.
    /// </summary>
    public static void Main()
    {
        Load();
        string line;
        while ((line = Console.ReadLine()) != null && line != "quit")
        {
            Command(line);
        }
    }

    /// <summary>
    /// Must run before any Command or Find, because both read Host.roots.
    /// </summary>
    public static void Load()
    {
        // The scene name is ignored, so a load asked for by SceneManager.LoadSceneAsync always
        // rebuilds this same scene.
        Host.loadScene = sceneName => Scene.Build();
        // Clearing first matters on a second Load: Scene.Build adds fresh roots, and Find takes
        // the first root of a matching name, so old roots left in place would hide the new ones.
        Host.roots.Clear();
        Scene.Build();
        // One frame here runs every Start before the first command, and the scene's state comes
        // out of those Start calls.
        Frame();
    }

    public static void Command(string line)
    {
        // Splitting into at most two parts keeps the rest of the line whole, so "name Ann Lee"
        // passes "Ann Lee" as the argument.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        // These lookups run for every command, even "wait" and "show"; Find reaches inactive
        // objects, so they resolve while their panels are hidden.
        WarBox warBox = Find("Canvas/Main/Games").GetComponent<WarBox>();
        SystemMiniGames miniGames = Find("MiniGames1").GetComponent<SystemMiniGames>();
        // Spawn points hold no BoxBttn, so only a spawned crate matches; with none spawned, crate
        // is null and Click reports there is nothing to click.
        GameObject crate = Find("MiniGames1/Games/PanelSpavnPoint").transform.Cast<Transform>()
            .FirstOrDefault(child => child.GetComponent<BoxBttn>() != null)?.gameObject;
        switch (words[0])
        {
            case "wait":
                // The loop runs seconds × 10 − 1 frames and the trailing Frame adds one: "wait
                // 1.5" runs 14 + 1 = 15 frames of 0.1 s, and "wait 0" runs only the trailing
                // frame. A missing or non-numeric argument makes float.Parse throw a
                // FormatException.
                for (int i = 1; i < float.Parse(argument, CultureInfo.InvariantCulture) * 10; i++)
                {
                    Frame();
                }
                break;
            case "show":
                foreach (GameObject root in Host.roots)
                {
                    Show(root, "");
                }
                break;
            case "name":
                Click(Find("Profil/FirstRun/Ok"), () =>
                {
                    Text input = Find("Profil/FirstRun/Input").GetComponent<Text>();
                    input.text = argument;
                    Find("Profil").GetComponent<Profil>().FirstRun(input);
                });
                break;
            case "tab":
                GameObject tab = Find("Canvas/Main/Tabs/" + argument + "Tab");
                Click(tab, () => tab.GetComponent<ObjActive>().ObiAcrtiv());
                break;
            case "box":
                GameObject box = Find("Canvas/Main/Shop/Box" + argument);
                Click(box, () => box.GetComponent<BttnBox>().ChoiceBox());
                break;
            case "buy":
                Click(warBox.bttnBuy, () => warBox.BuyBox(Find("Canvas/Main/Games/Close").GetComponent<Button>()));
                break;
            case "open":
                Click(warBox.bttnOpen, () =>
                {
                    warBox.OpenBox();
                    Find("System").GetComponent<Advertising>().advertisingBox();
                });
                break;
            case "ok":
                Click(Find("Canvas/Main/Games/Panel/Ok"), warBox.Ok);
                break;
            case "hit":
                Click(crate, () => crate.GetComponent<BoxBttn>().Press());
                break;
            case "fall":
                // Stands for a crate reaching the bottom: Bottom receives OnTriggerEnter2D with
                // the crate's collider, as a physics contact would deliver it.
                Click(crate, () => Find("MiniGames1/Bottom").SendMessage("OnTriggerEnter2D", crate.GetComponent<Collider2D>()));
                break;
            case "again":
                Click(Find("MiniGames1/GameOver/Again"), miniGames.ResetGames);
                break;
            case "menu":
                Click(Find("MiniGames1/Menu"), miniGames.OpenMenu);
                break;
            case "lang":
                Click(Find("Canvas/Main/Settings/Language"), () => Find("Canvas/Main/Settings").GetComponent<LanguageSettings>().LanguageSelection(argument));
                break;
            case "vk":
                GameObject vk = Find("Canvas/Main/VK");
                Click(vk, () => vk.GetComponent<VK>().VkOpen());
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
        Frame();
    }

    // The object at path, from the scene's root objects, active or not; null when there is none.
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // The root is matched by its first name segment, and the first root of that name in
        // Host.roots is the one used.
        Transform found = Host.roots.FirstOrDefault(root => root.name == names[0])?.transform;
        foreach (string name in names.Skip(1))
        {
            // The null-conditional step means a missing segment anywhere gives null instead of
            // throwing.
            found = found?.Find(name);
        }
        return found?.gameObject;
    }

    // One frame of 0.1 s, then the animation events that Unity's animations would send.
    private static void Frame()
    {
        Host.Frame(0.1f);
        Animator boxAnimation = Find("Canvas/Main/Games/WarBox/BoxAnimation").GetComponent<Animator>();
        // A Play("WarBox") on the crate animator stands for the end of that animation. Clearing
        // state makes the drop happen once per Play, and Open is enabled only after the drop.
        if (boxAnimation.state == "WarBox")
        {
            boxAnimation.state = null;
            WarBox warBox = Find("Canvas/Main/Games").GetComponent<WarBox>();
            warBox.DropBox();
            warBox.bttnOpen.GetComponent<Button>().enabled = true;
        }
        foreach (Transform crate in Find("MiniGames1/Games/PanelSpavnPoint").transform)
        {
            // Any crate whose Animator has a "go" parameter set, whatever its value, is destroyed
            // on the next frame. A crate with no Animator gives null, and "== true" then skips it.
            // Enumerating a Transform walks a copy of its children, so destroying inside the loop
            // is safe.
            if (crate.GetComponent<Animator>()?.parameters.ContainsKey("go") == true)
            {
                crate.GetComponent<BoxBttn>().DestroyObj();
            }
        }
    }

    /// <summary>
    /// Runs the action only when the target exists, is active in the hierarchy, and has no Button
    /// or an enabled one. The printed refusal texts, such as "Buy is disabled", are what the tests
    /// look for.
    /// </summary>
    private static void Click(GameObject target, Action action)
    {
        if (target == null || !target.activeInHierarchy)
        {
            Console.WriteLine(target == null ? "There is nothing to click" : target.name + " is not active");
        }
        else if (target.GetComponent<Button>()?.enabled == false)
        {
            Console.WriteLine(target.name + " is disabled");
        }
        else
        {
            action();
        }
    }

    private static void Show(GameObject obj, string path)
    {
        // An inactive object hides its whole subtree, because the recursion stops here.
        if (!obj.activeSelf)
        {
            return;
        }
        path += obj.name;
        if (obj.GetComponent<Text>() is Text text)
        {
            Console.WriteLine(path + ": \"" + text.text + "\"");
        }
        if (obj.GetComponent<Image>() is Image image)
        {
            Console.WriteLine(path + ": image " + image.sprite?.name);
        }
        if (obj.GetComponent<Button>() is Button button)
        {
            Console.WriteLine(path + ": button " + (button.enabled ? "enabled" : "disabled"));
        }
        if (obj.GetComponent<Animator>() is Animator animator)
        {
            Console.WriteLine(path + ": animator " + (animator.enabled ? "on" : "off")
                + string.Concat(animator.parameters.Select(parameter => " " + parameter.Key + "=" + parameter.Value)));
        }
        foreach (Transform child in obj.transform)
        {
            Show(child.gameObject, path + "/");
        }
    }
}
