using TMPro;
using UnityEngine;

public class CurrencyManager : MonoBehaviour {
    [SerializeField] private SaveLoadData saveLoadData;
    [SerializeField] private TextMeshProUGUI moneyText;

    //The amount is already in the player data: the money shown goes up to it
    public void AddMoney (int amount) {
        moneyText.text = "$" + saveLoadData.playerData.money;
    }
}
