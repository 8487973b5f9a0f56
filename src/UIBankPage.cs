using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bank page: shows the own account's coins.
/// </summary>
public class UIBankPage : MonoBehaviour
{
    [SerializeField] Text mCoinText;

    public void OpenBankPage(bool refresh, bool fromGame, string roomId)
    {
        mCoinText.text = TextUtility.FormatNumber(LoginManager.GetInstance().GetOwnerAccount().coin);
    }
}

/// <summary>
/// The bank page of the live build.
/// </summary>
public class UIBankGartaroPage : UIBankPage
{
}

/// <summary>
/// The bank page in its vertical layout, which asks for the bank rule.
/// </summary>
public class UIBankPageForVertical : UIBankPage
{
    public void OpenBankPage(bool refresh, bool fromGame, string roomId, bool landscape = false)
    {
        base.OpenBankPage(refresh, fromGame, roomId);
    }
}
