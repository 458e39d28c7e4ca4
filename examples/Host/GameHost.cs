// The host example: it does the engine's part and no more. It builds the main scene (the objects a
// Unity scene would hold), runs frames at 60 a second, and reads the player's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class GameHost
{
    /// <summary>
    /// One frame is 1/60 s, about 0.0167 s; Wait and every command that advances time hand this
    /// amount to Engine.Frame.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    /// <summary>
    /// Set by BuildScene and used by Fall, which sends OnTriggerEnter to one of them; both are null
    /// until the scene is built.
    /// </summary>
    public static GameObject BasketTrigger;
    public static GameObject EdgeTrigger;

    public static void Main(string[] args)
    {
        // The scene must exist before any command runs, since commands search Engine.SceneObjects
        // and use the two triggers.
        BuildScene();
        Console.WriteLine("Coin pusher: commands are wait SECONDS, tap X Y, click NAME, basket, edge, back, away, show, quit.");
        string line;
        // The quit flag is checked before reading, so no further line is read once it is set; end
        // of input (ReadLine returning null) also ends the loop.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
        // Reached both after a quit and when input simply runs out.
        Application.Quit();
    }

    /// <summary>The main scene, as the game's Unity scene holds it.</summary>
    public static void BuildScene()
    {
        GameObject camera = new GameObject("Main Camera");
        // Tagged MainCamera so Unity's lookup of the main camera finds this object.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 20, 3);
        new GameObject("InitResources").AddComponent<InitResources>();
        new GameObject("AudioManager").AddComponent<AudioManager>();
        new GameObject("ExchangeAward").AddComponent<ExchangeAward>();
        GameObject player = new GameObject("Player");
        player.AddComponent<Animator>();
        player.AddComponent<PlayerAnimator>();

        GameObject board = new GameObject("Board");
        board.AddComponent<Animator>();
        board.AddComponent<AudioSource>();
        board.AddComponent<Board>();
        GameObject basket = new GameObject("Basket");
        basket.transform.position = new Vector3(0, 0.6f, -4f);
        basket.AddComponent<Basket>();
        BasketTrigger = new GameObject("BasketCollider");
        // With worldPositionStays false the new object's zero local position is kept, so the
        // trigger sits exactly at the basket, (0, 0.6, -4).
        BasketTrigger.transform.SetParent(basket.transform, false);
        // A trigger collider lets coins pass into it; Fall delivers the contact to it by message.
        BasketTrigger.AddComponent<BoxCollider>().isTrigger = true;
        BasketTrigger.AddComponent<BasketCollider>();
        BasketTrigger.AddComponent<Basket_Stay>();
        GameObject pusher = new GameObject("MovePanel");
        pusher.transform.position = new Vector3(0, 0.5f, 4f);
        pusher.AddComponent<MovePanel>();
        new GameObject("CreateGold").AddComponent<CreateGold>();
        GameObject dropZone = new GameObject("createPanel");
        dropZone.layer = LayerMask.NameToLayer("createPanel");
        dropZone.transform.position = new Vector3(0, 1f, 3f);
        // The box spans x -3 to 3 and z 1 to 5 around its centre (0, 1, 3), 0.2 thick.
        dropZone.AddComponent<BoxCollider>().size = new Vector3(6f, 0.2f, 4f);
        EdgeTrigger = new GameObject("DestroyGoldPanel");
        // Placed below and in front of the table, at y -3 and z -5.
        EdgeTrigger.transform.position = new Vector3(0, -3f, -5f);
        EdgeTrigger.AddComponent<BoxCollider>().isTrigger = true;
        EdgeTrigger.AddComponent<DestroyGoldPanel>();

        new GameObject("GradeControl").AddComponent<GradeControl>();
        GameObject manager = new GameObject("GameManager");
        manager.AddComponent<PrestrainManager>();
        manager.AddComponent<GameManager>();
    }

    /// <summary>Runs one command; what the game prints goes to standard output.</summary>
    public static void Run(string line)
    {
        // Splitting on spaces and dropping empty entries turns "  wait   2 " into ["wait", "2"]; a
        // blank line returns without advancing time.
        string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "wait":
                // The invariant culture makes "0.5" parse with a dot whatever the machine's
                // locale.
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "tap":
                // The tap's X and Y become a mouse-down position with z 0, followed by one frame
                // so scripts can read it in Update.
                Input.SimulateMouseDown(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0));
                Engine.Frame(FrameTime);
                break;
            case "click":
                Click(words[1]);
                break;
            case "basket":
                // The basket only takes coins and special coins, while the edge takes anything
                // with one of SaveData.TableTags.
                Fall(BasketTrigger, "falls into the basket", ObjectName.CoinTag, ObjectName.MagicCoinTag);
                break;
            case "edge":
                Fall(EdgeTrigger, "falls off the edge", SaveData.TableTags);
                break;
            case "back":
                Input.SimulateKeyDown(KeyCode.Escape);
                Engine.Frame(FrameTime);
                break;
            case "away":
                // Focus is lost for one frame and then regained for one, so both changes happen on
                // separate frames.
                Engine.SetFocus(false);
                Engine.Frame(FrameTime);
                Engine.SetFocus(true);
                Engine.Frame(FrameTime);
                break;
            case "show":
                Show();
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
    }

    public static void Wait(float seconds)
    {
        // Runs RoundToInt(seconds × 60) frames, so "wait 1.5" gives 90 frames and "wait 0.01"
        // gives 1 (0.6 rounded); it stops early once a quit is requested.
        for (int i = 0; i < Mathf.RoundToInt(seconds * 60) && !Engine.QuitRequested; i++)
        {
            Engine.Frame(FrameTime);
        }
    }

    /// <summary>Presses the active button of that name, or whose path ends so (e.g. "CollectionItem_0/item_1").</summary>
    public static void Click(string name)
    {
        // Objects are checked in Engine.SceneObjects order and the first match decides the
        // outcome.
        foreach (GameObject go in Engine.SceneObjects)
        {
            Button button = go.GetComponent<Button>();
            // A slash is put before both the path and the name, so the name must match whole path
            // segments: "/Canvas/CollectionItem_0/item_1" ends with "/item_1", but a last segment
            // such as "Xitem_1" does not match.
            if (button == null || !go.activeInHierarchy || !("/" + PathOf(go.transform)).EndsWith("/" + name))
            {
                continue;
            }
            // A matching button that can't be pressed ends the search with a message, even if a
            // later match could be pressed.
            if (!button.interactable)
            {
                Console.WriteLine(name + " can't be pressed now");
                return;
            }
            // The listeners are invoked directly, with no pointer event, and then one frame runs.
            button.onClick.Invoke();
            Engine.Frame(FrameTime);
            return;
        }
        Console.WriteLine("No button " + name + " on screen");
    }

    /// <summary>The oldest object of those tags lying on the table reaches the trigger.</summary>
    public static void Fall(GameObject trigger, string what, params string[] tags)
    {
        // The object with the smallest activeSince is kept; on a tie the first one found stays.
        GameObject oldest = null;
        foreach (GameObject go in Engine.SceneObjects)
        {
            Rigidbody rb = go.GetComponent<Rigidbody>();
            Collider col = go.GetComponent<Collider>();
            // Only active objects with a listed tag, a non-kinematic Rigidbody and an enabled
            // Collider count as lying on the table.
            if (go.activeInHierarchy && Array.IndexOf(tags, go.tag) >= 0 && rb != null && !rb.isKinematic && col != null && col.enabled
                && (oldest == null || go.activeSince < oldest.activeSince))
            {
                oldest = go;
            }
        }
        if (oldest == null)
        {
            Console.WriteLine("Nothing on the table");
            return;
        }
        Console.WriteLine(oldest.name + " " + what);
        // SendMessage calls OnTriggerEnter on every script of the trigger object that defines it,
        // passing the object's collider as physics would.
        trigger.SendMessage("OnTriggerEnter", oldest.GetComponent<Collider>());
        Engine.Frame(FrameTime);
    }

    /// <summary>The stand-in renderer: every active view's objects.</summary>
    public static void Show()
    {
        // A one-line status built from StaticData; a positive boardTime is reported as the wall
        // being up.
        Console.WriteLine(string.Format("coins {0}, special coins {1}, level {2}, mode {3}", StaticData.currentTotalCoins, StaticData.currentTotalMagicCoin, StaticData.myPlayer.level, GameLogic.Instance.CurDoubleType)
            + (StaticData.boardTime > 0 ? ", wall up" : "") + (StaticData.isMoreMovePanelLength ? ", pusher longer" : "") + (StaticData.isBasketScale ? ", basket wider" : ""));
        foreach (GameObject go in Engine.SceneObjects)
        {
            // Only root objects that carry a BaseUI are printed, each as an indented tree.
            if (go.transform.parent == null && go.activeInHierarchy && go.GetComponent<BaseUI>() != null)
            {
                ShowObject(go.transform, "");
            }
        }
    }

    private static void ShowObject(Transform t, string indent)
    {
        // The printed line is the name, then {each true animator bool}, "text" with line breaks
        // shown as " | ", [sprite names], the slider percentage and the button state.
        string line = indent + t.name;
        Animator animator = t.GetComponent<Animator>();
        if (animator != null)
        {
            animator.TrueBools.ForEach(b => line += " {" + b + "}");
        }
        Text text = t.GetComponent<Text>();
        Image image = t.GetComponent<Image>();
        SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
        Slider slider = t.GetComponent<Slider>();
        Button button = t.GetComponent<Button>();
        if (text != null && text.text != null && text.text != "")
        {
            line += " \"" + text.text.Replace("\n", " | ") + "\"";
        }
        if (image != null && image.enabled && image.sprite != null)
        {
            line += " [" + image.sprite.name + "]";
        }
        if (sprite != null && sprite.sprite != null)
        {
            line += " [" + sprite.sprite.name + "]";
        }
        if (slider != null)
        {
            // The slider value is shown as a percentage, so 0.456 prints as 46%.
            line += " " + Mathf.RoundToInt(slider.value * 100) + "%";
        }
        if (button != null)
        {
            line += button.interactable ? " (button)" : " (button, can't be pressed)";
        }
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
        {
            // Children that are inactive themselves or scaled to zero are skipped along with their
            // whole subtree.
            if (t.GetChild(i).gameObject.activeSelf && t.GetChild(i).localScale != Vector3.zero)
            {
                ShowObject(t.GetChild(i), indent + "  ");
            }
        }
    }

    /// <summary>The object's path from its root, as `click` matches it.</summary>
    public static string PathOf(Transform t)
    {
        // Recursion up through the parents builds a path such as "Canvas/CollectionItem_0/item_1".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
