using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bank page in its vertical layout: shows the own account's coins.
/// </summary>
public class UIBankPageForVertical : MonoBehaviour
{
    [SerializeField] Text mCoinText;

    public void OpenBankPage(bool refresh, bool fromGame, string roomId, bool landscape = false)
    {
        mCoinText.text = mv.bdq(LoginManager.GetInstance().GetOwnerAccount().coin);
    }
}
