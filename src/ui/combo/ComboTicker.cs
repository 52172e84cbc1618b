/*
 * Listens on the gameplay channel. When a combo ends with at least minimumCombo hits, it posts a
 * line such as "5x Name Combo!" to the text ticker.
 */
using System;
using UnityEngine;

[Serializable]
public class ComboTicker : MonoBehaviour
{
    public int minimumCombo = 3;

    public void Start()
    {
        Messenger.instance.Listen("gameplay", this);
    }

    public void _ComboDone(MessageComboDone msg)
    {
        if (msg.combo.currentCombo < minimumCombo)
            return;
        TextTicker.instance.Add(string.Format("{0}x {1} Combo!", msg.combo.currentCombo, msg.combo.name));
    }

    public void Main()
    {
    }
}
