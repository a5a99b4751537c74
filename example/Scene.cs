// The scene that Unity would load, built in code: an object for the functions component and one for each
// object that its public fields name, with blank placeholder sprites named by their array and index.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene for one game: an object carrying the functions component, and one object for
/// each of its fields. A Press call turns a typed line into a call on that component, and View
/// describes what the player would see.
/// </summary>
public class Scene
{
    /// <summary>
    /// Gives the length of each array field of functions, looked up by field name; an array field
    /// missing here makes the constructor throw KeyNotFoundException. For example, "cards" gives 21
    /// sprites named cards[0] to cards[20], and cardsCount gets 4 zeros.
    /// </summary>
    private static readonly Dictionary<string, int> sizes = new Dictionary<string, int>
    {
        ["Legendars"] = 5, ["Epics"] = 5, ["Rares"] = 5, ["Commons"] = 5, ["Buchets"] = 5, ["cards"] = 21,
        ["progresses"] = 6, ["texts"] = 6, ["Buttons"] = 5, ["questCount"] = 5, ["imagesGem"] = 3, ["subsText"] = 3,
        ["cardsInv"] = 4, ["cardsTextCountText"] = 4, ["cardsCount"] = 4,
    };
    /// <summary>
    /// These objects are made hidden in the constructor; View lists them as open once something
    /// activates them.
    /// </summary>
    private static readonly string[] panels = { "shop", "quests", "inventory" };

    public readonly functions Game;
    /// <summary>
    /// Holds every object made for this scene, by name, so that Press can turn a typed argument
    /// into a GameObject or its AudioSource. A repeated name keeps the last object.
    /// </summary>
    private readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

    // Loads the scene and lets Start run.
    public Scene()
    {
        // Without this, the behaviours of an earlier Scene, such as one that a test built before,
        // would keep getting Start, FixedUpdate and coroutine steps.
        Engine.Clear();
        // Start for this component waits until Engine.Run(0) at the end, so every field below is
        // filled before it runs.
        Game = Add("functions").AddComponent<functions>();
        foreach (FieldInfo field in typeof(functions).GetFields())
        {
            Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            if (field.FieldType.IsArray)
            {
                // Int arrays keep this length but stay all zero, because the loop below stops at
                // once when the element type is int.
                Array items = Array.CreateInstance(type, sizes[field.Name]);
                for (int i = 0; type != typeof(int) && i < items.Length; i++)
                {
                    items.SetValue(Make(type, field.Name + "[" + i + "]"), i);
                }
                field.SetValue(Game, items);
            }
            else if (type != typeof(int))
            {
                // Plain int fields keep their default of 0; every other field gets a new object,
                // component or sprite named after it.
                field.SetValue(Game, Make(type, field.Name));
            }
        }
        // Make adds no Animator, so these two objects get one here.
        Game.endCard.gameObject.AddComponent<Animator>();
        Game.coinAnim.AddComponent<Animator>();
        Game.scrollbar.value = 1;
        // Gives "Sell sellSound" an object whose AudioSource Argument can find.
        Add("sellSound").AddComponent<AudioSource>();
        // These objects, the quest claim Buttons and the three panels (which Add creates here) all
        // start inactive before Start runs.
        GameObject[] hidden = { Game.championsChestBtn, Game.ScrollEnd, Game.scrolPanel, Game.legendPanels, Game.coinAnim };
        foreach (GameObject item in hidden.Concat(Game.Buttons).Concat(panels.Select(Add)))
        {
            item.SetActive(false);
        }
        // Zero seconds rounds to no steps, so only Start runs.
        Engine.Run(0);
    }

    private GameObject Add(string name)
    {
        return objects[name] = new GameObject(name);
    }

