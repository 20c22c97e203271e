// The host: it does Unity's part for the game — the frame loop at a fixed 1/60 s, the two scenes and
// their prefabs, and the player's input, given as typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UI.Pagination;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public const float FrameTime = 1f / 60f;

    public const string Help =
        "click NAME | toggle NAME | touch X Y | drag X Y | release | swipe NAME DX | wait SECONDS | show | quit";

    private static Vector3 s_Pointer;

    /// <summary>Registers the scenes and assets, then loads GameStart and runs its first frame.</summary>
    public static void Start()
    {
        GameStartScene.Register();
        GameRunScene.Register();
        Engine.LoadScene("GameStart");
        Step(1);
    }

    public static void Step(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Step(FrameTime);
    }

    /// <summary>Runs one command; returns what it prints, or null for quit.</summary>
    public static string Execute(string line)
    {
        // Runs of spaces count as one separator, so "click  StartBut" works; a blank line prints
        // nothing.
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "click":
                // FindObjectsOfType skips inactive objects, so a button in a closed window is not
                // found, and among several with one name (CloseBut) the first found is used.
                Button button = Active<Button>(words[1]);
                if (button == null || !button.interactable) return "No active button " + words[1];
                button.onClick.Invoke();
                break;
            case "toggle":
                Toggle toggle = Active<Toggle>(words[1]);
                if (toggle == null) return "No active toggle " + words[1];
                toggle.isOn = !toggle.isOn;
                break;
            case "touch":
            case "drag":
                // Touch and drag take world units and turn them into screen pixels through the
                // main camera.
                s_Pointer = Camera.main.WorldToScreenPoint(new Vector3(Number(words[1]), Number(words[2]), 0));
                Engine.SetPointer(s_Pointer, true);
                break;
            case "release":
                // Release lifts the pointer where the last touch or drag left it.
                Engine.SetPointer(s_Pointer, false);
                break;
            case "swipe":
                PagedRect paged = Active<PagedRect>(words[1]);
                if (paged == null) return "No active paged list " + words[1];
                // A swipe is one begin and end drag at x = DX, y = 0.
                PointerEventData data = new PointerEventData { position = new Vector2(Number(words[2]), 0) };
                paged.OnBeginDrag(data);
                paged.OnEndDrag(data);
                break;
            case "wait":
                // Seconds are rounded to whole frames: wait 0.5 runs 30 frames at 1/60 s.
                Step((int)Math.Round(Number(words[1]) / FrameTime));
                return "";
            case "show":
                return Show();
            case "quit":
                return null;
            default:
                return "Commands: " + Help;
        }
        string scene = SceneManager.GetActiveScene().name;
        Step(1);
        // A scene loaded at the end of that frame starts in the next one.
        if (SceneManager.GetActiveScene().name != scene) Step(1);
        return "";
    }

    /// <summary>The scene, the active texts, sprites and buttons, the pages shown, the ship, the enemies and the music.</summary>
    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("Scene: " + SceneManager.GetActiveScene().name);
        // Only objects found by FindObjectsOfType are listed, so hidden windows add nothing.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            s.AppendLine("Text " + PathOf(text.transform) + ": " + text.text);
        }
        foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.sprite != null))
        {
            s.AppendLine("Image " + PathOf(image.transform) + ": " + image.sprite.name);
        }
        foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>())
        {
            s.AppendLine("Slider " + PathOf(slider.transform) + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        }
        s.AppendLine("Buttons: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.interactable).Select(b => b.name)));
        foreach (PagedRect paged in UnityEngine.Object.FindObjectsOfType<PagedRect>())
        {
            Page page = paged.GetCurrentPage();
            Text label = page == null ? null : page.GetComponentInChildren<Text>();
            s.AppendLine("Page " + PathOf(paged.transform) + ": " + (page == null ? "none" : page.PageNumber + (label == null ? "" : " (" + label.text + ")")));
        }
        GameObject ship = GameObject.FindWithTag(GameTags.Player);
        if (ship != null) s.AppendLine("Ship " + ship.name + ": " + ship.transform.position);
        foreach (AbstractStarActBehaviour enemy in UnityEngine.Object.FindObjectsOfType<AbstractStarActBehaviour>())
        {
            s.AppendLine("Enemy " + enemy.name + ": " + enemy.transform.position);
        }
        // Only a looping source that is playing counts as music; one-shot effects are not shown.
        AudioSource music = UnityEngine.Object.FindObjectsOfType<AudioSource>().FirstOrDefault(a => a.loop && a.isPlaying);
        s.AppendLine("Music: " + (music == null ? "none" : music.clip.name));
        return s.ToString().TrimEnd();
    }

    private static T Active<T>(string name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
    }

    private static string PathOf(Transform t)
    {
        // A root or a child of a root shows its own name; deeper objects show parent/name, as
        // "HeadBar/Mineral".
        return t.parent == null || t.parent.parent == null ? t.name : t.parent.name + "/" + t.name;
    }

    private static float Number(string word)
    {
        // The invariant culture makes "0.5" parse the same in every locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
