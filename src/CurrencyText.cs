/*
 * Shows the current currency after a fixed prefix in a UI Text, for example "Coins: " and 120 give
 * "Coins: 120". It refreshes on start, on enable and on disable. It also refreshes whenever
 * CurrencyManager raises its update event while this component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyText : MonoBehaviour
{

    public string embededMessage;
    public Text _currenyText;

    void Start()
    {
        updateText();
    }

    void OnEnable()
    {
        CurrencyManager.onCurrencyUpdate += new CurrencyManager.CurrencyUpdate(updateText);
        updateText();
    }
    void OnDisable()
    {
        CurrencyManager.onCurrencyUpdate -= new CurrencyManager.CurrencyUpdate(updateText);
        updateText();
    }

    public void updateText()
    {
        _currenyText.text = embededMessage + Game.instance._currencyManager.getCurrentCurrency.ToString();
    }
}
