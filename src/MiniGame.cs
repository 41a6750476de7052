/*
 * Runs a betting round on four random two-digit numbers shown as two sums: Check1 bets the left
 * sum is larger, Check2 the right. A win adds 0 to 99 money to the Player on the Dummy object, a
 * loss or a tie subtracts 0 to 1999, and either check deals a new table.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class MiniGame : MonoBehaviour
{
    public GameObject NumberObject;
    public GameObject TimeObject;
    public List<int> gameTable;
    public bool answer;

    private int NumberGenerator(int n)
    {
        int rndNum = 0;
        for (int i = 0; i < n; i++)
        {
            // Each digit is drawn from 1 to 9 and placed at 10^i, so n=2 gives 11 to 99 with no
            // zero digit; draws 3 then 7 give 3 + 70 = 73.
            rndNum = rndNum + UnityEngine.Random.Range(1, 10) * (int)System.Math.Pow(10, i);
        }
        return rndNum;
    }
    private void GameTableGenerator()
    {
        gameTable.Clear();
        gameTable.Add(NumberGenerator(2));
        gameTable.Add(NumberGenerator(2));
        gameTable.Add(NumberGenerator(2));
        gameTable.Add(NumberGenerator(2));
        Debug.Log(gameTable.Count.ToString());
        var output = $"{gameTable[0]}  + {gameTable[1]}  vs  {gameTable[2]}   +  {gameTable[3]} ";
        NumberObject.GetComponent<TextMeshProUGUI>().text = output;
    }

    private void Start()
    {
        GameTableGenerator();
    }

    public void Check1()
    {
        var player = GameObject.Find("Dummy").GetComponent<Player>();
        if (gameTable[0]+gameTable[1]> gameTable[2] + gameTable[3])
        {
            player.ChangeMoney(UnityEngine.Random.Range(0, 100));
        }
        else
        {
            player.ChangeMoney(-1 * UnityEngine.Random.Range(0, 2000));
        }
        GameTableGenerator();
    }

    public void Check2()
    {
        var player = GameObject.Find("Dummy").GetComponent<Player>();
        if (gameTable[0] + gameTable[1] < gameTable[2] + gameTable[3])
        {
            player.ChangeMoney(UnityEngine.Random.Range(0, 100));
        }
        else
        {
            player.ChangeMoney(-1 * UnityEngine.Random.Range(0, 2000));
        }
        GameTableGenerator();
    }
}
