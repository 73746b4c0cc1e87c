// The start: does the engine's part for the game's scripts on a console. It opens the menu, then
// reads typed lines until the input ends, runs a frame after each and prints what the scene shows.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// Drives the game's scripts from the console. The scene loader is set before the first
// Application.LoadLevel call so that call goes through it, and one fixed frame runs so the scene's
// start-up code fills in the menu before Show prints it. Each command either sets input or calls a
// script, and then one more fixed frame runs so the scripts react. Show then reads state from
// PlayerPrefs, Time, AudioListener and whichever of the menu or game script the scene holds.
PlayerLoop.loader = Scenes.Load;
Application.LoadLevel(0);
PlayerLoop.Frame(PlayerLoop.fixedDeltaTime);
Show();
Console.WriteLine("Type: tap METHOD [N] | back | hit TAG | wait SECONDS");
// The loop ends when ReadLine returns null at the end of input, and blank lines are skipped
// without running a frame.
for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    try
    {
        switch (words[0])
        {
            case "tap":
                // Every word after the method name is parsed as an int and boxed for reflection,
                // so "tap knifeButtonScript 3" calls knifeButtonScript(3). A word that is not a
                // number throws a FormatException, which the handler below prints.
                Tap(words[1], words.Skip(2).Select(n => (object)int.Parse(n)).ToArray());
                break;
            case "back":
                Input.released = KeyCode.Escape;
                break;
            case "hit":
                Scenes.Hit(words[1]);
                break;
            case "wait":
                // Fixed frames run until less than half a step is left, which rounds to the
                // nearest step. With a step of 0.02, "wait 0.05" runs at 0.05 and 0.03 and stops
                // at 0.01. The shared frame after the switch then adds a third step.
                for (float left = float.Parse(words[1]); left > PlayerLoop.fixedDeltaTime / 2; left -= PlayerLoop.fixedDeltaTime)
                {
                    PlayerLoop.Frame(PlayerLoop.fixedDeltaTime);
                }
                break;
            default:
                throw new ArgumentException("Unknown command " + words[0]);
        }
        PlayerLoop.Frame(PlayerLoop.fixedDeltaTime);
        Show();
    }
    catch (Exception e)
    {
        // A failing command prints its message and skips that command's frame and printout, and
        // the loop keeps reading.
        Console.WriteLine("! " + e.Message);
    }
}

// A button's click: that public method of the scene's ButtonAcript or GameController.
static void Tap(string method, object[] args)
{
    // The menu script wins whenever it exists. The cast to object lets ?? join the two types, and
    // if neither script is present, GetType throws and the caller prints the error.
    object script = (object)Object.FindObjectOfType<ButtonAcript>() ?? Object.FindObjectOfType<GameController>();
    var click = script.GetType().GetMethod(method) ?? throw new ArgumentException("No button calls " + method);
    // DoNotWrapExceptions lets an exception from the button method arrive as itself rather than as
    // a TargetInvocationException, so its own message is printed.
    click.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
}

static void Show()
{
    Console.WriteLine($"scene {Application.loadedLevel} | Coins {PlayerPrefs.GetInt("Coins")}, knife {PlayerPrefs.GetInt("knife")}, Unlock {PlayerPrefs.GetInt("Unlock")} | timeScale {Time.timeScale}, audio paused {AudioListener.pause}");
    var menu = Object.FindObjectOfType<ButtonAcript>();
    if (menu != null)
    {
        Console.WriteLine("shown: " + Shown(menu.MainCanvas, menu.knifeDialog, menu.PurchasePanel, menu.SorryPannel, menu.ExitPannel));
        Console.WriteLine($"coins {menu.MainSceneCoinsTextBox.text} / {menu.KnifeSelectCoinsTextBox.text}, price {menu.KnifePrice.text}");
        // Child 1 of each button is read as its lock overlay, so "locked" means that child is
        // active, and "(off)" marks a button that is not interactable.
        Console.WriteLine("buttons: " + string.Join(", ", menu.Knifes.Concat(menu.ButtonBlur).Select(b =>
            b.name + (b.transform.GetChild(1).gameObject.activeSelf ? " locked" : " open") + (b.interactable ? "" : " (off)"))));
    }
    var game = Object.FindObjectOfType<GameController>();
    if (game != null)
    {
        var target = PlayerLoop.objects.First(o => o.tag == "ball");
        Console.WriteLine("shown: " + Shown(GameObject.Find("Canvas").transform.GetChild(0).GetChild(0).gameObject, game.SuccessPanel, game.DiePanel));
        Console.WriteLine($"knives left {game.text.text}, target at {target.transform.eulerAngles.z:0.#} degrees");
        foreach (var knife in PlayerLoop.objects.Where(o => o.GetComponent<CollisionScritp>() != null))
        {
            Console.WriteLine($"  {knife.name}: {knife.GetComponent<SpriteRenderer>().sprite?.name}, stuck to {knife.transform.parent?.name ?? "nothing"}");
        }
    }
    // Lines the scripts printed during the frame are echoed and then cleared, so each line appears
    // once.
    PlayerLoop.printed.ForEach(line => Console.WriteLine("> " + line));
    PlayerLoop.printed.Clear();
}

// Only active objects are named, so the result is empty when every object is hidden.
static string Shown(params GameObject[] objects) => string.Join(" ", objects.Where(o => o.activeSelf).Select(o => o.name));
