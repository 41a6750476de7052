/*
 * Holds the player's squad as a list of Member structs and draws it onto eleven card objects.
 * Since Member is a struct, each Change method finds the first entry with the given name, edits a
 * copy and writes it back into the list. ChangeRound drifts every member's stats at random and
 * redraws, and Dopping raises one slot's stats for money.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using TMPro;

public class MemberTAble : MonoBehaviour
{
    public int DoppingCoefficient;
    public GameObject member1;
    public GameObject member2;
    public GameObject member3;
    public GameObject member4;
    public GameObject member5;
    public GameObject member6;
    public GameObject member7;
    public GameObject member8;
    public GameObject member9;
    public GameObject member10;
    public GameObject member11;

    [Serializable]
    public struct Member
    {
        public string name;
        public int attack;
        public int defense;
        public int reputation;
        public string position;

        public Member(string name, int attack, int defense, int reputation, string position)
        {
            this.name = name;
            this.attack = attack;
            this.defense = defense;
            this.reputation = reputation;
            this.position = position;
        }
    }

    [SerializeField]
    public List<Member> membertable = new List<Member>();

    /// <summary>
    /// If no member has the name, FindIndex returns -1 and the indexer throws; the three methods
    /// below behave the same way.
    /// </summary>
    public void ChangeReputation(string name, int delta)
    {
        int index = membertable.FindIndex(x => x.name == name);
        var change = membertable[index];
        change.reputation = change.reputation + delta;
        membertable[index] = change;
    }

    public void ChangeAttack(string name, int delta)
    {
        int index = membertable.FindIndex(x => x.name == name);
        var change = membertable[index];
        change.attack = change.attack + delta;
        membertable[index] = change;
    }

    public void ChangeDefense(string name, int delta)
    {
        int index = membertable.FindIndex(x => x.name == name);
        var change = membertable[index];
        change.defense = change.defense + delta;
        membertable[index] = change;
    }

    public void ChangePosition(string name, string pos)
    {
        int index = membertable.FindIndex(x => x.name == name);
        var change = membertable[index];
        change.position = pos;
        membertable[index] = change;
    }

    public void ChangeRandom(string name)
    {
        // Integer Range excludes its maximum, so attack and defense move by -5 to 4 and reputation
        // by -300 to 299; for example, a draw of -5 on attack 12 gives 7.
        var rndAttack = UnityEngine.Random.Range(-5, 5);
        var rndDeffence = UnityEngine.Random.Range(-5, 5);
        var rndReputation = UnityEngine.Random.Range(-300, 300);
        ChangeAttack(name, rndAttack);
        ChangeDefense(name, rndDeffence);
        ChangeReputation(name, rndReputation);
    }

    public void ChangeRound()
    {
        // ChangeRandom looks members up by name, so with two members of the same name the first
        // gets both draws and the second none.
        for (int i = 0; i < membertable.Count; i++)
        {
            ChangeRandom(membertable[i].name);
        }
        ShowPlayerMember();
    }

    /// <summary>
    /// Acts as a toggle for both buying and selling: a name already present is removed whatever the
    /// passed stats, and an absent one is appended.
    /// </summary>
    public void ChangeMember(Member mem)
    {
        string name = mem.name;

        // Membership is tested by name, and the first entry of that name goes.
        var contains = membertable.ConvertAll(x => x.name).Contains(name);
        if (contains)
        {
            membertable.RemoveAt(membertable.FindIndex(x => x.name == name));
        }
        else
        {
            membertable.Add(mem);
        }

    }

    /// <summary>
    /// Draws slots 0 to 10 every time, so slots past the list end show the placeholder and members
    /// beyond the eleventh are not drawn.
    /// </summary>
    public void ShowPlayerMember()
    {
        for (int i = 0; i < 11; i++)
        {
            MemberShowing(membertable, i);
        }
    }

    private void MemberShowing(List<Member> lis, int n)
    {
        // Each call leaves a new empty object under Garbage as the default for go;
        // TeamTable.Cleaner destroys them every 60 seconds.
        var garbage = new GameObject();
        garbage.transform.SetParent(GameObject.Find("Garbage").transform);
        var go = garbage;
        switch (n)
        {
            case 0:
                go = member1;
                break;
            case 1:
                go = member2;
                break;
            case 2:
                go = member3;
                break;
            case 3:
                go = member4;
                break;
            case 4:
                go = member5;
                break;
            case 5:
                go = member6;
                break;
            case 6:
                go = member7;
                break;
            case 7:
                go = member8;
                break;
            case 8:
                go = member9;
                break;
            case 9:
                go = member10;
                break;
            case 10:
                go = member11;
                break;
        }
        
        // With 9 members, slots 9 and 10 take CardSetNull and slots 0 to 8 show lis[0] to lis[8].
        if (lis.Count <= n)
        {
            Debug.Log("Activate");
            go.GetComponent<CardSetting>().CardSetNull();
        }
        else
        {
            go.GetComponent<CardSetting>().CardSet(lis[n]);
        }
    }
    /// <summary>
    /// n is 1-based: Count &gt;= n admits 1 to Count, so with 11 members Dopping(11) edits index
    /// 10. Attack and defense each gain DoppingCoefficient, the Player on the Dummy object loses
    /// 1000 money, and the cards redraw.
    /// </summary>
    private void Dopping(int n)
    {
        if(membertable.Count >= n)
        {
            var change =membertable[n-1];
            change.attack = change.attack +  DoppingCoefficient;
            change.defense = change.defense + DoppingCoefficient;
            membertable[n - 1] = change;
            var player = GameObject.Find("Dummy").GetComponent<Player>();
            player.ChangeMoney(-1000);
            ShowPlayerMember();
        }
    }


    public void Dopping1()
    {
        Dopping(1);
    }
    public void Dopping2()
    {
        Dopping(2); 
    }
    public void Dopping3()
    {
        Dopping(3);
    }
    public void Dopping4()
    {
        Dopping(4);
    }
    public void Dopping5()
    {
        Dopping(5);
    }
    public void Dopping6()
    {
        Dopping(6);
    }
    public void Dopping7()
    {
        Dopping(7);
    }
    public void Dopping8()
    {
        Dopping(8);
    }
    public void Dopping9()
    {
        Dopping(9);
    }
    public void Dopping10()
    {
        Dopping(10);
    }
    public void Dopping11()
    {
        Dopping(11);
    }

}
