/*
 * Maps button slots to shop actions: SellClick n buys the n-th offered member and MemberClick n
 * sells the n-th squad member, both 1-based, and each then redraws the squad cards.
 */
using UnityEngine;
using static MemberTAble;

public class ShopClick : MonoBehaviour
{
    private void SellClick(int n)
    {
        var member = GameObject.Find("Dummy").GetComponent<MemberTAble>();
        var shop = GameObject.Find("Dummy").GetComponent<Shop>();
        var check = shop.ShowMembers;
        // An empty offer list only logs; otherwise the member at n-1 is bought, which needs at
        // least n offers.
        if (check.Count == 0)
        {
            Debug.Log("No Item");
        }
        else
        {
            shop.Purchase(check[n-1]);
            member.ShowPlayerMember();
        }
       
    }
    private void MemberClick(int n)
    {
        var member = GameObject.Find("Dummy").GetComponent<MemberTAble>();
        var shop = GameObject.Find("Dummy").GetComponent<Shop>();
        var checkM = member.membertable;
        // Count >= n makes n-1 a valid index, so clicks on empty squad slots do nothing.
        if (checkM.Count >= n)
        {
            shop.Sell(checkM[n - 1]);
            member.ShowPlayerMember();
        }
    }
    /// <summary>
    /// Three wrappers for the shop cards here and eleven below for the squad cards pass fixed
    /// 1-based slots.
    /// </summary>
    public void SellClick1()
    {
        SellClick(1);
    }
    public void SellClick2()
    {
        SellClick(2);
    }
    public void SellClick3()
    {
        SellClick(3);
    }

    public void memberClick1()
    {
        MemberClick(1);
    }

    public void memberClick2()
    {
        MemberClick(2);
    }
    public void memberClick3()
    {
        MemberClick(3);
    }

    public void memberClick4()
    {
        MemberClick(4);
    }
    public void memberClick5()
    {
        MemberClick(5);
    }

    public void memberClick6()
    {
        MemberClick(6);
    }
    public void memberClick7()
    {
        MemberClick(7);
    }

    public void memberClick8()
    {
        MemberClick(8);
    }
    public void memberClick9()
    {
        MemberClick(9);
    }
    public void memberClick10()
    {
        MemberClick(10);
    }

    public void memberClick11()
    {
        MemberClick(11);
    }


}
