/*
 * Writes a member onto a card's two text children, the name into the first and a stats line into
 * the second, or a blank name and a placeholder line for an empty slot.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Unity.VisualScripting;
using UnityEngine.Rendering;
using static MemberTAble;

public class CardSetting : MonoBehaviour
{
    public void CardSet(MemberTAble.Member mem)
    {
       transform.GetChild(0).GetComponent<TextMeshProUGUI>().text  = mem.name;
       transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = $"Att {mem.attack} Def {mem.defense} Position {mem.position}  reputation {mem.reputation}";
    }
    public void CardSetNull()
    {
        transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "";
        transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "There is no Object";
    }

    
}
