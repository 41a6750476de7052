/*
 * Offers up to three members drawn at random from ShopMembers, redrawn every 5 seconds and shown
 * on three cards. Purchase and Sell pass the member to the Player on the Dummy object, which
 * toggles it in the squad and moves money, and then redraw the shop cards.
 */
using System.Collections.Generic;
using TMPro;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public GameObject Shop1;
    public GameObject Shop2;
    public GameObject Shop3;
    public List<MemberTAble.Member> ShopMembers = new List<MemberTAble.Member>();
    public List<MemberTAble.Member> ShowMembers = new List<MemberTAble.Member>();

    public void Purchase(MemberTAble.Member mem)
    {
        var player = GameObject.Find("Dummy").GetComponent<Player>();
        if(player != null)
        {
            player.ChangingInput(mem, false);
        }
        // Clearing first means all three cards show the empty placeholder until the next timed
        // SelectMember.
        ShowMembers.Clear();
        ShowShop();
    }

    public void Sell(MemberTAble.Member mem)
    {
        var player = GameObject.Find("Dummy").GetComponent<Player>();
        if (player != null)
        {
            player.ChangingInput(mem, true);
        }
        ShowMembers.Clear();
        ShowShop();
    }

    private void SelectMember()
    {
        List<MemberTAble.Member> selected = new List<MemberTAble.Member>();
        // Picks with replacement, so one entry can fill several slots; with an empty ShopMembers
        // the loop is skipped and all three cards show the placeholder.
        while(selected.Count<3 && ShopMembers.Count > 0)
        {
            var rndIndex = UnityEngine.Random.Range(0, ShopMembers.Count);
            selected.Add(ShopMembers[rndIndex]);
        }
        ShowMembers.Clear();
        ShowMembers = new List<MemberTAble.Member>(selected);
        ShowShop();

    }

    private void Start()
    {
        // InvokeRepeating calls by name, so the string must match the method; the first draw is at
        // 0 seconds, then one every 5.
        InvokeRepeating("SelectMember", 0f, 5f);
    }

    public void ShowShop()
    {
        ShopShowing(ShowMembers, 0);
        ShopShowing(ShowMembers, 1);
        ShopShowing(ShowMembers, 2);
    }

    private void ShopShowing(List<MemberTAble.Member> lis, int n)
    {
        var garbage = new GameObject();
        garbage.transform.SetParent(GameObject.Find("Garbage").transform);
        var go = garbage;
        switch (n)
        {
            case 0:
                go = Shop1;
                break;
            case 1:
                go = Shop2;
                break;
            case 2:
                go = Shop3;
                break;
        }

        if (lis.Count <= n)
        {
            go.GetComponent<CardSetting>().CardSetNull();
        }
        else
        {
            go.GetComponent<CardSetting>().CardSet(lis[n]);
        }
    }
}