    /// <summary>
    /// A Sprite gets no object. Any other type gets a named object plus, for the four component
    /// types, that component; otherwise the object itself is returned.
    /// </summary>
    private object Make(Type type, string name)
    {
        if (type == typeof(Sprite))
        {
            return new Sprite { name = name };
        }
        GameObject item = Add(name);
        if (type == typeof(AudioSource)) return item.AddComponent<AudioSource>();
        if (type == typeof(Image)) return item.AddComponent<Image>();
        if (type == typeof(Text)) return item.AddComponent<Text>();
        if (type == typeof(Scrollbar)) return item.AddComponent<Scrollbar>();
        return item;
    }

    // Plays one typed line, "wait <seconds>" or "<public method of functions> [argument]"; returns what
    // was wrong with it, or null.
    public string Press(string line)
    {
        // Splits the line into at most two words: "  getReward   3 " gives getReward and 3. A
        // blank line gives no words and does nothing.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1].Trim() : null;
        if (words.Length == 0)
        {
            return null;
        }
        if (words[0] == "wait")
        {
            // A missing argument is null and fails to parse. The invariant culture reads "1.3"
            // with a dot on any machine.
            if (!double.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
            {
                return "wait takes a number of seconds";
            }
            // The seconds are rounded to 0.02 s steps, so "wait 1.3" runs 65 steps.
            Engine.Run(seconds);
            return null;
        }
        // DeclaredOnly keeps inherited methods such as StartCoroutine from being typed. Names must
        // match in case.
        MethodInfo method = typeof(functions).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        if (method == null)
        {
            return "no button " + words[0];
        }
        // Every parameter gets the same argument text; a method with no parameters ignores it.
        object[] values = method.GetParameters().Select(p => Argument(p.ParameterType, argument)).ToArray();
        // A null here means an int that did not parse, an unknown object name, a missing string or
        // an unsupported parameter type.
        if (values.Contains(null))
        {
            return "bad argument for " + words[0] + ": " + argument;
        }
        method.Invoke(Game, values);
        return null;
    }

    private object Argument(Type type, string text)
    {
        // A null argument is looked up as "", so item is null unless an object has that name.
        objects.TryGetValue(text ?? "", out GameObject item);
        if (type == typeof(int)) return int.TryParse(text, out int number) ? number : null;
        if (type == typeof(string)) return text;
        if (type == typeof(GameObject)) return item;
        return type == typeof(AudioSource) ? item?.GetComponent<AudioSource>() : null;
    }

    // What the player sees, in a few lines.
    public string View()
    {
        // Listed in the same order as the cardsTextCountText slots.
        string[] rarities = { "Legendars", "Epics", "Rares", "Commons" };
        List<string> lines = new List<string>
        {
            "coins " + Game.CoinsText.text + ", gems " + Game.GemsText.text
                + (Game.scrolPanel.activeSelf ? "; the reel is spinning" : ""),
            "quests: " + string.Join(" | ", Enumerable.Range(0, 5).Select(i => Game.texts[i].text
                + (Game.Buttons[i].activeSelf ? " [claim]" : "")))
                + "; points " + Game.texts[5].text + (Game.championsChestBtn.activeSelf ? " [champion's chest]" : ""),
            "inventory: " + string.Join(", ", Enumerable.Range(0, 4).Select(i => rarities[i] + " " + Game.cardsTextCountText[i].text)),
            "social: " + string.Join(" | ", Enumerable.Range(0, 3).Select(i =>
                ((Game.imagesGem[i].activeSelf ? "[gem] " : "") + Game.subsText[i].text).Trim())),
        };
        if (Game.ScrollEnd.activeSelf)
        {
            lines.Add("won " + Game.endCard.sprite.name + ", price " + Game.priceText.text
                + (Game.legendPanels.activeSelf ? ", legend panel" : "")
                + (Game.buttonSell.activeSelf ? "; SaveCard or Sell" : "; SaveCard (no Sell)"));
        }
        string[] open = panels.Where(p => objects[p].activeSelf).ToArray();
        if (open.Length > 0)
        {
            lines.Add("open: " + string.Join(", ", open));
        }
        return string.Join("\n", lines);
    }
}
