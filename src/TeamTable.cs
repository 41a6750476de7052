/*
 * Simulates a ten-team league on timers: every 5 seconds SameStart rotates the fixtures, plays
 * five power-weighted matches, redraws the standings and runs the squad's random round. Team is a
 * struct, so each change edits a copy and writes it back into teamsdata. Every 60 seconds Cleaner
 * empties Garbage and powerUp raises all teams' power. teamsdata needs at least ten teams before
 * the first round at 0.2 seconds, since matches and panels index up to 9.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UIElements;

public class TeamTable : MonoBehaviour
{
    [Serializable]
    public struct Team
    {
        public string teamname;
        public int win;
        public int lose;
        public int power;
        public int draw;

        public Team(string teamname, int win, int lose, int power, int draw)
        {
            this.teamname = teamname;
            this.win = win;
            this.lose = lose;
            this.power = power;
            this.draw = draw;
        }
    }

    private List<int> LeagueTable;
    public List<Team> teamsdata;

    public int powerIncreasing;

    /// <summary>
    /// LeagueTable holds teamsdata indices 0 to 9 in fixture order.
    /// </summary>
    public TeamTable()
    {
        var lis = new List<int>();
        lis.Add(0);
        lis.Add(1);
        lis.Add(2);
        lis.Add(3);
        lis.Add(4);
        lis.Add(5);
        lis.Add(6);
        lis.Add(7);
        lis.Add(8);
        lis.Add(9);
        LeagueTable = lis;
        teamsdata = new List<Team>();
    }

    public void CreatePlayerTeam(string teamName, int power) {
        var team = new Team(teamName, 0, 0, power,0);
        teamsdata.Add(team);
    }

    public void SetPlayerTeam(string teamname, int power)
    {
        // Takes the first team with that name; if CreatePlayerTeam has not run for it, FindIndex
        // gives -1 and the indexer throws.
        int index = teamsdata.FindIndex(x => x.teamname == teamname);
        var change = teamsdata[index];
        change.power = power;
        teamsdata[index] = change;
    }
    public void RoundStart(int teamIndex1, int teamIndex2)
    {
        var team1 = teamsdata[teamIndex1];
        var team2 = teamsdata[teamIndex2];
      
        // rnd runs from 0 to p1+p2-1. Below 0.95*p1 team1 wins, up to p1 + 0.05*p2 it is a draw,
        // and above that team2 wins; with p1 = p2 = 100 that is 95 wins, 11 draws (95 to 105) and
        // 94 losses. With both powers 0 the roll is 0 and the match is a draw.
        var rnd = UnityEngine.Random.Range(0, team1.power + team2.power);

        if (rnd < 0.95*team1.power)
        {
            team1.win = team1.win+ 1;
            team2.lose = team2.lose + 1;
        }
        else if (0.95*team1.power <= rnd && rnd <= team1.power+team2.power*0.05)
        {
            team1.draw = team1.draw + 1;
            team2.draw = team2.draw + 1;
        }
        else
        {
            team1.lose = team1.lose + 1;
            team2.win = team2.win + 1;
        }

        teamsdata[teamIndex1] = team1;
        teamsdata[teamIndex2] = team2;
    }


    void Start()
    {
        InvokeRepeating("SameStart", 0.2f, 5f);
        InvokeRepeating("Cleaner", 60f, 60f);
        InvokeRepeating("powerUp", 60f, 60f);
    }

    /// <summary>
    /// Slot 0 stays put and slots 1 to 9 shift left with the old slot 1 wrapping to the end, so
    /// 0,1,2,...,9 becomes 0,2,3,...,9,1; previous keeps the old values so no slot reads an
    /// already-moved one. The five pairings use all ten slots once, so every team plays once a
    /// round.
    /// </summary>
    void SameStart()
    {
        var previous = new List<int>(LeagueTable);
        for (int i = 1; i < LeagueTable.Count; i++)
        {
            if (i == LeagueTable.Count - 1)
            {
                LeagueTable[i] = previous[1];
            }
            else
            {
                LeagueTable[i] = previous[i + 1];
            }
        }
        RoundStart(LeagueTable[0], LeagueTable[1]);
        RoundStart(LeagueTable[2], LeagueTable[9]);
        RoundStart(LeagueTable[3], LeagueTable[8]);
        RoundStart(LeagueTable[4], LeagueTable[7]);
        RoundStart(LeagueTable[5], LeagueTable[6]);
        PannelUp();
        var member = GameObject.Find("Dummy").GetComponent<MemberTAble>();
        // The squad's changed stats reach the player's team power through Player.Update, not in
        // this round's matches.
        member.ChangeRound();
    }

    [SerializeField] public GameObject PowerText;
    [SerializeField] public GameObject pannel1;
    [SerializeField] public GameObject pannel2;
    [SerializeField] public GameObject pannel3;
    [SerializeField] public GameObject pannel4;
    [SerializeField] public GameObject pannel5;
    [SerializeField] public GameObject pannel6;
    [SerializeField] public GameObject pannel7;
    [SerializeField] public GameObject pannel8;
    [SerializeField] public GameObject pannel9;
    [SerializeField] public GameObject pannel10;

    private void PannelUp()
    {

        // Score is 3 per win plus 1 per draw, so 4 wins and 2 draws give 14; OrderByDescending is
        // stable, so tied teams keep their teamsdata order.
        var orderList = new List<Team>(teamsdata.OrderByDescending(x => x.win * 3 + x.draw));

        pannel1.GetComponent<TextMeshProUGUI>().text = $"{orderList[0].teamname}: {orderList[0].win} - {orderList[0].lose} - {orderList[0].draw} Score {orderList[0].win * 3 + orderList[0].draw} Power {orderList[0].power}";
        pannel2.GetComponent<TextMeshProUGUI>().text = $"{orderList[1].teamname}: {orderList[1].win} - {orderList[1].lose} - {orderList[1].draw} Score {orderList[1].win * 3 + orderList[1].draw} Power {orderList[1].power}";
        pannel3.GetComponent<TextMeshProUGUI>().text = $"{orderList[2].teamname}: {orderList[2].win} - {orderList[2].lose} - {orderList[2].draw} Score {orderList[2].win * 3 + orderList[2].draw} Power {orderList[2].power}";
        pannel4.GetComponent<TextMeshProUGUI>().text = $"{orderList[3].teamname}: {orderList[3].win} - {orderList[3].lose} - {orderList[3].draw} Score {orderList[3].win * 3 + orderList[3].draw} Power {orderList[3].power}";
        pannel5.GetComponent<TextMeshProUGUI>().text = $"{orderList[4].teamname}: {orderList[4].win} - {orderList[4].lose} - {orderList[4].draw} Score {orderList[4].win * 3 + orderList[4].draw} Power {orderList[4].power}";
        pannel6.GetComponent<TextMeshProUGUI>().text = $"{orderList[5].teamname}: {orderList[5].win} - {orderList[5].lose} - {orderList[5].draw} Score {orderList[5].win * 3 + orderList[5].draw} Power {orderList[5].power}";
        pannel7.GetComponent<TextMeshProUGUI>().text = $"{orderList[6].teamname}: {orderList[6].win} - {orderList[6].lose} - {orderList[6].draw} Score {orderList[6].win * 3 + orderList[6].draw} Power {orderList[6].power}";
        pannel8.GetComponent<TextMeshProUGUI>().text = $"{orderList[7].teamname}: {orderList[7].win} - {orderList[7].lose} - {orderList[7].draw} Score {orderList[7].win * 3 + orderList[7].draw} Power {orderList[7].power}";
        pannel9.GetComponent<TextMeshProUGUI>().text = $"{orderList[8].teamname}: {orderList[8].win} - {orderList[8].lose} - {orderList[8].draw} Score {orderList[8].win * 3 + orderList[8].draw} Power {orderList[8].power}";
        pannel10.GetComponent<TextMeshProUGUI>().text = $"{orderList[9].teamname}: {orderList[9].win} - {orderList[9].lose} - {orderList[9].draw} Score {orderList[9].win * 3 + orderList[9].draw} Power {orderList[9].power}";

    }

    public void Cleaner()
    {
        // Destroy acts at the end of the frame, so destroying children during this loop skips
        // none.
        foreach (Transform child in GameObject.Find("Garbage").transform)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Every team gains the increase, but Player.Update resets the player's team power to its squad
    /// total each frame.
    /// </summary>
    public void powerUp()
    {
        PowerUpdate();
        for(int i = 0; i < teamsdata.Count; i++)
        {
            var team = teamsdata[i];
            team.power = team.power + powerIncreasing;
            teamsdata[i] = team;
        }
    }

    private void PowerUpdate()
    {
        // An empty or non-numeric field keeps the last increase.
        powerIncreasing = int.TryParse(PowerText.GetComponent<TMP_InputField>().text, out var value) ? value : powerIncreasing;
    }
}
