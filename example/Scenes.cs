using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The game's scenes laid out in code, as the editor would: scene 0 is the menu, 1 to 3 the levels.
public static class Scenes
{
    public static void Load(int scene)
    {
        if (scene == 0)
        {
            Menu();
        }
        else if (scene <= 3)
        {
            Level(scene);
        }
        else
        {
            throw new ArgumentException("There is no scene " + scene);
        }
    }

    static void Menu()
    {
        var menu = new GameObject("Menu").AddComponent<ButtonAcript>();
        menu.MainSceneCoinsTextBox = Text("MainSceneCoins");
        menu.KnifeSelectCoinsTextBox = Text("KnifeSelectCoins");
        menu.KnifePrice = Text("KnifePrice");
        menu.ExitPannel = Panel("ExitPannel", false);
        menu.knifeDialog = Panel("knifeDialog", false);
        menu.PurchasePanel = Panel("PurchasePanel", false);
        menu.SorryPannel = Panel("SorryPannel", false);
        menu.MainCanvas = Panel("MainCanvas", true);
        menu.price = new[] { 0, 50, 100, 200 };
        menu.Knifes = new[] { "Knife0", "Knife1", "Knife2", "Knife3" }.Select(LockedButton).ToArray();
        menu.ButtonBlur = new[] { "1", "2", "3" }.Select(LockedButton).ToArray();
    }

    static void Level(int scene)
    {
        new GameObject("EventSystem").AddComponent<AudioSource>();
        new GameObject("BackGround").AddComponent<AudioSource>();
        var controls = new GameObject("Controls");
        controls.transform.SetParent(new GameObject("Canvas").transform);
        new GameObject("Throw").transform.SetParent(controls.transform);

        // The knife prefab is an asset, not a scene object: only its copies are in the scene.
        var knife = new GameObject("Knife") { tag = "Knife" };
        PlayerLoop.objects.Remove(knife);
        knife.AddComponent<Rigidbody2D>();
        knife.AddComponent<SpriteRenderer>();
        knife.AddComponent<CollisionScritp>();
        knife.AddComponent<KnifeTexture>().knifes = Enumerable.Range(0, 4).Select(i => new Sprite { name = "knife" + i }).ToArray();

        var game = new GameObject("GameController").AddComponent<GameController>();
        game.knife = knife;
        game.text = Text("Remaining");
        game.text.text = game.rem.ToString();
        game.SuccessPanel = Panel("SuccessPanel", false);
        game.DiePanel = Panel("DiePanel", false);
        game.Flare = new GameObject("Flare").AddComponent<ParticleSystem>();

        var target = new GameObject("Target") { tag = "ball" };
        target.AddComponent<Collider2D>();
        if (scene == 1)
        {
            target.AddComponent<roationscript>();
        }
        else if (scene == 2)
        {
            target.AddComponent<RotaionScript3>();
        }
        else
        {
            var swing = target.AddComponent<RotationScript>();
            swing.startMarker = -60;
            swing.endMarker = 60;
        }
        new GameObject("Diamond") { tag = "DiaMond" }.AddComponent<Collider2D>();
        new GameObject("Hurdle") { tag = "Hurdle" }.AddComponent<Collider2D>();
    }

    static Text Text(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    static GameObject Panel(string name, bool shown)
    {
        var panel = new GameObject(name);
        panel.SetActive(shown);
        return panel;
    }

    // Child 0 is the button's picture or label, child 1 its lock overlay, shown at first.
    static Button LockedButton(string name)
    {
        var button = new GameObject(name).AddComponent<Button>();
        new GameObject("Picture").transform.SetParent(button.transform);
        new GameObject("Lock").transform.SetParent(button.transform);
        return button;
    }

    // The newest thrown knife meets the first other scene object with that tag, as the physics
    // engine would report it: a trigger for the target and diamonds, a collision for the rest.
    public static void Hit(string tag)
    {
        var knife = PlayerLoop.objects.Last(o => o.GetComponent<CollisionScritp>() != null);
        var other = PlayerLoop.objects.First(o => o != knife && o.tag == tag);
        if (tag == "ball" || tag == "DiaMond")
        {
            knife.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
        }
        else
        {
            knife.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
        }
    }
}
