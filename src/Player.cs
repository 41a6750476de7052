/*
 * Holds the player's money and name and keeps their league team's power equal to the squad's
 * total. Start takes the squad and name from the object named Input and then registers the team in
 * TeamTable, which must happen before Update looks the team up by name each frame.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public string PlayerName;
    public int money = 1000;
    public GameObject moneyText;
    public GameObject NameText;
    public GameObject TeamPower;

    public void SetMoney()
    {
        moneyText.GetComponent<TextMeshProUGUI>().text = $"Money : {money}";
    }

    /// <summary>
    /// Sums attack plus defense over the squad; for example, members at 10/8 and 6/4 give 28, and
    /// an empty squad gives 0.
    /// </summary>
    private int powerSet()
    {
        var members = GameObject.Find("Dummy").GetComponent<MemberTAble>();
        var output = 0;
        foreach (var member in members.membertable)
        {
            output = output + member.attack + member.defense;
        }
        return output;
    }

    public void ChangeMoney(int delta)
    {
        money = money + delta;
    }
    public void ChangingInput(MemberTAble.Member mem, bool sell)
    {
        var memberTable = GameObject.Find("Dummy").GetComponent<MemberTAble>();
        memberTable.ChangeMember(mem);
        if (sell)
        {
            ChangeMoney(mem.reputation);
        }
        else
        {
            ChangeMoney(-1 * mem.reputation);
        }
    }

    void Update()
    {
        var TT = GameObject.Find("Dummy").GetComponent<TeamTable>();
        SetMoney();
        TT.SetPlayerTeam(PlayerName, powerSet());
    }

    void Start()
    {
       
        Screen.SetResolution(1080, 1920, true);
        var input = GameObject.Find("Input").GetComponent<Input>();
        var members = GameObject.Find("Dummy").GetComponent<MemberTAble>();
        members.membertable.Clear();
        // This shares Input's list object rather than copying it, so later squad changes also
        // appear in input_member.
        members.membertable = input.input_member;
        PlayerName = input.Inputname;
        NameText.GetComponent<TextMeshProUGUI>().text = PlayerName;
        var TT = GameObject.Find("Dummy").GetComponent<TeamTable>();
        TT.CreatePlayerTeam(PlayerName, powerSet());
    }
    

}
