using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bank page of the live build: shows the own account's coins.
/// </summary>
public class UIBankGartaroPage : MonoBehaviour
{
    [SerializeField] Text mCoinText;

    public void OpenBankPage(bool refresh, bool fromGame, string roomId)
    {
        mCoinText.text = mv.bdq(LoginManager.GetInstance().GetOwnerAccount().coin);
    }
}
