/*
 * Collects a squad of eleven members and a player name from input fields and carries them into the
 * MainGame scene. Click fills input_member from card1 to card11 in order, so index i holds card
 * i+1. It reads the name field last, so a parse failure in any card leaves Inputname unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using static MemberTAble;
using TMPro;
using Unity.VisualScripting;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Input : MonoBehaviour
{
    public GameObject card1;
    public GameObject card2;
    public GameObject card3;
    public GameObject card4;
    public GameObject card5;
    public GameObject card6;
    public GameObject card7;
    public GameObject card8;
    public GameObject card9;
    public GameObject card10;
    public GameObject card11;

    public GameObject name;
    public List<MemberTAble.Member> input_member = new List<MemberTAble.Member>();
    public string Inputname;
    /// <summary>
    /// Starts from an empty input_member, so a retried call holds only the eleven cards on screen.
    /// </summary>
    public void Click()
    {
        input_member.Clear();
        OneInput(card1);
        OneInput(card2);
        OneInput(card3);
        OneInput(card4);
        OneInput(card5);
        OneInput(card6);
        OneInput(card7);
        OneInput(card8);
        OneInput(card9);
        OneInput(card10);
        OneInput(card11);

        Inputname = name.GetComponent<TMP_InputField>().text;
    }
    private void OneInput(GameObject card)
    {
        string na = card.transform.GetChild(0).GetComponent<TMP_InputField>().text;
        // int.Parse throws on empty or non-numeric text, which stops Click partway.
        int att = int.Parse(card.transform.GetChild(1).GetComponent<TMP_InputField>().text);
        string pos = card.transform.GetChild(2).GetComponent<TMP_InputField>().text;
        int def = int.Parse(card.transform.GetChild(3).GetComponent<TMP_InputField>().text);
        // Children are read as name, attack, position, defense, but the constructor takes name,
        // attack, defense, reputation, position; every member starts with reputation 200.
        Member mem = new Member(na, att, def, 200, pos);
        input_member.Add(mem);
    }

    public void GoNextScene()
    {

        Click();

        SceneManager.LoadScene("MainGame");
        // Scene loading completes after this frame, so this call still keeps the object;
        // Player.Start then looks up an object named Input to read input_member and Inputname.
        DontDestroyOnLoad(this);

    }

    private void Start()
    {
        Screen.SetResolution(1080, 1920, true);
    }
}
