/*
 * Holds one labelled stat row in the item UI: a name text, a value text and an image whose fill
 * amount shows the stat as a bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbstractionItemStat : MonoBehaviour 
{
    public Text textLabel;
    public Text textValue;
    public Image fillBar;
    public void SetStatName(string inText)
    {
        textLabel.text = inText;
    }
    public void SetStatStatValueText(string inText)
    {
        textValue.text = inText;
    }
    public void SetStatBarValue(float inValue)
    {
        fillBar.fillAmount = inValue;
    }
}
