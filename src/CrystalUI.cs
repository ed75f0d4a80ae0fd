/*
 * Shows the client's enchant power in two labels, filled from the cached value on Start and
 * refreshed on each EnchantPower event, which also writes the value back to the client; page turns
 * store the page as the crystal manager's state.
 */
using UnityEngine;


public class CrystalUI : MonoBehaviour
{
    public UILabel enchantPowerNum;
    public UILabel enchantPowerNum2;

    // Use this for initialization
    void Start()
    {
        enchantPowerNum.text = Singleton<Client>.Instance.enchantPower.ToString();
        enchantPowerNum2.text = Singleton<Client>.Instance.enchantPower.ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so updates still arrive while the object
        // is inactive.
        Singleton<Client>.Instance.EnchantPower += new Client.OnEnchantPower(EnchantPower);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.EnchantPower -= new Client.OnEnchantPower(EnchantPower);
    }

    void EnchantPower(int process, int enchantPower, int type)
    {
        enchantPowerNum.text = enchantPower.ToString();
        enchantPowerNum2.text = enchantPower.ToString();
        Singleton<Client>.Instance.enchantPower = enchantPower;
    }

    void OnTurnPage(int page)
    {
        Client.CryStalMgr.StateID = page;
    }
}
