/*
 * Sets up a console-driven game session. Begin clears the engine, registers BuildMainGame under
 * the name MainGame so a scene load can build it, builds the entry scene and runs one frame so its
 * Start methods run. Main then passes each input line to Execute, which fills an input field,
 * calls a parameterless method on a component and runs a frame, advances game time, or prints
 * every text. The builders connect components through their public fields, some of them set by
 * field name through reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: builds the entry and MainGame scenes as their scene files would hold them, then reads
/// the player's commands, one a line: type OBJECT TEXT, click OBJECT METHOD, wait SECONDS, show.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Begin();
        for (string line; (line = System.Console.ReadLine()) != null;)
        {
            Execute(line);
        }
    }

    /// <summary>
    /// A fresh game on the entry scene.
    /// </summary>
    public static void Begin()
    {
        Engine.Reset();
        SceneManager.scenes["MainGame"] = BuildMainGame;
        BuildEntry();
        Engine.Frame();
    }

    public static void Execute(string line)
    {
        // Split with a count of 3 keeps any spaces in the text together, and the two padding
        // strings make words[1] and words[2] exist for short lines: "wait 5" becomes wait, 5, "",
        // "", while "type TeamName Big Cats" keeps "Big Cats" as words[2].
        var words = line.Split(' ', 3).Concat(new[] { "", "" }).ToArray();
        switch (words[0])
        {
            case "type":
                var field = GameObject.Find(words[1])?.GetComponent<TMP_InputField>();
                if (field == null)
                {
                    System.Console.WriteLine($"No input field named {words[1]}");
                }
                else
                {
                    field.text = words[2];
                }
                break;
            // Only a public instance method declared on the component's own type and taking no
            // parameters matches, and the first such component in the order they were added is
            // used; inherited methods such as InvokeRepeating are not found.
            case "click":
                // What a button does: a public method of a component of the object, then a frame.
                var button = GameObject.Find(words[1])?.GetComponents<Component>().FirstOrDefault(c =>
                    c.GetType().GetMethod(words[2], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, System.Type.EmptyTypes) != null);
                if (button == null)
                {
                    System.Console.WriteLine($"No method {words[2]} on {words[1]}");
                }
                else
                {
                    // Engine.Call logs an exception thrown by the method instead of passing it on;
                    // the frame after it runs Start and Update and carries out any destroy or
                    // scene load the method asked for.
                    Engine.Call(button, words[2]);
                    Engine.Frame();
                }
                break;
            // A number that does not parse falls to the usage text. Run advances in whole 100 ms
            // frames until the target is reached, so wait 0.25 runs three frames, as does wait
            // 0.3.
            case "wait" when double.TryParse(words[1], out var seconds):
                Engine.Run(seconds);
                break;
            case "show":
                foreach (var component in Object.FindObjectsOfType<Component>())
                {
                    var text = component switch { TextMeshProUGUI t => t.text, TMP_InputField f => f.text, _ => null };
                    if (text != null)
                    {
                        System.Console.WriteLine($"{component.gameObject.name}: {text}");
                    }
                }
                break;
            default:
                System.Console.WriteLine("Commands: type OBJECT TEXT, click OBJECT METHOD, wait SECONDS, show");
                break;
        }
    }

    public static void BuildEntry()
    {
        // The Input component gets the TeamName field object and eleven card objects, each holding
        // its four input fields as children in the order Name, Attack, Position, Defense, so child
        // indices 0 to 3 follow that order.
        var input = new GameObject("Input").AddComponent<Input>();
        input.name = With<TMP_InputField>("TeamName");
        for (int i = 1; i <= 11; i++)
        {
            var card = new GameObject($"Card{i}");
            foreach (var part in new[] { "Name", "Attack", "Position", "Defense" })
            {
                With<TMP_InputField>($"Card{i}{part}").transform.SetParent(card.transform);
            }
            Set(input, $"card{i}", card);
        }
    }

    public static void BuildMainGame()
    {
        // Every behaviour of the main screen shares the object Dummy, which the tests look up by
        // that name; Garbage starts empty.
        var dummy = new GameObject("Dummy");
        var members = dummy.AddComponent<MemberTAble>();
        var player = dummy.AddComponent<Player>();
        var table = dummy.AddComponent<TeamTable>();
        var shop = dummy.AddComponent<Shop>();
        dummy.AddComponent<ShopClick>();
        new GameObject("Garbage");

        members.DoppingCoefficient = 5;
        for (int i = 1; i <= 11; i++)
        {
            Set(members, $"member{i}", Card($"Member{i}"));
        }
        player.moneyText = With<TextMeshProUGUI>("Money");
        player.NameText = With<TextMeshProUGUI>("Name");
        for (int i = 1; i <= 10; i++)
        {
            Set(table, $"pannel{i}", With<TextMeshProUGUI>($"Pannel{i}"));
        }
        table.PowerText = With<TMP_InputField>("PowerText");
        table.PowerText.GetComponent<TMP_InputField>().text = "50";
        // Nine rivals with power 900, 950 and so on up to 1300 start with no wins, losses or
        // draws; the tests expect the player's team to make the tenth.
        var rivals = new[] { "Rovers", "United", "City", "Athletic", "Wanderers", "Albion", "Rangers", "County", "Town" };
        for (int i = 0; i < rivals.Length; i++)
        {
            table.teamsdata.Add(new TeamTable.Team(rivals[i], 0, 0, 900 + 50 * i, 0));
        }

        for (int i = 1; i <= 3; i++)
        {
            Set(shop, $"Shop{i}", Card($"Shop{i}"));
        }
        // Six players the shop can offer, three at a time on the Shop1 to Shop3 cards.
        shop.ShopMembers.AddRange(new[]
        {
            new MemberTAble.Member("Adams", 60, 45, 400, "FW"),
            new MemberTAble.Member("Baker", 45, 60, 700, "DF"),
            new MemberTAble.Member("Clark", 55, 55, 900, "MF"),
            new MemberTAble.Member("Davis", 75, 50, 1500, "FW"),
            new MemberTAble.Member("Evans", 50, 80, 2000, "DF"),
            new MemberTAble.Member("Foster", 40, 90, 2500, "GK"),
        });

        var mini = new GameObject("MiniGame");
        var game = mini.AddComponent<MiniGame>();
        mini.AddComponent<MiniGameClick>();
        game.NumberObject = With<TextMeshProUGUI>("Numbers");
        game.gameTable = new List<int>();
    }

    private static GameObject With<T>(string name) where T : Component, new()
    {
        var obj = new GameObject(name);
        obj.AddComponent<T>();
        return obj;
    }

    /// <summary>
    /// A card: CardSetting with the name text and the stats text as its children.
    /// </summary>
    private static GameObject Card(string name)
    {
        var card = With<CardSetting>(name);
        With<TextMeshProUGUI>($"{name}Name").transform.SetParent(card.transform);
        With<TextMeshProUGUI>($"{name}Stats").transform.SetParent(card.transform);
        return card;
    }

    // An inspector value, set by the field's name as a scene file holds it.
    private static void Set(object target, string field, object value) => target.GetType().GetField(field).SetValue(target, value);
}
