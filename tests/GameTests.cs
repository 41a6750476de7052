/*
 * Plays the game through Program.Execute and checks the league, squad, shop, doping, mini game and
 * cleanup against the texts on screen. Do runs commands, Log also captures what they print, and
 * small helpers reach the MainGame components on Dummy and the text of named objects. Enter fills
 * the entry form and moves on to the league, which most tests do first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game through the start's scenes and commands. The engine's state is static, so the
/// tests run one after another, each from a fresh entry scene.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a reset engine and the
    /// entry scene.
    /// </summary>
    public GameTests() => Program.Begin();

    private static void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Program.Execute(command);
        }
    }

    /// <summary>
    /// Console output goes to a buffer and is put back in finally, so an exception escaping a
    /// command still leaves the console restored.
    /// </summary>
    private static string Log(params string[] commands)
    {
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try
        {
            Do(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    /// <summary>
    /// Before MainGame is loaded there is no Dummy, and Find's null makes this throw.
    /// </summary>
    private static T Dummy<T>() => GameObject.Find("Dummy").GetComponent<T>();
    private static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;
    private static List<MemberTAble.Member> Squad => Dummy<MemberTAble>().membertable;
    private static int Money => Dummy<Player>().money;
    private static string Stats(MemberTAble.Member m) => $"Att {m.attack} Def {m.defense} Position {m.position}  reputation {m.reputation}";

    private static void TypeTeam()
    {
        Do("type TeamName Tigers");
        for (int i = 1; i <= 11; i++)
        {
            // Player i gets attack 40 + i and defense 50 + i, so attacks sum to 506 and defenses
            // to 616, a team power of 1122.
            Do($"type Card{i}Name P{i}", $"type Card{i}Attack {40 + i}", $"type Card{i}Position FW", $"type Card{i}Defense {50 + i}");
        }
    }

    // Enters the team and plays the first round, leaving five seconds before the next.
    private static void Enter()
    {
        TypeTeam();
        // The scene is swapped at the end of the click's frame, so the MainGame behaviours start
        // only in the frames that wait 0.3 runs.
        Do("click Input GoNextScene", "wait 0.3");
    }

    [Fact]
    public void Entry_brings_the_team_into_the_league()
    {
        Enter();
        Assert.Equal("Tigers", Text("Name"));
        Assert.Equal(Enumerable.Range(1, 11).Select(i => $"P{i}"), Squad.Select(m => m.name));
        var team = Dummy<TeamTable>().teamsdata.Single(t => t.teamname == "Tigers");
        Assert.Equal(Squad.Sum(m => m.attack + m.defense), team.power);
    }

    [Fact]
    public void A_bad_attack_keeps_the_entry_and_a_retry_enters_the_eleven_on_screen()
    {
        TypeTeam();
        Do("type Card5Attack x");
        // Engine.Call logs the FormatException rather than throwing, no scene load happens, and
        // the entry form stays with its typed values, so correcting one field is enough.
        Assert.Contains("FormatException", Log("click Input GoNextScene", "wait 0.1"));
        Assert.Null(GameObject.Find("Dummy"));
        Assert.NotNull(GameObject.Find("Card5Attack"));
        Do("type Card5Attack 45", "click Input GoNextScene", "wait 0.1");
        Assert.Equal(Enumerable.Range(1, 11).Select(i => $"P{i}"), Squad.Select(m => m.name));
    }

    [Fact]
    public void Cards_show_the_squad_and_a_placeholder_past_its_end()
    {
        Enter();
        Squad.RemoveAt(10);
        Dummy<MemberTAble>().ShowPlayerMember();
        for (int i = 0; i < 10; i++)
        {
            Assert.Equal(Squad[i].name, Text($"Member{i + 1}Name"));
            Assert.Equal(Stats(Squad[i]), Text($"Member{i + 1}Stats"));
        }
        Assert.Equal("There is no Object", Text("Member11Stats"));
    }

    [Fact]
    public void Rounds_pair_every_team_once_rank_the_panels_and_drift_the_squad()
    {
        Enter();
        var table = Dummy<TeamTable>();
        // LeagueTable is private and read by reflection; the slot pairs below give a round's five
        // matches, and 45 distinct pairs over nine rounds means no pair meets twice.
        var slots = typeof(TeamTable).GetField("LeagueTable", BindingFlags.NonPublic | BindingFlags.Instance);
        var pairings = new HashSet<string>();
        for (int round = 2; round <= 10; round++)
        {
            var squad = Squad.ToList();
            Do("wait 5");
            var teams = table.teamsdata;
            // After round r every team has r results, and wins equal losses in total.
            Assert.Equal(teams.Sum(t => t.win), teams.Sum(t => t.lose));
            Assert.All(teams, t => Assert.Equal(round, t.win + t.lose + t.draw));
            var order = (List<int>)slots.GetValue(table);
            foreach (var (a, b) in new[] { (0, 1), (2, 9), (3, 8), (4, 7), (5, 6) })
            {
                pairings.Add($"{Math.Min(order[a], order[b])}-{Math.Max(order[a], order[b])}");
            }
            var panels = Enumerable.Range(1, 10).Select(i => Text($"Pannel{i}")).ToList();
            // Each panel must start with a team's line, for example 3 wins, 1 loss and 1 draw give
            // "Score 10", and the panels must run from the highest score down.
            var scores = panels.Select(p => teams.Single(t => p.StartsWith(
                $"{t.teamname}: {t.win} - {t.lose} - {t.draw} Score {t.win * 3 + t.draw} Power "))).Select(t => t.win * 3 + t.draw).ToList();
            Assert.Equal(scores.OrderByDescending(s => s), scores);
            for (int i = 0; i < 11; i++)
            {
                // Between rounds attack and defense may drift by -5 to 4 and reputation by -300 to
                // 299, and each card shows the new stats.
                Assert.InRange(Squad[i].attack - squad[i].attack, -5, 4);
                Assert.InRange(Squad[i].defense - squad[i].defense, -5, 4);
                Assert.InRange(Squad[i].reputation - squad[i].reputation, -300, 299);
                Assert.Equal(Stats(Squad[i]), Text($"Member{i + 1}Stats"));
            }
        }
        Assert.Equal(45, pairings.Count);
    }

    [Fact]
    public void RoundStart_wins_below_95_percent_and_loses_only_above_the_draw_margin()
    {
        Enter();
        var table = Dummy<TeamTable>();
        table.teamsdata[0] = new TeamTable.Team("Strong", 0, 0, 1000, 0);
        table.teamsdata[1] = new TeamTable.Team("Empty", 0, 0, 0, 0);
        for (int i = 0; i < 100; i++)
        {
            table.RoundStart(0, 1);
            table.RoundStart(1, 0);
        }
        // rnd is 0..999: Strong as team1 wins below 950 and draws up to 1000; Empty as team1 draws
        // up to 50 (5% of 1000) and loses beyond.
        Assert.Equal(0, table.teamsdata[0].lose);
        Assert.Equal(0, table.teamsdata[1].win);
    }

    [Fact]
    public void Power_rises_every_minute_by_the_power_field_and_keeps_the_last_number()
    {
        Enter();
        var table = Dummy<TeamTable>();
        List<int> Rivals() => table.teamsdata.Where(t => t.teamname != "Tigers").Select(t => t.power).ToList();
        var before = Rivals();
        // Sixty seconds hold one power rise; with x in the field the last number read, 7, is added
        // again, for 14 over the start.
        Do("type PowerText 7", "wait 60");
        Assert.Equal(before.Select(p => p + 7), Rivals());
        Do("type PowerText x", "wait 60");
        Assert.Equal(before.Select(p => p + 14), Rivals());
    }

    [Fact]
    public void Money_text_and_team_power_follow_every_frame()
    {
        Enter();
        // Money starts at 1000, so 234 more shows as 1234 after one frame, and the Tigers' power
        // takes in the 10 extra attack.
        Dummy<Player>().ChangeMoney(234);
        Dummy<MemberTAble>().ChangeAttack("P1", 10);
        Do("wait 0.1");
        Assert.Equal("Money : 1234", Text("Money"));
        Assert.Equal(Squad.Sum(m => m.attack + m.defense), Dummy<TeamTable>().teamsdata.Single(t => t.teamname == "Tigers").power);
    }

    [Fact]
    public void Doping_boosts_the_slot_player_for_1000_and_past_the_squad_does_nothing()
    {
        Enter();
        var before = Squad[2];
        var boost = Dummy<MemberTAble>().DoppingCoefficient;
        // Doping slot 3 costs 1000, all of the starting money, and adds the coefficient 5 to both
        // stats of the third player.
        Do("click Dummy Dopping3");
        Assert.Equal(before.attack + boost, Squad[2].attack);
        Assert.Equal(before.defense + boost, Squad[2].defense);
        Assert.Equal(0, Money);
        Assert.Equal(Stats(Squad[2]), Text("Member3Stats"));

        // With the squad cut to ten, slot 11 has no player, and the test expects the squad and
        // money to stay as they are.
        Squad.RemoveAt(10);
        var squad = Squad.ToList();
        Do("click Dummy Dopping11");
        Assert.Equal(squad, Squad);
        Assert.Equal(0, Money);
    }

    [Fact]
    public void Shop_offers_three_of_its_players_every_five_seconds()
    {
        Enter();
        var shop = Dummy<Shop>();
        for (int draw = 0; draw < 2; draw++)
        {
            Assert.Equal(3, shop.ShowMembers.Count);
            for (int i = 0; i < 3; i++)
            {
                Assert.Contains(shop.ShowMembers[i], shop.ShopMembers);
                Assert.Equal(Stats(shop.ShowMembers[i]), Text($"Shop{i + 1}Stats"));
            }
            shop.ShowMembers.Clear();
            Do("wait 5");
        }
    }

    [Fact]
    public void Buying_adds_the_offer_for_its_reputation_and_an_empty_shop_sells_nothing()
    {
        Enter();
        var offer = Dummy<Shop>().ShowMembers[1];
        // Button 2 buys the middle offer: it joins as the twelfth player and costs its reputation;
        // every shop card then shows the placeholder and button 1 only logs No Item.
        Do("click Dummy SellClick2");
        Assert.Equal(offer, Squad[11]);
        Assert.Equal(1000 - offer.reputation, Money);
        Assert.All(new[] { 1, 2, 3 }, i => Assert.Equal("There is no Object", Text($"Shop{i}Stats")));

        Assert.Contains("No Item", Log("click Dummy SellClick1"));
        Assert.Equal(12, Squad.Count);
        Assert.Equal(1000 - offer.reputation, Money);
    }

    [Fact]
    public void Selling_pays_the_reputation_and_an_empty_slot_sells_nothing()
    {
        Enter();
        var sold = Squad[2];
        // Selling the third player pays its reputation, and the later players move up, so card 3
        // shows the former fourth.
        Do("click Dummy memberClick3");
        Assert.DoesNotContain(sold, Squad);
        Assert.Equal(10, Squad.Count);
        Assert.Equal(1000 + sold.reputation, Money);
        Assert.Equal(Squad[2].name, Text("Member3Name"));

        Do("click Dummy memberClick11");
        Assert.Equal(10, Squad.Count);
        Assert.Equal(1000 + sold.reputation, Money);
    }

    [Fact]
    public void Mini_game_pays_or_costs_within_bounds_on_the_side_the_sums_decide()
    {
        Enter();
        var game = GameObject.Find("MiniGame").GetComponent<MiniGame>();
        foreach (var check in new[] { "Check1", "Check2" })
        {
            for (int i = 0; i < 20; i++)
            {
                // The numbers are copied before the click that is judged by them; each lies in 11
                // to 99, and the text shows them with uneven spacing.
                var t = game.gameTable.ToList();
                Assert.All(t, n => Assert.InRange(n, 11, 99));
                Assert.Equal($"{t[0]}  + {t[1]}  vs  {t[2]}   +  {t[3]} ", Text("Numbers"));
                // Check1 bets the left sum is larger and Check2 that it is smaller, so equal sums
                // count as a loss; a win pays 0 to 99 and a loss costs up to 1999.
                var won = check == "Check1" ? t[0] + t[1] > t[2] + t[3] : t[0] + t[1] < t[2] + t[3];
                var money = Money;
                Do($"click MiniGame {check}");
                if (won)
                {
                    Assert.InRange(Money - money, 0, 99);
                }
                else
                {
                    Assert.InRange(Money - money, -1999, 0);
                }
            }
        }
    }

    [Fact]
    public void Cleaner_destroys_the_throwaway_objects_every_minute()
    {
        Enter();
        // After 59 seconds the Garbage object has children; one more second reaches the minute and
        // none of them remain.
        Do("wait 59");
        var garbage = GameObject.Find("Garbage").transform;
        var old = garbage.Cast<Transform>().ToList();
        Assert.NotEmpty(old);
        Do("wait 1");
        Assert.Empty(garbage.Cast<Transform>().Intersect(old));
    }

    [Fact]
    public void Stats_change_by_name_and_ChangeMember_toggles_a_player()
    {
        Enter();
        var table = Dummy<MemberTAble>();
        var p = Squad[0];
        table.ChangeAttack(p.name, 3);
        table.ChangeDefense(p.name, -2);
        table.ChangeReputation(p.name, 50);
        table.ChangePosition(p.name, "DF");
        // The expected member is built fresh, so this relies on Member comparing by its values.
        Assert.Equal(new MemberTAble.Member(p.name, p.attack + 3, p.defense - 2, p.reputation + 50, "DF"), Squad[0]);

        var extra = new MemberTAble.Member("X", 1, 1, 1, "GK");
        // ChangeMember appends a player not in the squad and, called again, removes it, here after
        // its attack was raised by name.
        table.ChangeMember(extra);
        Assert.Equal(extra, Squad[11]);
        table.ChangeAttack("X", 1);
        table.ChangeMember(extra);
        Assert.Equal(11, Squad.Count);
    }
}
